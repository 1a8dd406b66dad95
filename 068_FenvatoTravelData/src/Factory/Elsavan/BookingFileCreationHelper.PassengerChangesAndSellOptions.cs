/*
 * Builds XML request fragments for a booking file by appending child elements, through the AddNode
 * extension, under an array node that the caller supplies. Passenger name changes, name-remark
 * edits, phone add/delete/change and ticketing entries each append one "Item" element. In that
 * Item, DataBlkInd ("N", "P" or "T") selects the data block and EditTypeInd selects add, change or
 * delete. Hotel sell options start in AddHotelOptionalData and pass through a chain of helpers.
 * Each helper tests one group of HotelBookingParameters and emits ID/Contents pairs through
 * AddSingleHotelOptionalElement, so the order of the calls fixes the order of fields in the
 * output. Apart from reading NameMaxLength, these methods touch no shared state and only append to
 * the node they are given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Properties;

namespace Fenvato.TravelData.Factory.Elsavan
{
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>
        /// Appends one name-change Item (EditTypeInd "C") for a group of passengers who share a
        /// last name. The first passenger supplies NameType, LNameID and LName, and every passenger
        /// then adds its own FNameItem. EditTypeIndAppliesTo carries a resource value only when
        /// onlyForRestrictedCarrierNameChange is true, and is an empty string otherwise. The
        /// isApollo flag decides whether remarks go into each FNameItem or onto the shared name
        /// qualifier.
        /// </summary>
        private static void ModifyPassengersInformation(IEnumerable<Person> passengers, XmlNode itemArrayNode, bool isApollo, bool onlyForRestrictedCarrierNameChange = false)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "N");
            var nameQualNode = itemNode.AddNode("NameQual");
            nameQualNode.AddNode("EditTypeInd", "C");
            nameQualNode.AddNode("EditTypeIndAppliesTo", onlyForRestrictedCarrierNameChange ? NonLocalizableResources.VALUE_FOR_NAME_CHANGE_RESTRICTED_CARRIER : string.Empty);
            var addChgNameRmkQualNode = nameQualNode.AddNode("AddChgNameRmkQual");
            var person = passengers.FirstOrDefault();
            // Only the first passenger decides the group's NameType, so a group led by an infant
            // is marked "I" as a whole.
            if (person != null && person.PassengerType == PassengerType.Infant)
            {
                addChgNameRmkQualNode.AddNode("NameType", "I");
            }
            else
            {
                // NameType is added here with no value given, for any first passenger who is not
                // an infant and also when the sequence is empty.
                addChgNameRmkQualNode.AddNode("NameType");
            }

            // The "00" format pads to at least two digits with invariant digits, so last-name
            // number 3 becomes "03" and 12 stays "12".
            addChgNameRmkQualNode.AddNode("LNameID", passengers.FirstOrDefault().LastNameNumber.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo));
            // Upper-casing with the invariant culture keeps letters from being changed by
            // culture-specific casing rules, such as the Turkish dotted and dotless i.
            addChgNameRmkQualNode.AddNode("LName", passengers.FirstOrDefault().LastName.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            var nameTypeQualNode = addChgNameRmkQualNode.AddNode("NameTypeQual");
            var fNameAryNode = nameTypeQualNode.AddNode("FNameAry");
            foreach (var passenger in passengers)
            {
                var fNameItemNode = fNameAryNode.AddNode("FNameItem");
                // FirstNameNumber is passed as it is here, while AbsNameNum on the next line is
                // padded to two digits.
                fNameItemNode.AddNode("PsgrNum", passenger.FirstNameNumber);
                fNameItemNode.AddNode("AbsNameNum", passenger.PassengerNumber.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo));
                // First name, middle name and prefix are joined with single spaces, and a null
                // argument formats as empty. A passenger with no middle name therefore yields two
                // adjacent spaces, e.g. "JOHN  MR" after upper-casing.
                var fullName = string.Format("{0} {1} {2}", passenger.FirstName, passenger.MiddleName, passenger.Prefix);
                fNameItemNode.AddNode("FName", fullName.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                // For non-Apollo requests, each passenger's remark is a FNameRmk inside that
                // passenger's own FNameItem.
                if (!isApollo)
                {
                    // At most one remark is written per passenger, checked in this order: an
                    // infant's birth date, then a child's formatted age, then any non-null
                    // NameRemark. The date is two-digit day, upper-cased three-letter invariant
                    // month name and two-digit year.
                    if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                    {
                        fNameItemNode.AddNode("FNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (passenger.PassengerType == PassengerType.Child && passenger.Age != null)
                    {
                        fNameItemNode.AddNode("FNameRmk", FormatChildRemarks(passenger));
                    }
                    else if (passenger.NameRemark != null)
                    {
                        // Only null is filtered here, so an empty NameRemark still produces an
                        // FNameRmk element. ModifyPassengersNameRemarks skips empty remarks
                        // instead.
                        fNameItemNode.AddNode("FNameRmk", passenger.NameRemark);
                    }

                    continue;
                }
                else
                {
                    // For Apollo, remarks go onto AddChgNameRmkQual as LNameRmk after
                    // NameTypeQual. Each passenger with a remark adds another LNameRmk sibling
                    // under that one parent, rather than inside an FNameItem.
                    if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (passenger.PassengerType == PassengerType.Child && passenger.Age != null)
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", FormatChildRemarks(passenger));
                    }
                    else if (passenger.NameRemark != null)
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", passenger.NameRemark);
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Appends one Item that changes name remarks only: EditTypeInd "C" with
        /// EditTypeIndAppliesTo "R". For Apollo, each passenger repeats an LNameID, LName,
        /// NameTypeQual and optional LNameRmk set under the same qualifier, so two passengers give
        /// two sets. For other systems, each passenger gets its own NameTypeQual/FNameAry/FNameItem
        /// chain, holding padded numbers and the remark.
        /// </summary>
        public static void ModifyPassengersNameRemarks(IEnumerable<Person> passengers, XmlNode itemArrayNode, bool isApollo)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "N");
            var nameQualNode = itemNode.AddNode("NameQual");
            nameQualNode.AddNode("EditTypeInd", "C");
            nameQualNode.AddNode("EditTypeIndAppliesTo", "R");
            var addChgNameRmkQualNode = nameQualNode.AddNode("AddChgNameRmkQual");
            var person = passengers.FirstOrDefault();

            // As in ModifyPassengersInformation, the first passenger alone decides whether the
            // Item is marked as infant.
            if (person != null && person.PassengerType == PassengerType.Infant)
            {
                addChgNameRmkQualNode.AddNode("NameType", "I");
            }
            else
            {
                addChgNameRmkQualNode.AddNode("NameType");
            }

            foreach (var passenger in passengers)
            {
                if (isApollo)
                {
                    // LNameID comes from the first passenger on every pass of the loop, so every
                    // repeated set carries the same last-name number.
                    addChgNameRmkQualNode.AddNode("LNameID", passengers.FirstOrDefault().LastNameNumber.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo));
                    // LName and NameTypeQual are added with no value given; only the remark that
                    // follows carries data.
                    addChgNameRmkQualNode.AddNode("LName");
                    addChgNameRmkQualNode.AddNode("NameTypeQual");

                    if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (passenger.PassengerType == PassengerType.Child && passenger.Age != null)
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", FormatChildRemarks(passenger));
                    }
                    else if (!string.IsNullOrEmpty(passenger.NameRemark))
                    {
                        addChgNameRmkQualNode.AddNode("LNameRmk", passenger.NameRemark);
                    }

                    continue;
                }
                else
                {
                    var nameTypeQualNode = addChgNameRmkQualNode.AddNode("NameTypeQual");
                    var fNameAryNode = nameTypeQualNode.AddNode("FNameAry");
                    var fNameItemNode = fNameAryNode.AddNode("FNameItem");

                    // Both numbers are padded to two invariant digits here, e.g. first-name number
                    // 1 becomes "01".
                    fNameItemNode.AddNode("PsgrNum", passenger.FirstNameNumber.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo));
                    fNameItemNode.AddNode("AbsNameNum", passenger.PassengerNumber.ToString("00", System.Globalization.NumberFormatInfo.InvariantInfo));
                    // FName is added with no value given, since this edit targets the remark and
                    // not the name.
                    fNameItemNode.AddNode("FName");

                    if (passenger.PassengerType == PassengerType.Infant && passenger.DateOfBirth != null)
                    {
                        fNameItemNode.AddNode("FNameRmk", passenger.DateOfBirth.Value.ToString("ddMMMyy", System.Globalization.DateTimeFormatInfo.InvariantInfo).ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    else if (passenger.PassengerType == PassengerType.Child && passenger.Age != null)
                    {
                        fNameItemNode.AddNode("FNameRmk", FormatChildRemarks(passenger));
                    }
                    else if (!string.IsNullOrEmpty(passenger.NameRemark))
                    {
                        fNameItemNode.AddNode("FNameRmk", passenger.NameRemark);
                    }

                    continue;
                }
            }
        }

        /// <summary>
        /// Appends a phone "add" Item (DataBlkInd "P", EditTypeInd "A").
        /// </summary>
        private static void AppendPhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "P");
            var phoneQualNode = itemNode.AddNode("PhoneQual");
            phoneQualNode.AddNode("EditTypeInd", "A");
            var addPhoneQualNode = phoneQualNode.AddNode("AddPhoneQual");
            // City is left out entirely when there is no city code. ModifyPhoneNumber writes an
            // empty City in that case instead.
            if (phoneNumber.CityCode != null)
            {
                addPhoneQualNode.AddNode("City", phoneNumber.CityCode.Code);
            }

            addPhoneQualNode.AddNode("Type", phoneNumber.TypeCode);
            addPhoneQualNode.AddNode("PhoneNumber", phoneNumber.PhoneNumber);
        }

        /// <summary>
        /// Appends a phone "delete" Item that names the phone entry to remove by its Number alone.
        /// </summary>
        private static void DeletePhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "P");
            var phoneQualNode = itemNode.AddNode("PhoneQual");
            phoneQualNode.AddNode("EditTypeInd", "D");
            phoneQualNode.AddNode("DelPhoneNumQual", phoneNumber.Number);
        }

        /// <summary>
        /// Appends a phone "change" Item. Number goes into PhoneFieldNum, and City, Type and
        /// PhoneNumber follow in fixed order.
        /// </summary>
        private static void ModifyPhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "P");
            var phoneQualNode = itemNode.AddNode("PhoneQual");
            phoneQualNode.AddNode("EditTypeInd", "C");
            var changePhoneModQualNode = phoneQualNode.AddNode("ChgPhoneModQual");
            changePhoneModQualNode.AddNode("PhoneFieldNum", phoneNumber.Number);
            // City is always written here, as an empty string when no city code is set.
            changePhoneModQualNode.AddNode("City", phoneNumber.CityCode != null ? phoneNumber.CityCode.Code : string.Empty);
            changePhoneModQualNode.AddNode("Type", phoneNumber.TypeCode);
            changePhoneModQualNode.AddNode("PhoneNumber", phoneNumber.PhoneNumber);
        }

        /// <summary>
        /// Appends a ticketing Item (DataBlkInd "T") that carries the raw terminal entry text
        /// through AddCDataNode.
        /// </summary>
        private static void UpdateTicketingMessage(TicketingMessage ticketing, XmlNode itemArrayNode)
        {
            var itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "T");
            var tkQualNode = itemNode.AddNode("TkQual");
            tkQualNode.AddCDataNode("Tk", ticketing.TerminalEntry);
        }

        /// <summary>
        /// Adds one car optional field and does nothing when the value is null or empty. Modify
        /// requests use an OptFld element with ID/Data, and sell requests use OptFldID with
        /// ID/Contents. In both cases the value is upper-cased with the invariant culture.
        /// </summary>
        private static void AddCarOptionalItem(string code, string value, XmlNode optionalFieldArrayNode, bool isModify)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var optionalFieldIdNode = isModify ? optionalFieldArrayNode.AddNode("OptFld") : optionalFieldArrayNode.AddNode("OptFldID");
            optionalFieldIdNode.AddNode("ID", code);
            if (isModify)
            {
                optionalFieldIdNode.AddNode("Data", value.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                optionalFieldIdNode.AddNode("Contents", value.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Emits hotel sell optional fields in a fixed order: CD, then payment (DP/GT/PA with card
        /// details), Conferma, loyalty (FT/FG), rollaways and extras, CR, SI, ID, NL/NF names, AD,
        /// TN, BS, DB, child info (CC/CA), AM and TM. Each field appears only when its parameter is
        /// set; moving a call changes the order of fields in the output.
        /// </summary>
        private static void AddHotelOptionalData(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (!string.IsNullOrEmpty(bookingParameters.CorporateDiscountNumber))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "CD", bookingParameters.CorporateDiscountNumber);
            }

            AddCreditCardInHotelSell(bookingParameters, fieldArrayNode);

            AddConfermaInHotelSell(bookingParameters, fieldArrayNode);

            AddLoyaltyInfoInHotelSell(bookingParameters, fieldArrayNode);

            AddRollawaysAndEXtraTravelerInHotelSell(bookingParameters, fieldArrayNode);

            // A crib count of zero or less adds no CR field. The count is written with invariant
            // formatting.
            if (bookingParameters.NumberOfCribs > 0)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "CR", bookingParameters.NumberOfCribs.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(bookingParameters.SpecialServiceRequest))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "SI", bookingParameters.SpecialServiceRequest);
            }

            if (!string.IsNullOrEmpty(bookingParameters.IdentificationNumber))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "ID", bookingParameters.IdentificationNumber);
            }

            AddNameInfoInHotelSell(bookingParameters, fieldArrayNode);

            if (!string.IsNullOrEmpty(bookingParameters.CustomerAddress))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "AD", bookingParameters.CustomerAddress);
            }

            if (!string.IsNullOrEmpty(bookingParameters.TourNumber))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "TN", bookingParameters.TourNumber);
            }

            if (!string.IsNullOrEmpty(bookingParameters.BookingSource))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "BS", bookingParameters.BookingSource);
            }

            if (!string.IsNullOrEmpty(bookingParameters.DirectBillInformation))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "DB", bookingParameters.DirectBillInformation);
            }

            AddChildInfoInHotelSell(bookingParameters, fieldArrayNode);

            if (!string.IsNullOrEmpty(bookingParameters.AgencyEmailAddress))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "AM", bookingParameters.AgencyEmailAddress);
            }

            if (!string.IsNullOrEmpty(bookingParameters.TravelerEmailAddress))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "TM", bookingParameters.TravelerEmailAddress);
            }
        }

        /// <summary>
        /// For deposit (DP) and guarantee (GT), a credit card object wins over free text, and
        /// whitespace-only text is skipped. Advance payment (PA) has no text fallback. Each card's
        /// CN/CV/SU details are appended right after its own DP, GT or PA field.
        /// </summary>
        private static void AddCreditCardInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (bookingParameters.CreditCardForDeposit != null)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "DP", bookingParameters.CreditCardForDeposit.CreditCardSellText);
                AddHotelOptionalDataCreditCardInformation(bookingParameters.CreditCardForDeposit, fieldArrayNode);
            }
            else if (!string.IsNullOrWhiteSpace(bookingParameters.DepositText))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "DP", bookingParameters.DepositText);
            }

            if (bookingParameters.CreditCardForGuarantee != null)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", bookingParameters.CreditCardForGuarantee.CreditCardSellText);
                AddHotelOptionalDataCreditCardInformation(bookingParameters.CreditCardForGuarantee, fieldArrayNode);
            }
            else if (!string.IsNullOrWhiteSpace(bookingParameters.GuaranteeText))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", bookingParameters.GuaranteeText);
            }

            if (bookingParameters.CreditCardForAdvancePayment != null)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "PA", bookingParameters.CreditCardForAdvancePayment.CreditCardSellText);
                AddHotelOptionalDataCreditCardInformation(bookingParameters.CreditCardForAdvancePayment, fieldArrayNode);
            }
        }

        private static void AddLoyaltyInfoInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            // FT joins the airline code and the frequent flyer number with no separator, e.g. "XX"
            // and "12345" give "XX12345".
            if (bookingParameters.FrequentFlyer != null)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "FT", bookingParameters.FrequentFlyer.Airline.Code + bookingParameters.FrequentFlyer.Number);
            }

            // A FrequentGuest object takes priority; the inside-sell guest number is used only
            // when there is none.
            if (bookingParameters.FrequentGuest != null)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "FG", bookingParameters.FrequentGuest.GuestNumber);
            }
            else if (!string.IsNullOrEmpty(bookingParameters.InsideSellFrequentGuestNumber))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "FG", bookingParameters.InsideSellFrequentGuestNumber);
            }
        }

        private static void AddConfermaInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            // Only the two Conferma types produce fields. A null payment type, or any other type,
            // adds nothing.
            if (bookingParameters.ConfermaPaymentType != null && bookingParameters.ConfermaPaymentType.ConfermaType == ConfermaType.ConfermaVan)
            {
                AddConfermaVanNodeInHotelOptionElement(bookingParameters, fieldArrayNode);
            }
            else if (bookingParameters.ConfermaPaymentType != null && bookingParameters.ConfermaPaymentType.ConfermaType == ConfermaType.ConfermaCreditCard)
            {
                AddConfermaCcNodeInHotelOptionElement(bookingParameters, fieldArrayNode);
            }
        }

        private static void AddNameInfoInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            // Both first and last name must be non-empty; if either is missing, neither NL nor NF
            // is written.
            if (!string.IsNullOrEmpty(bookingParameters.FirstName) && !string.IsNullOrEmpty(bookingParameters.LastName))
            {
                // The last name is cut to NameMaxLength - 1 characters, and the first name gets
                // whatever is left, so the two together never exceed NameMaxLength. For example,
                // with a limit of 10, a 12-letter last name keeps 9 letters and the first name 1,
                // while a 4-letter last name leaves 6 letters for the first name.
                string lName = new string(bookingParameters.LastName.Take(NameMaxLength - 1).ToArray());
                int diff = NameMaxLength - lName.Length;
                string fName = new string(bookingParameters.FirstName.Take(diff).ToArray());

                AddSingleHotelOptionalElement(fieldArrayNode, "NL", lName);
                AddSingleHotelOptionalElement(fieldArrayNode, "NF", fName);
            }
        }

        private static void AddRollawaysAndEXtraTravelerInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            // Each count produces a field only when it is greater than zero, written with
            // invariant formatting.
            if (bookingParameters.NumberOfAdultRollaways > 0)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "RA", bookingParameters.NumberOfAdultRollaways.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (bookingParameters.NumberOfChildRollaways > 0)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "RC", bookingParameters.NumberOfChildRollaways.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (bookingParameters.ExtraAdults > 0)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "EX", bookingParameters.ExtraAdults.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            if (bookingParameters.ExtraChildren > 0)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "EC", bookingParameters.ExtraChildren.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        private static void AddChildInfoInHotelSell(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            // NumberOfChildren is a string and is written unchanged when it is non-empty.
            if (!string.IsNullOrEmpty(bookingParameters.NumberOfChildren))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "CC", bookingParameters.NumberOfChildren);
            }

            // A single age is used as it is, and several ages are joined with "-", e.g. "5", "8"
            // and "11" give "5-8-11". A null or empty list adds no CA field.
            if (bookingParameters.ChildAges != null && bookingParameters.ChildAges.Any())
            {
                var childAges = bookingParameters.ChildAges.Count == 1 ? bookingParameters.ChildAges[0] : GetChildAges(bookingParameters.ChildAges, string.Empty);
                AddSingleHotelOptionalElement(fieldArrayNode, "CA", childAges);
            }
        }

        /// <summary>
        /// Formats the collection with "-" as a delimiter
        /// </summary>
        /// <param name="childAgesCollection">Collection of children ages</param> 
        /// <param name="childAge">Single child age</param>
        /// <returns>String with children ages divided by "-"</returns>
        private static string GetChildAges(
            Collection<string> childAgesCollection,
            string childAge)
        {
            // string.Join writes null elements as empty, so ["5", null, "9"] gives "5--9".
            string childAgesStr = string.Join("-", childAgesCollection);
            return childAgesStr;
        }

        /// <summary>
        /// Writes the Conferma credit-card fields when the payment type is ConfermaCreditCard:
        /// first a GT field mapped from the payment type, then CI, PI, SN, TE and FN. CI, SN, TE
        /// and FN are skipped when blank, while PI is added whatever DeploymentId holds.
        /// </summary>
        private static void AddConfermaCcNodeInHotelOptionElement(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (bookingParameters.ConfermaPaymentType != null && bookingParameters.ConfermaPaymentType.ConfermaType == ConfermaType.ConfermaCreditCard)
            {
                AddPaymentTypeInConfermaCcNode(bookingParameters, fieldArrayNode);

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.AccountId))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "CI", bookingParameters.ConfermaPaymentType.AccountId);
                }

                AddSingleHotelOptionalElement(fieldArrayNode, "PI", bookingParameters.ConfermaPaymentType.DeploymentId);

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.EmailAddress))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "SN", bookingParameters.ConfermaPaymentType.EmailAddress);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.TravelerEmailAddress))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "TE", bookingParameters.ConfermaPaymentType.TravelerEmailAddress);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.HotelFaxNumber))
                {
                    // Runs of hyphens, slashes and whitespace are removed, so "01-23 45/67"
                    // becomes "01234567".
                    string hotelFaxNumber = Regex.Replace(
                        bookingParameters.ConfermaPaymentType.HotelFaxNumber,
                        @"[-\s/]+",
                        string.Empty);
                    AddSingleHotelOptionalElement(fieldArrayNode, "FN", hotelFaxNumber);
                }
            }
        }

        /// <summary>
        /// Writes the Conferma virtual-account fields when the payment type is ConfermaVan. These
        /// are the GT mapping, the optional CI, PI, SN, TE, PT, TR and FN fields, then the payment
        /// limit, numbered instructions, free text and the send-fax flag, each skipped when blank
        /// or unset.
        /// </summary>
        private static void AddConfermaVanNodeInHotelOptionElement(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (bookingParameters.ConfermaPaymentType != null && bookingParameters.ConfermaPaymentType.ConfermaType == ConfermaType.ConfermaVan)
            {
                AddPaymentTypeInConfermaVanNode(bookingParameters, fieldArrayNode);

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.AccountId))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "CI", bookingParameters.ConfermaPaymentType.AccountId);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.DeploymentId))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "PI", bookingParameters.ConfermaPaymentType.DeploymentId);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.EmailAddress))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "SN", bookingParameters.ConfermaPaymentType.EmailAddress);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.TravelerEmailAddress))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "TE", bookingParameters.ConfermaPaymentType.TravelerEmailAddress);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.PricingType))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "PT", bookingParameters.ConfermaPaymentType.PricingType);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.TotalRateAmount))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "TR", bookingParameters.ConfermaPaymentType.TotalRateAmount);
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.HotelFaxNumber))
                {
                    string hotelFaxNumber = Regex.Replace(
                        bookingParameters.ConfermaPaymentType.HotelFaxNumber,
                        @"[-/\s]+",
                        string.Empty);
                    AddSingleHotelOptionalElement(fieldArrayNode, "FN", hotelFaxNumber);
                }

                if (!string.IsNullOrEmpty(bookingParameters.ConfermaPaymentType.PaymentLimitAmount))
                {
                    // The currency is prefixed directly to the amount, e.g. "EUR" and "250.00"
                    // give "EUR250.00". A null currency leaves just the amount, because string
                    // concatenation treats null as empty.
                    string value = bookingParameters.ConfermaPaymentType.Currency + bookingParameters.ConfermaPaymentType.PaymentLimitAmount;
                    AddSingleHotelOptionalElement(fieldArrayNode, "PL", value);
                }

                if (bookingParameters.ConfermaPaymentType.PaymentInstructions != null && bookingParameters.ConfermaPaymentType.PaymentInstructions.Any())
                {
                    // Instruction IDs are numbered from 1 in list order: three instructions give
                    // P1, P2 and P3, and a tenth would be P10.
                    for (var i = 0; i < bookingParameters.ConfermaPaymentType.PaymentInstructions.Count; i++)
                    {
                        string instruction = bookingParameters.ConfermaPaymentType.PaymentInstructions[i];
                        AddSingleHotelOptionalElement(fieldArrayNode, "P" + (i + 1), instruction);
                    }
                }

                if (!string.IsNullOrWhiteSpace(bookingParameters.ConfermaPaymentType.PaymentInstructionFreeFormText))
                {
                    AddSingleHotelOptionalElement(fieldArrayNode, "PF", bookingParameters.ConfermaPaymentType.PaymentInstructionFreeFormText);
                }

                if (bookingParameters.ConfermaPaymentType.IsSendFaxActive)
                {
                    // SF with value "CF" is added only when sending a fax is switched on;
                    // otherwise no SF field appears.
                    AddSingleHotelOptionalElement(fieldArrayNode, "SF", "CF");
                }
            }
        }

        /// <summary>
        /// Maps the VAN payment type onto a value that is always written under ID "GT", including
        /// for DP and PA. Any other payment type adds no field.
        /// </summary>
        private static void AddPaymentTypeInConfermaVanNode(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (bookingParameters.ConfermaPaymentType.PaymentType == "GT")
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", "VAN.CF");
            }
            else if (bookingParameters.ConfermaPaymentType.PaymentType == "DP")
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", "DPSTVAN.CF");
            }
            else if (bookingParameters.ConfermaPaymentType.PaymentType == "PA")
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", "PAYVAN.CF");
            }
        }

        /// <summary>
        /// Only DP and PA produce a GT field here. A payment type of "GT", or any other value, adds
        /// nothing.
        /// </summary>
        private static void AddPaymentTypeInConfermaCcNode(HotelBookingParameters bookingParameters, XmlNode fieldArrayNode)
        {
            if (bookingParameters.ConfermaPaymentType.PaymentType == "DP")
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", "DPST");
            }
            else if (bookingParameters.ConfermaPaymentType.PaymentType == "PA")
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "GT", "PAY");
            }
        }

        /// <summary>
        /// Adds the card holder name and security code only when they are non-empty, and SU "Y"
        /// only for a single-use card. These fields follow the DP, GT or PA field that the caller
        /// has just written.
        /// </summary>
        private static void AddHotelOptionalDataCreditCardInformation(CreditCard creditCard, XmlNode fieldArrayNode)
        {
            if (!string.IsNullOrEmpty(creditCard.NameOnCard))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "CN", creditCard.NameOnCard);
            }

            if (!string.IsNullOrEmpty(creditCard.CardSecurityCode))
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "CV", creditCard.CardSecurityCode);
            }

            if (creditCard.SingleUse)
            {
                AddSingleHotelOptionalElement(fieldArrayNode, "SU", "Y");
            }
        }

        /// <summary>
        /// Every hotel optional field is an Fld element with ID and Contents children. No check is
        /// made on the value, so callers filter out empty input before calling.
        /// </summary>
        private static void AddSingleHotelOptionalElement(XmlNode fieldArrayNode, string name, string value)
        {
            var idNode = fieldArrayNode.AddNode("Fld");
            idNode.AddNode("ID", name);
            idNode.AddNode("Contents", value);
        }

        /// <summary>
        /// Returns an empty string when either part is null or empty. Otherwise it returns the code
        /// followed by the value upper-cased with the invariant culture, e.g. "CD" and "abc1" give
        /// "CDABC1"; the code itself is not upper-cased.
        /// </summary>
        private static string CombineString(string code, string value)
        {
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return code + value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
