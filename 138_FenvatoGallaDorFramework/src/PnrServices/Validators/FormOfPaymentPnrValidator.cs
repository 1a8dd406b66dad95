/*
 * Fails a null booking, a booking without a form of payment, or a credit card whose expiry date is
 * before today. Otherwise it builds the expected payment command text, adds it under key 0 to the
 * list of successfully validated entries, and passes. The list comes from the caller, so the
 * caller sees each added entry. That holds only when a list was passed in.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.GallaDor.Framework.PnrServices.Validators
{
    internal class FormOfPaymentPnrValidator: IPnrValidator
    {
        public FormOfPaymentPnrValidator(ITraveldataService traveldataService, List<KeyValuePair<int, string>> lastSuccessfulValidatedEntries)
        {
            TraveldataService = traveldataService;
            LastSuccessfulValidatedEntries = lastSuccessfulValidatedEntries;
        }

        public string CommandText
        {
            get { return "CREDIT CARD EXPIRY"; }
        }

        private ITraveldataService TraveldataService { get; set; }

        /// <summary>
        /// If the constructor received null, a new list is created on the first success; the caller
        /// never sees that list.
        /// </summary>
        private List<KeyValuePair<int, string>> LastSuccessfulValidatedEntries { get; set; }

        public bool Validate(BookingFile booking)
        {
            if (booking == null)
            {
                return false;
            }
            FormOfPayment fop = booking.FormOfPayment;

            if (fop == null)
            {
                return false;
            }
            if (fop.TypeOfPayment == TypeOfPayment.CreditCard)
            {
                // Only the date parts are compared, so a card that expires today still passes.
                if (fop.CreditCardExpirationDate.Date < DateTime.Now.Date)
                {
                    return false;
                }
            }
            // This always returns true once the entry has been added.
            return AddToLastSuccessfulValidatedEntries(booking);
        }

        private bool AddToLastSuccessfulValidatedEntries(BookingFile booking)
        {
            if (LastSuccessfulValidatedEntries == null)
            {
                LastSuccessfulValidatedEntries = new List<KeyValuePair<int, string>>();
            }
            
            // Every entry is stored under key 0, so the list can hold several entries with the
            // same key.
            LastSuccessfulValidatedEntries.Add(new KeyValuePair<int, string>(0, GetFormOfPaymentCommandText(booking).ToNormalString()));
            return true;
        }

        /// <summary>
        /// Builds "F", the separator for the current GDS, and then the payment details, one
        /// character at a time. It then makes the secure string read-only. With no form of payment
        /// it returns an empty secure string that is still writable.
        /// </summary>
        private SecureString GetFormOfPaymentCommandText(BookingFile booking)
        {
            var secureString = new SecureString();
            FormOfPayment fop = booking.FormOfPayment;

            if (fop != null)
            {
                secureString.AppendChar('F');
                // Elsavan takes "-" as the separator and every other system takes "."; a card
                // gives for example "F-" + issuer code + number + expiry.
                secureString.AppendChar(TraveldataService.CurrentGds.Equals(Gds.Elsavan) ? '-' : '.');
                switch (fop.TypeOfPayment)
                {
                    case TypeOfPayment.CreditCard:
                        // The issuer code, card number and expiry string are joined with no
                        // separator between them.
                        Array.ForEach(fop.Issuer.ToCode().ToCharArray(), secureString.AppendChar);
                        Array.ForEach(fop.CreditCardNumber.ToCharArray(), secureString.AppendChar);
                        Array.ForEach(fop.CreditCardExpirationString.ToCharArray(), secureString.AppendChar);
                        break;
                    case TypeOfPayment.Invoice:
                        Array.ForEach(fop.InvoiceNumber.ToCharArray(), secureString.AppendChar);
                        Array.ForEach(fop.FreeTextRemark.ToCharArray(), secureString.AppendChar);
                        break;
                    // Cash gives "F-S" on Elsavan and "F.S" on other systems.
                    case TypeOfPayment.Cash:
                        secureString.AppendChar('S');
                        break;
                    default:
                        // Any other type writes its enum name and then the free-text remark; for
                        // example, Agent gives "F.Agent" plus the remark on a system other than
                        // Elsavan.
                        Array.ForEach(fop.TypeOfPayment.ToString().ToCharArray(), secureString.AppendChar);
                        Array.ForEach(fop.FreeTextRemark.ToCharArray(), secureString.AppendChar);
                        break;
                }
                secureString.MakeReadOnly();
            }

            return secureString;
        }
    }
}
