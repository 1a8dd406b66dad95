/*
 * Maps a card number to a CreditCardCommandType by testing its leading digits against fixed prefix
 * lists and numeric ranges, and checks whether a number's length suits a given type.
 * GetCreditCardType converts the SecureString to a string once and runs the private Is* tests in a
 * fixed order, returning the first type that matches. Several prefix sets overlap, so that order
 * decides the answer. CreditCardNumberLengthValidation takes a type, such as one from
 * GetCreditCardType, together with the SecureString, and reads only its Length.
 * NonDetectableCreditCards stands apart and tests a code against an enum's member names.
 */
using System.Security;
using Fenvato.Core.Domain;
using Fenvato.Core.Helpers;

namespace Fenvato.Controls.Models.Booking
{
    public class BookingCreditCardHelper
    {
        #region Public Methods

        /// <summary>
        /// Returns null both for a null input and for a number that no test recognises. The order
        /// of the tests matters. "4026..." would be Visa if IsVisa ran before IsVisaElectron.
        /// "5610..." and "6011..." would be Maestro if IsMaestro ran first. "644..." is Discover
        /// only because IsDiscover comes before IsMaestro's 56–64 range.
        /// </summary>
        public static CreditCardCommandType? GetCreditCardType(SecureString secureCardNumber)
        {
            // ToRegularString turns the card number into a plain string, and every later test
            // works on that string rather than on the SecureString.
            var cardNumber = secureCardNumber != null ? secureCardNumber.ToRegularString() : null;

            if (cardNumber == null)
            {
                return null;
            }

            if (IsAmericanExpress(cardNumber))
            {
                return CreditCardCommandType.AX;
            }

            if (IsBankcard(cardNumber))
            {
                return CreditCardCommandType.BC;
            }

            if (IsDiscover(cardNumber))
            {
                return CreditCardCommandType.DS;
            }

            if (IsJcb(cardNumber))
            {
                return CreditCardCommandType.JC;
            }

            if (IsMaestro(cardNumber))
            {
                return CreditCardCommandType.MA;
            }

            if (IsMastercard(cardNumber))
            {
                return CreditCardCommandType.MC;
            }

            if (IsVisaElectron(cardNumber))
            {
                return CreditCardCommandType.EV;
            }

            if (IsVisa(cardNumber))
            {
                return CreditCardCommandType.VI;
            }

            return null;
        }

        #endregion Public Methods

        #region Private Methods

        private static bool IsAmericanExpress(string cardNumber)
        {
            return cardNumber.StartsWith("34") || cardNumber.StartsWith("37");
        }

        private static bool IsBankcard(string cardNumber)
        {
            return cardNumber.StartsWith("5610")
                || cardNumber.StartsWith("560221")
                || cardNumber.StartsWith("560222")
                || cardNumber.StartsWith("560223")
                || cardNumber.StartsWith("560224")
                || cardNumber.StartsWith("560225");
        }

        private static bool IsDiscover(string cardNumber)
        {
            if (cardNumber.StartsWith("6011")
                || cardNumber.StartsWith("65")
                || cardNumber.StartsWith("644")
                || cardNumber.StartsWith("645")
                || cardNumber.StartsWith("646")
                || cardNumber.StartsWith("647")
                || cardNumber.StartsWith("648")
                || cardNumber.StartsWith("649"))
            {
                return true;
            }

            // Falls back to a six-digit numeric range. The Length check keeps Substring from
            // throwing on shorter input, and TryParse fails on a non-numeric prefix. Example:
            // "622500..." parses to 622500, which lies inside 622126–622925, so the result is
            // true; "622100..." gives false.
            if (cardNumber.Length >= 6 && int.TryParse(cardNumber.Substring(0, 6), out var cardNumberPrefix))
            {
                return 622126 <= cardNumberPrefix && cardNumberPrefix <= 622925;
            }

            return false;
        }

        private static bool IsJcb(string cardNumber)
        {
            // Example: "3530..." parses to 3530, which lies within 3528–3589, so the result is
            // true; "3600..." gives false.
            if (cardNumber.Length >= 4 && int.TryParse(cardNumber.Substring(0, 4), out var cardNumberPrefix))
            {
                return 3528 <= cardNumberPrefix && cardNumberPrefix <= 3589;
            }

            return false;
        }

        private static bool IsMaestro(string cardNumber)
        {
            // These two-digit ranges are broad: any number starting with 50, 56–64 or 66–69
            // matches. This test must therefore stay after the narrower Bankcard and Discover
            // tests, which share some of those leading digits.
            if (cardNumber.Length >= 2 && int.TryParse(cardNumber.Substring(0, 2), out var cardNumberPrefix))
            {
                return (56 <= cardNumberPrefix && cardNumberPrefix <= 64)
                    || (66 <= cardNumberPrefix && cardNumberPrefix <= 69)
                    || cardNumberPrefix == 50;
            }

            return false;
        }

