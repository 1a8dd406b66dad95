/*
 * Builds the XML "Item" elements of a booking-file request that add, change or delete addresses,
 * email comments, frequent-flyer cards, cross-accrual entries, passenger names and name remarks.
 * Each method appends its items under the passed item array node through XmlExtensions.AddNode, so
 * items appear in the order the methods are called. Each item carries a DataBlkInd code and a
 * qualifier element holding an EditTypeInd value. The address methods share BuildAddress, which
 * flattens an Address into one delimited string whose delimiters follow the apolloMode flag.
 * AppendPassenger stores the passenger's name numbers on the Person, and the frequent-flyer,
 * cross-accrual and delete methods read those numbers back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>
        /// Builds the adress.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="builder">The builder.</param>
        /// <param name="fieldDelimiter">The field delimiter.</param>
        /// <param name="addressDelimiter">The address delimiter.</param>
        /// <param name="isDeliveryAddress">True if address delivery address</param>
        private static void BuildAddress(Address address, StringBuilder builder, string fieldDelimiter, string addressDelimiter, bool isDeliveryAddress)
        {
            // Writes into the builder the caller passes, so a name already appended stays in
            // front. Each field that is present starts with fieldDelimiter, and null, empty or
            // whitespace-only fields are skipped with no empty slot left. Example with "*": Street
            // "1 MAIN ST", no optional lines, no state, city "LONDON" give "*1 MAIN ST*LONDON"
            // before the country and postal parts.
            if (!string.IsNullOrWhiteSpace(address.Street))
            {
                builder.Append(fieldDelimiter);
                builder.Append(address.Street);
            }

            if (!string.IsNullOrWhiteSpace(address.OptionalLine1))
            {
                // When a state is present, an optional line is joined to the part before it with a
                // single space instead of opening a new field. Example: Street "1 MAIN ST",
                // OptionalLine1 "APT 4" and State "NY" give "*1 MAIN ST APT 4", while the same
                // address with no state gives "*1 MAIN ST*APT 4".
                if (!string.IsNullOrWhiteSpace(address.State))
                {
                    builder.Append(" " + address.OptionalLine1);
                }
                else
                {
                    builder.Append(fieldDelimiter);
                    builder.Append(address.OptionalLine1);
                }
            }

            if (!string.IsNullOrWhiteSpace(address.OptionalLine2))
            {
                if (!string.IsNullOrWhiteSpace(address.State))
                {
                    builder.Append(" " + address.OptionalLine2);
                }
                else
                {
                    builder.Append(fieldDelimiter);
                    builder.Append(address.OptionalLine2);
                }
            }

            // Follows the same state-dependent joining, so all three optional lines share one
            // field when a state is set.
            if (!string.IsNullOrWhiteSpace(address.OptionalLine3))
            {
                if (!string.IsNullOrWhiteSpace(address.State))
                {
                    builder.Append(" " + address.OptionalLine3);
                }
                else
                {
                    builder.Append(fieldDelimiter);
                    builder.Append(address.OptionalLine3);
                }
            }

            if (!string.IsNullOrWhiteSpace(address.CityAndCountry))
            {
                builder.Append(fieldDelimiter);
                // The value may hold a colon-separated pair. With at least one colon, only the
                // element at index 1 is written, so "A:B" writes "B" and "A:B:C" also writes "B".
                // With no colon the whole value is written.
                string[] cityCounryPair = address.CityAndCountry.Split(':');
                if (cityCounryPair.Length > 1)
                {
                    var city = cityCounryPair[1];
                    builder.Append(city);
                }
                else 
                {
                    var city = cityCounryPair[0];
                    builder.Append(city);
                }
            }

            // The state gets its own field after the city. Its presence also decides, above,
            // whether the optional lines were space-joined.
            if (!string.IsNullOrWhiteSpace(address.State))
            {
                builder.Append(fieldDelimiter);
                builder.Append(address.State);
            }

            var countryCode = address.CountryCode;
            // Country code and postal code share one field. A single delimiter is written when
            // either one is present, and none when both are blank.
            if (!string.IsNullOrWhiteSpace(countryCode) || !string.IsNullOrWhiteSpace(address.PostalCode))
            {
                builder.Append(fieldDelimiter);
            }

            if (!string.IsNullOrWhiteSpace(countryCode))
            {
                builder.Append(countryCode);
            }

            if (!string.IsNullOrWhiteSpace(address.PostalCode))
            {
                // Between the country code and the postal code, a delivery address puts a full
                // fieldDelimiter and any other address puts a space. The addressDelimiter prefix
                // always comes before the postal code. Example with "@" and "Z/": CountryCode "US"
                // and PostalCode "10001" give "@US@Z/10001" for delivery and "@US Z/10001"
                // otherwise. With no country code the result is "@Z/10001".
                if (!string.IsNullOrWhiteSpace(countryCode))
                {
                    builder.Append(isDeliveryAddress ? fieldDelimiter : " ");
                }

                builder.Append(addressDelimiter);
                builder.Append(address.PostalCode);
            }
        }

        /// <summary>
        /// Appends the delivery address.
        /// </summary>
        /// <param name="address">The delivery address.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="apolloMode">True if address is for apollo.</param>
        private static void AppendDeliveryAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            // Adds one Item whose whole delivery address is a single DeliveryAddr text: the name
            // when it is not blank, then the BuildAddress output with isDeliveryAddress true.
            // Example: name "SMITH" and street "1 MAIN ST", with apolloMode false, start the text
            // as "SMITH*1 MAIN ST".
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "D");
            var deliveryAddrQualNode = XmlExtensions.AddNode(itemNode, "DeliveryAddrQual");
            XmlExtensions.AddNode(deliveryAddrQualNode, "EditTypeInd", "A");
            var addChgQualNode = XmlExtensions.AddNode(deliveryAddrQualNode, "AddChgQual");

            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(address.Name))
            {
                builder.Append(address.Name);
            }

            // apolloMode picks the delimiter pair, "@" with "Z/" when true and "*" with "P/" when
            // false. ModifyAddress and ModifyDeliveryAddress make the same choice, so all address
            // texts of one mode share the same separators.
            if (apolloMode)
            {
                BuildAddress(address, builder, "@", "Z/", true);
            }
            else
            {
                BuildAddress(address, builder, "*", "P/", true);
            }

            XmlExtensions.AddNode(addChgQualNode, "DeliveryAddr", builder.ToString());
        }

        /// <summary>
        /// Create the delete address.
        /// </summary>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void DeleteAddress(XmlNode itemArrayNode)
        {
            // Writes only the indicator and EditTypeInd under AddrQual, with no address text, so
            // no Address object is needed. DataBlkInd and the AddrQual element match
            // ModifyAddress, and only the EditTypeInd value differs.
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "W");
            var addrQualNode = XmlExtensions.AddNode(itemNode, "AddrQual");
            XmlExtensions.AddNode(addrQualNode, "EditTypeInd", "D");
        }

        /// <summary>
        /// Deletes the delivery address.
        /// </summary>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void DeleteDeliveryAddress(XmlNode itemArrayNode)
        {
            // Mirrors AppendDeliveryAddress and ModifyDeliveryAddress in DataBlkInd and qualifier
            // element. It differs in its EditTypeInd value and in having no AddChgQual child or
            // address text.
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "D");
            var deliveryAddrQualNode = XmlExtensions.AddNode(itemNode, "DeliveryAddrQual");
            XmlExtensions.AddNode(deliveryAddrQualNode, "EditTypeInd", "D");
        }

        /// <summary>
        /// Modifies the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="apolloMode">True if apollo mode address.</param>
        private static void ModifyAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            // Builds the same name-plus-address text as AppendDeliveryAddress but passes
            // isDeliveryAddress false, so the postal code follows the country code after a space.
            // The text goes into Addr under AddChgAddr inside AddrQual.
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "W");
            var addrQualNode = XmlExtensions.AddNode(itemNode, "AddrQual");
            XmlExtensions.AddNode(addrQualNode, "EditTypeInd", "C");
            var addChgAddrNode = XmlExtensions.AddNode(addrQualNode, "AddChgAddr");

            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(address.Name))
            {
                builder.Append(address.Name);
            }

            if (apolloMode)
            {
                BuildAddress(address, builder, "@", "Z/", false);
            }
            else
            {
                BuildAddress(address, builder, "*", "P/", false);
            }

            XmlExtensions.AddNode(addChgAddrNode, "Addr", builder.ToString());
        }

        /// <summary>
        /// Appends the email comment.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendEmailComment(BookingFileEmailAddress address, XmlNode itemArrayNode)
        {
            // Adds one Item per call. The entry's Number becomes LineNum, formatted with invariant
            // number info so the digits do not depend on the current culture, and Comment becomes
            // EmailData with Type "C".
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "R");
            var emailQualNode = XmlExtensions.AddNode(itemNode, "EmailQual");
            XmlExtensions.AddNode(emailQualNode, "EditTypeInd", "A");
            var addQualNode = XmlExtensions.AddNode(emailQualNode, "AddQual");
            XmlExtensions.AddNode(addQualNode, "LineNum", address.Number.ToString(NumberFormatInfo.InvariantInfo));
            XmlExtensions.AddNode(addQualNode, "Type", "C");
            XmlExtensions.AddNode(addQualNode, "EmailData", address.Comment);
        }

        /// <summary>
        /// Modifies the email comment.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void ModifyEmailComment(BookingFileEmailAddress address, XmlNode itemArrayNode)
        {
            // Builds the same fields as AppendEmailComment but uses a different EditTypeInd value
            // and wraps them in ChgQual instead of AddQual.
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "R");
            var emailQualNode = XmlExtensions.AddNode(itemNode, "EmailQual");
            XmlExtensions.AddNode(emailQualNode, "EditTypeInd", "C");
            var changeQualNode = XmlExtensions.AddNode(emailQualNode, "ChgQual");
            XmlExtensions.AddNode(changeQualNode, "LineNum", address.Number.ToString(NumberFormatInfo.InvariantInfo));
            XmlExtensions.AddNode(changeQualNode, "Type", "C");
            XmlExtensions.AddNode(changeQualNode, "EmailData", address.Comment);
        }

        /// <summary>
        /// Modifies the delivery address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="apolloMode">True if address is apollo mode.</param>
        private static void ModifyDeliveryAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            // Matches AppendDeliveryAddress except for the EditTypeInd value and the name test.
            // IsNullOrEmpty here lets a whitespace-only name into the text, while
            // AppendDeliveryAddress skips it.
            var itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "D");
            var deliveryAddrQualNode = XmlExtensions.AddNode(itemNode, "DeliveryAddrQual");
            XmlExtensions.AddNode(deliveryAddrQualNode, "EditTypeInd", "C");
            var addChgQualNode = XmlExtensions.AddNode(deliveryAddrQualNode, "AddChgQual");

            StringBuilder builder = new StringBuilder();
            if (!string.IsNullOrEmpty(address.Name))
            {
                builder.Append(address.Name);
            }
            
            if (apolloMode)
            {
                BuildAddress(address, builder, "@", "Z/", true);
            }
            else
            {
                BuildAddress(address, builder, "*", "P/", true);
            }

            XmlExtensions.AddNode(addChgQualNode, "DeliveryAddr", builder.ToString());
        }

        /// <summary>
        /// Appends the frequent flyer card.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="isApollo">True if mode is apollo.</param>
        private static void AppendFrequentFlyerCard(FrequentFlyer frequentFlyer, Person passenger, XmlNode itemArrayNode, bool isApollo)
        {
            // The passenger is identified by three two-digit, zero-padded numbers read from the
            // Person, which AppendPassenger sets. Example: LastNameNumber 3 is written as "03",
            // and a value of 100 or more prints all its digits.
            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "M");

            XmlNode freqCustQualNode = XmlExtensions.AddNode(itemNode, "FreqCustQual");
            XmlExtensions.AddNode(freqCustQualNode, "EditTypeInd", "A");

            XmlNode addChgQualNode = XmlExtensions.AddNode(freqCustQualNode, "AddQual");

            XmlExtensions.AddNode(addChgQualNode, "LNameID", passenger.LastNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            // When isApollo is true, PsgrNum is fixed to "01" instead of the passenger's
            // FirstNameNumber.
            XmlExtensions.AddNode(addChgQualNode, "PsgrNum", isApollo ? "01" : passenger.FirstNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(addChgQualNode, "AbsNameNum", passenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));

            StringBuilder freqCustNum = new StringBuilder();

            // With isApollo true, the card number is the airline code plus the number, prefixed
            // with "@" when the cross-accrual list is not empty, and no cross-accrual codes are
            // written here. Example: code "XX", number "123" and one cross-accrual entry give
            // "@XX123". Without an airline only the number is written.
            if (isApollo)
            {
                if (frequentFlyer.Airline != null)
                {
                    if (frequentFlyer.CrossAccrual != null && frequentFlyer.CrossAccrual.Count > 0)
                    {
                        freqCustNum.Append("@" + frequentFlyer.Airline.Code + frequentFlyer.Number);
                    }
                    else
                    {
                        freqCustNum.Append(frequentFlyer.Airline.Code + frequentFlyer.Number);
                    }   
                }
                else
                {
                    freqCustNum.Append(frequentFlyer.Number);
                }
            }
            else
            {
                // With isApollo false, each cross-accrual code that is not empty follows the card
                // number after a slash, in list order. Example: "XX123" plus codes "YY" and "ZZ"
                // gives "XX123/YY/ZZ".
                if (frequentFlyer.Airline != null)
                {
                    freqCustNum.Append(frequentFlyer.Airline.Code + frequentFlyer.Number);
                }
                else
                {
                    freqCustNum.Append(frequentFlyer.Number);
                }

                if (frequentFlyer.CrossAccrual != null && frequentFlyer.CrossAccrual.Count > 0)
                {
                    foreach (AirVendor crossAccrual in frequentFlyer.CrossAccrual.Where(crossAccrual => !string.IsNullOrEmpty(crossAccrual.Code)))
                    {
                        freqCustNum.Append("/" + crossAccrual.Code);
                    }
                }
            }

            XmlExtensions.AddNode(addChgQualNode, "FreqCustNum", freqCustNum.ToString());
        }

        /// <summary>
        /// Deletes the frequent flyer card.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void DeleteFrequentFlyerCard(FrequentFlyer frequentFlyer, Person passenger, XmlNode itemArrayNode)
        {
            // Identifies the card by the passenger numbers plus the airline code in FreqCustV; the
            // card number itself is not sent. frequentFlyer.Airline is read without a null test,
            // so the card must have an airline. PsgrNum always uses FirstNameNumber here, whatever
            // the mode.
            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "M");

            XmlNode freqCustQualNode = XmlExtensions.AddNode(itemNode, "FreqCustQual");
            XmlExtensions.AddNode(freqCustQualNode, "EditTypeInd", "D");

            XmlNode deleteQualNode = XmlExtensions.AddNode(freqCustQualNode, "DeleteQual");

            XmlExtensions.AddNode(deleteQualNode, "LNameID", passenger.LastNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(deleteQualNode, "PsgrNum", passenger.FirstNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(deleteQualNode, "AbsNameNum", passenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));

            XmlNode freqCustVaryNode = XmlExtensions.AddNode(deleteQualNode, "FreqCustVAry");
            XmlExtensions.AddNode(freqCustVaryNode, "FreqCustV", frequentFlyer.Airline.Code);
            freqCustQualNode.AppendChild(deleteQualNode);
        }

        /// <summary>
        /// Modifies the frequent frequent card.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="isApollo">True if mode is apollo.</param>
        private static void ModifyFrequentFlyerCard(FrequentFlyer frequentFlyer, Person passenger, XmlNode itemArrayNode, bool isApollo)
        {
            // Unlike AppendFrequentFlyerCard, PsgrNum always comes from FirstNameNumber, and the
            // card number never gets an "@" prefix.
            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "M");

            XmlNode freqCustQualNode = XmlExtensions.AddNode(itemNode, "FreqCustQual");
            XmlExtensions.AddNode(freqCustQualNode, "EditTypeInd", "C");

            XmlNode addChgQual = XmlExtensions.AddNode(freqCustQualNode, "AddQual");

            XmlExtensions.AddNode(addChgQual, "LNameID", passenger.LastNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(addChgQual, "PsgrNum", passenger.FirstNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(addChgQual, "AbsNameNum", passenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));

            StringBuilder freqCustNum = new StringBuilder();

            if (frequentFlyer.Airline != null)
            {
                freqCustNum.Append(frequentFlyer.Airline.Code + frequentFlyer.Number);
            }
            else
            {
                freqCustNum.Append(frequentFlyer.Number);
            }

            // With isApollo false, cross-accrual codes go inline after slashes. With isApollo
            // true, the card number is left plain, and AppendCrossAccrual adds one further Item
            // per vendor after this Item in itemArrayNode.
            if (!isApollo)
            {
                if (frequentFlyer.CrossAccrual != null && frequentFlyer.CrossAccrual.Count > 0)
                {
                    foreach (AirVendor crossAccrual in frequentFlyer.CrossAccrual.Where(crossAccrual => !string.IsNullOrEmpty(crossAccrual.Code)))
                    {
                        freqCustNum.Append("/" + crossAccrual.Code);
                    }
                }

                XmlExtensions.AddNode(addChgQual, "FreqCustNum", freqCustNum.ToString());
            }
            else
            {
                XmlExtensions.AddNode(addChgQual, "FreqCustNum", freqCustNum.ToString());

                if (frequentFlyer.CrossAccrual != null && frequentFlyer.CrossAccrual.Count > 0)
                {
                    AppendCrossAccrual(frequentFlyer, passenger, itemArrayNode);
                }
            }
        }

        /// <summary>
        /// Appends the cross accrual.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void AppendCrossAccrual(FrequentFlyer frequentFlyer, Person passenger, XmlNode itemArrayNode)
        {
            // Adds one Item per vendor in list order, each with the same passenger numbers.
            // FreqFlyerNum is the vendor code plus the card's number, so vendors "YY" and "ZZ"
            // with number "123" give "YY123" and "ZZ123". Unlike the inline paths, vendors with
            // empty codes are not filtered out.
            foreach (AirVendor crossAccrual in frequentFlyer.CrossAccrual)
            {
                XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
                XmlExtensions.AddNode(itemNode, "DataBlkInd", "MC");

                XmlNode crossAccrualQualNode = XmlExtensions.AddNode(itemNode, "CrossAccrualQual");
                XmlExtensions.AddNode(crossAccrualQualNode, "EditTypeInd", "A");

                XmlNode addChgQualNode = XmlExtensions.AddNode(crossAccrualQualNode, "AddQual");

                XmlExtensions.AddNode(addChgQualNode, "LNameID", passenger.LastNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                XmlExtensions.AddNode(addChgQualNode, "PsgrNum", passenger.FirstNameNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                XmlExtensions.AddNode(addChgQualNode, "AbsNameNum", passenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                XmlExtensions.AddNode(addChgQualNode, "FreqFlyerNum", crossAccrual.Code + frequentFlyer.Number);
            }
        }

        /// <summary>
        /// Pattern (P-C01 DOB01JAN00)/2AA
        /// </summary>
        /// <param name="passenger">Passenger</param>
        /// <returns>child remark</returns>
        private static string FormatChildRemarks(Person passenger)
        {
            // Builds a new code only when there is no remark, or the remark already starts with
            // "P-C" after leading spaces, and an age exists. The code is "P-C" plus the
            // zero-padded age, then " DOB" plus the birth date in upper-case ddMMMyy when a date
            // of birth is known. Example: age 7 with a known date gives "P-C07 DOB" followed by
            // seven date characters.
            string modified = string.Empty;
            if ((string.IsNullOrEmpty(passenger.NameRemark) || passenger.NameRemark.TrimStart().StartsWith("P-C")) && passenger.Age != null)
            {
                modified = "P-C" + passenger.Age.Value.ToString("00", CultureInfo.InvariantCulture.NumberFormat);
                if (passenger.DateOfBirth != null)
                {
                    modified += " DOB" + passenger.DateOfBirth.Value.ToString("ddMMMyy", CultureInfo.InvariantCulture.DateTimeFormat).ToUpper(CultureInfo.InvariantCulture);
                }
            }
            // When the old remark carries a date of birth, its first characters are replaced by
            // the newly built code and the rest is kept as the remainder. The old code is assumed
            // to have the same length as the new one. A remark without "DOB" is dropped when a new
            // code was built, and kept as it is when none was built.
            string remainder = !string.IsNullOrEmpty(passenger.NameRemark) && (passenger.NameRemark.Contains("DOB") || modified.Length == 0) ? passenger.NameRemark.Substring(modified.Length).TrimEnd() : string.Empty;

            // Example: the new code is 16 characters long ("P-C07" is 5, " DOB" is 4, the date is
            // 7). An old remark of the same form followed by "/2AA" keeps "/2AA" from index 16.
            // With no age, nothing is built and the whole old remark is returned, trimmed at the
            // end.
            return string.Format("{0}{1}", modified, remainder);
        }

        /// <summary>
        /// Appends the passenger.
        /// </summary>
        /// <param name="passenger">The passenger.</param>
        /// <param name="passengerNumber">The passenger number.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        /// <param name="isApollo">True if mode is apollo.</param>
        private static void AppendPassenger(Person passenger, int passengerNumber, XmlNode itemArrayNode, bool isApollo)
        {
            // Changes the Person as a side effect. The passed number is stored and later read back
            // by the frequent-flyer, cross-accrual and delete methods.
            passenger.PassengerNumber = passengerNumber;

            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "N");

            XmlNode nameQualNode = XmlExtensions.AddNode(itemNode, "NameQual");
            XmlExtensions.AddNode(nameQualNode, "EditTypeInd", "A");
            XmlExtensions.AddNode(nameQualNode, "EditTypeIndAppliesTo");
            XmlNode addChgNameRmkQual = XmlExtensions.AddNode(nameQualNode, "AddChgNameRmkQual");

            // Infants get NameType "I". Every other type gets an empty NameType element, so the
            // element is always present.
            if (passenger.PassengerType == PassengerType.Infant)
            {
                XmlExtensions.AddNode(addChgNameRmkQual, "NameType", "I");
            }
            else
            {
                XmlExtensions.AddNode(addChgNameRmkQual, "NameType");
            }

            // All three numbers are set to the same value, so later items identify this passenger
            // by that one number in LNameID, PsgrNum and AbsNameNum.
            passenger.LastNameNumber = passengerNumber;
            passenger.FirstNameNumber = passengerNumber;
            passenger.PassengerNumber = passengerNumber;

            XmlExtensions.AddNode(addChgNameRmkQual, "LNameID", passengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            // The last name is upper-cased with the invariant culture, so LastName must not be
            // null.
            XmlExtensions.AddNode(addChgNameRmkQual, "LName", passenger.LastName.ToUpper(CultureInfo.InvariantCulture));

            XmlNode nameTypeQualNode = XmlExtensions.AddNode(addChgNameRmkQual, "NameTypeQual");

            XmlNode fNameArrayNode = XmlExtensions.AddNode(nameTypeQualNode, "FNameAry");
            XmlNode fNameItemNode = XmlExtensions.AddNode(fNameArrayNode, "FNameItem");

            // First name, middle name and prefix are joined in that order with single spaces, so a
            // missing part leaves a double space. Example: "Anna", no middle name and "MRS" become
            // "ANNA  MRS" after upper-casing.
            var firstName = $"{passenger.FirstName} {passenger.MiddleName} {passenger.Prefix}";

            XmlExtensions.AddNode(fNameItemNode, "AbsNameNum", passengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
            XmlExtensions.AddNode(fNameItemNode, "FName", !string.IsNullOrEmpty(firstName) ? firstName.ToUpper(CultureInfo.InvariantCulture) : string.Empty);

            // With isApollo false, the remark goes into FNameRmk on the first-name item; with
            // isApollo true, it goes into LNameRmk on the surname qualifier. Precedence is the
            // same in both: an infant with a date of birth gets only the ddMMMyy date, a child
            // with a date of birth gets FormatChildRemarks, and anyone else gets a non-empty
            // NameRemark. A child without a date of birth falls through to the plain remark.
            if (!isApollo)
            {
                if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                {
                    XmlExtensions.AddNode(fNameItemNode, "FNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", CultureInfo.InvariantCulture.DateTimeFormat).ToUpper(CultureInfo.InvariantCulture));
                }
                else if (passenger.PassengerType == PassengerType.Child && passenger.DateOfBirth != null)
                {
                    XmlExtensions.AddNode(fNameItemNode, "FNameRmk", FormatChildRemarks(passenger));
                }
                else if (!string.IsNullOrEmpty(passenger.NameRemark))
                {
                    XmlExtensions.AddNode(fNameItemNode, "FNameRmk", passenger.NameRemark);
                }
            }
            else
            {
                if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                {
                    XmlExtensions.AddNode(addChgNameRmkQual, "LNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", CultureInfo.InvariantCulture.DateTimeFormat).ToUpper(CultureInfo.InvariantCulture));
                }
                else if (passenger.PassengerType == PassengerType.Child && passenger.DateOfBirth != null)
                {
                    XmlExtensions.AddNode(addChgNameRmkQual, "LNameRmk", FormatChildRemarks(passenger));
                }
                else if (!string.IsNullOrEmpty(passenger.NameRemark))
                {
                    XmlExtensions.AddNode(addChgNameRmkQual, "LNameRmk", passenger.NameRemark);
                }
            }
        }

        /// <summary>
        /// Deletes the passenger.
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void DeletePassengers(ICollection<Person> persons, XmlNode itemArrayNode)
        {
            // One Item covers the whole collection as a range. StartNameDelRange is the first
            // person's PassengerNumber and, for more than one person, EndNameDelRange is the last
            // person's number, both two-digit. Only the first and last entries are read, so the
            // range follows the collection order. Example: persons numbered 2, 3 and 4 give "02"
            // to "04". An empty collection still writes the Item, with no range.
            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "N");

            XmlNode nameQualNode = XmlExtensions.AddNode(itemNode, "NameQual");
            XmlExtensions.AddNode(nameQualNode, "EditTypeInd", "D");
            XmlExtensions.AddNode(nameQualNode, "EditTypeIndAppliesTo");
            XmlNode deleteQualNode = XmlExtensions.AddNode(nameQualNode, "DeleteQual");
            XmlExtensions.AddNode(deleteQualNode, "NameType", "D");

            var firstPassenger = persons.FirstOrDefault();
            if (firstPassenger != null)
            {
                // If you are deleting more than one name, StartNameDelRange and EndNameDelRange must be used.
                XmlExtensions.AddNode(deleteQualNode, "StartNameDelRange", firstPassenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                if (persons.Count > 1)
                {
                    var lastPassenger = persons.LastOrDefault();
                    if (lastPassenger != null)
                        XmlExtensions.AddNode(deleteQualNode, "EndNameDelRange", lastPassenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                }
            }
        }

        /// <summary>
        /// Deletes the name remarks.
        /// </summary>
        /// <param name="persons">The persons.</param>
        /// <param name="itemArrayNode">The item array node.</param>
        private static void DeletePassengersNameRemark(ICollection<Person> persons, XmlNode itemArrayNode)
        {
            // Uses the same first-to-last range logic as DeletePassengers. It differs in setting
            // EditTypeIndAppliesTo to "R" and leaving NameType empty instead of "D".
            XmlNode itemNode = XmlExtensions.AddNode(itemArrayNode, "Item");
            XmlExtensions.AddNode(itemNode, "DataBlkInd", "N");

            XmlNode nameQualNode = XmlExtensions.AddNode(itemNode, "NameQual");
            XmlExtensions.AddNode(nameQualNode, "EditTypeInd", "D");
            XmlExtensions.AddNode(nameQualNode, "EditTypeIndAppliesTo", "R");
            XmlNode deleteQualNode = XmlExtensions.AddNode(nameQualNode, "DeleteQual");
            XmlExtensions.AddNode(deleteQualNode, "NameType");

            var firstPassenger = persons.FirstOrDefault();
            if (firstPassenger != null)
            {
                // The name string which contains the range of PNRs that the command will modify. 
                // If you are modifying more than one name, StartNameDelRange and EndNameDelRange 
                // must be used. 
                XmlExtensions.AddNode(deleteQualNode, "StartNameDelRange", firstPassenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                if (persons.Count > 1)
                {
                    var lastPassenger = persons.LastOrDefault();
                    if (lastPassenger != null)
                        XmlExtensions.AddNode(deleteQualNode, "EndNameDelRange", lastPassenger.PassengerNumber.ToString("00", CultureInfo.InvariantCulture.NumberFormat));
                }
            }
        }
    }
}
