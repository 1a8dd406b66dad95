/*
 * Holds one air booking: string and date fields, plus four growable lists of booking travelers,
 * payment infos, payment methods and ticketing infos. Each list is kept as a pair of fields, a
 * mutable List and a ReadOnlyCollection.
 * CommonHelper.InitializeUnderlyingListAndReadOnlyCollection receives both fields by reference on
 * every getter call, so no constructor has to create them. Callers read the lists through the
 * ReadOnlyCollection properties. They change them only through the Add methods, which call
 * ValidationHelper.ValidateMaximumInCollection first and append only when it returns null or empty
 * text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Has no constructor, so every list pair starts with both fields null until a getter first
    /// hands them to the helper.
    /// </summary>
    public class AirReservation
    {
        /// <summary>
        /// View returned by BookingTravelers; it is assigned only through the helper calls in the
        /// two traveler getters.
        /// </summary>
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;
        /// <summary>
        /// Every Add and Clear goes through this getter rather than the field, so the helper runs
        /// before the list is used.
        /// </summary>
        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                // Both fields are passed by ref so the helper can assign them in place;
                // BookingTravelers passes the same pair.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _underlyingBookingTravelers;
            }
        }

        /// <summary>
        /// Same list-and-view pairing as the travelers, serving PaymentInfos and both
        /// AddPaymentInfo overloads.
        /// </summary>
        private ReadOnlyCollection<PaymentInfo> _readOnlyPaymentInfos;
        private List<PaymentInfo> _underlyingPaymentInfos;
        private List<PaymentInfo> UnderlyingPaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentInfos, ref _readOnlyPaymentInfos);
                return _underlyingPaymentInfos;
            }
        }

        /// <summary>
        /// Same pairing, serving PaymentMethods and both AddPaymentMethod overloads.
        /// </summary>
        private ReadOnlyCollection<PaymentMethod> _readOnlyPaymentMethods;
        private List<PaymentMethod> _underlyingPaymentMethods;
        private List<PaymentMethod> UnderlyingPaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _underlyingPaymentMethods;
            }
        }

        /// <summary>
        /// Same pairing, serving TicketingInfos and both AddTicketingInfo overloads.
        /// </summary>
        private ReadOnlyCollection<TicketingInfo> _readOnlyTicketingInfos;
        private List<TicketingInfo> _underlyingTicketingInfos;
        private List<TicketingInfo> UnderlyingTicketingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTicketingInfos, ref _readOnlyTicketingInfos);
                return _underlyingTicketingInfos;
            }
        }

        /// <summary>
        /// Hands out the view rather than the List, so callers cannot add around the count check;
        /// changes go through AddBookingTraveler or ClearBookingTraveler.
        /// </summary>
        public ReadOnlyCollection<Person> BookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// The internal setters mean only code in this assembly assigns these values; other callers
        /// can only read them.
        /// </summary>
        public string CompleteItinerary { get; internal set; }

        public string CustomerNumber { get; internal set; }

        /// <summary>
        /// Nullable, so null means no timestamp was set.
        /// </summary>
        public DateTime? Created { get; internal set; }

        public string Key { get; internal set; }

        public DateTime? LastModified { get; internal set; }

        public string LocatorCode { get; internal set; }

        public ReadOnlyCollection<PaymentInfo> PaymentInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentInfos, ref _readOnlyPaymentInfos);
                return _readOnlyPaymentInfos;
            }
        }

        public ReadOnlyCollection<PaymentMethod> PaymentMethods
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingPaymentMethods, ref _readOnlyPaymentMethods);
                return _readOnlyPaymentMethods;
            }
        }

        public string SupplierCode { get; internal set; }

        public string SupplierLocatorCode { get; internal set; }

        public ReadOnlyCollection<TicketingInfo> TicketingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingTicketingInfos, ref _readOnlyTicketingInfos);
                return _readOnlyTicketingInfos;
            }
        }

        /// <summary>
        /// Returns the validator's text on failure and adds nothing; callers must check the string,
        /// because a full list is reported this way and not by an exception.
        /// </summary>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            // Runs before the count check, so a null traveler is dealt with by Verify before the
            // list is touched.
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            // Passes 1 as the number about to be added and 400 as the limit. The empty string
            // fills the descriptor slot that AirSearchModifier fills with words such as
            // "Disfavored".
            string errorText = ValidationHelper.ValidateMaximumInCollection<Person>(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", 1, 400);

            // IsNullOrEmpty treats both a null and an empty result as a pass.
            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingBookingTravelers.Add(bookingTraveler);
            }

            return errorText;
        }
        /// <summary>
        /// Batch form: the whole collection is accepted or rejected by one check on its Count.
        /// Items are not null-checked one by one. An empty collection passes 0 and, if accepted,
        /// adds nothing.
        /// </summary>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);
            // The batch Count replaces the 1 used by the single-item overload; adding 3 travelers
            // passes 3.
            string errorText = ValidationHelper.ValidateMaximumInCollection<Person>(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", bookingTravelers.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingBookingTravelers.AddRange(bookingTravelers);
            }

            return errorText;
        }

        /// <summary>
        /// Empties the list with no validation; the Add methods can refill it afterwards.
        /// </summary>
        public void ClearBookingTraveler()
        {
            UnderlyingBookingTravelers.Clear();
        }

        /// <summary>
        /// Same validate-then-append flow as AddBookingTraveler, with "PaymentInfo" as the name
        /// given to the validator.
        /// </summary>
        public string AddPaymentInfo(PaymentInfo paymentInfo)
        {
            Verify.ArgumentIsNotNull("paymentInfo", paymentInfo);
            string errorText = ValidationHelper.ValidateMaximumInCollection<PaymentInfo>(UnderlyingPaymentInfos, string.Empty, "PaymentInfo", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPaymentInfos.Add(paymentInfo);
            }

            return errorText;
        }
        /// <summary>
        /// All-or-nothing batch add, validated once with paymentInfos.Count.
        /// </summary>
        public string AddPaymentInfo(ICollection<PaymentInfo> paymentInfos)
        {
            Verify.ArgumentIsNotNull("paymentInfos", paymentInfos);
            string errorText = ValidationHelper.ValidateMaximumInCollection<PaymentInfo>(UnderlyingPaymentInfos, string.Empty, "PaymentInfo", paymentInfos.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPaymentInfos.AddRange(paymentInfos);
            }

            return errorText;
        }

        /// <summary>
        /// Same validate-then-append flow, with "PaymentMethod" as the name given to the validator.
        /// </summary>
        public string AddPaymentMethod(PaymentMethod paymentMethod)
        {
            Verify.ArgumentIsNotNull("paymentMethod", paymentMethod);
            string errorText = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPaymentMethods.Add(paymentMethod);
            }

            return errorText;
        }
        /// <summary>
        /// All-or-nothing batch add, validated once with paymentMethods.Count.
        /// </summary>
        public string AddPaymentMethod(ICollection<PaymentMethod> paymentMethods)
        {
            Verify.ArgumentIsNotNull("paymentMethods", paymentMethods);
            string errorText = ValidationHelper.ValidateMaximumInCollection<PaymentMethod>(UnderlyingPaymentMethods, string.Empty, "PaymentMethod", paymentMethods.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingPaymentMethods.AddRange(paymentMethods);
            }

            return errorText;
        }

        /// <summary>
        /// Same validate-then-append flow, with "TicketingInfo" as the name given to the validator.
        /// </summary>
        public string AddTicketingInfo(TicketingInfo ticketingInfo)
        {
            Verify.ArgumentIsNotNull("ticketingInfo", ticketingInfo);
            string errorText = ValidationHelper.ValidateMaximumInCollection<TicketingInfo>(UnderlyingTicketingInfos, string.Empty, "TicketingInfo", 1, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingTicketingInfos.Add(ticketingInfo);
            }

            return errorText;
        }
        /// <summary>
        /// All-or-nothing batch add, validated once with ticketingInfos.Count; on failure the list
        /// keeps its earlier contents.
        /// </summary>
        public string AddTicketingInfo(ICollection<TicketingInfo> ticketingInfos)
        {
            Verify.ArgumentIsNotNull("ticketingInfos", ticketingInfos);
            string errorText = ValidationHelper.ValidateMaximumInCollection<TicketingInfo>(UnderlyingTicketingInfos, string.Empty, "TicketingInfo", ticketingInfos.Count, 400);

            if (string.IsNullOrEmpty(errorText))
            {
                UnderlyingTicketingInfos.AddRange(ticketingInfos);
            }

            return errorText;
        }
    }
}
