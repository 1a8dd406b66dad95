/*
 * Builds the booking-file item elements of a PNRBFManagement request and reads the host's answer
 * to them. A caller first gets an ItemAry node from AddPrimaryNode or AddSecondaryNode, then calls
 * the Append, Modify and Delete methods, each of which adds one or more Item elements to that
 * array, and finally closes it with AppendEndPrimarySecondaryNode. Every item follows one pattern:
 * a DataBlkInd letter naming its kind, a qualifier element holding EditTypeInd, then an add,
 * change or delete qualifier with the data. Numbered fields are written through TwoDigits, and
 * several delete methods sort by descending number first. The parse methods look for the block's
 * answer element and hand each refused item, or the whole block, to ParseEndNodeResponse.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// The booking file items of a PNRBFManagement request: the primary block (names, phones,
    /// address, ticketing, frequent flyer cards) and the secondary block (e-mail addresses, form
    /// of payment, remarks, OSI, SSR, customer and corporate ids). Each block is an ItemAry of
    /// Item elements, each Item naming its kind in DataBlkInd and what to do with it in
    /// EditTypeInd (A add, C change, D delete), and the block is closed by an end item.
    /// </summary>
    internal static partial class BookingFileCreationHelper
    {
        /// <summary>Longest name (last name and first name together) sent with a hotel sell.</summary>
        private const int NameMaxLength = 30;

        /// <summary>
        /// Pads to at least two digits with the invariant culture, so 7 becomes "07" and 123 stays
        /// "123"; every name, passenger, segment and line number in the items goes through here.
        /// </summary>
        private static string TwoDigits(int value)
        {
            return value.ToString("00", NumberFormatInfo.InvariantInfo);
        }

        #region Blocks

        /// <summary>Adds the primary block to the request and returns its item array.</summary>
        internal static XmlNode AddPrimaryNode(XmlNode request)
        {
            // Returns the ItemAry, not the block element, so every later Item is added inside the
            // array; the block element itself receives nothing else here.
            return request.AddNode("PNRBFPrimaryBldChgMods").AddNode("ItemAry");
        }

        /// <summary>Adds the secondary block to the request and returns its item array.</summary>
        internal static XmlNode AddSecondaryNode(XmlNode request)
        {
            // Same shape as the primary block. The two blocks are built independently, and a
            // request may hold either one or both.
            return request.AddNode("PNRBFSecondaryBldChgMods").AddNode("ItemAry");
        }

        /// <summary>
        /// Closes a block with its end item. The primary block's end item also asks the host to
        /// keep the booking file open for the secondary block that may follow.
        /// </summary>
        internal static void AppendEndPrimarySecondaryNode(XmlNode itemArrayNode, bool isPrimary)
        {
            // This end item carries no EditTypeInd. It belongs after every other item of the
            // block, so it should be the last call made on the array.
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "E");
            XmlNode endQualNode = itemNode.AddNode("EndQual");
            endQualNode.AddNode("EndMark", "E");
            if (isPrimary)
            {
                // Only the primary end item sets ContinueInd; a secondary block is closed with
                // EndMark alone.
                endQualNode.AddNode("ContinueInd", "Y");
            }
        }

        /// <summary>Reads the answer to a primary block (PNRBFPrimaryBldChg).</summary>
        internal static void ParsePrimaryResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            ParseBlockResponse("PNRBFPrimaryBldChg", response, bookingFileResponse);
        }

        /// <summary>Reads the answer to a secondary block (PNRBFSecondaryBldChg).</summary>
        internal static void ParseSecondaryResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            ParseBlockResponse("PNRBFSecondaryBldChg", response, bookingFileResponse);
        }

        /// <summary>
        /// Reads the answer to a request holding both blocks: it is successful only when every
        /// block present in the answer is.
        /// </summary>
        internal static void ParsePrimaryAndSecondaryResponse(XmlNode response, BookingFileResponse bookingFileResponse)
        {
            // Both flags are folded over whichever blocks are found. Without any, a response
            // holding neither block would be reported as a success.
            bool successful = true;
            bool any = false;
            foreach (string blockName in new[] { "PNRBFPrimaryBldChg", "PNRBFSecondaryBldChg" })
            {
                // A block missing from the response is skipped rather than counted as a failure;
                // only the blocks actually present decide the result.
                if (response != null && response.SelectSingleNode("//" + blockName) != null)
                {
                    any = true;
                    ParseBlockResponse(blockName, response, bookingFileResponse);
                    // Reads the Successful flag left on bookingFileResponse after that block was
                    // parsed, so one failing block makes the combined result false even if a later
                    // block succeeds.
                    successful &= bookingFileResponse.Successful;
                }
            }

            // For example, primary present and successful with secondary absent gives true;
            // neither block present gives false whatever the flag held before.
            bookingFileResponse.Successful = any && successful;
        }

        private static void ParseBlockResponse(string blockName, XmlNode response, BookingFileResponse bookingFileResponse)
        {
            if (response == null)
            {
                return;
            }

            // The leading // searches the whole response at any depth, so the block is found
            // wherever the host nests it; only the first match is used.
            XmlNode blockNode = response.SelectSingleNode("//" + blockName);
            if (blockNode == null)
            {
                return;
            }

            // Each refused item comes back with its own RecID/Text; a block with no such item
            // was taken as sent.
            XmlNodeList errorNodes = blockNode.SelectNodes(".//*[RecID]");
            // With no refused item, the block element itself is passed on, so a clean block is
            // still read once.
            if (errorNodes.Count == 0)
            {
                ParseEndNodeResponse(blockName, blockNode, bookingFileResponse);
                return;
            }

            // Each refused item is passed separately, so ParseEndNodeResponse runs once per error
            // element, and several errors in one block mean several calls on the same
            // bookingFileResponse.
            foreach (XmlNode errorNode in errorNodes)
            {
                ParseEndNodeResponse(blockName, errorNode, bookingFileResponse);
            }
        }

        #endregion

        #region Names, frequent flyers

        /// <summary>Adds the passengers, numbered 1, 2, 3...</summary>
        internal static void AppendCustomerName(Collection<Person> persons, XmlNode itemArrayNode, bool apolloMode)
        {
            // Starting from 0 numbers the passengers 1, 2, 3 in collection order.
            AppendCustomerName(persons, 0, itemArrayNode, apolloMode);
        }

        /// <summary>Adds the passengers after the last name number already in the booking file.</summary>
        internal static void AppendCustomerName(Collection<Person> persons, int lastNameNumber, XmlNode itemArrayNode, bool apolloMode)
        {
            // Pre-increment means the first new passenger gets lastNameNumber + 1. For example, 2
            // already in the file and three persons gives 3, 4 and 5.
            int passengerNumber = lastNameNumber;
            foreach (Person person in persons)
            {
                AppendPassenger(person, ++passengerNumber, itemArrayNode, apolloMode);
            }
        }

        /// <summary>
        /// The removal and change methods here only forward to the passenger helpers; which
        /// passengers are affected and in what order is decided there.
        /// </summary>
        internal static void DeleteCustomerName(Collection<Person> persons, XmlNode itemArrayNode)
        {
            DeletePassengers(persons, itemArrayNode);
        }

        internal static void ModifyCustomerName(Collection<Person> persons, XmlNode itemArrayNode, bool apolloMode, bool onlyForRestrictedCarrierNameChange)
        {
            ModifyPassengersInformation(persons, itemArrayNode, apolloMode, onlyForRestrictedCarrierNameChange);
        }

        internal static void DeleteCustomerNameRemark(Collection<Person> persons, XmlNode itemArrayNode)
        {
            DeletePassengersNameRemark(persons, itemArrayNode);
        }

        /// <summary>
        /// One item per card, in collection order, all tied to the same person; an empty collection
        /// adds nothing.
        /// </summary>
        internal static void AppendFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers, XmlNode itemArrayNode, bool apolloMode)
        {
            foreach (FrequentFlyer frequentFlyer in frequentFlyers)
            {
                AppendFrequentFlyerCard(frequentFlyer, person, itemArrayNode, apolloMode);
            }
        }

        /// <summary>
        /// Each card is changed separately with its own item, in collection order.
        /// </summary>
        internal static void ModifyFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers, XmlNode itemArrayNode, bool apolloMode)
        {
            foreach (FrequentFlyer frequentFlyer in frequentFlyers)
            {
                ModifyFrequentFlyerCard(frequentFlyer, person, itemArrayNode, apolloMode);
            }
        }

        internal static void DeleteFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers, XmlNode itemArrayNode)
        {
            foreach (FrequentFlyer frequentFlyer in frequentFlyers)
            {
                DeleteFrequentFlyerCard(frequentFlyer, person, itemArrayNode);
            }
        }

        /// <summary>Adds the frequent flyer cards held by each passenger.</summary>
        internal static void AppendCustomerMileage(Collection<Person> persons, XmlNode itemArrayNode, bool apolloMode)
        {
            // Persons without a card collection are skipped instead of being passed on as null.
            foreach (Person person in persons.Where(p => p.FrequentFlyerCards != null))
            {
                AppendFrequentFlyers(person, person.FrequentFlyerCards, itemArrayNode, apolloMode);
            }
        }

        /// <summary>Deletes the frequent flyer cards held by each passenger.</summary>
        internal static void DeleteCustomerMileage(Collection<Person> persons, XmlNode itemArrayNode)
        {
            // Same filter as AppendCustomerMileage, so a person whose FrequentFlyerCards is null
            // produces no delete item.
            foreach (Person person in persons.Where(p => p.FrequentFlyerCards != null))
            {
                DeleteFrequentFlyers(person, person.FrequentFlyerCards, itemArrayNode);
            }
        }

        #endregion

        #region Phones, addresses, ticketing

        internal static void AppendCustomerPhone(Collection<BookingFilePhone> phones, XmlNode itemArrayNode)
        {
            foreach (BookingFilePhone phone in phones)
            {
                AppendPhoneNumber(phone, itemArrayNode);
            }
        }

        /// <summary>
        /// Deletes the phones, highest field number first so that the numbers of the phones still
        /// to be deleted do not move.
        /// </summary>
        internal static void DeleteCustomerPhone(Collection<BookingFilePhone> phones, XmlNode itemArrayNode)
        {
            // OrderByDescending leaves the caller's collection unchanged, and it is a stable sort,
            // so phones with equal numbers keep their input order.
            foreach (BookingFilePhone phone in phones.OrderByDescending(p => p.Number))
            {
                DeletePhoneNumber(phone, itemArrayNode);
            }
        }

        /// <summary>
        /// Changes are sent in collection order, unlike deletes, because a change does not add or
        /// remove a line.
        /// </summary>
        internal static void ModifyCustomerPhone(Collection<BookingFilePhone> phones, XmlNode itemArrayNode)
        {
            foreach (BookingFilePhone phone in phones)
            {
                ModifyPhoneNumber(phone, itemArrayNode);
            }
        }

        /// <summary>
        /// The address and delivery address methods only forward to the single-address helpers; a
        /// booking file is handled with one of each, and the delete methods take no data.
        /// </summary>
        internal static void AppendCustomerAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            AppendAddress(address, itemArrayNode, apolloMode);
        }

        internal static void DeleteCustomerAddress(XmlNode itemArrayNode)
        {
            DeleteAddress(itemArrayNode);
        }

        internal static void ModifyCustomerAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            ModifyAddress(address, itemArrayNode, apolloMode);
        }

        internal static void AppendCustomerDeliveryAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            AppendDeliveryAddress(address, itemArrayNode, apolloMode);
        }

        internal static void DeleteCustomerDeliveryAddress(XmlNode itemArrayNode)
        {
            DeleteDeliveryAddress(itemArrayNode);
        }

        internal static void ModifyCustomerDeliveryAddress(Address address, XmlNode itemArrayNode, bool apolloMode)
        {
            ModifyDeliveryAddress(address, itemArrayNode, apolloMode);
        }

        /// <summary>
        /// A single ticketing message; ModifyTicketingArrangement below sends several through the
        /// same helper, one after another.
        /// </summary>
        internal static void UpdateCustomerTicketing(TicketingMessage ticketingMessage, XmlNode itemArrayNode)
        {
            UpdateTicketingMessage(ticketingMessage, itemArrayNode);
        }

        internal static void ModifyTicketingArrangement(Collection<TicketingMessage> tickets, XmlNode itemArrayNode)
        {
            foreach (TicketingMessage ticketingMessage in tickets)
            {
                UpdateTicketingMessage(ticketingMessage, itemArrayNode);
            }
        }

        #endregion

        #region E-mail addresses

        internal static void AppendCustomerEmailAddress(Collection<BookingFileEmailAddress> emailAddresses, XmlNode itemArrayNode)
        {
            // Passing 0 as the name number means only an address that names its own passenger is
            // tied to one.
            AppendCustomerEmailAddress(emailAddresses, 0, itemArrayNode);
        }

        /// <summary>
        /// Adds the e-mail addresses; an address that names no passenger is tied to the passenger
        /// with <paramref name="lastNameNumber"/> when that is given.
        /// </summary>
        internal static void AppendCustomerEmailAddress(Collection<BookingFileEmailAddress> emailAddresses, int lastNameNumber, XmlNode itemArrayNode)
        {
            foreach (BookingFileEmailAddress emailAddress in emailAddresses)
            {
                // The address item comes first, and its comment item, when present, is added right
                // after it, so the two stay adjacent in the array.
                XmlNode addQualNode = AddEmailItem(itemArrayNode, "A", "AddQual");
                AppendEmailData(emailAddress, lastNameNumber, addQualNode);
                // A null or empty Comment adds no second item.
                if (!string.IsNullOrEmpty(emailAddress.Comment))
                {
                    AppendEmailComment(emailAddress, itemArrayNode);
                }
            }
        }

        internal static void ModifyCustomerEmailAddress(Collection<BookingFileEmailAddress> emailAddresses, XmlNode itemArrayNode)
        {
            foreach (BookingFileEmailAddress emailAddress in emailAddresses)
            {
                XmlNode changeQualNode = AddEmailItem(itemArrayNode, "C", "ChgQual");
                // LineNum is written without padding, unlike the remark and OSI numbers, which go
                // through TwoDigits.
                changeQualNode.AddNode("LineNum", emailAddress.Number.ToString(NumberFormatInfo.InvariantInfo));
                // 0 is passed here, so a change never takes a default passenger; only the
                // address's own PassengerLastNameNumber can tie it.
                AppendEmailData(emailAddress, 0, changeQualNode);
                if (!string.IsNullOrEmpty(emailAddress.Comment))
                {
                    ModifyEmailComment(emailAddress, itemArrayNode);
                }
            }
        }

        /// <summary>Deletes the e-mail addresses, highest line first.</summary>
        internal static void DeleteCustomerEmailAddress(Collection<BookingFileEmailAddress> emailAddresses, XmlNode itemArrayNode)
        {
            // Stable descending sort, the same as for phones, so deletions go from the highest
            // line down and the input collection is not reordered.
            foreach (BookingFileEmailAddress emailAddress in emailAddresses.OrderByDescending(e => e.Number))
            {
                // A delete needs only the line number; the address text and type are not sent.
                XmlNode deleteQualNode = AddEmailItem(itemArrayNode, "D", "DelQual");
                deleteQualNode.AddNode("LineNum", emailAddress.Number.ToString(NumberFormatInfo.InvariantInfo));
            }
        }

        /// <summary>
        /// Shared by add, change and delete: builds Item, DataBlkInd R and EmailQual with the edit
        /// type, then returns the named inner qualifier (AddQual, ChgQual or DelQual) for the
        /// caller to fill.
        /// </summary>
        private static XmlNode AddEmailItem(XmlNode itemArrayNode, string editType, string qualifierName)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "R");
            XmlNode emailQualNode = itemNode.AddNode("EmailQual");
            emailQualNode.AddNode("EditTypeInd", editType);
            return emailQualNode.AddNode(qualifierName);
        }

        /// <summary>
        /// The address type: T for a recipient ("to"), F for the sender ("from"), both when the
        /// address is both; then the passenger it belongs to, if any, and the address.
        /// </summary>
        private static void AppendEmailData(BookingFileEmailAddress emailAddress, int lastNameNumber, XmlNode qualifierNode)
        {
            // For example, an address flagged neither to nor from becomes "T", one flagged only
            // from becomes "F", and one flagged both becomes "TF"; so the type is never empty.
            string type = (emailAddress.IsToAddress || !emailAddress.IsFromAddress ? "T" : string.Empty)
                          + (emailAddress.IsFromAddress ? "F" : string.Empty);
            qualifierNode.AddNode("Type", type);
            // The address's own last-name number wins over the caller's default. For example, 0 on
            // the address with lastNameNumber 3 gives LNameNum "03"; 0 on both leaves the
            // passenger fields out.
            int passengerLastName = emailAddress.PassengerLastNameNumber > 0 ? emailAddress.PassengerLastNameNumber : lastNameNumber;
            if (passengerLastName > 0)
            {
                qualifierNode.AddNode("LNameNum", TwoDigits(passengerLastName));
                // Without a first-name number the first passenger under that last name is used, so
                // the default pair written is "03" and "01".
                qualifierNode.AddNode("PsgrNum", TwoDigits(emailAddress.PassengerFirstNameNumber > 0 ? emailAddress.PassengerFirstNameNumber : 1));
            }

            // The address is written as plain text, while remarks and OSI text use CDATA.
            qualifierNode.AddNode("EmailData", emailAddress.Address);
        }

        #endregion

        #region Form of payment

        internal static void AppendCustomerFormOfPayment(FormOfPayment formOfPayment, XmlNode itemArrayNode)
        {
            // Add and change build identical payment data and differ only in EditTypeInd.
            XmlNode itemNode = AddFormOfPaymentItem(itemArrayNode, "A");
            AppendFormOfPaymentData(formOfPayment, itemNode.AddNode("AddChgQual"));
        }

        /// <summary>The booking file has one form of payment, which is replaced.</summary>
        internal static void ModifyCustomerFormOfPayment(FormOfPayment formOfPayment, XmlNode itemArrayNode)
        {
            // The same AddChgQual element name is used as for an add; only EditTypeInd C marks it
            // as a replacement.
            XmlNode itemNode = AddFormOfPaymentItem(itemArrayNode, "C");
            AppendFormOfPaymentData(formOfPayment, itemNode.AddNode("AddChgQual"));
        }

        internal static void DeleteCustomerFormOfPayment(FormOfPayment formOfPayment, XmlNode itemArrayNode)
        {
            // The delete item carries only the edit type, since the booking file has a single form
            // of payment.
            AddFormOfPaymentItem(itemArrayNode, "D");
        }

        /// <summary>
        /// Returns FOPQual itself, not an inner qualifier, so add and change place AddChgQual under
        /// it themselves.
        /// </summary>
        private static XmlNode AddFormOfPaymentItem(XmlNode itemArrayNode, string editType)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "F");
            XmlNode fopQualNode = itemNode.AddNode("FOPQual");
            fopQualNode.AddNode("EditTypeInd", editType);
            return fopQualNode;
        }

        /// <summary>
        /// Type 1 is a card (Vnd, Acct, ExpDt MMyy, approval code), 2 cash, 3 a cheque; any other
        /// payment is sent as free text.
        /// </summary>
        private static void AppendFormOfPaymentData(FormOfPayment formOfPayment, XmlNode qualifierNode)
        {
            switch (formOfPayment.TypeOfPayment)
            {
                case TypeOfPayment.CreditCard:
                    qualifierNode.AddNode("Type", "1");
                    // IssuerCode is preferred; CreditCardTypeIndicator is used only when
                    // IssuerCode is null or empty.
                    qualifierNode.AddNode("Vnd", !string.IsNullOrEmpty(formOfPayment.IssuerCode) ? formOfPayment.IssuerCode : formOfPayment.CreditCardTypeIndicator);
                    qualifierNode.AddNode("Acct", formOfPayment.CreditCardNumber);
                    // An explicit expiry string is sent as given; otherwise the date is formatted
                    // as month and two-digit year, four digits in all, with the invariant culture.
                    qualifierNode.AddNode("ExpDt", !string.IsNullOrEmpty(formOfPayment.CreditCardExpirationString)
                                                     ? formOfPayment.CreditCardExpirationString
                                                     : formOfPayment.CreditCardExpirationDate.ToString("MMyy", CultureInfo.InvariantCulture));
                    // Approval code and CVV are optional and are written only when non-empty,
                    // after ExpDt.
                    if (!string.IsNullOrEmpty(formOfPayment.CreditCardApprovalCode))
                    {
                        qualifierNode.AddNode("ApprovalCode", formOfPayment.CreditCardApprovalCode);
                    }

                    if (!string.IsNullOrEmpty(formOfPayment.CardSecurityCode))
                    {
                        qualifierNode.AddNode("CVV", formOfPayment.CardSecurityCode);
                    }

                    break;
                case TypeOfPayment.Cash:
                    qualifierNode.AddNode("Type", "2");
                    break;
                case TypeOfPayment.Cheque:
                    qualifierNode.AddNode("Type", "3");
                    // A cheque with no number is sent as type 3 alone.
                    if (!string.IsNullOrEmpty(formOfPayment.ChequeNumber))
                    {
                        qualifierNode.AddNode("Acct", formOfPayment.ChequeNumber);
                    }

                    break;
                // Every other payment type is sent as type 4 with the free text in CDATA; a null
                // remark becomes an empty element rather than a missing one.
                default:
                    qualifierNode.AddNode("Type", "4");
                    qualifierNode.AddCDataNode("FreeText", formOfPayment.FreeTextRemark ?? string.Empty);
                    break;
            }
        }

        #endregion

        #region Customer and corporate ids

        internal static void AppendCustomerId(CustomerId customerId, XmlNode itemArrayNode)
        {
            // Add and change differ only in EditTypeInd; both write the id under AddChgQual.
            XmlNode qualifierNode = AddCustomerIdItem(itemArrayNode, "A");
            qualifierNode.AddNode("AddChgQual").AddNode("CustID", customerId.Id);
        }

        internal static void ModifyCustomerId(CustomerId customerId, XmlNode itemArrayNode)
        {
            XmlNode qualifierNode = AddCustomerIdItem(itemArrayNode, "C");
            qualifierNode.AddNode("AddChgQual").AddNode("CustID", customerId.Id);
        }

        /// <summary>A booking file holds one customer id, so nothing further names it.</summary>
        internal static void DeleteCustomerId(XmlNode itemArrayNode)
        {
            AddCustomerIdItem(itemArrayNode, "D");
        }

        /// <summary>
        /// Returns CustIDQual so that add and change can attach AddChgQual while delete leaves it
        /// empty.
        /// </summary>
        private static XmlNode AddCustomerIdItem(XmlNode itemArrayNode, string editType)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "C");
            XmlNode custIdQualNode = itemNode.AddNode("CustIDQual");
            custIdQualNode.AddNode("EditTypeInd", editType);
            return custIdQualNode;
        }

        internal static void AppendCorporateId(CorporateIdentification corporateId, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            // Corporate ids use DataBlkInd U, and only add and delete exist here; there is no
            // change item.
            itemNode.AddNode("DataBlkInd", "U");
            XmlNode corpIdQualNode = itemNode.AddNode("CorpIDQual");
            corpIdQualNode.AddNode("EditTypeInd", "A");
            XmlNode addQualNode = corpIdQualNode.AddNode("AddQual");
            addQualNode.AddNode("ID", corporateId.Id);
            // An empty or null identification type defaults to "C". Country and agency are written
            // as given, without a check.
            addQualNode.AddNode("IDType", string.IsNullOrEmpty(corporateId.IdentificationType) ? "C" : corporateId.IdentificationType);
            addQualNode.AddNode("IDText1", corporateId.Country);
            addQualNode.AddNode("IDText2", corporateId.Agency);
        }

        internal static void DeleteCorporateId(CorporateIdentification corporateId, XmlNode itemArrayNode)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "U");
            XmlNode corpIdQualNode = itemNode.AddNode("CorpIDQual");
            corpIdQualNode.AddNode("EditTypeInd", "D");
            // The delete names the line by corporateId.ItemNumber, not by the id text.
            corpIdQualNode.AddNode("DelQual").AddNode("LineNum", corporateId.ItemNumber);
        }

        #endregion

        #region Notepad remarks, OSI, SSR

        internal static void AppendNotepadRemark(BookingFileRemark remark, XmlNode itemArrayNode)
        {
            XmlNode qualifierNode = AddNotepadItem(itemArrayNode, "A");
            // The remark text goes in CDATA, so characters that are special in XML pass through
            // unescaped.
            qualifierNode.AddNode("AddQual").AddCDataNode("NtPad", remark.Text);
        }

        internal static void ModifyNotepadRemark(BookingFileRemark remark, XmlNode itemArrayNode)
        {
            XmlNode changeQualNode = AddNotepadItem(itemArrayNode, "C").AddNode("ChgQual");
            // A change names the remark by its two-digit number and resends the whole text.
            changeQualNode.AddNode("Num", TwoDigits(remark.Number));
            changeQualNode.AddCDataNode("NtPad", remark.Text);
        }

        internal static void DeleteNotepadRemark(BookingFileRemark remark, XmlNode itemArrayNode)
        {
            // Unlike the other deletes, the number sits directly in DelNumQual rather than inside
            // a DelQual with LineNum.
            AddNotepadItem(itemArrayNode, "D").AddNode("DelNumQual", TwoDigits(remark.Number));
        }

        /// <summary>
        /// All notepad items share DataBlkInd G; the caller adds the add, change or delete content
        /// to the returned NtPadQual.
        /// </summary>
        private static XmlNode AddNotepadItem(XmlNode itemArrayNode, string editType)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "G");
            XmlNode notepadQualNode = itemNode.AddNode("NtPadQual");
            notepadQualNode.AddNode("EditTypeInd", editType);
            return notepadQualNode;
        }

        internal static void AppendOsiRemark(BookingFileOtherSupplementaryInformation osi, XmlNode itemArrayNode)
        {
            XmlNode addQualNode = AddOsiItem(itemArrayNode, "A").AddNode("AddQual");
            // Without a carrier the airline field falls back to the literal "YY", and the change
            // item does the same.
            addQualNode.AddNode("AirV", osi.Carrier != null ? osi.Carrier.Code : "YY");
            addQualNode.AddCDataNode("OSIText", osi.Message);
        }

        internal static void ModifyOsiRemark(BookingFileOtherSupplementaryInformation osi, XmlNode itemArrayNode)
        {
            XmlNode changeQualNode = AddOsiItem(itemArrayNode, "C").AddNode("ChgQual");
            changeQualNode.AddNode("Num", TwoDigits(osi.Number));
            changeQualNode.AddNode("AirV", osi.Carrier != null ? osi.Carrier.Code : "YY");
            changeQualNode.AddCDataNode("OSIText", osi.Message);
        }

        internal static void DeleteOsiRemark(BookingFileOtherSupplementaryInformation osi, XmlNode itemArrayNode)
        {
            // Deletes one OSI line by its two-digit number; DeleteOsiRemarks below sends several
            // in descending order.
            AddOsiItem(itemArrayNode, "D").AddNode("DelNumQual", TwoDigits(osi.Number));
        }

        /// <summary>Deletes the OSI lines, highest number first.</summary>
        internal static void DeleteOsiRemarks(Collection<BookingFileOtherSupplementaryInformation> osiRemarks, XmlNode itemArrayNode)
        {
            // Stable descending sort, like the phone and e-mail deletes; equal numbers keep their
            // input order.
            foreach (BookingFileOtherSupplementaryInformation osi in osiRemarks.OrderByDescending(o => o.Number))
            {
                DeleteOsiRemark(osi, itemArrayNode);
            }
        }

        private static XmlNode AddOsiItem(XmlNode itemArrayNode, string editType)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "O");
            XmlNode osiQualNode = itemNode.AddNode("OSIQual");
            osiQualNode.AddNode("EditTypeInd", editType);
            return osiQualNode;
        }

        /// <summary>
        /// An SSR for each of its passengers (or for the whole booking file when it names none),
        /// tied to its segment when it has one. Apollo takes the passenger by its absolute number
        /// only.
        /// </summary>
        internal static void AppendSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode, bool apolloMode)
        {
            // With no passengers, a single null entry stands in for them, so the loop still runs
            // once and writes one item with no passenger fields.
            IEnumerable<Person> passengers = ssr.Passengers != null && ssr.Passengers.Count > 0 ? ssr.Passengers : new Person[] { null };
            foreach (Person passenger in passengers)
            {
                // Each passenger gets its own complete item repeating code, airline, status and
                // text; two passengers give two items.
                XmlNode addQualNode = AddSsrItem(itemArrayNode, "A").AddNode("AddQual");
                addQualNode.AddNode("SSRCode", ssr.Code);
                // Airline precedence is the segment's carrier first, then VendorCode, then the
                // literal "YY".
                addQualNode.AddNode("AirV", ssr.Segment != null && ssr.Segment.Carrier != null ? ssr.Segment.Carrier.Code : (ssr.VendorCode ?? "YY"));
                if (!string.IsNullOrEmpty(ssr.StatusCode))
                {
                    addQualNode.AddNode("Status", ssr.StatusCode);
                }

                if (!string.IsNullOrEmpty(ssr.SSRQty))
                {
                    addQualNode.AddNode("NumPsgrs", ssr.SSRQty);
                }

                if (passenger != null)
                {
                    // Outside apolloMode the passenger is given by last-name and first-name
                    // numbers as well as the absolute number; in apolloMode only AbsNameNum is
                    // sent.
                    if (!apolloMode)
                    {
                        addQualNode.AddNode("LNameNum", TwoDigits(passenger.LastNameNumber));
                        addQualNode.AddNode("PsgrNum", TwoDigits(passenger.FirstNameNumber));
                    }

                    addQualNode.AddNode("AbsNameNum", TwoDigits(passenger.PassengerNumber));
                }

                // Without a segment no SegNum is written, so the SSR is not tied to one.
                if (ssr.Segment != null)
                {
                    addQualNode.AddNode("SegNum", TwoDigits(ssr.Segment.SegmentNumber));
                }

                if (!string.IsNullOrEmpty(ssr.Text))
                {
                    addQualNode.AddCDataNode("Text", ssr.Text);
                }
            }
        }

        /// <summary>
        /// Both overloads send the same delete item, naming the line by its two-digit number; only
        /// the parameter type differs.
        /// </summary>
        internal static void DeleteSsr(BookingFileProgrammaticSsr ssr, XmlNode itemArrayNode)
        {
            AddSsrItem(itemArrayNode, "D").AddNode("DelNumQual", TwoDigits(ssr.Number));
        }

        internal static void DeleteSsr(BookingFileManualSsr ssr, XmlNode itemArrayNode)
        {
            AddSsrItem(itemArrayNode, "D").AddNode("DelNumQual", TwoDigits(ssr.Number));
        }

        /// <summary>
        /// All SSR items share DataBlkInd S; callers add AddQual for an add or DelNumQual for a
        /// delete to the returned SSRQual.
        /// </summary>
        private static XmlNode AddSsrItem(XmlNode itemArrayNode, string editType)
        {
            XmlNode itemNode = itemArrayNode.AddNode("Item");
            itemNode.AddNode("DataBlkInd", "S");
            XmlNode ssrQualNode = itemNode.AddNode("SSRQual");
            ssrQualNode.AddNode("EditTypeInd", editType);
            return ssrQualNode;
        }

        #endregion
    }
}
