using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;
using Verify = Fenvato.TravelData.Helpers.Verify;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information related to payment and ticketing to aid in the Book processing for particular vendors.
    /// </summary>
    public class FulfillmentSupportInfo
    {
        /// <summary>
        /// The read-only wrapper and the list behind it are created together on first access by
        /// CommonHelper, so callers see a view over the same list that the Add methods fill.
        /// </summary>
        private ReadOnlyCollection<FormOfPaymentInfo> _readOnlyFormOfPaymentInfos;
        private List<FormOfPaymentInfo> _underlyingFormOfPaymentInfos;
        private ReadOnlyCollection<NameValueInfo> _readOnlyPaymentCards;
        private List<NameValueInfo> _underlyingPaymentCards;

        /// <summary>
        /// Every internal add goes through this property rather than the field, so the list exists
        /// before use even when no form of payment has been added yet.
        /// </summary>
        private List<FormOfPaymentInfo> UnderlyingFormOfPaymentInfos
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFormOfPaymentInfos, ref _readOnlyFormOfPaymentInfos); return _underlyingFormOfPaymentInfos;}
        }

        /// <summary>
        /// Same lazy pairing as the forms of payment; payment cards start empty because the
        /// constructor never fills them.
        /// </summary>
        private List <NameValueInfo> UnderlyingPaymentCards      {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentCards, ref _readOnlyPaymentCards); return _underlyingPaymentCards;   }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FulfillmentSupportInfo" /> class.
        /// </summary>
        /// <param name="holdBookingSupported">
        /// Specifies whether holding reservations is supported by the current selling service 
        /// source. A value of 'true' specifies that holding is supported; a value of 'false' is specifies 
        /// that holding is not supported and the reservation must be ticketed or otherwise finalized.
        /// </param>
        /// <param name="partialPaymentSupported">
        /// Specifies whether partial payment is supported by the current selling service source. A 
        /// value of 'true' specifies that partial payment is supported; a value of 'false' specifies
        /// that full payment is required.
        /// </param>
        /// <param name="splitPaymentSupported">
        /// Specifies whether split payment is supported by the current selling service source. A 
        /// value of 'true' specifies that split payment is supported; a value of 'false' specifies
        /// that split payment is not supported.
        /// </param>
        /// <param name="ticketType">
        /// The ticket type used when ticketing by the current selling service source.
        ///</param>
        /// <param name="formOfPaymentInfos">
        /// List of <see cref="FormOfPaymentInfo" /> which contains information pertaining to the forms of payment
        /// supported by the current selling service source.
        /// </param>
        public FulfillmentSupportInfo(bool holdBookingSupported, bool partialPaymentSupported, bool splitPaymentSupported, 
                                      TicketType ticketType, ICollection<FormOfPaymentInfo> formOfPaymentInfos)
        {
            // The null check runs before any property is set, so a null collection leaves no
            // half-built instance behind.
            Verify.ArgumentIsNotNull("formOfPaymentInfos", formOfPaymentInfos);

            HoldBookingSupported = holdBookingSupported;
            PartialPaymentSupported = partialPaymentSupported;
            SplitPaymentSupported = splitPaymentSupported;
            TicketType = ticketType;
            // The string this returns is ignored here, so an input collection that fails the count
            // check leaves FormOfPaymentInfos empty without an exception.
            AddFormOfPaymentInfo(formOfPaymentInfos);
        }

        /// <summary>
        /// Read-only collection where each item is a <see cref="NameValueInfo" /> containing
        /// both name and value of the particular credit card type. The name is the credit card name
        /// (as used by the selling vendor) and the value is the code used by the selling vendor.
        /// This is used only for payment card forms-of-payment.
        /// </summary>
        public  ReadOnlyCollection<NameValueInfo> AllowedPaymentCards
        {
            // Reading this property creates the backing list as well, so AllowedPaymentCards is
            // never null, only possibly empty.
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentCards, ref _readOnlyPaymentCards); return _readOnlyPaymentCards; }
        }

        /// <summary>
        /// List of <see cref="FormOfPaymentInfo" /> containing the forms-of-payment supported by the current selling
        /// service source.
        /// </summary>
        public ReadOnlyCollection<FormOfPaymentInfo> FormOfPaymentInfos
        {
            get { CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFormOfPaymentInfos, ref _readOnlyFormOfPaymentInfos); return _readOnlyFormOfPaymentInfos; }
        }

        /// <summary>
        /// When 'True', holding the booking of the reservation at the current selling service 
        /// source is supported; when 'False', holding the booking is not supported and the 
        /// reservation must be ticketed or otherwise finalized.
        /// </summary>
        public bool HoldBookingSupported { get; private set; }

        /// <summary>
        /// When 'True', partial payment is supported by the current selling service source; 
        /// when 'False', full payment is required.
        /// </summary>
        public bool PartialPaymentSupported { get; private set; }

        /// <summary>
        /// When 'True', split payment is supported by the current selling service source; 
        /// when 'False', split payment is not supported.
        /// </summary>
        public bool SplitPaymentSupported { get; private set; }


        /// <summary>
        /// When 'true', the current selling service source requires full payment. If partial payment is not supported
        /// and the booking cannot be held, the payment must be full. Otherwise, the payment may be full or partial.
        /// </summary>
        public bool FullPaymentRequired
        {
            // Full payment is required only when partial payment is unsupported and holding is
            // also unsupported; for example, false/false gives true, while any true input gives
            // false.
            get
            {
                if (PartialPaymentSupported)
                    return false;

                return (HoldBookingSupported) ? false : true;
            }
        }

        /// <summary>
        /// Returns the ticket type used by the current selling service source.
        /// </summary>
        public TicketType TicketType { get; private set; }


        /// <summary>
        /// Adds a <see cref="FormOfPaymentInfo" /> which defines a form of payment associated with the current 
        /// selling service source.
        /// </summary>
        /// <param name="formOfPaymentInfo">An instance of <see cref="FormOfPaymentInfo" /> that defines a form of payment associated with the current
        /// selling service source.</param>
        /// <returns>
        /// Message indicating the status of the validation on the counts within the collection. If string.Empty, the
        /// counts are valid. If not string.Empty, returns a validation message indicating the reason the counts
        /// are not valid.
        /// </returns>
        public string AddFormOfPaymentInfo(FormOfPaymentInfo formOfPaymentInfo)
        {

            Verify.ArgumentIsNotNull("formOfPaymentInfo", formOfPaymentInfo);

            // The count check is handed the list as it stands, with 1 as the number about to be
            // added and 400 as the cap, and the item is added only when the returned message is
            // empty.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFormOfPaymentInfos, string.Empty, "FormOfPaymentInfo",
                                                                                1, 400);

            if (String.IsNullOrEmpty(returnMessage))
            {
                UnderlyingFormOfPaymentInfos.Add(formOfPaymentInfo);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of <see cref="FormOfPaymentInfo" /> each item defines a form of payment associated
        /// with the current selling service source.
        /// </summary>
        /// <param name="formOfPaymentInfos">
        /// Dictionary containing a collection of  <see cref="FormOfPaymentInfo" /> each item containing a form of payment.</param>
        /// <returns>
        /// Message indicating the status of the validation on the counts within the collection. If string.Empty, the
        /// counts are valid. If not string.Empty, returns a validation message indicating the reason the counts
        /// are not valid.
        /// </returns>
        public string AddFormOfPaymentInfo(ICollection<FormOfPaymentInfo> formOfPaymentInfos)
        {

            Verify.ArgumentIsNotNull("formOfPaymentInfos", formOfPaymentInfos);

            // The whole incoming count is checked against the cap of 400 at once, so the
            // collection is either added in full or not at all; an empty collection passes zero as
            // the count.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingFormOfPaymentInfos, string.Empty, "FormOfPaymentInfo",
                                                                                formOfPaymentInfos.Count, 400);

            if (String.IsNullOrEmpty(returnMessage))
            {
                UnderlyingFormOfPaymentInfos.AddRange(formOfPaymentInfos);
            }

            return returnMessage;
        }

        /// <summary>
        /// Adds <see cref="NameValueInfo" /> containing both name and value of the particular credit card type. The name 
        /// is the credit card name (as used by the selling vendor) and the value is the code used by the selling vendor.
        /// This is used only for payment card forms-of-payment.
        /// </summary>
        /// <param name="paymentCard"><see cref="NameValueInfo" /> containing the name and value of the particular credit card type.</param>
        /// <returns>
        /// Message indicating the status of the validation on the counts within the collection. If string.Empty, the
        /// counts are valid. If not string.Empty, returns a validation message indicating the reason the counts
        /// are not valid.
        /// </returns>
        public string AddPaymentCard(NameValueInfo paymentCard)
        {
            // This overload has no null check, so a null card is accepted and stored when the
            // count check passes.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentCards, string.Empty, "PaymentCard",
                                                                                1, 400);

            if (String.IsNullOrEmpty(returnMessage))
            {
                UnderlyingPaymentCards.Add(paymentCard);
            }
            return returnMessage;
        }

        /// <summary>
        /// Adds a collection of <see cref="NameValueInfo" /> where each item defines a credit card type supported by the
        /// current selling service source. The item key is the credit card name, (as used by the selling vendor) 
        /// and the item value is the code used by the selling vendor. This is used only for payment card
        /// forms-of-payment.
        /// </summary>
        /// <param name="paymentCards">
        /// Dictionary containing the collection of <see cref="NameValueInfo" /> where each item contains the credit card name and code.
        /// </param>
        /// <returns>
        /// Message indicating the status of the validation on the counts within the collection. If string.Empty, the
        /// counts are valid. If not string.Empty, returns a validation message indicating the reason the counts
        /// are not valid.
        /// </returns>
        public string AddPaymentCard(ICollection<NameValueInfo> paymentCards)
        {
            // paymentCards.Count is read before any check, so a null collection throws
            // NullReferenceException here rather than an argument error.
            string returnMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingPaymentCards, string.Empty, "PaymentCard",
                                                                                paymentCards.Count, 400);

            if (String.IsNullOrEmpty(returnMessage))
            {
                UnderlyingPaymentCards.AddRange(paymentCards);
            }
            return returnMessage;
        }
    }
}
