/*
 * Strings for finishing a booking file: segment numbers, carrier, provider, fulfillment and
 * payment types, seat needs and card holder details. Every value is a plain string and no format
 * is checked here.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class FileFinishingValues
    {
        public string SegmentNumbers { get; set; }
        public string CarrierCode { get; set; }
        public string Provider { get; set; }
        public string FulfillmentType { get; set; }
        public string PaymentTypeDescription { get; set; }
        public string HoldFulfillmentTypes { get; set; }
        public string PassengersRequiringSeats { get; set; }
        public string CCName { get; set; }
        public string CCNumber { get; set; }
        public string CCVerification { get; set; }
        public string CCExp { get; set; }
        public string CCAddress { get; set; }
        public string CCZip { get; set; }
        public string CCCity { get; set; }
        public string CCCountry { get; set; }

    }
}
