/*
 * Describes one payment as a Resource carrying a payment type code, an optional transaction type,
 * a free-form item, and a value and description. The parameterless constructor gives an empty Id,
 * and PaymentTypeCode starts null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PaymentDetailType : Resource, IPaymentDetailType
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="id"></param>
        public PaymentDetailType(string id) : base(id)
        {
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public PaymentDetailType() : this(string.Empty)
        {
        }

        #endregion constructor

        public PaymentTypeCode PaymentTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so an unset transaction type stays null rather than taking the type's default
        /// value.
        /// </summary>
        public PaymentTransactionTypeCode? PaymentTransactionTypeCode
        {
            get;
            set;
        }

        /// <summary>
        /// Typed as object, so callers must cast it back to whatever they stored.
        /// </summary>
        public object Item
        {
            get;
            set;
        }

        public string PaymentTypeValue
        {
            get;
            set;
        }

        public string PaymentTypeDescription
        {
            get;
            set;
        }
    }
}
