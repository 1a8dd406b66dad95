/*
 * Format and capacity checks for travel codes and collections, all following one convention: a
 * method returns string.Empty when the value passes and a readable message when it fails, rather
 * than throwing. Most checks bound the length, and some also require every character to pass
 * char.IsLetter or char.IsDigit, which accept any Unicode letter or decimal digit in either case.
 * Several methods read Length without a null test, so callers must pass a non-null string there.
 * The two-step ValidateBookingCode runs the format check, then ValidateForCodeCountAndDuplicates,
 * which calls ValidateMaximumInCollection, and each stage runs only if the one before it passed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fenvato.TravelData.Domain.Common;

namespace Fenvato.TravelData.Helpers
{

    /// <summary>
    /// Internal and static, so these checks are reachable only from code in this assembly.
    /// </summary>
    internal static class ValidationHelper
    {
        #region Common Code Validation Methods        

        /// <summary>
        /// Receives the claimed Account Code and determines if is in a valid format.
        /// </summary>
        /// <param name="accountCode">The Account Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateAccountCode(string accountCode)
        {
            // accountCode must be non-null because Length is read directly; any characters are
            // accepted, so only a length of 1 to 36 is enforced.
            if (accountCode.Length < 1)
            {
                return "Account Code cannot be less than two characters.";
            }

            if (accountCode.Length > 36)
            {
                return "Account Code cannot be greater than 36 characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Airport or City Code and determines if is in a valid format.
        /// </summary>
        /// <param name="airportOrCityCode">The Airport or City Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateAirportOrCityCode(string airportOrCityCode)
        {
            // A null or empty value fails here instead of throwing, and the value must then be
            // exactly three letters. For example, LH1 fails on '1', and lhr passes because case is
            // not checked.
            if (string.IsNullOrEmpty(airportOrCityCode) || airportOrCityCode.Length < 3)
            {
                return "An Airport or City Code cannot be less than three characters.";
            }

            // Only values longer than three reach this test, so passing both tests means exactly
            // three characters before the letter check.
            if (airportOrCityCode.Length > 3)
            {
                return "An Airport or City Code cannot be greater than three characters.";
            }

            foreach (char ch in airportOrCityCode)
            {
                // Returns on the first offending character, so only that one is named in the
                // message.
                if (!char.IsLetter(ch))
                {
                    return string.Format("Then given Airport or City Code contains illegal character '{0}'.  An Airport or City Code cannot contain any non alpha characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Alliance Code and determines if is in a valid format.
        /// </summary>
        /// <param name="allianceCode">The Alliance Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateAllianceCode(string allianceCode)
        {
            // Exactly two characters of any kind pass; null is not tested and would throw on
            // Length.
            if (allianceCode.Length < 2)
            {
                return "Alliance Code cannot be less than two characters.";
            }

            if (allianceCode.Length > 2)
            {
                return "Alliance Code cannot be greater than two characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Booking Code and determines if is in a valid format.
        /// </summary>
        /// <param name="bookingCode">The Booking Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateBookingCode(string bookingCode)
        {
            // One or two characters of any kind pass, so Y and YB are both valid; null is not
            // tested.
            if (bookingCode.Length < 1)
            {
                return "Booking Code cannot be less than one characters.";
            }

            if (bookingCode.Length > 2)
            {
                return "Booking Code cannot be greater than two characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the passed in booking Code.
        /// </summary>
        /// <param name="bookingCode"> The Booking Code to test the format of.</param>
        /// <param name="codeDescriptor">The class name using this method, so easier to identified the place where the issue is occurring.</param>
        /// <param name="bookingCodes">The Booking Codes.</param>
        /// <returns></returns>
        internal static string ValidateBookingCode(string bookingCode, string codeDescriptor, ICollection<string> bookingCodes)
        {
            // Format errors win: the count and duplicate check runs only when the format message
            // is empty, so the result holds at most one message. For example, with 400 codes
            // already stored, a well-formed code fails on capacity before duplicates are looked
            // at.
            var errors = new StringBuilder(ValidateBookingCode(bookingCode));

            // Back to codes specific code.
            if (errors.Length == 0)
            {
                //400 is the maximum for booking code.
                errors.Append(ValidateForCodeCountAndDuplicates(bookingCode, codeDescriptor, "Booking", bookingCodes, 400));
            }

            // An empty result means the code is well-formed, there is room for one more, and the
            // code is not already in bookingCodes.
            return errors.ToString();
        }

        /// <summary>
        /// Receives the claimed Carrier Code and determines if is in a valid format.
        /// </summary>
        /// <param name="carrierCode">The Carrier Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateCarrierCode(string carrierCode)
        {
            // Exactly two characters, each a letter or digit; for example, B6 passes and B- fails
            // on '-'.
            if (carrierCode.Length < 2)
            {
                return "Carrier Code cannot be less than two alpha-numeric characters.";
            }

            if (carrierCode.Length > 2)
            {
                return "Carrier Code cannot be greater than two alpha-numeric characters.";
            }

            // Runs only for two-character values, so at most two characters are inspected.
            foreach (char ch in carrierCode)
            {
                if (!char.IsDigit(ch) && !char.IsLetter(ch))
                {
                    return string.Format("Carrier Code contains illegal character '{0}'.  A Carrier Code cannot contain any non alpha-numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Country Code and determines if is in a valid format.
        /// </summary>
        /// <param name="countryCode">The Country Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateCountryCode(string countryCode)
        {
            // Exactly two letters; null and empty values are caught by the first test rather than
            // throwing.
            if (string.IsNullOrEmpty(countryCode) || countryCode.Length < 2)
            {
                return "Country Code cannot be less than two characters.";
            }

            if (countryCode.Length > 2)
            {
                return "Country Code cannot be greater than two characters.";
            }

            // Digits fail here, so US passes and U1 fails on '1'.
            foreach (char ch in countryCode)
            {
                if (!char.IsLetter(ch))
                {
                    return string.Format("Country Code contains illegal character '{0}'.  A Country Code cannot contain any non alpha characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Contract Code and determines if is in a valid format.
        /// </summary>
        /// <param name="contractCode">The Contract Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateContractCode(string contractCode)
        {
            // Only length is enforced, 1 to 64 characters; content is unchecked, and null would
            // throw on Length.
            if (contractCode.Length < 1)
            {
                return "Contract Code cannot be less than two characters.";
            }

            if (contractCode.Length > 64)
            {
                return "Contract Code cannot be greater than 64 characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Currency Code and determines if is in a valid format.
        /// </summary>
        /// <param name="currencyCode">The Currency Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateCurrencyCode(string currencyCode)
        {
            // Exactly three letters. Null and empty are caught by the first test, and case is not
            // checked, so usd passes just as USD does.
            if (string.IsNullOrEmpty(currencyCode) || currencyCode.Length < 3)
            {
                return "Currency Code cannot be less than three characters.";
            }

            if (currencyCode.Length > 3)
            {
                return "Currency Code cannot be greater than three characters.";
            }

            // The first non-letter ends the scan; for example, E1R fails on '1'.
            foreach (char ch in currencyCode)
            {
                if (!char.IsLetter(ch))
                {
                    return string.Format("Currency Code contains illegal character '{0}'.  A Currency Code cannot contain any non alpha characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed IATA Code and determines if is in a valid format.
        /// </summary>
        /// <param name="iataCode">The IATA Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateIataCode(string iataCode)
        {
            // Accepts seven or eight characters, all digits. For example, 1234567 and 12345678
            // pass, 123456 and 123456789 fail on length, and 12345A7 fails on 'A'. Null and empty
            // fail on the first test.
            if (string.IsNullOrEmpty(iataCode) || iataCode.Length < 7)
            {
                return "An IATA Code cannot be less than seven characters (7 for the code, one for the check digit for 1G/V and 7 for 1J).";
            }

            if (iataCode.Length > 8)
            {
                return "An IATA Code cannot be greater than seven characters (7 for the code, one for the check digit for 1G/V and 7 for 1J).";
            }

            foreach (char ch in iataCode)
            {
                // char.IsDigit also accepts non-ASCII decimal digits, so the check covers all
                // Unicode digits, not only 0 to 9.
                if (!char.IsDigit(ch))
                {
                    return string.Format("Then given IATA Code contains illegal character '{0}'.  An IATA Code cannot contain any non numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Locator Code and determines if is in a valid format.
        /// </summary>
        /// <param name="locatorCode">The Locator Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateLocatorCode(string locatorCode)
        {
            // Six to eight letters or digits; for example, ABC123 passes, ABC12 fails on length
            // and ABC-12 fails on '-'. Null would throw on Length.
            if (locatorCode.Length < 6)
            {
                return "Locator Code cannot be less than six alpha-numeric characters.";
            }

            if (locatorCode.Length > 8)
            {
                return "Locator Code cannot be greater than eight alpha-numeric characters.";
            }

            foreach (char ch in locatorCode)
            {
                if (!char.IsDigit(ch) && !char.IsLetter(ch))
                {
                    return string.Format("Locator Code contains illegal character '{0}'.  A Locator Code cannot contain any non alpha-numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Promotional Code and determines if is in a valid format.
        /// </summary>
        /// <param name="promotionalCode">The Promotional Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidatePromotionalCode(string promotionalCode)
        {
            // Only a length of 1 to 64 is enforced; content is unchecked, and null would throw on
            // Length.
            if (promotionalCode.Length < 1)
            {
                return "Promotional Code cannot be less than two characters.";
            }

            if (promotionalCode.Length > 64)
            {
                return "Promotional Code cannot be greater than 64 characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Provider Code and determines if is in a valid format.
        /// </summary>
        /// <param name="providerCode">The Provider Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateProviderCode(string providerCode)
        {
            // Two to five letters or digits; for example, 1G passes and a six-character value
            // fails on length.
            if (providerCode.Length < 2)
            {
                return "Provider Code cannot be less than two alpha-numeric characters.";
            }

            if (providerCode.Length > 5)
            {
                return "Provider Code cannot be greater than five alpha-numeric characters.";
            }

            // Letters or digits only; for example, 1P passes and 1-P fails on '-'.
            foreach (char ch in providerCode)
            {
                if (!char.IsDigit(ch) && !char.IsLetter(ch))
                {
                    return string.Format("Provider Code contains illegal character '{0}'.  A Provider Code cannot contain any non alpha-numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Provider Locator Code and determines if is in a valid format.
        /// </summary>
        /// <param name="providerLocatorCode">The Provider Locator Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateProviderLocatorCode(string providerLocatorCode)
        {
            // Only an upper bound of 15 characters applies, so an empty string passes; null would
            // throw on Length.
            if (providerLocatorCode.Length > 15)
            {
                return "A Provider Locator Code cannot be greater than 15 characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Pseudo City Code and determines if is in a valid format.
        /// </summary>
        /// <param name="pseudoCityCode">The Pseudo City Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidatePseudoCityCode(string pseudoCityCode)
        {
            // The accepted range is 2 to 10 characters, all letters or digits; null would throw on
            // Length.
            if (pseudoCityCode.Length < 2)
            {
                return "Pseudo City Code cannot be less than two alpha-numeric characters.";
            }

            if (pseudoCityCode.Length > 10)
            {
                return "Pseudo City Code cannot be greater than five alpha-numeric characters.";
            }

            // Each character must be a letter or digit, so a value with a space, such as AB 12,
            // fails.
            foreach (char ch in pseudoCityCode)
            {
                if (!char.IsDigit(ch) && !char.IsLetter(ch))
                {
                    return string.Format("Pseudo City Code contains illegal character '{0}'.  A Pseudo City Code cannot contain any non alpha-numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Special Service Request Code and determines if is in a valid format.
        /// </summary>
        /// <param name="specialServiceRequestCode">The Special Service Request Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateSpecialServiceRequestCode(string specialServiceRequestCode)
        {
            // Exactly four characters of any kind; for example, ABCD passes, and both three- and
            // five-character values fail with the same message.
            if (specialServiceRequestCode.Length != 4)
            {
                return "The code for a Special Service Request must be four characters long.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Supplier Code and determines if is in a valid format.
        /// </summary>
        /// <param name="supplierCode">The Supplier Code to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateSupplierCode(string supplierCode)
        {
            // Two to five letters or digits, the same rule as provider codes; null is not tested.
            if (supplierCode.Length < 2)
            {
                return "Supplier Code cannot be less than two alpha-numeric characters.";
            }

            if (supplierCode.Length > 5)
            {
                return "Supplier Code cannot be greater than five alpha-numeric characters.";
            }

            // The first non-alphanumeric character ends the scan and is named in the message.
            foreach (char ch in supplierCode)
            {
                if (!char.IsDigit(ch) && !char.IsLetter(ch))
                {
                    return string.Format("Supplier Code contains illegal character '{0}'.  A Supplier Code cannot contain any non alpha-numeric characters.", ch);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Fare Rule Category and determines if is in a valid format.
        /// </summary>
        /// <param name="fareRuleCategory">The Fare Rule Category to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateFareRuleCategory(int fareRuleCategory)
        {
            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed tax Category and determines if is in a valid format.
        /// </summary>
        /// <param name="taxCategory">The tax Category to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateTaxCategory(string taxCategory)
        {
            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed ClassOfService and the cabin descriptor of that cabin supplied by the interface code.  Also receives the List&lt;ClassOfService&gt; 
        /// and the cabins descriptor of that List&lt;ClassOfService&gt; as supplied by the interface code.  Validation is a check to 
        /// see if cabin IS IN cabins.
        /// </summary>
        /// <param name="cabin">The cabin (ClassOfService) to see if IS IN cabins.</param>
        /// <param name="cabinDescriptor">The cabin descriptor of the cabin (ClassOfService) as supplied by the interface code.</param>
        /// <param name="cabins">The List&lt;ClassOfService&gt; allegedly containing cabin (ClassOfService).</param>
        /// <param name="cabinsDescriptor">The descriptor of the List&lt;ClassOfService&gt; cabins as supplied by the interface code.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateClassOfServiceNotInCollection(ClassOfService cabin, string cabinDescriptor, List<ClassOfService> cabins, string cabinsDescriptor)
        {
            // Fails when cabin IS found, so success means the cabin is absent from cabins. Items
            // are compared with ==, and a null cabins list makes Any throw ArgumentNullException.
            if (cabins.Any(cb => cb == cabin))
            {
                return string.Format(CultureInfo.CurrentCulture, "Found '{0}' cabin '{1}' in the {2} cabins collection.", cabinDescriptor, cabin, cabinsDescriptor);
            }

            return string.Empty;
        }

        /// <summary>
        /// Receives the claimed Phone number and determines if is in a valid format.
        /// </summary>
        /// <param name="phoneNumber">The Phone number to test the format of.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidatePhoneNumber(string phoneNumber)
        {
            // Only a length of 1 to 50 is enforced and characters are not checked, so a value such
            // as +1 (555) 0100 passes; null would throw on Length.
            if (phoneNumber.Length < 1)
            {
                return "Phone Number cannot be less than one numeric characters.";
            }

            if (phoneNumber.Length > 50)
            {
                return "Phone Number cannot be greater than fifty numeric characters.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates that the claimed code is indeed a code, including checking to ensure that the code is not already in the collection of codes.
        /// </summary>
        /// <param name="code">The code to validate.</param>
        /// <param name="codeDescriptor">The class that is utilize this method</param>
        /// <param name="codeType">The code type to validate.</param>
        /// <param name="codes">The collection of codes to validate an addition against.</param>
        /// <param name="maximumCollectionSize">The maximum collections size.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateForCodeCountAndDuplicates(string code, string codeDescriptor, string codeType, ICollection<string> codes, int maximumCollectionSize)
        {
            // Capacity is checked for exactly one more item. The duplicate test runs only when
            // there is room, so a full collection reports capacity even if code is already in it.
            var errors = new StringBuilder(ValidateMaximumInCollection(codes, codeDescriptor, codeType, 1, maximumCollectionSize));

            if (errors.Length == 0)
            {
                // Uses the collection's own Contains, so equality follows that collection; for a
                // List of strings it is ordinal and case-sensitive, so Y and y are distinct.
                // Example: with codes {Y, M}, a limit of 400 and code M, the count check gives 3
                // <= 400, then the duplicate message is returned.
                if (codes.Contains(code))
                {
                    errors.AppendFormat("The collection of '{0} {1}s' already contains code '{2}'.", codeDescriptor, codeType, code);
                }
            }

            return errors.ToString();
        }

        #endregion

        #region General Validation Methods

        /// <summary>
        /// Given a collection of things, determines if there is room in that collection for numberAdding amount of objects.  
        /// The method is specifically used by interface code to determine if another object(s) can be added to the collection.
        /// </summary>
        /// <typeparam name="T">The type of collection.</typeparam>
        /// <param name="collection">The collection in which to determine whether there is room for more things to be added.</param>
        /// <param name="collectionDescriptor">The descriptor of the collection, use by the method to add context to the returned error message.</param>
        /// <param name="collectionType">The type of collection.</param>
        /// <param name="numberAdding">The number of things allegedly going to be added to the collection.</param>
        /// <param name="maximumCollectionSize">The size at which further additions are determined to be inviable to the collection.</param>
        /// <returns>If the method returns a non-null and non empty string, this means validation failed and the 
        /// nature of the failure is given in the string; if it is a null or string.Empty, 
        /// validation passed and all is well.</returns>
        internal static string ValidateMaximumInCollection<T>(this ICollection<T> collection, string collectionDescriptor, string collectionType, int numberAdding, int maximumCollectionSize)
        {
            // Passes while Count plus numberAdding stays within the maximum, inclusive. For
            // example, Count 399 adding 1 with a maximum of 400 gives 400 and passes, while Count
            // 400 gives 401 and fails. As an extension method it can be called on the collection
            // itself, and a null collection throws on Count.
            if (collection.Count + numberAdding <= maximumCollectionSize)
            {
                return string.Empty;
            }
            else
            {
                // The message reports the limit, the requested count and the current count in that
                // order, each turned to text with ToString before formatting.
                return string.Format(CultureInfo.CurrentCulture, "The {0} {1} collection will only accept up to a maximum of '{2}' items.  The number requested to add is '{3}' and the current amount in the collection is '{4}'.", collectionDescriptor, collectionType, maximumCollectionSize.ToString(), numberAdding.ToString(), collection.Count.ToString());
            }
        }

        #endregion
    }
}
