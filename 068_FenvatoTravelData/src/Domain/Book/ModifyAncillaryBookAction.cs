/*
 * Extends the ancillary book action with two more collections, air segments and booking travelers,
 * kept beside the inherited optional services and free seats. Each collection is a private list
 * that callers see only through a read-only view. Every add goes through a private property that
 * first calls the shared initializer helper. The add methods reject null arguments by throwing,
 * ask ValidationHelper about the size, and add only when its message is null or empty; otherwise
 * they return that message and leave the list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Book
{
    /// <summary>
    /// Defines a Modify Ancillary action within a Booking request.
    /// </summary>
    public class ModifyAncillaryBookAction : AncillaryBookAction
    {
        #region Data Members

        /// <summary>
        /// Read-only view over _underlyingAirSegments; both fields are passed together to the
        /// initializer helper.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;

        /// <summary>
        /// Booking travelers are held as Person objects, not BookingTraveler.
        /// </summary>
        private ReadOnlyCollection<Person> _readOnlyBookingTravelers;
        private List<Person> _underlyingBookingTravelers;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// Add methods use this property rather than the field, so the helper has run on the list
        /// before it is changed.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                // Both fields go in by ref, so whichever getter runs first, this one or
                // AirSegments, reaches the helper before either field is read.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }
        private List<Person> UnderlyingBookingTravelers
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _underlyingBookingTravelers;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ModifyAncillaryBookAction"/> class.
        /// </summary>
        public ModifyAncillaryBookAction(BookingActionType bookingActionType)
            : base(bookingActionType)
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Gets a read-only list of all AirSegments.
        /// </summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                // Same helper call as the private property, so reading the view before any add
                // still goes through initialization.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        /// <summary>
        /// Gets a read-only list of all BookingTravelers.
        /// </summary>
        public ReadOnlyCollection<Person> BookingTravelers
        {
            get
            {
                // Both getters for the traveler pair call the helper with the same two fields.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBookingTravelers, ref _readOnlyBookingTravelers);
                return _readOnlyBookingTravelers;
            }
        }

        /// <summary>
        /// Adds an air segment
        /// </summary>
        /// <param name="airSegment">The air segment</param>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // Passes the current list, the label used in the message, 1 as the number being added,
            // and 400 as the limit.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);

            // A non-empty message means nothing is added; the message goes back to the caller, and
            // no exception is thrown.
            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingAirSegments.Add(airSegment);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of air segments
        /// </summary>
        /// <param name="airSegments">The list of air segment</param>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // The whole batch size goes to the check at once, so a batch that would pass the limit
            // is refused in full rather than partly added.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", airSegments.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                // AddRange keeps the caller's order; duplicates are not filtered.
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a booking traveler
        /// </summary>
        /// <param name="bookingTraveler">The booking traveler</param>
        public string AddBookingTraveler(Person bookingTraveler)
        {
            Verify.ArgumentIsNotNull("bookingTraveler", bookingTraveler);

            // Same limit of 400 as for air segments, with the message labelled "BookingTraveler".
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", 1, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingBookingTravelers.Add(bookingTraveler);
            }

            return validationErrors;
        }

        /// <summary>
        /// Adds a list of booking travelers
        /// </summary>
        /// <param name="bookingTravelers">The list of booking traveler</param>
        public string AddBookingTraveler(ICollection<Person> bookingTravelers)
        {
            Verify.ArgumentIsNotNull("bookingTravelers", bookingTravelers);

            // For example, with 399 travelers held, a batch of 2 is checked as 2 in one call, and
            // AddRange below runs only if that check returns an empty message.
            string validationErrors = ValidationHelper.ValidateMaximumInCollection(UnderlyingBookingTravelers, string.Empty, "BookingTraveler", bookingTravelers.Count, 400);

            if (string.IsNullOrEmpty(validationErrors))
            {
                UnderlyingBookingTravelers.AddRange(bookingTravelers);
            }

            return validationErrors;
        }

        #endregion Methods
    }
}
