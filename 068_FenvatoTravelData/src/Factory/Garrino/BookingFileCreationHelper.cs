/*
 * Builds the XML fragments that add, change or remove parts of a booking file for the Garrino
 * host, and reads the XML replies that come back. Builders take a parent node from the caller, add
 * child elements through the AddNode extension, and several return that same node so calls can be
 * chained. The caller decides which container a fragment lands in, such as an add, modify or
 * delete ItemArray. Many element values are fixed-width strings made with PadLeft and PadRight, so
 * field order and padding widths carry meaning. The parse methods read error and information nodes
 * with XPath and record them, with success flags, on a shared BookingFileResponse.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Domain.Enumerations;
using System.Globalization;
using Newtonsoft.Json;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// This class contains utility methods to add or modify booking file objects for Garrino.
    /// </summary>
    internal static class BookingFileCreationHelper
    {
        /// <summary>
        /// Each ERR/ERS node anywhere in the response's document becomes one error. With at least
        /// one such node the response is marked unsuccessful; with none it is marked successful,
        /// which overwrites a failure left by an earlier call on the same BookingFileResponse
        /// object.
        /// </summary>
        internal static void ParseXmlResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            var responseErrors = response.SelectNodes("//ERR/ERS");
            if (responseErrors != null && responseErrors.Count > 0)
            {
                foreach (XmlNode error in responseErrors)
                {
                    // Each error is recorded twice: as a typed ErrorInformation built from the
                    // node's KEY and TXT values, and as the plain TXT text in ErrorMessageList.
                    bookingFileResponse.ErrorInformationMessages.Add(new ErrorInformation(ErrorType.Error, error.ToString("KEY"), error.ToString("TXT")));
                    bookingFileResponse.ErrorMessageList.Add(error.ToString("TXT"));
                    // Written once per error inside the loop; the end result is the same as
                    // setting it once.
                    bookingFileResponse.Successful = false;
                }
            }
            else
            {
                // This branch runs only when no ERR/ERS node exists, so a reply without errors
                // counts as success.
                bookingFileResponse.Successful = true;
            }
        }

        #region Phone Number

        /// <summary>
        /// Gets the phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <returns>The phone number.</returns>
        private static string GetPhoneNumber(BookingFilePhone phoneNumber)
        {
            // The result is the stored number, plus a hyphen and the type code when a type code
            // exists. Number "555-1234" with type code "B" gives "555-1234-B"; an empty or null
            // type code leaves the number unchanged.
            string phone = phoneNumber.PhoneNumber;

            if (!string.IsNullOrEmpty(phoneNumber.TypeCode))
            {
                phone += "-" + phoneNumber.TypeCode;
            }

            return phone;
        }

        /// <summary>
        /// Appends the customer phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone number collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode AppendCustomerPhone(Collection<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode)
        {
            // A null collection adds nothing and the ItemArray node comes back unchanged. An empty
            // collection still adds an empty PA container, because only null is tested.
            if (phoneNumbers != null)
            {
                // Every added phone entry goes under one shared PA node; the modify and delete
                // paths build PC and PX containers the same way.
                var phoneNode = itemArrayNode.AddNode("PA");

                // Entries are written in the collection's enumeration order.
                AppendPhoneNumbers(phoneNumbers, phoneNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Appends the phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void AppendPhoneNumbers(IEnumerable<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode)
        {
            // One PS child is written per phone entry, in enumeration order.
            foreach (var phoneNumber in phoneNumbers)
            {
                AppendPhoneNumber(phoneNumber, itemArrayNode);
            }
        }

        /// <summary>
        /// Appends the phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void AppendPhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode)
        {
            // The F value is a five-character key: the item number left-aligned in two columns,
            // then the Sid right-aligned in three. Number 3 and Sid "AB" give "3  AB". Values
            // longer than their columns are not cut and widen the key.
            var psNode = itemArrayNode.AddNode("PS");
            psNode.AddNode("F", phoneNumber.Number.ToString(CultureInfo.InvariantCulture).PadRight(2, ' ') + phoneNumber.Sid.PadLeft(3, ' '));
            // PD carries the number text from GetPhoneNumber, including the type code suffix when
            // there is one.
            psNode.AddNode("PD", GetPhoneNumber(phoneNumber));
        }

        /// <summary>
        /// Modifies the customer phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone number collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="getCurrentPcc">Function to get current pcc.</param>
        internal static XmlNode ModifyCustomerPhone(Collection<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode, Func<string> getCurrentPcc)
        {
            // A null collection adds nothing; an empty one adds an empty PC container.
            if (phoneNumbers != null)
            {
                // All modified phone entries share one PC container.
                var phoneNode = itemArrayNode.AddNode("PC");

                // The PCC callback is passed down and invoked only for entries whose Sid is "*".
                ModifyPhoneNumbers(phoneNumbers, phoneNode, getCurrentPcc);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Modifies the phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        /// <param name="getCurrentPcc">Function to get current pcc.</param>
        private static void ModifyPhoneNumbers(IEnumerable<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode, Func<string> getCurrentPcc)
        {
            foreach (var phoneNumber in phoneNumbers)
            {
                ModifyPhoneNumber(phoneNumber, itemArrayNode, getCurrentPcc);
            }
        }

        /// <summary>
        /// Modifies the phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        /// <param name="getCurrentPcc">Function to get current pcc.</param>
        private static void ModifyPhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode, Func<string> getCurrentPcc)
        {
            // Each modified entry becomes a PS node holding a P child that identifies the existing
            // item and an N child holding its replacement.
            var psNode = itemArrayNode.AddNode("PS");

            var oldPhoneNumberNode = psNode.AddNode("P");
            // The key for the existing item keeps the two-column number but leaves the three Sid
            // columns blank: Number 2 gives "2" followed by four spaces, five characters in all.
            oldPhoneNumberNode.AddNode("F", phoneNumber.Number.ToString(CultureInfo.InvariantCulture).PadRight(2, ' ') + "   ");

            var newPhoneNumberNode = psNode.AddNode("N");

            string agentSin = phoneNumber.Sid;

            // A Sid of "*" is replaced by the current PCC from the caller's callback; any other
            // Sid is used as it stands.
            if (agentSin == "*")
            {
                agentSin = getCurrentPcc.Invoke();
            }

            // Here the agent value is padded on the right, so Number 2 with "AB" gives "2 AB ",
            // while the add and delete keys pad the Sid on the left. A PCC longer than three
            // characters is not cut and widens the key.
            newPhoneNumberNode.AddNode("F", phoneNumber.Number.ToString(CultureInfo.InvariantCulture).PadRight(2, ' ') + agentSin.PadRight(3, ' '));
            // The replacement carries the full number text, with the type code suffix when
            // present.
            newPhoneNumberNode.AddNode("PD", GetPhoneNumber(phoneNumber));
        }

        /// <summary>
        /// Deletes the customer phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone number collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode DeleteCustomerPhone(Collection<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode)
        {
            // A null collection adds nothing; otherwise every deletion goes into a single PX
            // container.
            if (phoneNumbers != null)
            {
                // One PX node is created per call, whatever the number of entries.
                var phoneNode = itemArrayNode.AddNode("PX");

                DeletePhoneNumbers(phoneNumbers, phoneNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Deletes the phone numbers.
        /// </summary>
        /// <param name="phoneNumbers">The phone numbers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void DeletePhoneNumbers(IEnumerable<BookingFilePhone> phoneNumbers, XmlNode itemArrayNode)
        {
            // One PS child is written per entry to delete, in enumeration order.
            foreach (var phoneNumber in phoneNumbers)
            {
                DeletePhoneNumber(phoneNumber, itemArrayNode);
            }
        }

        /// <summary>
        /// Deletes the phone number.
        /// </summary>
        /// <param name="phoneNumber">The phone number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void DeletePhoneNumber(BookingFilePhone phoneNumber, XmlNode itemArrayNode)
        {
            // A deletion needs only the identifying key, built exactly as in AppendPhoneNumber,
            // and no PD text.
            var psNode = itemArrayNode.AddNode("PS");
            psNode.AddNode("F", phoneNumber.Number.ToString(CultureInfo.InvariantCulture).PadRight(2, ' ') + phoneNumber.Sid.PadLeft(3, ' '));
        }
        #endregion

        #region Address
        /// <summary>
        /// Appends the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="deleteItemArrayNode">The delete ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static XmlNode AppendAddress(Address address, Address previousAddress, XmlNode itemArrayNode, XmlNode deleteItemArrayNode, TransactionAction action)
        {
            // Only Delivery and Billing addresses get a container: CDA with CD detail lines, or
            // CBA with CB lines. For any other address type otaNode stays null and detailsNodeName
            // stays empty, and those values are handed to the action handlers below.
            string detailsNodeName = string.Empty;
            XmlNode otaNode = null;

            if (address.TypeOfAddress == AddressType.Delivery)
            {
                otaNode = itemArrayNode.AddNode("CDA");
                detailsNodeName = "CD";
            }
            else if (address.TypeOfAddress == AddressType.Billing)
            {
                otaNode = itemArrayNode.AddNode("CBA");
                detailsNodeName = "CB";
            }

            // The action decides how detail lines are written: Add writes every line, Modify
            // rewrites lines by position against previousAddress, and Delete writes a single
            // marker line.
            switch (action)
            {
                case TransactionAction.Add:
                    AddAddress(address, otaNode, detailsNodeName);
                    break;
                case TransactionAction.Modify:
                    // Modify also gets the delete ItemArray node: its parent receives new lines
                    // beyond the previous address's length, and the node itself receives the
                    // removal of a trailing postal line.
                    ModifyAddress(address, previousAddress, otaNode, deleteItemArrayNode, detailsNodeName);
                    break;
                case TransactionAction.Delete:
                    DeleteAddress(otaNode, detailsNodeName);
                    break;
            }

            // Returns the ItemArray node that was passed in, so calls can be chained.
            return itemArrayNode;
        }

        /// <summary>
        /// Appends the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action identifier.</param>
        internal static void AppendCustomerAddress(Address address, Address previousAddress, XmlNode itemArrayNode, XmlNode deleteModifyingItemArrayNode, TransactionAction action)
        {
            // The customer address is stored as general remarks of type "/", one per line, in a
            // fixed order: name, street with optional line, city and country plus state, country
            // code when present, postal code. Modify and Delete address these lines by number 1 to
            // 5, so the order must match the one used here.
            switch (action)
            {
                case TransactionAction.Add:
                    AppendGeneralRemark("/", null, address.Name, itemArrayNode);
                    // Street and OptionalLine1 are joined by a space only when the optional line
                    // has text: "1 Main St" and "Suite 4" give "1 Main St Suite 4".
                    AppendGeneralRemark("/", null, address.Street + (string.IsNullOrEmpty(address.OptionalLine1) ? string.Empty : " " + address.OptionalLine1), itemArrayNode);
                    // CityAndCountry and State are always joined with a space, so an empty State
                    // leaves a trailing space on the line.
                    AppendGeneralRemark("/", null, address.CityAndCountry + " " + address.State, itemArrayNode);
                    if (!string.IsNullOrEmpty(address.CountryCode))
                    {
                        AppendGeneralRemark("/", null, address.CountryCode, itemArrayNode);
                    }
                    AppendGeneralRemark("/", null, address.PostalCode, itemArrayNode);
                    break;
                case TransactionAction.Modify:
                    ModifyCustomerAddress(previousAddress, 1, address.Name, itemArrayNode);
                    ModifyCustomerAddress(previousAddress, 2, address.Street + (string.IsNullOrEmpty(address.OptionalLine1) ? string.Empty : " " + address.OptionalLine1), itemArrayNode);
                    ModifyCustomerAddress(previousAddress, 3, address.CityAndCountry + " " + address.State, itemArrayNode);

                    // Both previous and new address data contain country code.
                    if (!string.IsNullOrEmpty(previousAddress.CountryCode) && !string.IsNullOrEmpty(address.CountryCode))
                    {
                        ModifyCustomerAddress(previousAddress, 4, address.CountryCode, itemArrayNode);
                        ModifyCustomerAddress(previousAddress, 5, address.PostalCode, itemArrayNode);
                    }

                    // Previous address contains country code, but new address does not.
                    else if (!string.IsNullOrEmpty(previousAddress.CountryCode) && string.IsNullOrEmpty(address.CountryCode))
                    {
                        ModifyCustomerAddress(previousAddress, 4, address.PostalCode, itemArrayNode);

                        if (previousAddress.AddressLines.Count == 5 &&
                            previousAddress.AddressLines[4].StartsWith("/") &&
                            previousAddress.AddressLines[4].Substring(1).Length > 0 &&
                            previousAddress.AddressLines[4].Substring(1).Trim() == address.PostalCode)
                        {
                            var rxaNode = deleteModifyingItemArrayNode.AddNode("RXA");
                            DeleteGeneralRemark(5, rxaNode);
                        }
                    }

                    // New address contains country code, but the previous address does not.
                    else if (string.IsNullOrEmpty(previousAddress.CountryCode) && !string.IsNullOrEmpty(address.CountryCode))
                    {
                        ModifyCustomerAddress(previousAddress, 4, address.CountryCode, itemArrayNode);
                        ModifyCustomerAddress(previousAddress, 5, address.PostalCode, itemArrayNode);
                    }

                    // Both previous and new address don't have country code, but the previous address has both state and postal code.
                    else if (string.IsNullOrEmpty(previousAddress.CountryCode) && string.IsNullOrEmpty(address.CountryCode))
                    {
                        ModifyCustomerAddress(previousAddress, 4, address.PostalCode, itemArrayNode);
                    }

                    break;
                case TransactionAction.Delete:
                    // Deletion removes one remark per entry of address.AddressLines, numbered from
                    // 1 upward: three lines give RX values 001, 002 and 003. The loop variable is
                    // not read; only the number of lines matters.
                    var rxNode = itemArrayNode.AddNode("RXA");
                    int itemNumber = 1;

                    foreach (string previousAddressLine in address.AddressLines)
                    {
                        DeleteGeneralRemark(itemNumber, rxNode);
                        itemNumber++;
                    }
                    break;
            }
        }

        /// <summary>
        /// Modifies the customer address lines.
        /// </summary>
        /// <param name="previousAddress">The previous address lines.</param>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="field">The text for this number.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        private static void ModifyCustomerAddress(Address previousAddress, int lineNumber, string field, XmlNode itemArrayNode)
        {
            // If the previous address already has a line at this position, the remark is rewritten
            // in place through ModifyGeneralRemark with that number. Otherwise a new GRA node is
            // added under the ItemArray node's parent and the text is appended as a fresh remark
            // with no item number: a previous address of four lines with lineNumber 5 takes this
            // second path.
            if (previousAddress.AddressLines.Count >= lineNumber)
            {
                ModifyGeneralRemark("/", lineNumber, field, itemArrayNode);
            }
            else
            {
                var generalRemarkRequest = itemArrayNode.ParentNode.AddNode("GRA");
                AppendGeneralRemark("/", null, field, generalRemarkRequest);
            }
        }

        /// <summary>
        /// Modifies the passenger information.
        /// </summary>
        /// <param name="previousAddress">The previous address.</param>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="field">The text for this number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="detailsNodeName">The details node name.</param>
        private static void ModifyAddress(Address previousAddress, int lineNumber, string field, XmlNode itemArrayNode, XmlNode parentNode, string detailsNodeName)
        {
            if (previousAddress.AddressLines.Count >= lineNumber)
            {
                itemArrayNode.AddNode(detailsNodeName, lineNumber.ToString().PadLeft(2, '0') + field);
            }
            else
            {
                var osNode = parentNode.AddNode("XS");
                var addItemNode = osNode.AddNode(detailsNodeName + "A");
                addItemNode.AddNode(detailsNodeName, "  " + field);
            }
        }

        /// <summary>
        /// Adds the address line.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        /// <param name="detailsNodeName">The details node name.</param>
        private static void AddAddress(Address address, XmlNode parentNode, string detailsNodeName)
        {
            // Each line starts with two spaces where an in-place modify line carries its two-digit
            // number. Lines follow the same order as the customer address remarks: name, street,
            // city and state, optional country code, postal code.
            parentNode.AddNode(detailsNodeName, "  " + address.Name);
            parentNode.AddNode(detailsNodeName, "  " + address.Street + (string.IsNullOrEmpty(address.OptionalLine1) ? string.Empty : " " + address.OptionalLine1));
            parentNode.AddNode(detailsNodeName, "  " + address.CityAndCountry + " " + address.State);
            if (!string.IsNullOrEmpty(address.CountryCode))
            {
                parentNode.AddNode(detailsNodeName, "  " + address.CountryCode);
            }
            parentNode.AddNode(detailsNodeName, "  " + address.PostalCode);
        }

        /// <summary>
        /// Modifies the address.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="deleteModifyingItemArrayNode">The delete or modifying item node.</param>
        /// <param name="detailsNodeName">The details node name.</param>
        private static void ModifyAddress(Address address, Address previousAddress, XmlNode parentNode, XmlNode deleteModifyingItemArrayNode, string detailsNodeName)
        {
            // New lines past the end of the previous address go to the parent of the delete/modify
            // ItemArray node, which becomes the parentNode argument of the per-line overload.
            var itemArrayNode = deleteModifyingItemArrayNode.ParentNode;

            ModifyAddress(previousAddress, 1, address.Name, parentNode, itemArrayNode, detailsNodeName);
            ModifyAddress(previousAddress, 2, address.Street + (string.IsNullOrEmpty(address.OptionalLine1) ? string.Empty : " " + address.OptionalLine1), parentNode, itemArrayNode, detailsNodeName);
            ModifyAddress(previousAddress, 3, address.CityAndCountry + " " + address.State, parentNode, itemArrayNode, detailsNodeName);

            // Both previous and new address data contain country code.
            if (!string.IsNullOrEmpty(previousAddress.CountryCode) && !string.IsNullOrEmpty(address.CountryCode))
            {
                // Both addresses carry a country code, so positions 4 and 5 keep their meaning.
                ModifyAddress(previousAddress, 4, address.CountryCode, parentNode, itemArrayNode, detailsNodeName);
                ModifyAddress(previousAddress, 5, address.PostalCode, parentNode, itemArrayNode, detailsNodeName);
            }

            // Previous address contains country code, but new address does not.
            else if (!string.IsNullOrEmpty(previousAddress.CountryCode) && string.IsNullOrEmpty(address.CountryCode))
            {
                ModifyAddress(previousAddress, 4, address.PostalCode, parentNode, itemArrayNode, detailsNodeName);

                // Here the previous fifth line is compared after stripping a leading
                // detailsNodeName (CD or CB) rather than "/". When it trims to the new postal
                // code, a detail line with value "05N", which starts with the same two-digit
                // number used for in-place edits, goes under a CDA or CBA container on the
                // delete/modify node.
                if (previousAddress.AddressLines.Count == 5 &&
                           previousAddress.AddressLines[4].StartsWith(detailsNodeName) &&
                           previousAddress.AddressLines[4].Substring(detailsNodeName.Length).Length > 0 &&
                           previousAddress.AddressLines[4].Substring(detailsNodeName.Length).Trim() == address.PostalCode)
                {
                    var addItemNode = deleteModifyingItemArrayNode.AddNode(detailsNodeName + "A");
                    addItemNode.AddNode(detailsNodeName, "05N");
                }
            }

            // New address contains country code, but the previous address does not.
            else if (string.IsNullOrEmpty(previousAddress.CountryCode) && !string.IsNullOrEmpty(address.CountryCode))
            {
                ModifyAddress(previousAddress, 4, address.CountryCode, parentNode, itemArrayNode, detailsNodeName);
                ModifyAddress(previousAddress, 5, address.PostalCode, parentNode, itemArrayNode, detailsNodeName);
            }

            // Both previous and new address don't have country code, but the previous address has both state and postal code.
            else if (string.IsNullOrEmpty(previousAddress.CountryCode) && string.IsNullOrEmpty(address.CountryCode))
            {
                ModifyAddress(previousAddress, 4, address.PostalCode, parentNode, itemArrayNode, detailsNodeName);
            }
        }

        /// <summary>
        /// Deletes the address.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="detailsNodeName">The details node name.</param>
        private static void DeleteAddress(XmlNode parentNode, string detailsNodeName)
        {
            // Deletion writes a single detail line "01Y" into the CDA or CBA container instead of
            // one entry per line.
            parentNode.AddNode(detailsNodeName, "01Y");
        }
        #endregion

        #region EmailAddress

        /// <summary>
        /// Appends the email addresses.
        /// </summary>
        /// <param name="emailAddresses">The email addresses.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static XmlNode AppendAllEmailAddresses(IEnumerable<BookingFileEmailAddress> emailAddresses, XmlNode itemArrayNode, TransactionAction action)
        {
            // Addresses are grouped by type, each group in its own container in a fixed order:
            // Traveler under MTTA, Additional under MTAA, MessageToTraveler under MTMA. A
            // container is created only when its group has at least one entry, and addresses of
            // any other type are skipped. A null sequence adds nothing and returns the node
            // unchanged.
            if (emailAddresses != null)
            {
                // ToList materialises the filter so the Any check and the later loop share one
                // pass over it.
                var travelerEmails = emailAddresses.Where(email => email.AddressType == Domain.Enumerations.EmailAddressType.Traveler).ToList();

                if (travelerEmails.Any())
                {
                    var emailNode = itemArrayNode.AddNode("MTTA");

                    AppendEmailAddresses(travelerEmails, emailNode, action);
                }

                // The source sequence is filtered again for each type, so it is enumerated once
                // per group.
                var additionEmails = emailAddresses.Where(email => email.AddressType == Domain.Enumerations.EmailAddressType.Additional).ToList();

                if (additionEmails.Any())
                {
                    var emailNode = itemArrayNode.AddNode("MTAA");

                    AppendEmailAddresses(additionEmails, emailNode, action);
                }

                var messageToTraveler = emailAddresses.Where(email => email.AddressType == Domain.Enumerations.EmailAddressType.MessageToTraveler).ToList();

                if (messageToTraveler.Any())
                {
                    var emailNode = itemArrayNode.AddNode("MTMA");

                    AppendEmailAddresses(messageToTraveler, emailNode, action);
                }
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Appends the email addresses.
        /// </summary>
        /// <param name="emailAddresses">The email addresses.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        private static void AppendEmailAddresses(IEnumerable<BookingFileEmailAddress> emailAddresses, XmlNode itemArrayNode, TransactionAction action)
        {
            foreach (var emailAddress in emailAddresses)
            {
                AppendEmailAddress(emailAddress, itemArrayNode, action);
            }
        }

        /// <summary>
        /// Appends the email address.
        /// </summary>
        /// <param name="emailAddress">The email address.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        private static void AppendEmailAddress(BookingFileEmailAddress emailAddress, XmlNode itemArrayNode, TransactionAction action)
        {
            // The element name repeats the type chosen for the container: MTT, MTA or MTM. The
            // caller has already filtered by type, so each address here matches its container.
            switch (emailAddress.AddressType)
            {
                case Domain.Enumerations.EmailAddressType.Traveler:
                    var travelerEmailNode = itemArrayNode.AddNode("MTT");
                    AppendEmailInfo(emailAddress, travelerEmailNode, action);
                    break;
                case Domain.Enumerations.EmailAddressType.Additional:
                    var additionalEmailNode = itemArrayNode.AddNode("MTA");
                    AppendEmailInfo(emailAddress, additionalEmailNode, action);
                    break;
                case Domain.Enumerations.EmailAddressType.MessageToTraveler:
                    var messageToTravelerNode = itemArrayNode.AddNode("MTM");
                    AppendEmailInfo(emailAddress, messageToTravelerNode, action);
                    break;
            }
        }

        private static void AppendEmailInfo(BookingFileEmailAddress emailAddress, XmlNode emailNode, TransactionAction action)
        {
            // Add writes the address in FF and, only when both name numbers are non-zero, an N
            // reference: last-name number 2 and first-name number 1 give "00201".
            switch (action)
            {
                case TransactionAction.Add:
                    emailNode.AddNode("FF", emailAddress.Address);
                    if (emailAddress.PassengerLastNameNumber != 0 && emailAddress.PassengerFirstNameNumber != 0)
                    {
                        emailNode.AddNode("N", emailAddress.PassengerLastNameNumber.ToString().PadLeft(3, '0') + emailAddress.PassengerFirstNameNumber.ToString().PadLeft(2, '0'));
                    }
                    break;
                case TransactionAction.Modify:
                    // Modify nests the new address and the item number under FF; the item number
                    // is padded on the right to two characters, so 3 becomes "3 ".
                    var addressNode = emailNode.AddNode("FF");
                    addressNode.AddNode("N", emailAddress.Address);
                    addressNode.AddNode("RN", emailAddress.Number.ToString().PadRight(2, ' '));
                    // The outer N node is added even when no name numbers are set, and then stays
                    // empty.
                    var nameNode = emailNode.AddNode("N");
                    if (emailAddress.PassengerLastNameNumber != 0 && emailAddress.PassengerFirstNameNumber != 0)
                    {
                        nameNode.AddNode("N", emailAddress.PassengerLastNameNumber.ToString().PadLeft(3, '0') + emailAddress.PassengerFirstNameNumber.ToString().PadLeft(2, '0'));
                    }
                    break;
                case TransactionAction.Delete:
                    // Delete sends only the item number, here zero-padded on the left: 3 becomes
                    // "03".
                    emailNode.AddNode("RN", emailAddress.Number.ToString().PadLeft(2, '0'));
                    break;
            }
        }
        #endregion

        #region Passsenger
        /// <summary>
        /// Appends the mutiple passenger.
        /// </summary>
        /// <param name="previousPassenger">The previous passenger information</param>
        /// <param name="pax">The passenger.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        private static void AppendPassengerNode(Person previousPassenger, Person passenger, XmlNode itemArrayNode, TransactionAction action)
        {
            // Every passenger entry starts with an NI node. Add and Delete write the passenger
            // directly with its first-name number; Modify writes the previous passenger under P
            // without the first-name number and the new passenger under N.
            var niNode = itemArrayNode.AddNode("NI");

            switch (action)
            {
                case TransactionAction.Add:
                case TransactionAction.Delete:
                    AppendPassengerInfoNode(passenger, niNode, true);
                    break;
                case TransactionAction.Modify:
                    var prNode = niNode.AddNode("P");
                    AppendPassengerInfoNode(previousPassenger, prNode, false);

                    var niPaxNode = niNode.AddNode("N");
                    // The new entry includes the first-name number only when the last name is
                    // unchanged; a changed surname sends three blanks in that field.
                    AppendPassengerInfoNode(passenger, niPaxNode, previousPassenger.LastName == passenger.LastName);
                    break;
                default:
                    break;
            }
        }

        private static void AppendPassengerInfoNode(Person passenger, XmlNode passengerNode, bool appendFirstNameNumber)
        {
            // F is the last-name number zero-padded to three digits plus a space: 1 gives "001 ".
            passengerNode.AddNode("F", passenger.LastNameNumber.ToString().PadLeft(3, '0') + " ");
            passengerNode.AddNode("S", passenger.LastName);

            // The qualifier comes from the passenger type through ToCode for the Garrino host,
            // with the specific type code and the age passed in.
            var qualifier = passenger.PassengerType.ToCode(passenger.SpecificPassengerTypeCode, Gds.Garrino, passenger.Age);

            var gnaNode = passengerNode.AddNode("GNA");
            var gnsNode = gnaNode.AddNode("GNS");

            // The GNS F field is three characters of first-name number, or three blanks, followed
            // by the qualifier padded on the right to five: first-name number 2 with qualifier
            // "ADT" gives "002ADT  ".
            gnsNode.AddNode("F", (appendFirstNameNumber ? passenger.FirstNameNumber.ToString().PadLeft(3, '0') : "   ") + qualifier.PadRight(5, ' '));

            // Middle name and prefix are appended to the first name with dots, in that order:
            // "FIRST", "MIDDLE" and "MR" give "FIRST.MIDDLE.MR"; an empty part is left out with
            // its dot.
            var firstName = passenger.FirstName;

            if (!string.IsNullOrEmpty(passenger.MiddleName))
            {
                firstName += "." + passenger.MiddleName;
            }

            if (!string.IsNullOrEmpty(passenger.Prefix))
            {
                firstName += "." + passenger.Prefix;
            }

            gnsNode.AddNode("GN", firstName);
            // NameRemark and CommentData each get an element only when they have text.
            if (!string.IsNullOrEmpty(passenger.NameRemark))
            {
                gnsNode.AddNode("A", passenger.NameRemark);
            }

            if (!string.IsNullOrEmpty(passenger.CommentData))
            {
                gnsNode.AddNode("R", passenger.CommentData);
            }
        }

        /// <summary>
        /// Appends the customer names.
        /// </summary>
        /// <param name="persons">The person collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode AppendCustomerName(Collection<Person> persons, XmlNode itemArrayNode)
        {
            // Passengers are numbered from 1 in collection order and written under one NA node; a
            // null collection adds nothing.
            if (persons != null)
            {
                var namesNode = itemArrayNode.AddNode("NA");
                AppendPassengers(persons, namesNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Appends the customer names.
        /// </summary>
        /// <param name="persons">The person collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode AppendCustomerName(Collection<Person> persons, int lastNameNumber, XmlNode itemArrayNode)
        {
            // Works like the other overload, but numbering starts at lastNameNumber so new names
            // can follow names already in the booking file.
            if (persons != null)
            {
                var namesNode = itemArrayNode.AddNode("NA");
                AppendPassengers(persons, lastNameNumber, namesNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Appends the passengers.
        /// </summary>
        /// <param name="passengers">The passengers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void AppendPassengers(IEnumerable<Person> passengers, XmlNode itemArrayNode)
        {
            // The running counter becomes each passenger's last-name and passenger number.
            int passengerNumber = 1;

            foreach (var passenger in passengers)
            {
                AppendPassenger(passenger, passengerNumber, itemArrayNode);
                passengerNumber++;
            }
        }

        /// <summary>
        /// Appends the passengers.
        /// </summary>
        /// <param name="passengers">The passengers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void AppendPassengers(IEnumerable<Person> passengers, int lastNameNumber, XmlNode itemArrayNode)
        {
            // lastNameNumber is an int parameter, so the increments change only the local copy and
            // the caller's value stays as it was.
            foreach (var passenger in passengers)
            {
                AppendPassenger(passenger, lastNameNumber, itemArrayNode);
                lastNameNumber++;
            }
        }

        /// <summary>
        /// Appends the passenger.
        /// </summary>
        /// <param name="passenger">The passenger.</param>
        /// <param name="passengerNumber">The passenger number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void AppendPassenger(Person passenger, int passengerNumber, XmlNode itemArrayNode)
        {
            // Writes into the Person objects: LastNameNumber and PassengerNumber take the given
            // number, FirstNameNumber and NumberOfPassengers are set to 1. Other builders in this
            // class, such as the SSR and frequent flyer ones, read these numbers from the same
            // objects.
            passenger.LastNameNumber = passengerNumber;
            passenger.PassengerNumber = passengerNumber;
            passenger.FirstNameNumber = 1;
            passenger.NumberOfPassengers = 1;

            // No previous passenger exists for an add, so null is passed.
            AppendPassengerNode(null, passenger, itemArrayNode, TransactionAction.Add);
        }

        /// <summary>
        /// Modifies the passengers.
        /// </summary>
        /// <param name="previousPersons">Previous persons.</param>
        /// <param name="persons">The persons.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode ModifyCustomerName(Collection<Person> previousPersons, Collection<Person> persons, XmlNode itemArrayNode)
        {
            // Only the current collection is checked for null; each current person is then matched
            // against previousPersons.
            if (persons != null)
            {
                var namesNode = itemArrayNode.AddNode("NC");
                ModifyPassengersInformation(previousPersons, persons, namesNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Modifies the passengers.
        /// </summary>
        /// <param name="previousPassengers">The previous passengers.</param>
        /// <param name="passengers">The passengers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void ModifyPassengersInformation(IEnumerable<Person> previousPassengers, IEnumerable<Person> passengers, XmlNode itemArrayNode)
        {
            foreach (var pax in passengers)
            {
                var passenger = pax;
                // The previous passenger is matched by PassengerNumber; FirstOrDefault gives null
                // when no entry has that number.
                var previousPassenger = previousPassengers.FirstOrDefault(p => p.PassengerNumber == passenger.PassengerNumber);
                AppendPassengerNode(previousPassenger, passenger, itemArrayNode, TransactionAction.Modify);
            }
        }

        /// <summary>
        /// Deletes the customer names.
        /// </summary>
        /// <param name="persons">The person collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode DeleteCustomerName(Collection<Person> persons, XmlNode itemArrayNode)
        {
            // A null collection adds nothing; deleted names go under a single NX node.
            if (persons != null)
            {
                var namesNode = itemArrayNode.AddNode("NX");
                DeletePassengers(persons, namesNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Deletes the passengers.
        /// </summary>
        /// <param name="passengers">The passengers.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        private static void DeletePassengers(ICollection<Person> persons, XmlNode itemArrayNode)
        {
            foreach (Person person in persons)
            {
                // Delete reuses the add layout, so the passenger's stored last- and first-name
                // numbers identify the name to remove.
                AppendPassengerNode(null, person, itemArrayNode, TransactionAction.Delete);
            }
        }

        #endregion

        #region Frequent Flyer Card
        /// <summary>
        /// Adds the frequent flyers.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="frequentFlyers">The frequent flyers.</param>
        /// <param name="ssrNode">The ssr node.</param>
        /// <param name="action">The action.</param>
        internal static XmlNode AppendFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers, XmlNode ssrNode, TransactionAction action)
        {
            // If there is cross accrual, then add SSR for each cross accrual.
            // Else add FQTVHK, add new GS and GS flyer number.
            if (person != null && frequentFlyers != null && frequentFlyers.Count > 0)
            {
                // Each card goes through AppendFrequentFlyerCard, which writes nothing unless the
                // action is Add.
                foreach (var frequentFlyer in frequentFlyers)
                {
                    AppendFrequentFlyerCard(frequentFlyer, person, ssrNode, action);
                }
            }

            return ssrNode;
        }

        /// <summary>
        /// Adds the frequent flyer card.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="ssrNode">The ssr node.</param>
        /// <param name="action">The action.</param>
        private static void AppendFrequentFlyerCard(FrequentFlyer frequentFlyer, Person passenger, XmlNode ssrNode, TransactionAction action)
        {
            // Only Add produces output here; modifications go through ModifyFrequentFlyers and
            // deletions through DeleteFrequentFlyerCard.
            if (action == TransactionAction.Add)
            {
                // With a cross-accrual list, one GS entry is written per vendor in it, each naming
                // that vendor in FF, and an empty list writes none. With no list, a single GS
                // entry names the card's own airline.
                if (frequentFlyer.CrossAccrual != null)
                {
                    foreach (var crossAccrual in frequentFlyer.CrossAccrual)
                    {
                        XmlNode createFrequentFlyerNode = ssrNode.AddNode("GS");
                        AppendFrequentFlyerCardInfo(frequentFlyer, passenger, crossAccrual, createFrequentFlyerNode);
                    }
                }
                else
                {
                    XmlNode createFrequentFlyerNode = ssrNode.AddNode("GS");
                    AppendFrequentFlyerCardInfo(frequentFlyer, passenger, null, createFrequentFlyerNode);
                }
            }
        }

        /// <summary>
        /// Modifies the frequent flyers.
        /// </summary>
        /// <param name="person">The person.</param>
        /// <param name="frequentFlyers">The frequent flyers.</param>
        /// <param name="ssrNode">The ssr node.</param>
        internal static void ModifyFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers, XmlNode ssrNode)
        {
            // Nothing is written when the person is null or there are no cards.
            if (person != null && frequentFlyers != null && frequentFlyers.Count > 0)
            {
                foreach (var frequentFlyer in frequentFlyers)
                {
                    ModifyFrequentFlyer(frequentFlyer, person, ssrNode);
                }
            }
        }

        /// <summary>
        /// Modifies the frequent flyer.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="ssrNode">The ssr node.</param>
        private static void ModifyFrequentFlyer(FrequentFlyer frequentFlyer, Person passenger, XmlNode ssrNode)
        {
            // Each GS entry is followed by a sibling NI node, not a child, carrying
            // RelatedSsrNumber. GS and NI are added to ssrNode in that order once per
            // cross-accrual vendor, or once when there is no list.
            if (frequentFlyer.CrossAccrual != null)
            {
                foreach (var crossAccrual in frequentFlyer.CrossAccrual)
                {
                    XmlNode addFrequentFlyerNode = ssrNode.AddNode("GS");
                    XmlNode frequentFlyerNode = ssrNode.AddNode("NI");
                    frequentFlyerNode.AddNode("N", frequentFlyer.RelatedSsrNumber);
                    AppendFrequentFlyerCardInfo(frequentFlyer, passenger, crossAccrual, addFrequentFlyerNode);
                }
            }
            else
            {
                XmlNode addFrequentFlyerNode = ssrNode.AddNode("GS");
                XmlNode frequentFlyerNode = ssrNode.AddNode("NI");
                frequentFlyerNode.AddNode("N", frequentFlyer.RelatedSsrNumber);
                AppendFrequentFlyerCardInfo(frequentFlyer, passenger, null, addFrequentFlyerNode);
            }
        }

        /// <summary>
        /// Appends the frequent flyer card info.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="passenger">The passenger.</param>
        /// <param name="createFrequentFlyerNode">The create frequent flyer node.</param>
        private static void AppendFrequentFlyerCardInfo(FrequentFlyer frequentFlyer, Person passenger, AirVendor crossAccrual, XmlNode createFrequentFlyerNode)
        {
            // The F value is the airline code, the literal FQTVHK, a five-digit passenger
            // reference and 23 blanks in seven fixed-width slots. Airline "XX" with last-name
            // number 1 and first-name number 2 starts "XXFQTVHK00102".
            StringBuilder sb = new StringBuilder();

            sb.Append(frequentFlyer.Airline.Code);
            sb.Append("FQTVHK");
            sb.Append(passenger.LastNameNumber.ToString().PadLeft(3, '0'));
            sb.Append(passenger.FirstNameNumber.ToString().PadLeft(2, '0'));
            sb.Append(string.Empty.PadRight(3, ' '));
            sb.Append(string.Empty.PadRight(3, ' '));
            sb.Append(string.Empty.PadRight(3, ' '));
            sb.Append(string.Empty.PadRight(4, ' '));
            sb.Append(string.Empty.PadRight(2, ' '));
            sb.Append(string.Empty.PadRight(7, ' '));
            sb.Append(string.Empty.PadRight(1, ' '));

            createFrequentFlyerNode.AddNode("F", sb.ToString());

            // The builder is cleared and reused for the FF value.
            sb.Clear();

            // FF is the accruing carrier's code followed by the card number: the cross-accrual
            // vendor when one is given, otherwise the card's airline.
            sb.Append(crossAccrual != null ? crossAccrual.Code : frequentFlyer.Airline.Code);
            sb.Append(frequentFlyer.Number);

            createFrequentFlyerNode.AddNode("FF", sb.ToString());
        }

        /// <summary>
        /// Deletes the frequent flyer card.
        /// </summary>
        /// <param name="frequentFlyer">The frequent flyer.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void DeleteFrequentFlyerCard(FrequentFlyer frequentFlyer, XmlNode itemArrayNode)
        {
            // A card is removed by deleting its related SSR item; a null card writes nothing.
            if (frequentFlyer != null)
            {
                DeleteSsr(frequentFlyer.RelatedSsrNumber, itemArrayNode);
            }
        }
        #endregion

        #region SSR, DOCS
        /// <summary>
        /// Adds the ssr.
        /// </summary>
        /// <param name="ssr">The ssr.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            // One GS entry is written per passenger listed on the SSR; a null SSR writes nothing.
            if (ssr != null)
            {
                foreach (var passenger in ssr.Passengers)
                {
                    XmlNode ssrNode = itemArrayNode.AddNode("GS");

                    StringBuilder value = new StringBuilder();

                    // The F value is a fixed-width run with no separators: carrier code, SSR code,
                    // literal HK, five-character passenger reference, three-digit passenger count,
                    // origin and destination padded to three, four-digit flight number, booking
                    // class padded to two, the segment date through ToJulianDate, then a trailing
                    // A.
                    value.Append(ssr.Segment.Carrier.Code);
                    value.Append(ssr.Code);
                    value.Append("HK");


                    // CHLD leaves the passenger reference as five blanks, INFT uses the fixed
                    // reference "00101", and every other code uses the passenger's own numbers, so
                    // last-name 2 and first-name 1 give "00201".
                    if (ssr.Code.Equals("CHLD"))
                    {
                        value.Append(string.Empty.PadLeft(3));
                        value.Append(string.Empty.PadLeft(2));
                    }
                    else if (ssr.Code.Equals("INFT"))
                    {
                        value.Append("1".PadLeft(3, '0'));
                        value.Append("1".PadLeft(2, '0'));
                    }
                    else
                    {
                        value.Append(passenger.LastNameNumber.ToString().PadLeft(3, '0'));
                        value.Append(passenger.FirstNameNumber.ToString().PadLeft(2, '0'));
                    }

                    // One passenger gives "001"; flight number 45 becomes "0045" below.
                    value.Append(passenger.NumberOfPassengers.ToString().PadLeft(3, '0'));
                    value.Append(ssr.Segment.Origin.Code.PadRight(3, ' '));
                    value.Append(ssr.Segment.Destination.Code.PadRight(3, ' '));
                    value.Append(ssr.Segment.FlightNumber.ToString().PadLeft(4, '0'));
                    value.Append(ssr.Segment.BookingClass.PadRight(2, ' '));
                    value.Append(ssr.Segment.StartDateTime.ToJulianDate());
                    value.Append("A");


                    ssrNode.AddNode("F", value.ToString());

                    // The text part depends on the code: PCTC and PSPT are split into PI and PNM
                    // fields, CHLD and INFT get an INFS node from the passenger's date of birth,
                    // and any other code is sent as free text in FF.
                    switch (ssr.Code)
                    {
                        case "PCTC":
                            AppendPctcInformation(ssr, ssrNode);
                            break;
                        case "PSPT":
                            AppendPsptInformation(ssr, ssrNode);
                            break;
                        case "CHLD":
                        case "INFT":
                            AppendInfsInformation(ssr, ssrNode, passenger);
                            break;
                        default:
                            ssrNode.AddNode("FF", ssr.Text);
                            break;
                    }

                    value.Clear();
                }
            }
        }

        /// <summary>
        /// Deletes the ssr.
        /// </summary>
        /// <param name="ssr">The SSR.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        internal static void DeleteSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            // The programmatic SSR is removed by its item number; null writes nothing.
            if (ssr != null)
            {
                DeleteSsr(ssr.Number, itemArrayNode);
            }
        }

        /// <summary>
        /// Deletes the ssr.
        /// </summary>
        /// <param name="ssr">The SSR.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        internal static void DeleteSsr(BookingFileManualSsr ssr, XmlNode itemArrayNode)
        {
            // Removes the SSR and, when RelatedSsrNumber is non-zero, the related item too, so up
            // to two SX nodes are written.
            if (ssr != null)
            {
                DeleteSsr(ssr.Number, itemArrayNode);

                if (ssr.RelatedSsrNumber != 0)
                {
                    DeleteSsr(ssr.RelatedSsrNumber, itemArrayNode);
                }
            }
        }

        /// <summary>
        /// Deletes the ssr.
        /// </summary>
        /// <param name="ssrNumber">The SSR item number.</param>
        /// <param name="itemArrayNode">The insert node.</param>
        internal static void DeleteSsr(int ssrNumber, XmlNode itemArrayNode)
        {
            // SX carries the item number zero-padded to four digits: 12 becomes "0012". OSI
            // remarks and frequent flyer cards are removed through this same element.
            itemArrayNode.AddNode("SX", ssrNumber.ToString().PadLeft(4, '0'));
        }

        /// <summary>
        /// Appends the docx ssr.
        /// </summary>
        /// <param name="ssr">The ssr.</param>
        /// <param name="ssrNode">The ssr node.</param>
        /// <param name="passenger">The passenger.</param>
        internal static void AppendDocxSsrFixedInfo(BookingFileProgrammaticSsr ssr, XmlNode ssrNode, Person passenger)
        {
            // Builds the shared F prefix for DOCS, DOCA and DOCO entries: the literal YY, the SSR
            // code, HK, the five-digit passenger reference and a three-digit passenger count.
            // Unlike AppendSsr, no segment fields follow.
            StringBuilder ssrValue = new StringBuilder();
            ssrValue.Append("YY");
            ssrValue.Append(ssr.Code);
            ssrValue.Append("HK");

            ssrValue.Append(passenger.LastNameNumber.ToString().PadLeft(3, '0'));
            ssrValue.Append(passenger.FirstNameNumber.ToString().PadLeft(2, '0'));

            // A zero passenger count is written back to the Person as 1 before use, so the field
            // reads "001"; this changes the caller's object.
            if (passenger.NumberOfPassengers == 0)
            {
                passenger.NumberOfPassengers = 1;
            }

            ssrValue.Append(passenger.NumberOfPassengers.ToString().PadLeft(3, '0'));

            ssrNode.AddNode("F", ssrValue.ToString());

            ssrValue.Clear();
        }

        /// <summary>
        /// Appends the Docs ssr.
        /// </summary>
        /// <param name="ssr">The ssr.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendDocsSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            // The SSR text is matched once per passenger; when it does not match, that passenger
            // gets no entry and nothing reports it.
            if (ssr != null)
            {
                foreach (var passenger in ssr.Passengers)
                {
                    // Expects slash-separated fields: document type, issuing country, document
                    // number, birth country, date of birth as two digits, three letters and two
                    // digits (01JAN80), gender, optional expiry in the same form, surname, given
                    // name and an optional middle name. The pattern is not anchored, so text
                    // before the first field is skipped.
                    string DocsPattern = @"(?<DocType>[\w]{1,2})?\/(?<DocCountry>[\w]{2})?\/(?<DocNum>[\w]+)?\/(?<BirthCountry>[\w]{2})?" +
                        @"\/(?<DOB>([\d]{2}[\w]{3}[\d]{2}))\/(?<Gender>[\w]+)\/(?<ExpirationDate>([\d]{2}[\w]{3}[\d]{2}))?\/(?<Surname>[\w,\.]+)\/(?<Name>[\w,\.]+)(\/(?<MiddleName>[\w]+))?";

                    // IgnoreCase lets lower-case codes and month names match.
                    Regex DocsRegex = new Regex(DocsPattern, RegexOptions.IgnoreCase);
                    Match DocsMatch = DocsRegex.Match(ssr.Text);

                    if (DocsMatch.Success)
                    {
                        XmlNode ssrNode = itemArrayNode.AddNode("GS");
                        BookingFileCreationHelper.AppendDocxSsrFixedInfo(ssr, ssrNode, passenger);

                        var docsNode = ssrNode.AddNode("DOCS");

                        StringBuilder docsValue = new StringBuilder();
                        // F packs document type (2), document country (3), birth country (3) and
                        // date of birth (7) into fixed columns: type P, countries GB and GB, and
                        // date 01JAN80 give "P GB GB 01JAN80".
                        docsValue.Append(DocsMatch.GetGroupContent("DocType").PadRight(2, ' '));
                        docsValue.Append(DocsMatch.GetGroupContent("DocCountry").PadRight(3, ' '));
                        docsValue.Append(DocsMatch.GetGroupContent("BirthCountry").PadRight(3, ' '));
                        docsValue.Append(DocsMatch.GetGroupContent("DOB").PadRight(7, ' '));

                        docsNode.AddNode("F", docsValue.ToString());
                        // Gender is padded on the right to two characters, so "M" becomes "M ".
                        docsNode.AddNode("G", DocsMatch.GetGroupContent("Gender").PadRight(2, ' '));
                        docsNode.AddNode("TDN", DocsMatch.GetGroupContent("DocNum"));
                        docsNode.AddNode("TDE", DocsMatch.GetGroupContent("ExpirationDate"));
                        docsNode.AddNode("SN", DocsMatch.GetGroupContent("Surname"));
                        docsNode.AddNode("GN1", DocsMatch.GetGroupContent("Name"));
                        docsNode.AddNode("GN2", DocsMatch.GetGroupContent("MiddleName"));
                        // H is always the literal N, whatever the input text.
                        docsNode.AddNode("H", "N");

                        docsValue.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Appends the Doca Ssr.
        /// </summary>
        /// <param name="ssr">The SSR object that will be sent over to GDS.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendDocaSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            // The address text is matched once per passenger; a non-matching text adds nothing for
            // that passenger.
            if (ssr != null)
            {
                foreach (var passenger in ssr.Passengers)
                {
                    // Fields are address type D or R, optional two-letter country, optional
                    // street, city, optional region and postal code, separated by slashes; spaces
                    // are allowed inside the text fields.
                    string DocaPattern = @"(?<TypeAddress>[DR]{1})\/(?<Country>[\w]{2})?\/(?<Address>[\w\s]+)?\/(?<City>[\w\s]+)\/(?<Region>[\w\s]+)?\/(?<PostalCode>[\w\s]+)";

                    Regex DocaRegex = new Regex(DocaPattern, RegexOptions.IgnoreCase);
                    Match DocaMatch = DocaRegex.Match(ssr.Text);

                    if (DocaMatch.Success)
                    {
                        XmlNode ssrNode = itemArrayNode.AddNode("GS");
                        BookingFileCreationHelper.AppendDocxSsrFixedInfo(ssr, ssrNode, passenger);

                        var docaNode = ssrNode.AddNode("DOCA");

                        StringBuilder docaValue = new StringBuilder();
                        docaValue.Append(DocaMatch.GetGroupContent("TypeAddress"));
                        docaValue.Append(DocaMatch.GetGroupContent("Country").PadRight(3, ' '));
                        // F ends with Y for an infant passenger and N otherwise: type D, country
                        // US and an adult give "DUS N".
                        docaValue.Append(passenger.PassengerType == PassengerType.Infant ? "Y" : "N");

                        docaNode.AddNode("F", docaValue.ToString());
                        docaNode.AddNode("ADR", DocaMatch.GetGroupContent("Address"));
                        docaNode.AddNode("CT", DocaMatch.GetGroupContent("City"));
                        docaNode.AddNode("ST", DocaMatch.GetGroupContent("Region"));
                        docaNode.AddNode("ZIP", DocaMatch.GetGroupContent("PostalCode"));

                        docaValue.Clear();
                    }
                }

            }
        }

        /// <summary>
        /// Appends the Doco Ssr.
        /// </summary>
        /// <param name="ssr">The ssr.</param>
        /// <param name="itemArrayNode">The inesrt node.</param>
        internal static void AppendDocoSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            // The document text is matched once per passenger; a non-matching text adds nothing
            // for that passenger.
            if (ssr != null)
            {
                foreach (var passenger in ssr.Passengers)
                {
                    // Fields are optional birth country, document type V, R or K, document number,
                    // optional issuing country, optional issue date in the 01JAN80 form and
                    // optional applicable country.
                    string DocoPattern = @"(?<CountryOfBirth>[\w]{2})?\/(?<DocumentType>[VRK]{1})\/(?<DocumentNumber>[\w\s]+)\/" +
                        @"(?<IssuedBy>[\w]{2})?\/(?<IssuedDate>([\d]{2}[\w]{3}[\d]{2}))?\/(?<ApplicableTo>[\w]{2})?";

                    Regex DocoRegex = new Regex(DocoPattern, RegexOptions.IgnoreCase);
                    Match DocoMatch = DocoRegex.Match(ssr.Text);

                    if (DocoMatch.Success)
                    {
                        XmlNode ssrNode = itemArrayNode.AddNode("GS");
                        BookingFileCreationHelper.AppendDocxSsrFixedInfo(ssr, ssrNode, passenger);

                        var docoNode = ssrNode.AddNode("DOCO");

                        StringBuilder docoValue = new StringBuilder();
                        // F is the document type, the applicable country padded to three and the
                        // infant flag: V with US for an adult gives "VUS N".
                        docoValue.Append(DocoMatch.GetGroupContent("DocumentType"));
                        docoValue.Append(DocoMatch.GetGroupContent("ApplicableTo").PadRight(3, ' '));
                        docoValue.Append(passenger.PassengerType == PassengerType.Infant ? "Y" : "N");

                        docoNode.AddNode("F", docoValue.ToString());
                        docoNode.AddNode("STN", DocoMatch.GetGroupContent("DocumentNumber"));
                        docoNode.AddNode("DOI", DocoMatch.GetGroupContent("IssuedDate"));
                        docoNode.AddNode("POI", DocoMatch.GetGroupContent("IssuedBy"));
                        docoNode.AddNode("POB", DocoMatch.GetGroupContent("CountryOfBirth"));

                        docoValue.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Appends the PCTC information.
        /// </summary>
        /// <param name="ssr">The Ssr.</param>
        /// <param name="ssrNode">The SSR node.</param>
        private static void AppendPctcInformation(BookingFileProgrammaticSsr ssr, XmlNode ssrNode)
        {
            // The text is split on "/" into last name, a two-character field and a person count;
            // parts past the end become empty through ElementAtOrDefault and the null coalesce.
            // The first two PI slots stay blank (one and seven spaces), so "SURNAME/AB/2" gives a
            // PI of eight spaces followed by "AB2" and PNM "SURNAME".
            string[] information = ssr.Text.Split('/');
            string germanyPrefix = string.Empty;
            string germanyPost = string.Empty;
            string lastName = information.ElementAtOrDefault(0) ?? string.Empty;
            string pm = information.ElementAtOrDefault(1) ?? string.Empty;
            string numberOfPersons = information.ElementAtOrDefault(2) ?? string.Empty;

            string value = string.Format("{0}{1}{2}{3}", germanyPrefix.PadRight(1, ' '), germanyPost.PadRight(7, ' '), pm.PadRight(2, ' '), numberOfPersons);

            ssrNode.AddNode("PI", value);
            ssrNode.AddNode("PNM", lastName);
        }

        /// <summary>
        /// Appends the PSPT information.
        /// </summary>
        /// <param name="ssr">The Ssr.</param>
        /// <param name="ssrNode">The SSR node.</param>
        private static void AppendPsptInformation(BookingFileProgrammaticSsr ssr, XmlNode ssrNode)
        {
            // The five split parts are placed into PI in the order 4, 5, 2, 3: area padded to one,
            // city to seven, qualifier to two, then the number. "SURNAME/Q/123/A/CITY" gives
            // "ACITY   Q 123". A part longer than its slot is not cut and shifts the fields after
            // it.
            string[] information = ssr.Text.Split('/');
            string lastName = information.ElementAtOrDefault(0) ?? string.Empty;
            string qualifier = information.ElementAtOrDefault(1) ?? string.Empty;
            string number = information.ElementAtOrDefault(2) ?? string.Empty;
            string area = information.ElementAtOrDefault(3) ?? string.Empty;
            string city = information.ElementAtOrDefault(4) ?? string.Empty;

            string value = string.Format("{0}{1}{2}{3}", area.PadRight(1, ' '), city.PadRight(7, ' '), qualifier.PadRight(2, ' '), number);

            ssrNode.AddNode("PI", value);
            ssrNode.AddNode("PNM", lastName);
        }

        private static void AppendInfsInformation(BookingFileProgrammaticSsr ssr, XmlNode ssrNode, Person passenger)
        {
            // Nothing is written when the passenger has no date of birth. Otherwise F is the
            // five-digit passenger reference, the birth date through ToJulianDate and two blanks,
            // and FF repeats the SSR text.
            if (passenger.DateOfBirth.HasValue)
            {
                var infsNode = ssrNode.AddNode("INFS");
                StringBuilder infsValue = new StringBuilder();
                infsValue.Append(passenger.LastNameNumber.ToString().PadLeft(3, '0'));
                infsValue.Append(passenger.FirstNameNumber.ToString().PadLeft(2, '0'));
                infsValue.Append(passenger.DateOfBirth.Value.ToJulianDate());
                infsValue.Append(string.Empty.PadRight(2));


                infsNode.AddNode("F", infsValue.ToString());
                infsNode.AddNode("FF", ssr.Text);
            }
        }

        #endregion

        #region OSI
        /// <summary>
        /// Appends the osi remark.
        /// </summary>
        /// <param name="osi">The booking file other supplemtary information.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode AppendOsiRemark(BookingFileOtherSupplementaryInformation osi, XmlNode itemArrayNode)
        {
            // Each call writes one OA container with one OS entry. F is the carrier code followed
            // by the message padded to at least four characters: carrier "XX" with "VIP" gives
            // "XXVIP ".
            if (osi != null)
            {
                var osiNode = itemArrayNode.AddNode("OA");
                var osNode = osiNode.AddNode("OS");
                var message = osi.Carrier.Code + osi.Message.PadRight(4, ' ');
                osNode.AddNode("F", message);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Deletes the osi remark.
        /// </summary>
        /// <param name="osi">The booking file other supplemtary information.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode DeleteOsiRemark(BookingFileOtherSupplementaryInformation osi, XmlNode itemArrayNode)
        {
            if (osi != null)
            {
                // OSI items are removed through the same SX element as SSRs, by item number.
                DeleteSsr(osi.Number, itemArrayNode);
            }

            return itemArrayNode;
        }

        /// <summary>
        /// Deletes the osi remark.
        /// </summary>
        /// <param name="osiCollection">The booking file other supplemtary information collection.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static XmlNode DeleteOsiRemark(Collection<BookingFileOtherSupplementaryInformation> osiCollection, XmlNode itemArrayNode)
        {
            if (osiCollection != null)
            {
                // Each OSI in the collection gets its own SX; a null collection adds nothing.
                foreach (BookingFileOtherSupplementaryInformation bookingFileOsi in osiCollection)
                {
                    DeleteSsr(bookingFileOsi.Number, itemArrayNode);
                }
            }

            return itemArrayNode;
        }
        #endregion

        #region Ticket Number
        /// <summary>
        /// Updates the ticketing information.
        /// </summary>
        /// <param name="ticketing">The ticketing.</param>
        internal static void UpdateTicketing(TicketingMessage ticketing, XmlNode itemArrayNode)
        {
            // Builds one TKF node. For every type the switch handles except TL, the F value is
            // label "1", a three-character action code, four blank type columns, a two-digit
            // category, a seven-character date that stays blank unless set, the literal B and six
            // blank agent columns. TL writes its own value instead.
            var tkfIAFactory = itemArrayNode.AddNode("TKF");
            string label = "1";
            string actionCode;
            string type = string.Empty.PadRight(4, ' ');
            string category = string.Empty.PadRight(2, ' ');
            string ticketDate = string.Empty.PadRight(7, ' ');
            string returnFurtherTicketingDataToThisPcc = "B";
            string ticketingFields = string.Empty;
            string otherPriceTracker = string.Empty;
            string agentSin = string.Empty.PadRight(3, ' ');
            string agentDutyCode = string.Empty.PadRight(3, ' ');

            string airport, airline, time, minutes;

            switch (ticketing.TicketingMessageType)
            {
                case TicketingType.T:
                    // T uses "T/ " only when there are no remarks and no usable date, and "T  "
                    // otherwise; a date equal to DateTime.MinValue counts as no date.
                    actionCode = string.IsNullOrEmpty(ticketing.Remarks) && (ticketing.TicketDate == null || ticketing.TicketDate == DateTime.MinValue) ?
                        "T/ " :
                        "T  ";

                    if (ticketing.TicketDate != null && ticketing.TicketDate != DateTime.MinValue)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    // With nothing set, T gives "1T/ " followed by 13 blanks, B and six blanks.
                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);
                    break;
                case TicketingType.TAW:
                    actionCode = "TAW";
                    // The category is zero-padded to two digits, so 5 gives "05"; TAS keeps the
                    // blank category.
                    category = ticketing.Category.ToString().PadLeft(2, '0');
                    // Here any non-null date is converted, including DateTime.MinValue, unlike the
                    // T branch.
                    if (ticketing.TicketDate != null)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);
                    break;
                case TicketingType.TAS:
                    actionCode = "TAS";

                    if (ticketing.TicketDate != null)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);
                    break;
                case TicketingType.TAX:
                    actionCode = "TAX";
                    category = ticketing.Category.ToString().PadLeft(2, '0');
                    if (ticketing.TicketDate != null)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);

                    break;
                case TicketingType.TL:
                    actionCode = "TL";
                    // TL builds its value from airport (3), airline (3), time (4), date (7) and
                    // minutes (2), each blank unless filled below.
                    airport = string.Empty.PadRight(3, ' ');
                    airline = string.Empty.PadRight(3, ' ');
                    time = string.Empty.PadRight(4, ' ');
                    minutes = string.Empty.PadRight(2, ' ');
                    // With MinimumMinutes set, only the minutes slot is filled, with "30"; date,
                    // time, airport and airline stay blank even if supplied.
                    if (ticketing.MinimumMinutes)
                    {
                        minutes = ticketing.MinimumMinutes ? "30" : string.Empty.PadRight(2, ' ');
                    }
                    else if (ticketing.TicketDate != null && ticketing.TicketDate != DateTime.MinValue)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                        if (ticketing.TicketTime != null)
                        {
                            // The time is four digits, hours then minutes, so 9:05 gives "0905".
                            time = string.Format("{0}{1}", ticketing.TicketTime.Value.Hour.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'), ticketing.TicketTime.Value.Minute.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
                        }

                        if (ticketing.Airport != null)
                        {
                            airport = ticketing.Airport.PadRight(3, ' ');
                        }

                        if (ticketing.Airline != null)
                        {
                            airline = ticketing.Airline.PadRight(3, ' ');
                        }
                    }

                    // TL does not use ticketingFields; its whole value goes into
                    // otherPriceTracker.
                    otherPriceTracker = string.Format("{0}{1}{2}{3}{4}", airport, airline, time, ticketDate, minutes);
                    break;
                case TicketingType.TRH:
                    actionCode = "TRH";
                    category = ticketing.Category.ToString().PadLeft(2, '0');
                    if (ticketing.TicketDate != null)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);
                    break;
                case TicketingType.TRL:
                    actionCode = "TRL";
                    category = ticketing.Category.ToString().PadLeft(2, '0');
                    if (ticketing.TicketDate != null)
                    {
                        ticketDate = ticketing.TicketDate.Value.ToJulianDate();
                    }

                    ticketingFields = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", label, actionCode, type, category, ticketDate, returnFurtherTicketingDataToThisPcc, agentSin, agentDutyCode);
                    break;
            }

            // TL sends its value in a TL element; every other type sends F and, when remarks
            // exist, a TX element.
            if (ticketing.TicketingMessageType == TicketingType.TL)
            {
                tkfIAFactory.AddNode("TL", otherPriceTracker);
            }
            else
            {
                tkfIAFactory.AddNode("F", ticketingFields);

                if (!string.IsNullOrEmpty(ticketing.Remarks))
                {
                    tkfIAFactory.AddNode("TX", ticketing.Remarks);
                }
            }
        }

        /// <summary>
        /// Deletes the ticketing information.
        /// </summary>
        /// <param name="ticketing">The ticketing.</param>
        internal static void DeleteTicketing(TicketingMessage ticketing, XmlNode itemArrayNode)
        {
            // Deletion writes a fixed TKF value of label "1" followed by blanks.
            itemArrayNode.AddNode("TKF", "1                       ");
        }
        #endregion

        #region Form of payment
        /// <summary>
        /// Appends the form of payment.
        /// </summary>
        /// <param name="formOfPayment">The form of payment.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action type.</param>
        internal static XmlNode AppendCustomerFormOfPayment(FormOfPayment formOfPayment, XmlNode itemArrayNode, TransactionAction action)
        {
            // Delegates to AppendFormOfPayment and returns the ItemArray node for chaining.
            AppendFormOfPayment(formOfPayment, itemArrayNode, action);

            return itemArrayNode;
        }

        /// <summary>
        /// Appends the form of payment.
        /// </summary>
        /// <param name="formOfPayment">The form of payment.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action type.</param>
        internal static void AppendFormOfPayment(FormOfPayment formOfPayment, XmlNode itemArrayNode, TransactionAction action)
        {
            // The element name comes from the action: FOPP for Add, FOPX for Delete; any other
            // action leaves it empty.
            string value = string.Empty;

            switch (action)
            {
                case TransactionAction.Add:
                    value = "FOPP";
                    break;
                case TransactionAction.Delete:
                    value = "FOPX";
                    break;
            }

            // The value starts with a payment code chosen by type. Types that carry free text add
            // it after a slash: SGR, AR, AN and NR only when the text is non-empty, AG, AV, MS,
            // MSC and UN unconditionally.
            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.Cash:
                    itemArrayNode.AddNode(value, "CA");
                    break;
                case TypeOfPayment.Cheque:
                    itemArrayNode.AddNode(value, "CK");
                    break;
                case TypeOfPayment.CreditCard:
                    StringBuilder sb = new StringBuilder();

                    sb.Append("CC");

                    // If credit card type is known, credit card number, month/year of expiration and code is sent to GDS.
                    if (formOfPayment.Issuer != CreditCardIssuer.Unknown)
                    {
                        // A known issuer gives CC, the issuer code, the card number, N and the
                        // expiry formatted as two-digit month then two-digit year with the
                        // invariant culture.
                        sb.Append(formOfPayment.IssuerCode);
                        sb.Append(formOfPayment.CreditCardNumber);
                        sb.Append('N');
                        sb.Append(formOfPayment.CreditCardExpirationDate.ToString("MMyy", CultureInfo.InvariantCulture));

                        // Append card holder name if provided.
                        if (!string.IsNullOrEmpty(formOfPayment.CreditCardCardholder))
                        {
                            // The cardholder suffix is *N followed by the name, added only when a
                            // name is set.
                            sb.Append("*N");
                            sb.Append(formOfPayment.CreditCardCardholder);
                        }
                    }
                    // else free text remark is sent to GDS.
                    else
                    {
                        // An unknown issuer sends CC followed by the free text remark only.
                        sb.Append(formOfPayment.FreeTextRemark);
                    }

                    itemArrayNode.AddNode(value, sb.ToString());

                    break;
                case TypeOfPayment.GTR:
                    itemArrayNode.AddNode(value, "GR");
                    break;
                case TypeOfPayment.SGR:
                    itemArrayNode.AddNode(value, "SGR" + (string.IsNullOrEmpty(formOfPayment.FreeTextRemark) ? string.Empty : "/" + formOfPayment.FreeTextRemark));
                    break;
                case TypeOfPayment.AccountsReceivable:
                    itemArrayNode.AddNode(value, "AR" + (string.IsNullOrEmpty(formOfPayment.FreeTextRemark) ? string.Empty : "/" + formOfPayment.FreeTextRemark));
                    break;
                case TypeOfPayment.Agent:
                    itemArrayNode.AddNode(value, "AG/" + formOfPayment.FreeTextRemark);
                    break;
                case TypeOfPayment.AgentNonRefundable:
                    itemArrayNode.AddNode(value, "AN" + (string.IsNullOrEmpty(formOfPayment.FreeTextRemark) ? string.Empty : "/" + formOfPayment.FreeTextRemark));
                    break;
                case TypeOfPayment.AgentVoucher:
                    itemArrayNode.AddNode(value, "AV/" + formOfPayment.FreeTextRemark);
                    break;
                case TypeOfPayment.Miscellaneous:
                    itemArrayNode.AddNode(value, "MS/" + formOfPayment.FreeTextRemark);
                    break;
                case TypeOfPayment.MiscellaneousCredit:
                    itemArrayNode.AddNode(value, "MSC/" + formOfPayment.FreeTextRemark);
                    break;
                case TypeOfPayment.NonRef:
                    itemArrayNode.AddNode(value, "NR" + (string.IsNullOrEmpty(formOfPayment.FreeTextRemark) ? string.Empty : "/" + formOfPayment.FreeTextRemark));
                    break;
                case TypeOfPayment.UnitedNations:
                    itemArrayNode.AddNode(value, "UN/" + formOfPayment.FreeTextRemark);
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region General remark

        /// <summary>
        /// Appends the remarks.
        /// </summary>
        /// <param name="remarkType">The remark type.</param>
        /// <param name="itemNumber">The item number.</param>
        /// <param name="remarkText">The remark text.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendGeneralRemark(string remarkType, int? itemNumber, string remarkText, XmlNode itemArrayNode) // GRA
        {
            // Adds one GR element whose text comes from BuildGeneralRemarkText.
            var generalRemarkText = BuildGeneralRemarkText(remarkType, itemNumber, remarkText);
            itemArrayNode.AddNode("GR", generalRemarkText);
        }

        /// <summary>
        /// Modifies the remarks.
        /// </summary>
        /// <param name="remarkType">The remark type.</param>
        /// <param name="itemNumber">The item number.</param>
        /// <param name="remarkText">The remark text.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void ModifyGeneralRemark(string remarkType, int? itemNumber, string remarkText, XmlNode itemArrayNode)  // GRA->GR->P
        {
            // Same text as the add form, but nested as GR/P, the shape used to rewrite an existing
            // remark.
            var generalRemarkText = BuildGeneralRemarkText(remarkType, itemNumber, remarkText);
            var grNode = itemArrayNode.AddNode("GR");
            grNode.AddNode("P", generalRemarkText);
        }

        /// <summary>
        /// Appends the notepad remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendNotepadRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode, TransactionAction action)
        {
            // The remark's type code comes from GetNotepadRemarkTypeCode for Add and Modify.
            switch (action)
            {
                case TransactionAction.Add:
                    var typeCode = GetNotepadRemarkTypeCode(bookingFileRemark);
                    // For Add, a non-zero Number is sent as Number minus one, so 4 becomes "003"
                    // in the item field; zero sends a blank item field. Modify sends Number
                    // itself.
                    var itemNumber = bookingFileRemark.Number != 0 ? bookingFileRemark.Number - 1 : (int?)null;
                    AppendGeneralRemark(typeCode, itemNumber, bookingFileRemark.Text, itemArrayNode);
                    break;
                case TransactionAction.Modify:
                    ModifyGeneralRemark(GetNotepadRemarkTypeCode(bookingFileRemark), bookingFileRemark.Number, bookingFileRemark.Text, itemArrayNode);
                    break;
                case TransactionAction.Delete:
                    // Delete writes an RX with the remark number zero-padded to three digits.
                    DeleteGeneralRemark(bookingFileRemark.Number, itemArrayNode);
                    break;
            }
        }

        /// <summary>
        /// Appends the unique remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendUniqueRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode, TransactionAction action)
        {
            // Only Delete and Modify are handled; Add writes nothing for unique remarks.
            switch (action)
            {
                case TransactionAction.Delete:
                    DeleteUniqueRemark(bookingFileRemark, itemArrayNode);
                    break;
                case TransactionAction.Modify:
                    ModifyUniqueRemark(bookingFileRemark, itemArrayNode);
                    break;
            }
        }

        /// <summary>
        /// Appends the confidential remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendConfidentialRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode, TransactionAction action)
        {
            // Only Delete writes anything: a fixed CF element whose value is also CF.
            if (action == TransactionAction.Delete)
            {
                itemArrayNode.AddNode("CF", "CF");
            }
        }

        /// <summary>
        /// Appends the itinerary remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendItineraryRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode, TransactionAction action)
        {
            // Add and Modify route by RemarkType and Category: no type with category CA becomes a
            // customer id element; no type otherwise becomes an IIRA itinerary remark; a type
            // other than Unassociate with a two-character category becomes a single element named
            // after that category; the rest become IIRA itinerary remarks.
            switch (action)
            {
                case TransactionAction.Add:
                    if (!bookingFileRemark.RemarkType.HasValue && bookingFileRemark.Category == "CA")
                    {
                        AppendCustomerId(bookingFileRemark.Text, itemArrayNode);
                        // break leaves the switch here, so the checks below are skipped for
                        // customer ids.
                        break;
                    }

                    if (!bookingFileRemark.RemarkType.HasValue)
                    {
                        AppendItineraryRemark(bookingFileRemark, null, itemArrayNode);
                    }
                    else if ((bookingFileRemark.RemarkType != RemarkType.Unassociate) && (bookingFileRemark.Category.Length == 2))
                    {
                        // The category string is used as the element name, so category "RM" writes
                        // an RM element holding the text.
                        AppendSingleItemRemark(bookingFileRemark.Category, bookingFileRemark.Text, itemArrayNode);
                    }
                    else
                    {
                        AppendItineraryRemark(bookingFileRemark, null, itemArrayNode);
                    }
                    break;

                case TransactionAction.Modify:
                    if (!bookingFileRemark.RemarkType.HasValue && bookingFileRemark.Category == "CA")
                    {
                        AppendCustomerId(bookingFileRemark.Text, itemArrayNode);
                        break;
                    }

                    if (!bookingFileRemark.RemarkType.HasValue)
                    {
                        // Modify differs from Add only in calling ModifyItineraryRemark, which
                        // also sends the remark number.
                        ModifyItineraryRemark(bookingFileRemark, null, itemArrayNode);
                    }
                    else if (bookingFileRemark.RemarkType != RemarkType.Unassociate && bookingFileRemark.Category.Length == 2)
                    {
                        AppendSingleItemRemark(bookingFileRemark.Category, bookingFileRemark.Text, itemArrayNode);
                    }
                    else
                    {
                        ModifyItineraryRemark(bookingFileRemark, null, itemArrayNode);
                    }
                    break;
                case TransactionAction.Delete:
                    // Delete writes IIR/RNA/RN with the number zero-padded to three digits, so 7
                    // gives "007".
                    itemArrayNode.AddNode("IIR").AddNode("RNA").AddNode("RN", bookingFileRemark.Number.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
                    break;
            }
        }

        /// <summary>
        /// Appends the itinerary remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendItineraryRemark(BookingFileRemark bookingFileRemark, Segment segment, XmlNode itemArrayNode, TransactionAction action)
        {
            // With a segment, Add and Modify tie the remark to that segment; Delete ignores the
            // segment and uses the three-argument overload's delete branch.
            switch (action)
            {
                case TransactionAction.Add:
                    AppendItineraryRemark(bookingFileRemark, segment, itemArrayNode);
                    break;
                case TransactionAction.Modify:
                    ModifyItineraryRemark(bookingFileRemark, segment, itemArrayNode);
                    break;
                case TransactionAction.Delete:
                    // This resolves to the overload taking an action, because itemArrayNode is an
                    // XmlNode and not a Segment.
                    AppendItineraryRemark(bookingFileRemark, itemArrayNode, action);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends the consolidator remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        /// <param name="action">The action.</param>
        internal static void AppendConsolidatorRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode, TransactionAction action)
        {
            // Only Add writes output: CP is two blanks followed by the remark text padded on the
            // left to three, so "AB" becomes three spaces and "AB".
            if (action == TransactionAction.Add)
            {
                string feeOwnerSin = "  ";
                string feeCurrency = bookingFileRemark.Text.PadLeft(3);

                itemArrayNode.AddNode("CP", feeOwnerSin + feeCurrency);
            }
        }

        /// <summary>
        /// Appends the itinerary remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="segment">The segment.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        private static void AppendItineraryRemark(BookingFileRemark bookingFileRemark, Segment segment, XmlNode itemArrayNode)
        {
            // Each call adds its own IIRA container holding one IIR with RT category, TXT text
            // and, for a segment, SNA/SN with the segment number zero-padded to two digits (3
            // gives "03").
            var itemArrayNode1 = itemArrayNode.AddNode("IIRA");
            var iirNode = itemArrayNode1.AddNode("IIR");

            iirNode.AddNode("RT", GetItineraryRemarkCategory(bookingFileRemark));
            iirNode.AddNode("TXT", bookingFileRemark.Text);

            if (segment != null)
            {
                iirNode.AddNode("SNA").AddNode("SN", segment.SegmentNumber.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
        }

        /// <summary>
        /// Modifies the unique remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void ModifyUniqueRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode)
        {
            // Writes a fixed FF value of "NN" plus six spaces, then RMK/RMKC with the unique
            // category, item number and text.
            itemArrayNode.AddNode("FF", "NN      ");

            var ffNode = itemArrayNode.AddNode("RMK");
            var rmkcNode = ffNode.AddNode("RMKC");

            // Historical remarks use Z as the category; all others use their own Category.
            if (bookingFileRemark.RemarkType == RemarkType.Historical)
            {
                rmkcNode.AddNode("UNQ", "Z");
            }
            else
            {
                rmkcNode.AddNode("UNQ", bookingFileRemark.Category);
            }

            // AddNode receives the number as an int here rather than a padded string.
            rmkcNode.AddNode("ITNM", bookingFileRemark.Number);
            rmkcNode.AddNode("TXT", bookingFileRemark.Text);
        }

        /// <summary>
        /// Modifies the itinerary remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        private static void ModifyItineraryRemark(BookingFileRemark bookingFileRemark, Segment segment, XmlNode itemArrayNode)
        {
            // Same layout as the add form plus RN, the remark number padded to three digits, which
            // names the remark to change.
            var itemArrayNode1 = itemArrayNode.AddNode("IIRA");
            var iirNode = itemArrayNode1.AddNode("IIR");

            iirNode.AddNode("RT", GetItineraryRemarkCategory(bookingFileRemark));
            iirNode.AddNode("RN", bookingFileRemark.Number.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
            iirNode.AddNode("TXT", bookingFileRemark.Text);

            if (segment != null)
            {
                iirNode.AddNode("SNA").AddNode("SN", segment.SegmentNumber.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
            }
        }

        /// <summary>
        /// Deletes the general remark.
        /// </summary>
        /// <param name="itemNumber">The item number.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void DeleteGeneralRemark(int itemNumber, XmlNode itemArrayNode)  //RX
        {
            // RX carries the item number padded to three digits, so 5 gives "005"; address lines
            // and notepad remarks are removed this way.
            itemArrayNode.AddNode("RX", itemNumber.ToString().PadLeft(3, '0'));
        }

        /// <summary>
        /// Deletes the unique remark.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        private static void DeleteUniqueRemark(BookingFileRemark bookingFileRemark, XmlNode itemArrayNode)
        {
            // The remark number is written to both ITNM1 and ITNM2, together with the category in
            // UNQ.
            var rmkx = itemArrayNode.AddNode("RMKX");
            rmkx.AddNode("UNQ", bookingFileRemark.Category);
            rmkx.AddNode("ITNM1", bookingFileRemark.Number);
            rmkx.AddNode("ITNM2", bookingFileRemark.Number);
        }

        /// <summary>
        /// Builds the general remark text.
        /// </summary>
        /// <param name="remarkType">The remark type.</param>
        /// <param name="itemNumber">The item number.</param>
        /// <param name="remarkText">The remark text.</param>
        /// <returns>General remark text string.</returns>
        private static string BuildGeneralRemarkText(string remarkType, int? itemNumber, string remarkText)
        {
            // Layout: type code padded to four, item number zero-padded to three or three blanks,
            // 26 blanks, one more space, then the text. Type "/" with no item number and text
            // "HELLO" gives "/" followed by 33 spaces and "HELLO"; type "RM-" with item 3 gives
            // "RM- 003", 27 spaces, then the text.
            StringBuilder builder = new StringBuilder();
            builder.Append(remarkType.PadRight(4, ' '));
            // ToString on a nullable int that has a value gives the plain number, so 3 becomes
            // "003".
            builder.Append(!itemNumber.HasValue ? string.Empty.PadRight(3, ' ') : itemNumber.ToString().PadLeft(3, '0'));
            builder.Append(string.Empty.PadRight(26, ' '));
            builder.Append(' ');
            builder.Append(remarkText);

            return builder.ToString();
        }
        #endregion

        #region Customer Id
        /// <summary>
        /// Appends the customer id.
        /// </summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendCustomerId(CustomerId customerId, XmlNode itemArrayNode)
        {
            // Delegates with the Id string.
            AppendCustomerId(customerId.Id, itemArrayNode);
        }

        /// <summary>
        /// Appends the customer id.
        /// </summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendCustomerId(string customerId, XmlNode itemArrayNode)
        {
            // Writes the id as the text of a CA element; the customer id route in
            // AppendItineraryRemark also ends here.
            itemArrayNode.AddNode("CA", customerId);
        }

        /// <summary>
        /// Appends the single item remark.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="text">The text.</param>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void AppendSingleItemRemark(string item, string text, XmlNode itemArrayNode)
        {
            // The item string becomes the element name and text its value.
            itemArrayNode.AddNode(item, text);
        }

        /// <summary>
        /// Deletes the customer id.
        /// </summary>
        /// <param name="itemArrayNode">The ItemArray node.</param>
        internal static void DeleteCustomerId(XmlNode itemArrayNode)
        {
            // Deletion is a CA element whose value is CA itself, the same shape
            // AppendConfidentialRemark uses with CF.
            itemArrayNode.AddNode("CA", "CA");
        }

        /// <summary>
        /// Gets the notepad remark type code.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <returns>The remark type code.</returns>
        private static string GetNotepadRemarkTypeCode(BookingFileRemark bookingFileRemark)
        {
            // Associate and Unassociate both map to "RM-", Confidential to "-CF", Historical to
            // ".Z". General depends on category length: one character gets a leading dot ("A"
            // gives ".A"), two a trailing hyphen ("AB" gives "AB-"), longer ones stay unchanged,
            // empty gives an empty code. A null or unlisted RemarkType falls back to category IR
            // or CA, otherwise empty.
            string typeCode = string.Empty;

            switch (bookingFileRemark.RemarkType)
            {
                case RemarkType.Associate:
                    typeCode = "RM-";
                    break;
                case RemarkType.General:
                    if (!string.IsNullOrEmpty(bookingFileRemark.Category))
                    {
                        if (bookingFileRemark.Category.Length == 1)
                        {
                            typeCode = "." + bookingFileRemark.Category;
                        }
                        else if (bookingFileRemark.Category.Length == 2)
                        {
                            typeCode = bookingFileRemark.Category + "-";
                        }
                        else
                        {
                            typeCode = bookingFileRemark.Category;
                        }
                    }
                    break;
                case RemarkType.Unassociate:
                    typeCode = "RM-";
                    break;
                case RemarkType.Confidential:
                    typeCode = "-CF";
                    break;
                case RemarkType.Historical:
                    typeCode = ".Z";
                    break;
                default:
                    switch (bookingFileRemark.Category)
                    {
                        case "IR":
                            typeCode = "IR-";
                            break;
                        case "CA":
                            typeCode = "-CA";
                            break;
                    }
                    break;
            }

            return typeCode;
        }

        /// <summary>
        /// Gets the itinerary remark category.
        /// </summary>
        /// <param name="bookingFileRemark">The booking file remark.</param>
        /// <returns>The itinerary remark category.</returns>
        private static string GetItineraryRemarkCategory(BookingFileRemark bookingFileRemark)
        {
            // Associate remarks are sent with category RM; all others use their own Category as it
            // stands.
            if (bookingFileRemark.RemarkType == RemarkType.Associate)
            {
                return "RM";
            }

            return bookingFileRemark.Category;
        }
        #endregion

        #region General

        /// <summary>
        /// Creates the booking file search request.
        /// </summary>
        /// <param name="passengerName">Name of the passenger.</param>
        /// <param name="nameRelatesToInfant">if set to <c>true</c> [name relates to infant].</param>
        /// <param name="nameRelatesToGroup">if set to <c>true</c> [name relates to group].</param>
        /// <param name="departureDate">The departure date.</param>
        /// <param name="searchBranches">if set to <c>true</c> [search branches].</param>
        /// <param name="host">The host.</param>
        /// <returns>The xml data for PNR retrieval by name.</returns>
        internal static XmlNode CreateBookingFileSearchRequest(string passengerName, bool nameRelatesToInfant, bool nameRelatesToGroup, DateTime departureDate, bool searchBranches, string branchPcc, Gds host)
        {
            // The NAME block is added only when a passenger name is given; the PAS, ROPT and
            // ROPTS/LINE options follow in every case.
            var rqNode = GeneralHelper.CreateRootNode("PNRQ");

            if (!string.IsNullOrEmpty(passengerName))
            {
                var nameNode = rqNode.AddNode("NAME");
                nameNode.AddNode("SNAME", passengerName);
                // DateTime.MinValue means no departure date filter.
                if (departureDate != DateTime.MinValue)
                {
                    nameNode.AddNode("SDATE", departureDate.ToJulianDate());
                }

                if (!string.IsNullOrEmpty(branchPcc))
                {
                    // The branch PCC is padded on the right to five characters, so "AB1" becomes
                    // "AB1" plus two spaces.
                    var sidaNode = nameNode.AddNode("SIDA");
                    sidaNode.AddNode("SID", branchPcc.PadRight(5, ' '));
                }
            }

            rqNode.AddNode("PAS", "A");

            rqNode.AddNode("ROPT", "A");

            var roptsNode = rqNode.AddNode("ROPTS");
            roptsNode.AddNode("LINE", "Y");

            return rqNode;
        }

        /// <summary>
        /// Creates the booking file search request.
        /// </summary>
        /// <param name="passengerName">Name of the passenger.</param>
        /// <param name="departureDate">The departure date.</param>
        /// <param name="flightNumber">The flight number.</param>
        /// <param name="cityCode">The city code.</param>
        /// <param name="host">The host.</param>
        internal static XmlNode CreateBookingFileSearchRequest(string passengerName, DateTime departureDate, string flightNumber, string cityCode, Gds host)
        {
            // flightNumber must start with a two-character carrier code followed by the number:
            // "XX123" gives FCC "XX " and FNum "00123". A value shorter than two characters makes
            // Substring throw ArgumentOutOfRangeException.
            var rqNode = GeneralHelper.CreateRootNode("PNRQ");

            var fltNode = rqNode.AddNode("Flight");
            fltNode.AddNode("FCC", flightNumber.Substring(0, 2).PadRight(3, ' '));

            if (departureDate != DateTime.MinValue)
            {
                fltNode.AddNode("FDate", departureDate.ToJulianDate());
            }

            fltNode.AddNode("FNum", flightNumber.Substring(2).PadLeft(5, '0'));
            fltNode.AddNode("FName", passengerName);

            if (!string.IsNullOrEmpty(cityCode))
            {
                // The city filter is added only when a city code is given.
                fltNode.AddNode("FCity", cityCode);
            }

            // The same retrieval options as the name search follow the flight block.
            rqNode.AddNode("PAS", "A");

            rqNode.AddNode("ROPT", "A");

            var roptsNode = rqNode.AddNode("ROPTS");
            roptsNode.AddNode("LINE", "Y");

            return rqNode;
        }


        /// <summary>
        /// Parses the DLA and DL response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="bookingFileResponse">The booking file response.</param>
        internal static void ParseAirSegmentSellResponse(XmlNode response, Collection<AirSegment> segments, BookingFileResponse bookingFileResponse)
        {
            // A root named DLA, in any letter case, goes to ParseDLAResponse; any other root name
            // goes to ParseDirLongSellResponse.
            if (response.Name.ToUpper() == "DLA")
            {
                ParseDLAResponse(response, segments, bookingFileResponse);
            }
            else
            {
                ParseDirLongSellResponse(response, segments, bookingFileResponse);
            }
        }

        /// <summary>
        /// Parses the Fare filing response.
        /// </summary>
        /// <param name="response">Response node.</param>
        /// <param name="bookingFileResponse">Booking file response.</param>
        internal static void ParseFareFiling(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Every ERR/RC node's text is added to ErrorMessageList, and every ADA/AD text becomes
            // an information message.
            var errorCodes = response.SelectNodes("//ERR/RC");
            var errors = new List<string>();

            if (errorCodes != null)
            {
                foreach (XmlNode nodeErrors in errorCodes)
                {
                    errors.Add(nodeErrors.InnerText);
                }
            }

            bookingFileResponse.ErrorMessageList.AddRange(errors);

            var additionalErrors = response.SelectNodes("//ADA/AD");
            var additionalDescriptions = new List<string>();

            if (additionalErrors != null)
            {
                foreach (XmlNode nodeAdditionalInfo in additionalErrors)
                {
                    additionalDescriptions.Add(nodeAdditionalInfo.InnerText);
                }
            }

            // No error codes marks fare filing and the whole response successful. When codes
            // exist, both flags are set false only if ErrorMessageList has entries, which holds
            // whenever a code was found since the codes were just added.
            if (errorCodes == null || errorCodes.Count == 0)
            {
                bookingFileResponse.FareFilingSucceeded = true;
                bookingFileResponse.Successful = true;
            }
            else if (bookingFileResponse.ErrorMessageList.Any())
            {
                bookingFileResponse.FareFilingSucceeded = false;
                bookingFileResponse.Successful = false;
            }

            // Information messages are added after the flags are set, whatever the outcome.
            bookingFileResponse.InformationMessageList.AddRange(additionalDescriptions);
        }

        /// <summary>
        /// Parses the store price mods response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="bookingFileResponse">The full content response.</param>
        internal static void ParseStorePriceMods(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Nothing is recorded unless a StorePriceMods node exists somewhere in the document.
            var storeMods = response.SelectSingleNode("//StorePriceMods");

            if (storeMods != null)
            {
                // OutputMsg texts become information messages without touching the flags.
                var responseMessages = response.SelectNodes("//StorePriceMods/OutputMsg/Text");

                if (responseMessages != null && responseMessages.Count > 0)
                {
                    var messages = new List<string>();

                    foreach (XmlNode message in responseMessages)
                    {
                        messages.Add(message.InnerText);
                    }

                    bookingFileResponse.InformationMessageList.AddRange(messages);
                }

                // Any ErrText text fails both fare filing and the response; with no errors the
                // flags are left as they were rather than set true.
                var errorMessages = response.SelectNodes("//StorePriceMods/ErrText/Text");

                if (errorMessages != null && errorMessages.Count > 0)
                {
                    var messages = new List<string>();

                    foreach (XmlNode message in errorMessages)
                    {
                        messages.Add(message.InnerText);
                    }

                    bookingFileResponse.ErrorMessageList.AddRange(messages);
                    bookingFileResponse.FareFilingSucceeded = false;
                    bookingFileResponse.Successful = false;
                }
            }
        }

        #endregion

        #region Fare filing
        /// <summary>
        /// Adds the passenger n file fare request.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <param name="passengers">The passengers.</param>
        internal static void AddPassengernFileFareRequest(XmlNode rootNode, IEnumerable<Person> passengers)
        {
            //<NRA>
            //  <NR>
            //    <PTA>
            //      <F>1.1</F>
            //      <PT>ADT</PT>
            //    </PTA>
            //  </NR>
            //</NRA>
            if (passengers != null)
            {
                // A single NRA/NR pair is created for all passengers, with one PTA per passenger
                // that has a type code; passengers whose code is empty are skipped. F is the
                // reference "last.first", so last-name 1 and first-name 1 give "1.1".
                var nrNode = rootNode.AddNode("NRA").AddNode("NR");

                foreach (var passenger in passengers)
                {
                    var passengerType = passenger.GetPassengerTypeCode();
                    var passengerReference = string.Format("{0}.{1}", passenger.LastNameNumber, passenger.FirstNameNumber);

                    if (!string.IsNullOrEmpty(passengerType))
                    {
                        var victNode = nrNode.AddNode("PTA");
                        if (!string.IsNullOrEmpty(passengerReference))
                        {
                            victNode.AddNode("F", passengerReference);
                        }

                        victNode.AddNode("PT", passenger.GetPassengerTypeCode());
                    }
                }
            }
        }
        #endregion

        #region Store Price request

        /// <summary>
        /// Appends the store price request.
        /// </summary>
        /// <param name="pnrLocator">The PNR Locator.</param>
        /// <param name="segmentNumbers">The segment numbers.</param>
        /// <param name="passengers">The passengers.</param>
        /// <param name="fareBasisCodes">The fare basis codes.</param>
        /// <param name="includeAgencyPrivateFares">if set to <c>true</c> [include agency private fare].</param>
        /// <param name="includeAirlinePrivateFares">if set to <c>true</c> [include airline private fare].</param>
        /// <param name="privateFarePcc">The private fare PCC.</param>
        /// <param name="includePublishedFares">if set to <c>true</c> [include published fare].</param>
        /// <param name="exemptTaxes">if set to <c>true</c> [exempt taxes].</param>
        /// <param name="exemptTaxCodes">The exempt tax codes.</param>
        /// <param name="gds">The gds.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="equivCurrencyCode">The equiv currency code.</param>
        /// <param name="includeNetFaresOnly">If true allows client to specify that they want only netted fares to be found</param>
        /// <param name="searchCriteria">Search criteria.</param>
        /// <param name="brandMetaData">brand metaData</param>
        internal static void AppendStorePriceRequest(string pnrLocator, Collection<int> segmentNumbers, IEnumerable<Person> passengers, Dictionary<int, string> fareBasisCodes, bool includeAgencyPrivateFares, bool includeAirlinePrivateFares, string privateFarePcc, string privateFareAccountCode, string privateFareContractCode, bool includePublishedFares, bool exemptTaxes, Collection<string> exemptTaxCodes, Collection<string> exemptTaxCountryCodes, Gds gds, XmlNode rootNode, string equivCurrencyCode, bool includeNetFaresOnly, AirfareSearchCriteria searchCriteria, List<BrandMetadata> brandMetaData = null)
        {
            // Build F (Pricing Determinants)
            var areaOrZone = "      ";
            // Each local is one fixed-width column of the F value, appended below in declaration
            // order. exemptTaxes sets this indicator to B and exemptTaxesAndFees to A; without
            // exemption they are A and B.
            var privateOrPublicFaresInd = exemptTaxes ? "B" : "A";
            var netGrossInd = "B";
            var lowCarrierInd = "A";
            var applyExemptions = "B";
            // IncludePrivateFares sets this three-character column to "SR " and the achievement
            // indicator to A; a passenger with a discount code overrides the column with "EX "
            // below.
            var combinedIncludePrivateFareInd = searchCriteria.IncludePrivateFares ? "SR " : "   ";
            var groupCode = "   ";
            var lowInPolicyFareInd = "       ";
            var ignoreLowestFlightIndic = "B";
            var exemptTaxesAndFees = exemptTaxes ? "A" : "B";
            // A missing equivalent currency is sent as three blanks so later columns keep their
            // positions; a code of another length shifts them.
            var equivCurCode = !string.IsNullOrEmpty(equivCurrencyCode) ? equivCurrencyCode : "   ";
            var costSharingInd = "  ";
            var privateFareInd = "  ";
            var applyBookingCode = "B";
            var tariffApplyInd = "B";
            var priceAfterValidation = "B";
            var applyAnciliaryCertificates = "B";
            var achievementProgramIndic = searchCriteria.IncludePrivateFares ? "A" : "B";
            var lowFarePriceTracker = "B";

            if (passengers != null)
            {
                // Any passenger with a discount code makes the column "EX ", whether or not
                // private fares were asked for.
                if (passengers.Any(f => !string.IsNullOrEmpty(f.DiscountCode)))
                {
                    combinedIncludePrivateFareInd = "EX ";
                }
            }

            // The append order produces the positional F value, so moving a line shifts every
            // column after it. With no private fares, exemption or discount, the value starts with
            // six blanks then "ABAB".
            var sbIndicatorFields = new StringBuilder();
            sbIndicatorFields.Append(areaOrZone);
            sbIndicatorFields.Append(privateOrPublicFaresInd);
            sbIndicatorFields.Append(netGrossInd);
            sbIndicatorFields.Append(lowCarrierInd);
            sbIndicatorFields.Append(applyExemptions);
            sbIndicatorFields.Append(combinedIncludePrivateFareInd);
            sbIndicatorFields.Append(groupCode);
            sbIndicatorFields.Append(lowInPolicyFareInd);
            sbIndicatorFields.Append(ignoreLowestFlightIndic);
            sbIndicatorFields.Append(exemptTaxesAndFees);
            sbIndicatorFields.Append(equivCurCode);
            sbIndicatorFields.Append(costSharingInd);
            sbIndicatorFields.Append(privateFareInd);
            sbIndicatorFields.Append(applyBookingCode);
            sbIndicatorFields.Append(tariffApplyInd);
            sbIndicatorFields.Append(priceAfterValidation);
            sbIndicatorFields.Append(applyAnciliaryCertificates);
            sbIndicatorFields.Append(achievementProgramIndic);
            sbIndicatorFields.Append(lowFarePriceTracker);
            rootNode.AddNode("F", sbIndicatorFields.ToString());

            // Build BT (Brand Tier)
            rootNode.AddNode("BT", "C");
            // Brand tier SEG entries are added only when metadata is supplied, after the BT
            // element.
            if (brandMetaData != null)
            {
                AddBrandTier(brandMetaData, rootNode);
            }

            // Build TR (Taxes)
            rootNode.AddNode("TR", "A");

            // Build BF
            rootNode.AddNode("BF", "C");

            // Retain tax exemptions
            AirfareSearchCriteria currentSearch = new AirfareSearchCriteria();
            // A fresh criteria object carries only the three tax exemption settings, so
            // AddTaxExemptions sees the values passed to this method.
            currentSearch.ExemptAllTaxes = exemptTaxes;
            currentSearch.ExemptTaxCodes = exemptTaxCodes;
            currentSearch.ExemptTaxCountryCodes = exemptTaxCountryCodes;

            // Tax exemptions are added before the discount modifier, the account code and the fare
            // restrictions, in that order.
            LowFareHelper.AddTaxExemptions(rootNode, currentSearch);

            // Combine modifier
            AddDiscountModifier(rootNode, searchCriteria);

            // An ACA/AC element is added only when the search criteria carry a private fare
            // account code.
            AddAccountCode(rootNode, searchCriteria.PrivateFareAccountCode);

            // Build FR (Fare Restrictions)
            if (searchCriteria != null)
            {
                // Fare restrictions are added last, from the full search criteria and the host.
                LowFareHelper.AddFareRestrictions(rootNode, searchCriteria, gds);
            }
        }

        /// <summary>
        /// Adds the brand tier.
        /// </summary>
        /// <param name="brandMetadata">The brandMetadata.</param>
        /// <param name="rootNode">The root node.</param>
        private static void AddBrandTier(List<BrandMetadata> brandMetadata, XmlNode rootNode)
        {
            // Walks the metadata in list order and writes one SEG per run. A run continues while
            // the next entry's segment number is one higher and both share the same non-null
            // FareInfoReference; it is written as B, first number, "/", last number, with the tier
            // of its last entry. Segments 2 and 3 sharing a reference then segment 5 alone give
            // "B2/3" and "B5".
            if (brandMetadata != null && brandMetadata.Any())
            {
                //<PUA>
                //    <SA>
                //         <SEG>
                //            <F>B2/B3</F>
                //            <TB>V4</TB>
                //        </SEG>
                //    </SA>
                //</PUA>
                var pricingNode = rootNode.AddNode("PUA").AddNode("SA");
                int? segStart = null;
                string segEnd = string.Empty;
                for (int brandItrnary = 0; brandItrnary < brandMetadata.Count; brandItrnary++)
                {
                    // segEnd holds the current entry's segment number as text and becomes the
                    // run's end when the run closes here.
                    segEnd = brandMetadata.ElementAt(brandItrnary).SegmentNumber.ToString();
                    var tier = brandMetadata.ElementAt(brandItrnary).BrandTier;

                    // The Count check stops the last entry from looking past the end of the list,
                    // so the last entry always closes a run or stands alone.
                    if (brandMetadata.Count != (brandItrnary + 1) && brandMetadata.ElementAt(brandItrnary + 1).SegmentNumber == brandMetadata.ElementAt(brandItrnary).SegmentNumber + 1 && brandMetadata.ElementAt(brandItrnary).FareInfoReference != null && brandMetadata.ElementAt(brandItrnary).FareInfoReference == brandMetadata.ElementAt(brandItrnary + 1).FareInfoReference)
                    {
                        // The next segment follows this one and shares its fare info reference.
                        segStart = segStart.GetValueOrDefault(brandItrnary);
                    }
                    else if (!segStart.HasValue)
                    {
                        var segNode = pricingNode.AddNode("SEG");
                        segNode.AddNode("F", "B" + segEnd.ToString());
                        segNode.AddNode("TB", tier);
                    }
                    else
                    {
                        var segNode = pricingNode.AddNode("SEG");
                        segNode.AddNode("F", "B" + brandMetadata.ElementAt(segStart.Value).SegmentNumber.ToString() + "/" + segEnd);
                        segNode.AddNode("TB", tier);
                        // Resetting segStart lets the next run start fresh.
                        segStart = null;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the discount modifier.
        /// </summary>
        /// <param name="priceNode">The price node.</param>
        /// <param name="searchCriteria">Search criteria.</param>
        private static void AddDiscountModifier(XmlNode priceNode, AirfareSearchCriteria searchCriteria)
        {
            // The modifier is the first qualifying passenger's discount code plus its amount or
            // percent, and m is its first run of digits. A modifier containing DP gives F "A" plus
            // digits, DB "B" plus digits, IF "BP" plus digits, checked in that order: "DP10" gives
            // "A10". With no digits m formats as an empty string.
            string modifier = GetDiscountModifier(searchCriteria);
            if (!string.IsNullOrEmpty(modifier))
            {
                Match m = new Regex(@"\d+").Match(modifier);

                if (modifier.Contains("DP"))
                {
                    var commandNode = priceNode.AddNode("CDP").AddNode("F", string.Format("{0}{1}", "A", m));
                }
                else if (modifier.Contains("DB"))
                {
                    var commandNode = priceNode.AddNode("CDP").AddNode("F", string.Format("{0}{1}", "B", m));
                }
                else if (modifier.Contains("IF"))
                {
                    var commandNode = priceNode.AddNode("CDP").AddNode("F", string.Format("{0}P{1}", "B", m));
                }

                // A second CDP node with TD TKTDES is added whenever a modifier exists, even when
                // none of the three codes matched.
                priceNode.AddNode("CDP").AddNode("TD", "TKTDES");
            }
        }

        /// <summary>
        /// Gets the discount modifier.
        /// </summary>
        /// <param name="search">The search.</param>
        /// <returns>
        /// The expanded discount modifier. Empty if passengers don't have discount.
        /// </returns>
        private static string GetDiscountModifier(AirfareSearchCriteria search)
        {
            // Only a passenger with both a discount code and an amount or percent counts; the
            // first such passenger in the list decides and the rest are ignored.
            Person passengerMatch = search.Passengers.FirstOrDefault(p => !string.IsNullOrEmpty(p.DiscountCode) && !string.IsNullOrEmpty(p.AmountOrPercent));
            if (passengerMatch == null)
            {
                return string.Empty;
            }

            return passengerMatch.DiscountCode + passengerMatch.AmountOrPercent;
        }

        /// <summary>
        /// Adds the account code.
        /// </summary>
        /// <param name="priceNode">The price node.</param>
        /// <param name="accountCode">Private Fare Account Code</param>
        private static void AddAccountCode(XmlNode priceNode, string accountCode)
        {
            // <ACA>
            //   <AC>A1234567890</AC>
            // </ACA>
            if (!string.IsNullOrEmpty(accountCode))
            {
                // The code is prefixed with A, so "1234" gives "A1234".
                var acacNode = priceNode.AddNode("ACA");

                acacNode.AddNode("AC", string.Format("{0}{1}", "A", accountCode));
            }
        }
        #endregion

        #region Segment Sell and Availability
        /// <summary>
        /// Parses the dir long sell response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="bookingFileResponse">The booking file response.</param>
        private static void ParseDirLongSellResponse(XmlNode response, Collection<AirSegment> segments, BookingFileResponse bookingFileResponse)
        {
            // Marks the sell successful first, records the first ERR/ERS/TXT text as an error,
            // then checks each requested segment against every B0B2 node. A segment found in an
            // FBS/FLT entry adds formatted error messages; otherwise a segment found in an F line
            // adds its VTA/TX texts as warnings and as its SellResponse. Errors already on the
            // response from earlier calls also count in the final check.
            var airSegmentB0B2Nodes = response.SelectNodes("//B0B2");
            var responseErrorMessage = response.SelectSingleNode("//ERR/ERS/TXT");
            List<string> errors = new List<string>();

            bookingFileResponse.AirSegmentSellSucceeded = true;
            bookingFileResponse.Successful = true;

            var errorMessages = new List<string>();

            if (responseErrorMessage != null)
            {
                errors.Add(responseErrorMessage.InnerText);
            }

            bookingFileResponse.ErrorMessageList.AddRange(errors);

            if (airSegmentB0B2Nodes != null)
            {
                foreach (var airSegment in segments)
                {
                    // The sold-segment pattern joins carrier, upper-case ddMMM date, the
                    // ToJulianDate date, two letters and three digits, four-digit flight number,
                    // two-character class, an optional digit or space, origin and destination,
                    // with no separators between them.
                    string[] expectedSegmentArray =
                                {
                                    airSegment.Carrier.Code,
                                    airSegment.StartDateTime.ToString("ddMMM", CultureInfo.InvariantCulture).ToUpper(),
                                    airSegment.StartDateTime.ToJulianDate(),
                                    "[A-Z]{2}[0-9]{3}",
                                    airSegment.FlightNumber.ToString().GetStringWithPadding(4, true, '0'),
                                    airSegment.BookingClass.GetStringWithPadding(2, false, ' '),
                                    "[0-9 ]?",
                                    airSegment.Origin.Code,
                                    airSegment.Destination.Code
                                };

                    string segmentRegex = string.Concat(expectedSegmentArray);

                    // The failure pattern joins carrier, any run of spaces and digits, flight
                    // number, class, date, origin and destination, and is matched against the
                    // FBS/FLT text.
                    string[] failedSegmentArray =
                                {
                                    airSegment.Carrier.Code,
                                    @"[\s\d]+",
                                    airSegment.FlightNumber.ToString().GetStringWithPadding(4, true, '0'),
                                    airSegment.BookingClass.GetStringWithPadding(2, false, ' '),
                                    airSegment.StartDateTime.ToJulianDate(),
                                    airSegment.Origin.Code,
                                    airSegment.Destination.Code
                                };

                    string failedSegmentRegex = string.Concat(failedSegmentArray);

                    // node takes the first B0B2 whose FBS/FLT text matches the failure pattern,
                    // and failedNode the first whose F text matches the sold-segment pattern; the
                    // branches below read node for errors and failedNode for warnings.
                    var node = airSegmentB0B2Nodes.Cast<XmlNode>()
                            .Where(node1 => node1.SelectSingleNode("FBS") != null && Regex.IsMatch(node1.ToString("FBS /FLT"), failedSegmentRegex, RegexOptions.Compiled))
                            .FirstOrDefault();

                    var failedNode = airSegmentB0B2Nodes.Cast<XmlNode>()
                            .Where(node1 => node1.SelectSingleNode("F") != null && Regex.IsMatch(node1.ToString("F"), segmentRegex, RegexOptions.Compiled))
                            .FirstOrDefault();

                    //// failed availability or failed sell
                    if (node != null)
                    {
                        var fbsNodes = node.SelectNodes(".//FBS");

                        if (fbsNodes != null)
                        {
                            // Once a failure match is found, messages already in ErrorMessageList,
                            // such as the generic ERS text, are cleared so the per-segment
                            // messages take their place.
                            bookingFileResponse.ErrorMessageList.Clear();

                            foreach (XmlNode fbsNode in fbsNodes)
                            {
                                var cmnNodes = fbsNode.SelectNodes(".//FLT");

                                if (cmnNodes != null)
                                {
                                    foreach (XmlNode cmnNode in cmnNodes)
                                    {
                                        // Each FLT is paired with a TXT sibling found through
                                        // SpecificSibling; an FLT without one adds nothing.
                                        var cmbNode = cmnNode.SpecificSibling("TXT");

                                        if (cmbNode != null)
                                        {
                                            string cmnNodeString = cmnNode.InnerText;

                                            // Format unknown for error message. Preparing our own format as presented by Elsavan format.
                                            Regex r = new Regex(@"^(?<AirLine>[A-Z]{2})\s(?<FlightNumber>\d{2,5})(?<BookingClass>[A-Z]{1})\s(?<JulianDate>\d{7})(?<Origin>[A-Z]{3})(?<Destination>[A-Z]{3})", RegexOptions.Compiled);
                                            // The FLT text is reformatted when it starts with
                                            // carrier, space, 2 to 5 digit flight number,
                                            // one-letter class, space, seven-digit date and two
                                            // airport codes. Convert.ToInt16 drops leading zeros
                                            // ("0123" becomes 123), and the date is turned back
                                            // into a date and shown through ToGdsStateFromDate in
                                            // upper case. Text that does not match is used as is.
                                            Match m = r.Match(cmnNodeString);

                                            if (m.Success)
                                            {
                                                var cmnNodeBuilder = new StringBuilder();

                                                cmnNodeBuilder.Append("* ");
                                                cmnNodeBuilder.Append(m.GetGroupContent("AirLine"));
                                                cmnNodeBuilder.Append(" ");
                                                cmnNodeBuilder.Append(Convert.ToInt16(m.GetGroupContent("FlightNumber")));
                                                cmnNodeBuilder.Append(m.GetGroupContent("BookingClass"));
                                                cmnNodeBuilder.Append(" ");
                                                cmnNodeBuilder.Append(m.GetGroupContent("JulianDate").ToJulianDateToDate().ToGdsStateFromDate().ToUpper());
                                                cmnNodeBuilder.Append(" ");
                                                cmnNodeBuilder.Append(m.GetGroupContent("Origin"));
                                                cmnNodeBuilder.Append(m.GetGroupContent("Destination"));

                                                cmnNodeString = cmnNodeBuilder.ToString();
                                            }

                                            // Each message is the segment text, a space and the
                                            // TXT sibling's text.
                                            var msg = string.Format("{0} {1}", cmnNodeString, cmbNode.InnerText);

                                            errorMessages.Add(msg);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (failedNode != null)
                    {
                        var messages = new List<string>();

                        // A matched sold segment may carry VTA/TX texts; they become the segment's
                        // SellResponse and are also added as warnings, not errors.
                        var vtaTxNodes = failedNode.SelectNodes(".//VTA/TX");

                        if (vtaTxNodes != null)
                        {
                            foreach (XmlNode item in vtaTxNodes)
                            {
                                messages.Add(item.InnerText);
                            }

                            airSegment.SellResponse = messages.AsReadOnly();
                            bookingFileResponse.WarningMessageList.AddRange(messages);
                        }
                    }
                }
            }

            // Collected failure messages replace whatever ErrorMessageList holds at this point.
            if (errorMessages.Count > 0)
            {
                bookingFileResponse.ErrorMessageList.Clear();
                bookingFileResponse.ErrorMessageList.AddRange(errorMessages);
            }

            // Any remaining error text, from this reply or an earlier call, marks the sell and the
            // response failed.
            if (bookingFileResponse.ErrorMessageList.Count > 0)
            {
                bookingFileResponse.AirSegmentSellSucceeded = false;
                bookingFileResponse.Successful = false;
            }
        }

        /// <summary>
        /// Parses the DLA response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="segments">The segments.</param>
        /// <param name="bookingFileResponse">The booking file response.</param>
        private static void ParseDLAResponse(XmlNode response, Collection<AirSegment> segments, BookingFileResponse bookingFileResponse)
        {
            var infoNode = response.SelectNodes("//IA/I");
            var responseError = response.SelectSingleNode("//ERR/RC");
            List<string> errors = new List<string>();
            var errorMessages = new List<string>();

            bookingFileResponse.AirSegmentSellSucceeded = true;
            bookingFileResponse.Successful = true;

            if (responseError != null)
            {
                errors.Add(responseError.InnerText);
            }

            bookingFileResponse.ErrorMessageList.AddRange(errors);

            if (infoNode != null)
            {
                for (int ctr = 0; ctr < segments.Count; ctr++)
                {
                    if (infoNode[ctr] == null)
                    {
                        bookingFileResponse.AirSegmentSellSucceeded = false;
                        bookingFileResponse.Successful = false;
                    }
                    else
                    {
                        // CST is read by position: characters 0-1 are the booking class (trimmed),
                        // 2-3 the status code and 4-5 the seat count. CST "Y HK01" gives class Y,
                        // status HK and 1 seat. A non-numeric seat count or SN makes int.Parse
                        // throw FormatException.
                        segments[ctr].SegmentStatusCode = infoNode[ctr].ToString("CST").Substring(2, 2);
                        segments[ctr].NumberOfSeats = int.Parse(infoNode[ctr].ToString("CST").Substring(4, 2));
                        // Each segment gets a read-only view of the same errors list, so every
                        // segment shows the same ERR/RC text.
                        segments[ctr].SellResponse = errors.AsReadOnly();
                        segments[ctr].BookingClass = infoNode[ctr].ToString("CST").Substring(0, 2).Trim();
                        // SN gives the segment number taken from the reply.
                        segments[ctr].SegmentNumber = int.Parse(infoNode[ctr].ToString("SN"));
                    }
                }
            }

            if (errorMessages.Count > 0)
            {
                bookingFileResponse.ErrorMessageList.Clear();
                bookingFileResponse.ErrorMessageList.AddRange(errorMessages);
            }

            if (bookingFileResponse.ErrorMessageList.Count > 0)
            {
                bookingFileResponse.AirSegmentSellSucceeded = false;
                bookingFileResponse.Successful = false;
            }
        }
        #endregion

        #region Cancel Segments
        /// <summary>
        /// Appends the cancel segments request.
        /// </summary>
        /// <param name="segments">The segments.</param>
        /// <param name="rootNode">The root node.</param>
        /// <param name="bookingFile">The booking file.</param>
        internal static void AppendCancelSegmentsRequest(Collection<Segment> segments, XmlNode rootNode, BookingFile bookingFile)
        {
            // The IXA container is added before any check, so it is present even when there are no
            // segments to cancel.
            var idaNode = rootNode.AddNode("IXA");

            if (segments != null && segments.Any())
            {
                // The range comes from the first and last segments in collection order, and the
                // total is the booking file's air segment count.
                int bookingFileSegmentCount = bookingFile.AirSegments.Count();
                var segmentNumberStart = segments.FirstOrDefault().SegmentNumber;
                var segmentNumberEnd = segments.LastOrDefault().SegmentNumber;

                int consecutiveNumber = segmentNumberEnd - segmentNumberStart + 1;

                // Support only in serial order.
                if (consecutiveNumber == segments.Count && consecutiveNumber != bookingFileSegmentCount)
                {
                    // When the count equals the span of numbers (3, 4, 5 give 5 - 3 + 1 = 3) and
                    // not every air segment is cancelled, one IX covers the range: start then end,
                    // "0305".
                    string ws1 = string.Empty;
                    string ws2 = string.Empty;

                    // Numbers below 10 get a leading zero; two-digit numbers are used as they are.
                    if (segmentNumberStart > 9)
                    {
                        ws2 = segmentNumberStart.ToString();
                    }
                    else
                    {
                        ws2 = "0" + segmentNumberStart.ToString();
                    }

                    if (segmentNumberEnd > 9)
                    {
                        ws1 = segmentNumberEnd.ToString();
                    }
                    else
                    {
                        ws1 = "0" + segmentNumberEnd.ToString();
                    }

                    idaNode.AddNode("IX", string.Format("{0}{1}", ws2, ws1));
                }
                else if (bookingFileSegmentCount != segments.Count)
                {
                    // Otherwise, while some air segments remain, each segment gets its own IX with
                    // its number repeated, so segment 4 gives "0404".
                    foreach (var segment in segments)
                    {
                        string ws = string.Empty;

                        if (segment.SegmentNumber > 9)
                        {
                            ws = segment.SegmentNumber.ToString();
                        }
                        else
                        {
                            ws = "0" + segment.SegmentNumber.ToString();
                        }

                        idaNode.AddNode("IX", string.Format("{0}{1}", ws, ws));
                    }
                }
                else
                {
                    // When the count equals the booking file's air segment count, a single XA of Y
                    // is sent instead of item numbers.
                    idaNode.AddNode("XA", "Y");
                }
            }
        }
        #endregion

        #region CarSegmentSell

        /// <summary>
        /// Parses the car segment sell response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="bookingFileResponse">The booking file response.</param>
        internal static void ParseCarSegmentSellResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // A direct ERR child of the response, not a deeper one, fails the car sell and the
            // response, and every ERS/TXT text in the document is added as an error. Without it
            // only CarSegmentSellSucceeded is set true; Successful is left as it was.
            var carError = response.SelectSingleNode("ERR");

            if (carError != null)
            {
                bookingFileResponse.CarSegmentSellSucceeded = false;
                bookingFileResponse.Successful = false;

                var responseErrors = response.SelectNodes("//ERS/TXT");

                var errors = new List<string>();

                if (responseErrors != null)
                {
                    foreach (XmlNode error in responseErrors)
                    {
                        errors.Add(error.InnerText);
                    }
                }

                bookingFileResponse.ErrorMessageList.AddRange(errors);
            }
            else
            {
                bookingFileResponse.CarSegmentSellSucceeded = true;
            }

            // Itinerary texts are gathered only when the root is named PNR, and duplicates are
            // dropped with a case-sensitive comparison.
            if (response.Name == "PNR")
            {
                var carItinerary = response.SelectNodes("//ADA/AD/TXT");

                var itinRemarks = new List<string>();

                if (carItinerary != null)
                {
                    foreach (XmlNode itinRemark in carItinerary)
                    {
                        if (!itinRemarks.Contains(itinRemark.InnerText))
                        {
                            itinRemarks.Add(itinRemark.InnerText);
                        }
                    }
                }

                bookingFileResponse.InformationMessageList.AddRange(itinRemarks);
            }
        }
        #endregion

        #region HotelSegmentSell

        /// <summary>
        /// Parses the hotel segment sell response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="bookingFileResponse">The booking file response.</param>
        internal static void ParseHotelSegmentSellResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Same error handling as the car parser, except that ADA/AD/TXT texts are gathered
            // whatever the root name is.
            var carError = response.SelectSingleNode("ERR");

            if (carError != null)
            {
                bookingFileResponse.HotelSegmentSellSucceeded = false;
                bookingFileResponse.Successful = false;

                var responseErrors = response.SelectNodes("//ERS/TXT");

                var errors = new List<string>();

                if (responseErrors != null)
                {
                    foreach (XmlNode error in responseErrors)
                    {
                        errors.Add(error.InnerText);
                    }
                }

                bookingFileResponse.ErrorMessageList.AddRange(errors);
            }
            else
            {
                bookingFileResponse.HotelSegmentSellSucceeded = true;
            }

            var itineraryRemarkNodes = response.SelectNodes("//ADA/AD/TXT");

            var itinRemarks = new List<string>();

            if (itineraryRemarkNodes != null)
            {
                foreach (XmlNode itinRemark in itineraryRemarkNodes)
                {
                    // Duplicates are skipped so each distinct text appears once, in the order
                    // first seen.
                    if (!itinRemarks.Contains(itinRemark.InnerText))
                    {
                        itinRemarks.Add(itinRemark.InnerText);
                    }
                }
            }

            bookingFileResponse.InformationMessageList.AddRange(itinRemarks);
        }
        #endregion
    }
}