        private static bool IsMastercard(string cardNumber)
        {
            // A number matches with either a two-digit start of 51–55 or a four-digit start of
            // 2221–2720. Example: "2300..." parses to 2300 and returns true, while "2100..." fails
            // both checks.
            if (cardNumber.Length >= 2 && int.TryParse(cardNumber.Substring(0, 2), out var twoDigitCardPrefix))
            {
                if (51 <= twoDigitCardPrefix && twoDigitCardPrefix <= 55)
                {
                    return true;
                }
            }

            if (cardNumber.Length >= 4 && int.TryParse(cardNumber.Substring(0, 4), out var fourDigitCardPrefix))
            {
                if (2221 <= fourDigitCardPrefix && fourDigitCardPrefix <= 2720)
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsVisa(string cardNumber)
        {
            // Any number starting with 4 matches, which is why IsVisaElectron's more specific 4xxx
            // prefixes are tested before this.
            return cardNumber.Length > 0 && cardNumber[0] == '4';
        }

        private static bool IsVisaElectron(string cardNumber)
        {
            return cardNumber.StartsWith("4026")
                || cardNumber.StartsWith("417500")
                || cardNumber.StartsWith("4508")
                || cardNumber.StartsWith("4844")
                || cardNumber.StartsWith("4913")
                || cardNumber.StartsWith("4917");
        }

        public static bool NonDetectableCreditCards(string code)
        {
            // Enum.TryParse succeeds when code names a member of Enums.NonDetectableCreditCards,
            // matching case exactly by default. It also accepts numeric strings.
            if (System.Enum.TryParse(code, out Enums.NonDetectableCreditCards _))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// cardType.Equals compares the nullable's value, so a null or unlisted cardType matches no
        /// branch, and the number then passes only when it is null or empty. The matched branches
        /// read cardNumber.Length directly, so cardNumber must be non-null whenever cardType is
        /// set. Some types, such as BL, DC and EnRoute, have a length rule here even though
        /// GetCreditCardType never returns them. Example: MC with 16 characters gives true; VI with
        /// 12 characters gives false, and with 13 gives true.
        /// </summary>
        public static bool CreditCardNumberLengthValidation(CreditCardCommandType? cardType, SecureString cardNumber)
        {
            bool validNumber = false;
            if (cardType.Equals(CreditCardCommandType.BC))
            {
                validNumber = (cardNumber.Length == 16);
            }
            else if (cardType.Equals(CreditCardCommandType.DS))
            {
                validNumber = (cardNumber.Length == 16);
            }
            else if (cardType.Equals(CreditCardCommandType.JC))
            {
                validNumber = (cardNumber.Length >= 15 && cardNumber.Length <= 19);
            }
            else if (cardType.Equals(CreditCardCommandType.MA))
            {
                validNumber = (cardNumber.Length > 12 && cardNumber.Length <= 19);
            }
            else if (cardType.Equals(CreditCardCommandType.MC))
            {
                validNumber = (cardNumber.Length == 16);
            }
            else if (cardType.Equals(CreditCardCommandType.VI))
            {
                validNumber = (cardNumber.Length > 12 && cardNumber.Length <= 19);
            }
            else if (cardType.Equals(CreditCardCommandType.AX))
            {
                validNumber = (cardNumber.Length == 15);
            }
            else if (cardType.Equals(CreditCardCommandType.Antilles))
            {
                validNumber = (cardNumber.Length == 15);
            }
            else if (cardType.Equals(CreditCardCommandType.BL))
            {
                validNumber = (cardNumber.Length == 14);
            }
            else if (cardType.Equals(CreditCardCommandType.DC))
            {
                validNumber = (cardNumber.Length == 14);
            }
            else if (cardType.Equals(CreditCardCommandType.RedCarpetClub))
            {
                validNumber = (cardNumber.Length == 16);
            }
            else if (cardType.Equals(CreditCardCommandType.StarwoodClub))
            {
                validNumber = (cardNumber.Length == 16);
            }
            else if (cardType.Equals(CreditCardCommandType.EV))
            {
                validNumber = (cardNumber.Length > 12 && cardNumber.Length <= 19);
            }
            else if (cardType.Equals(CreditCardCommandType.EnRoute))
            {
                validNumber = (cardNumber.Length > 12 && cardNumber.Length <= 19);
            }
            else if(cardNumber?.Length == 0 || cardNumber == null)
            {
                validNumber = true;
            }

            return validNumber;
        }

        #endregion Private Methods
    }
}
