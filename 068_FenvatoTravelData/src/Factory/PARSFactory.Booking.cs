/*
 * Turns each booking file edit into a PARS transaction of its own. A public override checks its
 * argument for null, then passes a lambda that queues the edit to SendSingleTransaction. That
 * method clears the transaction, runs the lambda, sends, and clears again. Every edit goes through
 * the same transaction state, so clearing before and after keeps one call's edits out of the next,
 * even when a send throws. Frequent flyer cards are queued person by person through
 * AddFrequentFlyersOf. The operations PARS does not carry throw the exception that NotSupported
 * builds, named after the operation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    /// <summary>
    /// The booking file edits of a PARS host, each sent as a transaction of its own, and the
    /// operations that the PARS transaction does not carry.
    /// </summary>
    public abstract partial class PARSFactory
    {
        /// <summary>
        /// Whether the terminal is in the 80 column mode, which lets a terminal line be 80
        /// characters long instead of 64.
        /// </summary>
        public bool IsExtendendMode { get; set; }

        /// <summary>
        /// Adds the e-mail addresses to the transaction; PARS numbers them itself, so the last
        /// number is not needed.
        /// </summary>
        public void AddNodeToTransaction(Collection<BookingFileEmailAddress> transactionObject, int lastEmailNumber)
        {
            // This overload only queues the addresses as an Add and never clears or sends, so the
            // caller must send the transaction itself. The value of lastEmailNumber is ignored.
            this.AddNodeToTransaction(transactionObject, TransactionAction.Add);
        }

        /// <summary>
        /// Sends one edit as a transaction of its own: the transaction is cleared, the edit
        /// queued, sent, and cleared again.
        /// </summary>
        private BookingFileResponse SendSingleTransaction(Action queueEdit)
        {
            // Clearing first means edits queued earlier and never sent cannot go out together with
            // this one.
            this.ClearTransaction();
            // The try starts after the first clear, so the finally's second clear covers the
            // queueing and the send, not that first clear.
            try
            {
                // The edit is queued only here, after the clear. That is why callers pass a lambda
                // and not an edit already queued.
                queueEdit();
                // The response is taken before the finally block runs. The caller gets it after
                // the transaction has been cleared.
                return this.SendTransactionRequest();
            }
            finally
            {
                // This runs even when queueEdit or the send throws, so a failed edit never stays
                // queued for the next call.
                this.ClearTransaction();
            }
        }

        /// <summary>
        /// Queues each person's frequent flyer cards together with that person, so every card is
        /// tied to its holder. An empty collection queues nothing before the send. A null element
        /// throws NullReferenceException when its cards are read.
        /// </summary>
        private void AddFrequentFlyersOf(Collection<Person> persons, TransactionAction action)
        {
            foreach (Person person in persons)
            {
                this.AddNodeToTransaction(person, person.FrequentFlyerCards, action);
            }
        }


        /// <summary>
        /// Only the remark is checked for null. The segment is passed on unchecked, so what a null
        /// segment does depends on the overload that queues it.
        /// </summary>
        public override BookingFileResponse AssociatedRemarkAdd(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            // The remark and the segment go in one node, which ties the remark to that segment.
            // Delete and Modify below use the same shape with another action.
            return this.SendSingleTransaction(() => this.AddNodeToTransaction(associatedRemark, segment, TransactionAction.Add));
        }

        public override BookingFileResponse AssociatedRemarkDelete(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(associatedRemark, segment, TransactionAction.Delete));
        }

        public override BookingFileResponse AssociatedRemarkModify(BookingFileRemark associatedRemark, Segment segment)
        {
            if (associatedRemark == null)
            {
                throw new ArgumentNullException("associatedRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(associatedRemark, segment, TransactionAction.Modify));
        }

        /// <summary>
        /// Reminders are not carried, so Add, Delete and Modify all throw before any transaction is
        /// touched.
        /// </summary>
        public override BookingFileResponse BookingFileReminderAdd(BookingFileReminder reminder)
        {
            throw NotSupported("BookingFileReminderAdd");
        }

        public override BookingFileResponse BookingFileReminderDelete(BookingFileReminder reminder)
        {
            throw NotSupported("BookingFileReminderDelete");
        }

        public override BookingFileResponse BookingFileReminderModify(BookingFileReminder reminder)
        {
            throw NotSupported("BookingFileReminderModify");
        }

        /// <summary>
        /// Corporate ids are not carried either. These three overrides throw without clearing or
        /// sending, so the current transaction is left as it was.
        /// </summary>
        public override BookingFileResponse CorporateIdAdd(CorporateIdentification corporateId)
        {
            throw NotSupported("CorporateIdAdd");
        }

        public override BookingFileResponse CorporateIdDelete(CorporateIdentification corporateId)
        {
            throw NotSupported("CorporateIdDelete");
        }

        public override BookingFileResponse CorporateIdModify(CorporateIdentification corporateId)
        {
            throw NotSupported("CorporateIdModify");
        }

        /// <summary>
        /// A customer id is queued alone as an Add node and sent as its own transaction.
        /// </summary>
        public override BookingFileResponse CustomerIdAdd(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(customerId, TransactionAction.Add));
        }

        public override BookingFileResponse CustomerIdModify(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(customerId, TransactionAction.Modify));
        }

        /// <summary>
        /// Same as CustomerIdModify except for the Delete action. The null check comes before the
        /// transaction is cleared, so a null id leaves queued edits in place.
        /// </summary>
        public override BookingFileResponse CustomerIDelete(CustomerId customerId)
        {
            if (customerId == null)
            {
                throw new ArgumentNullException("customerId");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(customerId, TransactionAction.Delete));
        }

        /// <summary>
        /// None of the fare operations from here to GetObFeesdetails is carried. Each throws at
        /// once, whatever its arguments are.
        /// </summary>
        public override Collection<int> FareManipulation(AirFareManipulation airFareManipulation)
        {
            throw NotSupported("FareManipulation");
        }

        public override AirFareManipulationResponse CreateManualFare(AirFareManipulation airFareManipulation)
        {
            throw NotSupported("CreateManualFare");
        }

        public override ReadOnlyCollection<string> FareQuoteRules(int componentNumber, int categoryNumber)
        {
            throw NotSupported("FareQuoteRules");
        }

        public override ReadOnlyCollection<string> FareQuoteSummaryRules(int componentNumber)
        {
            throw NotSupported("FareQuoteSummaryRules");
        }

        /// <summary>
        /// The optional paragraphNumber makes no difference here, because the method throws
        /// whatever value it gets.
        /// </summary>
        public override ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, int paragraphNumber = 0)
        {
            throw NotSupported("GetFareRules");
        }

        public override ReadOnlyCollection<string> GetFareRulesSummary(AirfareComponent fareComponent)
        {
            throw NotSupported("GetFareRulesSummary");
        }

        /// <summary>
        /// Both GetAdditionalFeesdetails overloads set errorText to null and then throw, so no call
        /// ever returns normally with a value in it.
        /// </summary>
        public override ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote, IataLocation dispLocn, AirVendor platingAirV, out string errorText)
        {
            errorText = null;
            throw NotSupported("GetAdditionalFeesdetails");
        }

        public override ReadOnlyCollection<OBFees> GetAdditionalFeesdetails(Collection<AirSegment> segments, AirFiledFareQuote airfiledfareQuote, IataLocation dispLocn, out string errorText)
        {
            errorText = null;
            throw NotSupported("GetAdditionalFeesdetails");
        }

        public override IDictionary<string, object> GetObFeesdetails(Collection<AirSegment> segments, AirfareQuote airfareQuote, IataLocation dispLocn, AirVendor platingAirV)
        {
            throw NotSupported("GetObFeesdetails");
        }

        /// <summary>
        /// The whole collection is queued as one node, so every name in it goes out in a single
        /// transaction. An empty collection is not rejected.
        /// </summary>
        public override BookingFileResponse CustomerNameAdd(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(persons, TransactionAction.Add));
        }

        /// <summary>
        /// Name changes are not carried. This throws whatever onlyForRestrictedCarrierNameChange
        /// is, while adding and deleting names are carried.
        /// </summary>
        public override BookingFileResponse CustomerNameModify(Collection<Person> persons, bool onlyForRestrictedCarrierNameChange = false)
        {
            throw NotSupported("CustomerNameModify");
        }

        /// <summary>
        /// Uses the same node as CustomerNameAdd with the Delete action. Which names are removed
        /// depends on the persons passed in.
        /// </summary>
        public override BookingFileResponse CustomerNameDelete(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(persons, TransactionAction.Delete));
        }

        /// <summary>
        /// Unlike names, mileage goes through AddFrequentFlyersOf, which queues one node for each
        /// person's cards instead of one node for the collection.
        /// </summary>
        public override BookingFileResponse CustomerMileageAdd(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            return this.SendSingleTransaction(() => this.AddFrequentFlyersOf(persons, TransactionAction.Add));
        }

        /// <summary>
        /// Deletes frequent flyer cards person by person in one transaction. A null collection is
        /// rejected before the transaction is cleared.
        /// </summary>
        public override BookingFileResponse CustomerMileageDelete(Collection<Person> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException("persons");
            }

            return this.SendSingleTransaction(() => this.AddFrequentFlyersOf(persons, TransactionAction.Delete));
        }

        /// <summary>
        /// Phone numbers are queued as one collection node. Add, Delete and Modify differ only in
        /// the action they pass.
        /// </summary>
        public override BookingFileResponse CustomerPhoneAdd(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(phoneNumbers, TransactionAction.Add));
        }

        public override BookingFileResponse CustomerPhoneDelete(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(phoneNumbers, TransactionAction.Delete));
        }

        public override BookingFileResponse CustomerPhoneModify(Collection<BookingFilePhone> phoneNumbers)
        {
            if (phoneNumbers == null)
            {
                throw new ArgumentNullException("phoneNumbers");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(phoneNumbers, TransactionAction.Modify));
        }

        /// <summary>
        /// Only adding a ticketing message is carried, and the message is queued as an Add.
        /// </summary>
        public override BookingFileResponse CustomerTicketingAdd(TicketingMessage ticketingMessage)
        {
            if (ticketingMessage == null)
            {
                throw new ArgumentNullException("ticketingMessage");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(ticketingMessage, TransactionAction.Add));
        }

        /// <summary>
        /// Only adding a form of payment is carried, and it is sent alone as an Add.
        /// </summary>
        public override BookingFileResponse CustomerFormOfPaymentAdd(FormOfPayment formOfPayment)
        {
            if (formOfPayment == null)
            {
                throw new ArgumentNullException("formOfPayment");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(formOfPayment, TransactionAction.Add));
        }

        /// <summary>
        /// Unlike AddNodeToTransaction with a last number, this clears, queues and sends on its
        /// own. The caller has nothing left to send.
        /// </summary>
        public override BookingFileResponse CustomerEmailAddressesAdd(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(bookingFileEmailAddresses, TransactionAction.Add));
        }

        /// <summary>
        /// Queues the addresses as a Delete. Which addresses are removed depends on the collection
        /// passed in.
        /// </summary>
        public override BookingFileResponse CustomerEmailAddressesDelete(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(bookingFileEmailAddresses, TransactionAction.Delete));
        }

        public override BookingFileResponse CustomerEmailAddressesModify(Collection<BookingFileEmailAddress> bookingFileEmailAddresses)
        {
            if (bookingFileEmailAddresses == null)
            {
                throw new ArgumentNullException("bookingFileEmailAddresses");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(bookingFileEmailAddresses, TransactionAction.Modify));
        }

        /// <summary>
        /// General remarks are queued with no segment. The associated remark methods above pass a
        /// segment along with the remark.
        /// </summary>
        public override BookingFileResponse GeneralRemarkAdd(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(remark, TransactionAction.Add));
        }

        public override BookingFileResponse GeneralRemarkDelete(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(remark, TransactionAction.Delete));
        }

        public override BookingFileResponse GeneralRemarkModify(BookingFileRemark remark)
        {
            if (remark == null)
            {
                throw new ArgumentNullException("remark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(remark, TransactionAction.Modify));
        }

        /// <summary>
        /// Invoice remarks are not carried. Each overload below, whether it takes a
        /// BookingFileInvoiceRemark or a BookingFileRemark, throws.
        /// </summary>
        public override BookingFileResponse InvoiceRemarkAdd(BookingFileInvoiceRemark invoiceRemark)
        {
            throw NotSupported("InvoiceRemarkAdd");
        }

        public override BookingFileResponse InvoiceRemarkDelete(BookingFileInvoiceRemark invoiceRemark)
        {
            throw NotSupported("InvoiceRemarkDelete");
        }

        public override BookingFileResponse InvoiceRemarkDelete(BookingFileRemark invoiceRemark)
        {
            throw NotSupported("InvoiceRemarkDelete");
        }

        public override BookingFileResponse InvoiceRemarkModify(BookingFileInvoiceRemark invoiceRemark)
        {
            throw NotSupported("InvoiceRemarkModify");
        }

        public override BookingFileResponse InvoiceRemarkModify(BookingFileRemark invoiceRemark)
        {
            throw NotSupported("InvoiceRemarkModify");
        }

        /// <summary>
        /// An unassociated remark is queued without a segment, using the same call shape as a
        /// general remark.
        /// </summary>
        public override BookingFileResponse UnassociatedRemarkAdd(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(unassociatedRemark, TransactionAction.Add));
        }

        public override BookingFileResponse UnassociatedRemarkDelete(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(unassociatedRemark, TransactionAction.Delete));
        }

        public override BookingFileResponse UnassociatedRemarkModify(BookingFileRemark unassociatedRemark)
        {
            if (unassociatedRemark == null)
            {
                throw new ArgumentNullException("unassociatedRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(unassociatedRemark, TransactionAction.Modify));
        }

        /// <summary>
        /// Special service requests can be added and deleted here. No modify override appears in
        /// this file.
        /// </summary>
        public override BookingFileResponse SpecialServiceAdd(BookingFileProgrammaticSsr ssr)
        {
            if (ssr == null)
            {
                throw new ArgumentNullException("ssr");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(ssr, TransactionAction.Add));
        }

        public override BookingFileResponse SpecialServiceDelete(BookingFileProgrammaticSsr ssr)
        {
            if (ssr == null)
            {
                throw new ArgumentNullException("ssr");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(ssr, TransactionAction.Delete));
        }

        /// <summary>
        /// OSI remarks support Add, Delete and Modify, each sent as its own transaction.
        /// </summary>
        public override BookingFileResponse OtherServiceInformationAdd(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(osiRemark, TransactionAction.Add));
        }

        public override BookingFileResponse OtherServiceInformationDelete(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(osiRemark, TransactionAction.Delete));
        }

        public override BookingFileResponse OtherServiceInformationModify(BookingFileOtherSupplementaryInformation osiRemark)
        {
            if (osiRemark == null)
            {
                throw new ArgumentNullException("osiRemark");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(osiRemark, TransactionAction.Modify));
        }

        /// <summary>
        /// Adding an address is the only address edit carried. Modify and delete of this address,
        /// and every delivery address edit, throw.
        /// </summary>
        public override BookingFileResponse CustomerAddressAdd(Address address)
        {
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            return this.SendSingleTransaction(() => this.AddNodeToTransaction(address, TransactionAction.Add));
        }

        public override BookingFileResponse CustomerDeliveryAddressAdd(Address address)
        {
            throw NotSupported("CustomerDeliveryAddressAdd");
        }

        public override BookingFileResponse CustomerDeliveryAddressModify(Address address)
        {
            throw NotSupported("CustomerDeliveryAddressModify");
        }

        /// <summary>
        /// Takes no argument, but throws before there would be any booking file state to act on.
        /// </summary>
        public override BookingFileResponse CustomerDeliveryAddressDelete()
        {
            throw NotSupported("CustomerDeliveryAddressDelete");
        }

        /// <summary>
        /// Also takes no argument and throws, so an address added above cannot be removed through
        /// this factory.
        /// </summary>
        public override BookingFileResponse CustomerAddressDelete()
        {
            throw NotSupported("CustomerAddressDelete");
        }

        public override BookingFileResponse CustomerAddressModify(Address address)
        {
            throw NotSupported("CustomerAddressModify");
        }

        /// <summary>
        /// Queue handling is not carried, so no booking file is returned.
        /// </summary>
        public override BookingFile QueueIgnoreAndNextBookingFile()
        {
            throw NotSupported("QueueIgnoreAndNextBookingFile");
        }

        /// <summary>
        /// The segment update throws for any arguments, and newSegmentStatusCode defaults to null.
        /// </summary>
        public override List<string> UpdateAirSegmentInPnr(AirSegment segment, DateTime newSegmentDepartureDate, string newBookingClass, string newSegmentStatusCode = null)
        {
            throw NotSupported("UpdateAirSegmentInPnr");
        }

        /// <summary>
        /// Rebooking by segment number is not carried, and neither is rebooking several segments
        /// below.
        /// </summary>
        public override BookingFileResponse RebookSegment(int segmentNumber, DateTime segmentDate, string newBookingClass)
        {
            throw NotSupported("RebookSegment");
        }

        /// <summary>
        /// This overload takes a FareRulesRequest and throws like the one taking an
        /// AirfareComponent.
        /// </summary>
        public override ReadOnlyCollection<string> GetFareRulesSummary(FareRulesRequest fareRulesRequest)
        {
            throw NotSupported("GetFareRulesSummary");
        }

        /// <summary>
        /// Throws for any list of segments and any new departure time, so nothing about them is
        /// checked.
        /// </summary>
        public override BookingFileResponse RebookDepartureDateForMultipleSegments(Collection<AirSegment> airSegments, DateTime newDepartureTime)
        {
            throw NotSupported("RebookDepartureDateForMultipleSegments");
        }
    }
}
