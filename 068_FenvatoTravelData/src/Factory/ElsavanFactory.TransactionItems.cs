/*
 * Turns booking-file edits into request XML, sends seat map requests, and builds booking-file
 * responses from date/class and segment-detail replies. Most Add, Delete and Modify methods first
 * call CreatePrimaryRequest or CreateSecondaryRequest. They then pass the item, and the matching
 * primaryItemArrayNode or secondaryItemArrayNode read after that call, to
 * BookingFileCreationHelper, which writes the change into that node. Names, phones, frequent
 * flyers, ticketing and non-delivery addresses go to the primary node. Emails, forms of payment,
 * remarks, SSRs, OSIs, corporate and customer IDs and delivery addresses go to the secondary node.
 * Single-item overloads wrap the item in a one-element Collection and reuse the collection path.
 * ApolloMode is forwarded to the helpers that take it.
 */
using Fenvato.CommonLibrary;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.Logging;
using Fenvato.Smartpoint.InstallationData;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Request;
using Fenvato.TravelData.Response;
using Fenvato.TravelData.Search;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// Defines how to communicate with a Elsavan device.
    /// </summary>
    public abstract partial class ElsavanFactory : SessionedCommunicationFactory, ITransaction, IBookingFactory, IItineraryFaresSearch
    {
        private IDictionary<string, object> _dependencyDataCustomProperties = new Dictionary<string, object>();

        /// <summary>
        /// Wraps the single address in a one-element collection so that one-item and many-item adds
        /// share AddEmails and build identical nodes.
        /// </summary>
        private void AddEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            var bookingFileEmailAddresses = new Collection<BookingFileEmailAddress> { bookingFileEmailAddress };
            AddEmails(bookingFileEmailAddresses);
        }

        /// <summary>
        /// Emails are written to the secondary item array, unlike phones and names, which go to the
        /// primary one.
        /// </summary>
        private void AddEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.AppendCustomerEmailAddress(bookingFileEmailAddresses, secondaryItemArrayNode);
        }

        /// <summary>
        /// Same as the overload above, but also forwards lastNameNumber to the helper together with
        /// the addresses.
        /// </summary>
        private void AddEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses, int lastNameNumber)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.AppendCustomerEmailAddress(bookingFileEmailAddresses, lastNameNumber, secondaryItemArrayNode);
        }

        /// <summary>
        /// The form of payment goes into the secondary item array through CreateSecondaryRequest
        /// before the helper appends it.
        /// </summary>
        private void AddFormOfPayment(FormOfPayment formOfPayment)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.AppendCustomerFormOfPayment(formOfPayment, secondaryItemArrayNode);
        }

        /// <summary>
        /// Forwards a one-element collection so that the name-building logic lives only in
        /// AddPersons.
        /// </summary>
        private void AddPerson(Person person)
        {
            var persons = new Collection<Person> { person };
            AddPersons(persons);
        }

        /// <summary>
        /// Same wrapping as above, with lastNameNumber forwarded unchanged to the collection
        /// overload.
        /// </summary>
        private void AddPerson(Person person, int lastNameNumber)
        {
            var persons = new Collection<Person> { person };
            AddPersons(persons, lastNameNumber);
        }

        /// <summary>
        /// Names go to the primary item array, and ApolloMode is passed so the helper can choose
        /// how to format them.
        /// </summary>
        private void AddPersons(Collection<Person> persons)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.AppendCustomerName(persons, primaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// Like AddPersons(persons), but the helper also receives lastNameNumber.
        /// </summary>
        private void AddPersons(Collection<Person> persons, int lastNameNumber)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.AppendCustomerName(persons, lastNameNumber, primaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// The person is passed together with the flyer list, so the helper can tie each frequent
        /// flyer entry to that traveller. ApolloMode is forwarded as for names.
        /// </summary>
        private void AddFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.AppendFrequentFlyers(person, frequentFlyers, primaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// Wraps the single phone in a one-element collection and reuses AddPhones.
        /// </summary>
        private void AddPhone(BookingFilePhone phone)
        {
            var phones = new Collection<BookingFilePhone> { phone };
            AddPhones(phones);
        }

        /// <summary>
        /// Phones use the primary item array, the same one as names, not the secondary one used for
        /// emails.
        /// </summary>
        private void AddPhones(Collection<BookingFilePhone> phones)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.AppendCustomerPhone(phones, primaryItemArrayNode);
        }

        /// <summary>
        /// Adding a ticketing message is done through the helper's UpdateCustomerTicketing on the
        /// primary item array, not through an append call.
        /// </summary>
        private void AddTicketingMessage(TicketingMessage ticketingMessage)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.UpdateCustomerTicketing(ticketingMessage, primaryItemArrayNode);
        }

        /// <summary>
        /// Only the address type picks the target; the address object itself is never passed to the
        /// helpers. For example, a Delivery address creates a secondary request and calls
        /// DeleteCustomerDeliveryAddress, and any other type creates a primary request and calls
        /// DeleteCustomerAddress.
        /// </summary>
        private void DeleteAddress(Address address)
        {
            if (!address.TypeOfAddress.Equals(AddressType.Delivery))
            {
                CreatePrimaryRequest();

                BookingFileCreationHelper.DeleteCustomerAddress(primaryItemArrayNode);
            }
            else
            {
                CreateSecondaryRequest();

                BookingFileCreationHelper.DeleteCustomerDeliveryAddress(secondaryItemArrayNode);
            }
        }

        /// <summary>
        /// Single OSI delete; it calls DeleteOsiRemark directly instead of wrapping the item for
        /// the collection overload below.
        /// </summary>
        private void DeleteBookingFileOtherSupplementaryInformation(
            BookingFileOtherSupplementaryInformation bookingFileOtherSupplementaryInformation)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteOsiRemark(bookingFileOtherSupplementaryInformation, secondaryItemArrayNode);
        }

        /// <summary>
        /// Collection overload; it calls the helper's plural DeleteOsiRemarks.
        /// </summary>
        private void DeleteBookingFileOtherSupplementaryInformation(
            Collection<BookingFileOtherSupplementaryInformation> bookingFileOtherSupplementaryInformation)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteOsiRemarks(bookingFileOtherSupplementaryInformation, secondaryItemArrayNode);
        }

        /// <summary>
        /// Both overloads share this name; the argument type (programmatic or manual SSR) picks
        /// which one runs and which DeleteSsr overload is used.
        /// </summary>
        private void DeleteBookingFileProgrammaticSsr(BookingFileProgrammaticSsr bookingFileProgrammaticSsr)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteSsr(bookingFileProgrammaticSsr, secondaryItemArrayNode);
        }

        /// <summary>
        /// Manual SSRs are deleted through the same helper method name as programmatic ones, on the
        /// secondary item array.
        /// </summary>
        private void DeleteBookingFileProgrammaticSsr(BookingFileManualSsr bookingFileManualSsr)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteSsr(bookingFileManualSsr, secondaryItemArrayNode);
        }

        /// <summary>
        /// Invoice remark deletes go to the secondary item array.
        /// </summary>
        private void DeleteBookingFileInvoiceRemark(BookingFileInvoiceRemark bookingFileInvoiceRemark)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteBookingFileInvoiceRemark(bookingFileInvoiceRemark, secondaryItemArrayNode);
        }

        /// <summary>
        /// Reminder deletes go to the secondary item array.
        /// </summary>
        private void DeleteBookingFileReminder(BookingFileReminder bookingFileReminder)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteBookingFileReminder(bookingFileReminder, secondaryItemArrayNode);
        }

        /// <summary>
        /// Segment-associated remark delete. When the remark has no SegmentNumber or no segment is
        /// given, nothing is written and no secondary request is created, so the call does nothing.
        /// </summary>
        private void DeleteBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            if (bookingFileRemark.SegmentNumber != null && segment != null)
            {
                CreateSecondaryRequest();

                BookingFileCreationHelper.DeleteAssociatedRemark(bookingFileRemark, segment, secondaryItemArrayNode);
            }
        }

        /// <summary>
        /// Corporate ID deletes go to the secondary item array.
        /// </summary>
        private void DeleteCorporateIdentification(CorporateIdentification corporateIdentification)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteCorporateId(corporateIdentification, secondaryItemArrayNode);
        }

        /// <summary>
        /// Takes no argument; the helper is only told to delete the customer ID on the secondary
        /// item array.
        /// </summary>
        private void DeleteCustomerId()
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteCustomerId(secondaryItemArrayNode);
        }

        /// <summary>
        /// Picks the delete action from the nullable RemarkType. General goes to
        /// DeleteNotepadRemark and Unassociate goes to DeleteUnassociatedRemark, and each returns
        /// early. A null type or any other value falls through to the invoice-remark delete at the
        /// end. For example, a remark with RemarkType null is deleted as an invoice remark with
        /// ApolloMode.
        /// </summary>
        private void DeleteBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            if (bookingFileRemark.RemarkType != null)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.General))
                {
                    CreateSecondaryRequest();

                    BookingFileCreationHelper.DeleteNotepadRemark(bookingFileRemark, secondaryItemArrayNode);
                    return;
                }
            }

            if (bookingFileRemark.RemarkType != null)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.Unassociate))
                {
                    CreateSecondaryRequest();

                    BookingFileCreationHelper.DeleteUnassociatedRemark(bookingFileRemark, secondaryItemArrayNode);
                    return;
                }
            }

            // Fallback for a null or unmatched RemarkType; this overload of the invoice-remark
            // delete takes the general remark and ApolloMode.
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteBookingFileInvoiceRemark(bookingFileRemark, secondaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// Wraps the single address in a one-element collection and reuses DeleteEmails.
        /// </summary>
        private void DeleteEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            var bookingFileEmailAddresses = new Collection<BookingFileEmailAddress> { bookingFileEmailAddress };
            DeleteEmails(bookingFileEmailAddresses);
        }

        /// <summary>
        /// Email deletes use the secondary item array, matching where AddEmails writes.
        /// </summary>
        private void DeleteEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteCustomerEmailAddress(bookingFileEmailAddresses, secondaryItemArrayNode);
        }

        /// <summary>
        /// Form of payment deletes use the secondary item array, matching AddFormOfPayment.
        /// </summary>
        private void DeleteFormOfPayment(FormOfPayment formOfPayment)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.DeleteCustomerFormOfPayment(formOfPayment, secondaryItemArrayNode);
        }

        /// <summary>
        /// Wraps the single person in a one-element collection and reuses DeletePersons.
        /// </summary>
        private void DeletePerson(Person person)
        {
            var persons = new Collection<Person> { person };
            DeletePersons(persons);
        }

        /// <summary>
        /// Unlike the add and modify name paths, this helper call receives no ApolloMode.
        /// </summary>
        private void DeletePersons(Collection<Person> persons)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.DeleteCustomerName(persons, primaryItemArrayNode);
        }

        /// <summary>
        /// Frequent flyer deletes are tied to the given person on the primary item array, and no
        /// ApolloMode is passed.
        /// </summary>
        private void DeleteFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.DeleteFrequentFlyers(person, frequentFlyers, primaryItemArrayNode);
        }

        /// <summary>
        /// Wraps the single phone in a one-element collection and reuses DeletePhones.
        /// </summary>
        private void DeletePhone(BookingFilePhone phone)
        {
            var phones = new Collection<BookingFilePhone> { phone };
            DeletePhones(phones);
        }

        /// <summary>
        /// Phone deletes use the primary item array, matching AddPhones.
        /// </summary>
        private void DeletePhones(Collection<BookingFilePhone> phones)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.DeleteCustomerPhone(phones, primaryItemArrayNode);
        }

        /// <summary>
        /// Same Delivery/non-Delivery split as DeleteAddress, but here the address and ApolloMode
        /// are passed so the helper can write the new values.
        /// </summary>
        private void ModifyAddress(Address address)
        {
            if (!address.TypeOfAddress.Equals(AddressType.Delivery))
            {
                CreatePrimaryRequest();

                BookingFileCreationHelper.ModifyCustomerAddress(address, primaryItemArrayNode, ApolloMode);
            }
            else
            {
                CreateSecondaryRequest();

                BookingFileCreationHelper.ModifyCustomerDeliveryAddress(address, secondaryItemArrayNode, ApolloMode);
            }
        }

        /// <summary>
        /// OSI modifications go to the secondary item array.
        /// </summary>
        private void ModifyBookingFileOtherSupplementaryInformation(
            BookingFileOtherSupplementaryInformation bookingFileOtherSupplementaryInformation)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyOsiRemark(bookingFileOtherSupplementaryInformation, secondaryItemArrayNode);
        }

        /// <summary>
        /// This invoice remark overload takes the specific invoice type and no ApolloMode.
        /// </summary>
        private void ModifyBookingFileInvoiceRemark(BookingFileInvoiceRemark bookingFileInvoiceRemark)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyBookingFileInvoiceRemark(bookingFileInvoiceRemark, secondaryItemArrayNode);
        }

        /// <summary>
        /// Reminder modifications go to the secondary item array.
        /// </summary>
        private void ModifyBookingFileReminder(BookingFileReminder bookingFileReminder)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyBookingFileReminder(bookingFileReminder, secondaryItemArrayNode);
        }

        /// <summary>
        /// Same guard as the associated-remark delete: without both a SegmentNumber and a segment,
        /// the call does nothing.
        /// </summary>
        private void ModifyBookingFileRemark(BookingFileRemark bookingFileRemark, Segment segment)
        {
            if (bookingFileRemark.SegmentNumber != null && segment != null)
            {
                CreateSecondaryRequest();

                BookingFileCreationHelper.ModifyAssociatedRemark(bookingFileRemark, segment, secondaryItemArrayNode);
            }
        }

        /// <summary>
        /// Corporate ID modifications go to the secondary item array.
        /// </summary>
        private void ModifyCorporateIdentification(CorporateIdentification corporateIdentification)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyCorporateId(corporateIdentification, secondaryItemArrayNode);
        }

        /// <summary>
        /// Customer ID modifications go to the secondary item array, where DeleteCustomerId also
        /// writes.
        /// </summary>
        private void ModifyCustomerId(CustomerId customerId)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyCustomerId(customerId, secondaryItemArrayNode);
        }

        /// <summary>
        /// Same RemarkType dispatch as DeleteBookingFileRemark: General goes to the notepad path
        /// and Unassociate to the unassociated path, and null or any other type ends in the
        /// invoice-remark modify with ApolloMode.
        /// </summary>
        private void ModifyBookingFileRemark(BookingFileRemark bookingFileRemark)
        {
            if (bookingFileRemark.RemarkType != null)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.General))
                {
                    CreateSecondaryRequest();

                    BookingFileCreationHelper.ModifyNotepadRemark(bookingFileRemark, secondaryItemArrayNode);
                    return;
                }
            }

            if (bookingFileRemark.RemarkType != null)
            {
                if (bookingFileRemark.RemarkType.Value.Equals(RemarkType.Unassociate))
                {
                    CreateSecondaryRequest();

                    BookingFileCreationHelper.ModifyUnassociatedRemark(bookingFileRemark, secondaryItemArrayNode);
                    return;
                }
            }

            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyBookingFileInvoiceRemark(bookingFileRemark, secondaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// Form of payment modifications go to the secondary item array.
        /// </summary>
        private void ModifyFormOfPayment(FormOfPayment formOfPayment)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyCustomerFormOfPayment(formOfPayment, secondaryItemArrayNode);
        }

        /// <summary>
        /// Wraps the single phone in a one-element collection and reuses ModifyPhones.
        /// </summary>
        private void ModifyPhone(BookingFilePhone phone)
        {
            var phones = new Collection<BookingFilePhone> { phone };

            ModifyPhones(phones);
        }

        /// <summary>
        /// Phone modifications go to the primary item array.
        /// </summary>
        private void ModifyPhones(Collection<BookingFilePhone> phones)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.ModifyCustomerPhone(phones, primaryItemArrayNode);
        }

        /// <summary>
        /// Wraps the single message in a one-element collection so ModifyTickets can pass it to the
        /// helper as a list.
        /// </summary>
        private void ModifyTicketing(TicketingMessage ticketingMessage)
        {
            var tickets = new Collection<TicketingMessage> { ticketingMessage };
            ModifyTickets(tickets);
        }

        /// <summary>
        /// Uses the helper's ModifyTicketingArrangement, not the UpdateCustomerTicketing call used
        /// by AddTicketingMessage.
        /// </summary>
        private void ModifyTickets(Collection<TicketingMessage> tickets)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.ModifyTicketingArrangement(tickets, primaryItemArrayNode);
        }

        /// <summary>
        /// Wraps the single address in a one-element collection and reuses ModifyEmails.
        /// </summary>
        private void ModifyEmail(BookingFileEmailAddress bookingFileEmailAddress)
        {
            var bookingFileEmailAddresses = new Collection<BookingFileEmailAddress> { bookingFileEmailAddress };
            ModifyEmails(bookingFileEmailAddresses);
        }

        /// <summary>
        /// Email modifications go to the secondary item array.
        /// </summary>
        private void ModifyEmails(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            CreateSecondaryRequest();

            BookingFileCreationHelper.ModifyCustomerEmailAddress(bookingFileEmailAddresses, secondaryItemArrayNode);
        }

        /// <summary>
        /// The optional flag defaults to false and is passed through unchanged to ModifyPersons.
        /// </summary>
        private void ModifyPerson(Person person, bool onlyForRestrictedCarrierNameChange = false)
        {
            var persons = new Collection<Person> { person };
            ModifyPersons(persons, onlyForRestrictedCarrierNameChange);
        }

        /// <summary>
        /// The flag reaches the helper together with ApolloMode, so it is the helper that decides
        /// what the restricted-carrier name change limits.
        /// </summary>
        private void ModifyPersons(Collection<Person> persons, bool onlyForRestrictedCarrierNameChange = false)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.ModifyCustomerName(persons, primaryItemArrayNode, ApolloMode,
                                                         onlyForRestrictedCarrierNameChange);
        }

        /// <summary>
        /// Frequent flyer modifications for the given person go to the primary item array with
        /// ApolloMode.
        /// </summary>
        private void ModifyFrequentFlyers(Person person, Collection<FrequentFlyer> frequentFlyers)
        {
            CreatePrimaryRequest();

            BookingFileCreationHelper.ModifyFrequentFlyers(person, frequentFlyers, primaryItemArrayNode, ApolloMode);
        }

        /// <summary>
        /// Makes seat map requests.
        /// </summary>
        /// <param name="seatMapRequest">The seat map request.</param>
        /// <returns>An aggregated SeatMapResponse.</returns>
        public override Response.SeatMapResponse GetAggregatedSeatMaps(SeatMapRequest seatMapRequest)
        {
            // The literal "7" is passed unchanged to the helper that builds the request node.
            System.Xml.XmlNode seatMapRequestNode = SeatMapHelper.CreateSeatMapRequest(seatMapRequest, "7");

            // This default response is returned as is when no request node could be built, and
            // nothing is sent.
            Response.SeatMapResponse seatMapResponse = new Response.SeatMapResponse(ClassOfService.Unknown); // Default CoS to not specified.

            if (seatMapRequestNode != null)
            {
                int segmentNumber = 0;

                // The segment number comes from the first air segment only; with no request or no
                // segment list it stays 0 for the parser.
                if (seatMapRequest != null && seatMapRequest.AirSegments != null)
                    segmentNumber = Convert.ToInt32(seatMapRequest.AirSegments[0].SegmentNumber);

                // This is the only network call in the method. Its raw reply, the original request
                // and the segment number are all passed to the parser.
                XmlNode seatMapResponse1 = SendXmlRequest(seatMapRequestNode);

                seatMapResponse = SeatMapHelper.ParseSeatMapResponse(seatMapResponse1,
                                                                     seatMapRequest, segmentNumber);
            }

            return seatMapResponse;
        }

        /// <summary>
        /// Builds a BookingFileResponse from a date/class change reply. When the reply is null, the
        /// new empty response is returned and the booking file is not retrieved.
        /// </summary>
        private BookingFileResponse GetBookingFileResponseForDateClassModsRequest(XmlNode response, string transactionErrorCodeMessage)
        {
            BookingFileResponse bookingFileResponse = new BookingFileResponse();

            if (response != null)
            {
                // The leading // makes the XPath find ErrText under any DateClass element at any
                // depth in the reply.
                XmlNodeList dateClassResponseNode = response.SelectNodes("//DateClass/ErrText");

                // Each ErrText node becomes one message through the ToString("Text") extension, so
                // five error nodes give five messages.
                List<string> dateClassMessages = dateClassResponseNode.Cast<XmlNode>().Select(errorNode => errorNode.ToString("Text")).ToList();

                bookingFileResponse.ErrorMessageList.AddRange(dateClassMessages);

                var transactionErrorCode = response.SelectSingleNode("//TransactionErrorCode");

                // When the reply has a TransactionErrorCode node, the caller's message is added
                // instead of any text taken from that node.
                if (transactionErrorCode != null)
                {
                    bookingFileResponse.ErrorMessageList.Add(transactionErrorCodeMessage);
                }

                // This check only ever sets Successful to false; nothing in this method sets it to
                // true.
                if (bookingFileResponse.ErrorMessages.Count > 0)
                {
                    bookingFileResponse.Successful = false;
                }

                // The current booking file is loaded even when errors were found, so callers see
                // the booking's state after the attempt.
                bookingFileResponse.BookingFile = RetrieveCurrentBookingFile();
            }

            return bookingFileResponse;
        }

        /// <summary>
        /// Same steps as the date/class builder, but the error messages are taken from ErrText
        /// under SegmentDetail elements.
        /// </summary>
        private BookingFileResponse GetBookingFileResponseForSegmentDetailModsRequest(XmlNode response, string transactionErrorCodeMessage)
        {
            BookingFileResponse bookingFileResponse = new BookingFileResponse();

            if (response != null)
            {
                // The descendant XPath collects ErrText from every SegmentDetail in the reply.
                XmlNodeList segmentDetailNodes = response.SelectNodes("//SegmentDetail/ErrText");

                List<string> segmentDetailMessages = segmentDetailNodes.Cast<XmlNode>().Select(errorNode => errorNode.ToString("Text")).ToList();

                bookingFileResponse.ErrorMessageList.AddRange(segmentDetailMessages);

                var transactionErrorCode = response.SelectSingleNode("//TransactionErrorCode");

                // Only the presence of TransactionErrorCode is checked; the caller's message
                // stands for it.
                if (transactionErrorCode != null)
                {
                    bookingFileResponse.ErrorMessageList.Add(transactionErrorCodeMessage);
                }

                if (bookingFileResponse.ErrorMessages.Count > 0)
                {
                    bookingFileResponse.Successful = false;
                }

                // The booking file is reloaded whether or not errors were recorded, as in the
                // date/class builder.
                bookingFileResponse.BookingFile = RetrieveCurrentBookingFile();
            }

            return bookingFileResponse;
        }
    }
}
