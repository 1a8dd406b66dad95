/*
 * Holds default and selected fulfillment and payment type strings as plain settable properties,
 * with no validation or defaults.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class BillingDetails
    {
        public string DefaultFulFillmentType { get; set; }

        public string DefaultPaymentType { get; set; }

        public string SelectedFulFillmentType { get; set; }

        public string SelectedPaymentType { get; set; }

    }
}
