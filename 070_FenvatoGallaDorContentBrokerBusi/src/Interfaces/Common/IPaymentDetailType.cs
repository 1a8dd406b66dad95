/*
 * Payment detail contract: a payment type code, an optional transaction type whose null means
 * unset, and a loosely typed payment Item.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    public interface IPaymentDetailType
    {
        PaymentTypeCode PaymentTypeCode { get; set; }

        PaymentTransactionTypeCode? PaymentTransactionTypeCode { get; set; }

        object Item { get; set; }
    }
}
