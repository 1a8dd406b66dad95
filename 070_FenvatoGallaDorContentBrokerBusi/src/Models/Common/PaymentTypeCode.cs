/*
 * A Resource carrying a payment type value and description; the parameterless constructor chains
 * with an empty Id, and both strings start null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PaymentTypeCode : Resource, IPaymentTypeCode
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="id"></param>
        public PaymentTypeCode(string id) : base(id)
        {

        }

        /// <summary>
        ///     Constructor
        /// </summary>
        public PaymentTypeCode() : this(string.Empty)
        {
        }

        #endregion constructor

        public string Value
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }
    }
}
