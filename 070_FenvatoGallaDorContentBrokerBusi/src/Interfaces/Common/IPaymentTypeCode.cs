/*
 * Wraps a payment type code as a settable string Id.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IPaymentTypeCode
    {
        string Id { get; set; }
    }
}
