/*
 * Describes one form of payment: a required type string of at most 25 characters plus at most one
 * payload chosen by the constructor. The payload is either an object such as an agency payment,
 * check or card, or a single string routed by PaymentMethodType into one of four text properties.
 * Every constructor validates the type first and only then its payload. Provider reservation and
 * segment references live in private lists that are set up on first access and exposed read-only.
 * The Add methods enforce a cap of 400 through ValidationHelper and report failure by returning a
 * message rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Request;

namespace Fenvato.TravelData.Domain.Common
{
    public class PaymentMethod
    {
        #region fields

        /// <summary>
        /// The read-only view handed to callers. It is passed by ref together with
        /// _underlyingProviderReservationReferences to CommonHelper, so the two are set up as a
        /// pair.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyProviderReservationReferences;

        /// <summary>
        /// Backing list for provider reservation references. It is changed only by the Add methods,
        /// through UnderlyingProviderReservationReferences.
        /// </summary>
        private List<string> _underlyingProviderReservationReferences;

        /// <summary>
        /// Read-only view of segment references, paired by ref with _underlyingSegmentReferences in
        /// the same helper call.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlySegmentReferences;

        /// <summary>
        /// Backing list for segment references, changed only by the AddSegmentReference overloads.
        /// </summary>
        private List<string> _underlyingSegmentReferences;

        #endregion

        #region construction

        /// <summary>
        /// Each payload constructor sets Type and exactly one payload property and leaves every
        /// other payload null, so the form of payment can be told by which property is non-null.
        /// </summary>
        public PaymentMethod(string type, AgencyPayment agencyPayment)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("agencyPayment", agencyPayment);

            Type = type;
            AgencyPayment = agencyPayment;
        }

        public PaymentMethod(string type, Certificate certificate)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("certificate", certificate);

            Type = type;
            Certificate = certificate;
        }

        public PaymentMethod(string type, Check check)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("check", check);

            Type = type;
            Check = check;
        }

        public PaymentMethod(string type, CreditCard creditCard)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("creditCard", creditCard);

            Type = type;
            CreditCard = creditCard;
        }

        public PaymentMethod(string type, DebitCard debitCard)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("debitCard", debitCard);

            Type = type;
            DebitCard = debitCard;
        }

        public PaymentMethod(string type, OtherFormOfPayment otherFormOfPayment)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("otherFormOfPayment", otherFormOfPayment);

            Type = type;
            OtherFormOfPayment = otherFormOfPayment;
        }

        public PaymentMethod(string type, Requisition requisition)
        {
            ValidatePaymentMethodType(type);
            Verify.ArgumentIsNotNull("requisition", requisition);

            Type = type;
            Requisition = requisition;
        }

        /// <summary>
        /// Leaves every payload and text property null. Properties with internal setters may be
        /// filled later by code in the same assembly.
        /// </summary>
        public PaymentMethod(string type)
        {
            ValidatePaymentMethodType(type);

            Type = type;
        }

        /// <summary>
        /// Type is assigned before SetPaymentMethodValue runs, but if that call throws, the object
        /// is never returned to the caller.
        /// </summary>
        public PaymentMethod(string type, PaymentMethodType paymentType, string value)
        {
            ValidatePaymentMethodType(type);

            Type = type;
            SetPaymentMethodValue(paymentType, value);
        }

        #endregion

        #region public properties

        public AgencyPayment AgencyPayment { get; private set; }

        /// <summary>
        /// This and the other internal setters let code in the same assembly fill the object after
        /// construction.
        /// </summary>
        public string AgentText { get; internal set; }

        public string AgentVoucherNumber { get; private set; }

        public Certificate Certificate { get; private set; }

        public Check Check { get; private set; }

        public CreditCard CreditCard { get; private set; }

        public DebitCard DebitCard { get; private set; }

        public string DirectPaymentText { get; private set; }

        public string ExternalReference { get; internal set; }

        public string FulfillmentIdentificationNumber { get; internal set; }

        public FullfillmentType? FulfillmentType { get; internal set; }

        public FullfillmentIdentificationType? FulfillmentIdentificationType { get; internal set; }

        public string FulfillmentLocation { get; internal set; }

        public bool? IsAgent { get; internal set; }

        public bool? IsReusable { get; internal set; }

        public string Key { get; internal set; }

        public OtherFormOfPayment OtherFormOfPayment { get; private set; }

        /// <summary>
        /// Each read first passes both backing fields to the helper, which may create them, before
        /// it returns the read-only field.
        /// </summary>
        public ReadOnlyCollection<string> ProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences, ref _readOnlyProviderReservationReferences);
                return _readOnlyProviderReservationReferences;
            }
        }

        public string ReuseFormOfPayment { get; internal set; }

        public Requisition Requisition { get; private set; }

        public ReadOnlyCollection<string> SegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSegmentReferences, ref _readOnlySegmentReferences);
                return _readOnlySegmentReferences;
            }
        }

        public string TicketNumber { get; private set; }

        public string Type { get; private set; }
        public string UnitedNationsNumber { get; private set; }

        #endregion

        #region private properties

        /// <summary>
        /// The Add methods use this property rather than the field, so the helper runs before Add
        /// or AddRange touches the list.
        /// </summary>
        private List<string> UnderlyingProviderReservationReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingProviderReservationReferences, ref _readOnlyProviderReservationReferences);
                return _underlyingProviderReservationReferences;
            }
        }

        private List<string> UnderlyingSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingSegmentReferences, ref _readOnlySegmentReferences);
                return _underlyingSegmentReferences;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Asks the helper whether there is room for one more item under the limit of 400. If it
        /// returns a non-empty message, nothing is added and that message is returned, so callers
        /// must inspect the result rather than wait for an exception.
        /// </summary>
        public string AddProviderReservationReference(string providerReservationReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("providerReservationReference", providerReservationReference);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationReferences, "Provider Reservation Information Reference", "string", 1, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingProviderReservationReferences.Add(providerReservationReference);
            }

            return validationMessage;
        }

        /// <summary>
        /// Passes the incoming Count so that the whole batch is validated at once. The batch is
        /// then added entirely or not at all, and its strings are not checked for null or empty as
        /// the single-item overload does.
        /// </summary>
        public string AddProviderReservationReference(ICollection<string> providerReservationReferences)
        {
            Verify.ArgumentIsNotNull("providerReservationReferences", providerReservationReferences);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingProviderReservationReferences, "Provider Reservation Information Reference", "string", providerReservationReferences.Count, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingProviderReservationReferences.AddRange(providerReservationReferences);
            }

            return validationMessage;
        }

        /// <summary>
        /// Follows the same pattern as AddProviderReservationReference, applied to segment
        /// references with the same limit of 400.
        /// </summary>
        public string AddSegmentReference(string segmentReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("segmentReference", segmentReference);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingSegmentReferences, "Segment Reference", "sting", 1, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingSegmentReferences.Add(segmentReference);
            }

            return validationMessage;
        }

        /// <summary>
        /// Validates the batch as a whole by its Count, then adds it with AddRange. Its items are
        /// not checked individually.
        /// </summary>
        public string AddSegmentReference(ICollection<string> segmentReferences)
        {
            Verify.ArgumentIsNotNull("segmentReferences", segmentReferences);

            string validationMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingSegmentReferences, "Segment Reference", "sting", segmentReferences.Count, 400);

            if (string.IsNullOrEmpty(validationMessage))
            {
                UnderlyingSegmentReferences.AddRange(segmentReferences);
            }

            return validationMessage;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Rejects types longer than 25 characters, so a 26-character string throws
        /// ArgumentException. Null or empty input goes to Verify first.
        /// </summary>
        private void ValidatePaymentMethodType(string type)
        {
            Verify.ArgumentIsNotNullOrEmpty("type", type);

            if (type.Length > 25)
            {
                throw new ArgumentException("The Payment Method Type cannot exceed 25 characaters.");
            }
        }

        /// <summary>
        /// Value must be non-empty for every PaymentMethodType. An enum value not listed in the
        /// switch passes that check but sets no property.
        /// </summary>
        private void SetPaymentMethodValue(PaymentMethodType paymentType, string value)
        {
            Verify.ArgumentIsNotNullOrEmpty("value", value);

            switch (paymentType)
            {
                case PaymentMethodType.AgentVoucherNumber:
                    AgentVoucherNumber = value;
                    break;

                case PaymentMethodType.DirectPaymentText:
                    DirectPaymentText = value;
                    break;

                case PaymentMethodType.TicketNumber:
                    // Ticket numbers are capped at 13 characters, so a 14-character value throws
                    // and TicketNumber is never set.
                    if (value.Length > 13)
                    {
                        throw new ArgumentException("The value for the TicketNumber property cannot exceed 13 characters.");
                    }

                    TicketNumber = value;
                    break;

                case PaymentMethodType.UnitedNationsNumber:
                    UnitedNationsNumber = value;
                    break;
            }
        }

        #endregion
    }
}
