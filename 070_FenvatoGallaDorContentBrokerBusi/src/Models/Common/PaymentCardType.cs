/*
 * Carries a payment card's number, masked number, holder, issuer, type codes, dates and billing
 * address as plain data, with no validation. Only Address is created by the constructor. Every
 * string starts null, as does ExtendPaymentIndicator, whose null stays distinct from false.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PaymentCardType : IPaymentCardType
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public PaymentCardType()
        {
            this.Address = new AddressInfo();
        }

        #endregion constructor
        public AddressInfo Address
        {
            get;
            set;
        }

        public string CardCode
        {
            get;
            set;
        }

        public string CardHolderName
        {
            get;
            set;
        }

        public string CardHolderRPH
        {
            get;
            set;
        }

        public string CardIssuerName
        {
            get;
            set;
        }

        public string CardNumber
        {
            get;
            set;
        }

        public string CardType
        {
            get;
            set;
        }

        /// <summary>
        /// Dates are kept as strings, so no format is checked or parsed here.
        /// </summary>
        public string EffectiveDate
        {
            get;
            set;
        }

        public string ExpireDate
        {
            get;
            set;
        }

        public bool? ExtendPaymentIndicator
        {
            get;
            set;
        }

        public string MaskedCardNumber
        {
            get;
            set;
        }

        public string SeriesCode
        {
            get;
            set;
        }
    }
}
