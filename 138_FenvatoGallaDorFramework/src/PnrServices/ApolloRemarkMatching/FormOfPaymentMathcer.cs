/*
 * Builds the expected form-of-payment line from the booking and returns it under key 1; the
 * pattern argument is not used. A null booking, a null form of payment or a payment type with no
 * case here gives an empty dictionary. At most one entry is ever added, so key 1 cannot collide.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.Utils.Constants;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class FormOfPaymentMathcer : RemarkMatcherBase
    {
        public const string MarkingText = @"^F-.*";

        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            Dictionary<int, string> dict = new Dictionary<int, string>();
            if (bookingFile == null || bookingFile.FormOfPayment == null) return dict;
            var formOfPayment = bookingFile.FormOfPayment;
            switch (formOfPayment.TypeOfPayment)
            {
                // Cash and extra tickets both give "F-S".
                case TypeOfPayment.Cash:
                    dict.Add(1, string.Format("F-{0}", "S")); //The result is 'F-S'
                    break;

                case TypeOfPayment.ExtraTickets:
                    dict.Add(1, string.Format("F-{0}", "S")); //The result is 'F-S'
                    break;

                case TypeOfPayment.Cheque:
                    dict.Add(1, string.Format("F-{0}", "CK")); //The result is 'F-CK'
                    break;

                case TypeOfPayment.Agent:
                    dict.Add(1, string.Format("F-{0}", "GRA")); //The result is 'F-GRA'
                    break;

                case TypeOfPayment.CreditCard:
                    // A card gives "F-VI", the card number, "/D" and the expiry formatted as
                    // "MMyy", two digits each for month and year.
                    dict.Add(1, string.Format("F-VI{0}/D{1}", formOfPayment.CreditCardNumber, formOfPayment.CreditCardExpirationDate.ToString("MMyy"))); 
                    break;

                case TypeOfPayment.Invoice:
                    // Invoice and security put the free-text remark straight after "F-INV" or
                    // "F-X". A null remark is formatted as an empty string, which leaves just the
                    // prefix.
                    dict.Add(1, string.Format("F-INV{0}", formOfPayment.FreeTextRemark)); 
                    break;

                case TypeOfPayment.Security:
                    dict.Add(1, string.Format("F-X{0}", formOfPayment.FreeTextRemark)); //The result is 'F-X'
                    break;
            }

            // Copies the dictionary while replacing "*27" with an apostrophe and "*5F" with an
            // underscore, the same decoding the other matchers apply.
            return dict.ToDictionary(x => x.Key, x => x.Value.Replace("*27", "'")
                                                                     .Replace("*5F", "_"));
        }
    }
}
