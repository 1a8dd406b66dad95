/*
 * Collects the targets an optional service change applies to: air segment references, carrier
 * codes, passenger references and service groups. Each kind is kept in a private List exposed as a
 * ReadOnlyCollection, and every change goes through an Add method that asks ValidationHelper
 * whether the addition fits a limit: 400 for the string lists, 10 for groups. These methods return
 * an error message instead of throwing for limit or carrier-code problems, and change nothing in
 * that case. Null or empty arguments throw through Verify. Carrier codes are also validated one by
 * one before the limit is checked.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Services
{
    public class OptionalServiceModifier
    {
        #region Constants

        /// <summary>
        /// Limit passed when adding service groups, well below the 400 used for the other lists.
        /// </summary>
        private const int _maximumServiceGroups = 10;

        #endregion

        #region Public Properties

        /// <summary>
        /// Public getters call the helper with both backing fields by ref before returning the
        /// read-only view. Callers cannot add through the view and must use the Add methods.
        /// </summary>
        public ReadOnlyCollection<string> AirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingAirSegmentReferences,
                    ref _readOnlyAirSegmentReferences);
                return this._readOnlyAirSegmentReferences;
            }
        }

        public ReadOnlyCollection<string> CarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingCarrierCodes,
                    ref _readOnlyCarrierCodes);
                return this._readOnlyCarrierCodes;
            }
        }

        public ReadOnlyCollection<string> PassengerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerReferences,
                    ref _readOnlyPassengerReferences);
                return this._readOnlyPassengerReferences;
            }
        }

        public ReadOnlyCollection<ServiceGroup> ServiceGroups
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingServiceGroups,
                    ref _readOnlyServiceGroups);
                return this._readOnlyServiceGroups;
            }
        }

        #endregion Public Properties

        #region Private Properties

        /// <summary>
        /// Private getters return the mutable list for the Add methods, making the same helper call
        /// so the list and its view are handled as a pair.
        /// </summary>
        private List<string> UnderlyingAirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingAirSegmentReferences,
                    ref _readOnlyAirSegmentReferences);
                return this._underlyingAirSegmentReferences;
            }
        }

        private List<string> UnderlyingCarrierCodes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref this._underlyingCarrierCodes,
                    ref this._readOnlyCarrierCodes);
                return this._underlyingCarrierCodes;
            }
        }

        private List<string> UnderlyingPassengerReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(
                    ref _underlyingPassengerReferences,
                    ref _readOnlyPassengerReferences);
                return this._underlyingPassengerReferences;
            }
        }

        private List<ServiceGroup> UnderlyingServiceGroups
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingServiceGroups, ref _readOnlyServiceGroups);
                return this._underlyingServiceGroups;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A null or empty reference throws. Otherwise the helper checks whether one more fits
        /// under 400, and the reference is appended only when the message is empty; the message is
        /// returned either way. Duplicates are not detected.
        /// </summary>
        public string AddAirSegmentReference(string airSegmentReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingAirSegmentReferences,
                "Air Segment",
                "Reference",
                1,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirSegmentReferences.Add(airSegmentReference);
            }
            return errorMessage;
        }

        /// <summary>
        /// Batch form: a null collection throws, but an empty one passes. The helper receives the
        /// batch size, so the limit is judged for the whole batch, and AddRange adds every
        /// reference or none. For example, a batch of 5 is passed as count 5 against the limit of
        /// 400.
        /// </summary>
        public string AddAirSegmentReference(ICollection<string> airSegmentReferences)
        {
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingAirSegmentReferences,
                "Air Segment",
                "Reference",
                airSegmentReferences.Count,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirSegmentReferences.AddRange(airSegmentReferences);
            }
            return errorMessage;
        }

        /// <summary>
        /// Two checks run in order: the code's format check, then the limit check. The limit check
        /// runs only when the format check returns nothing, and the first non-empty message is
        /// returned.
        /// </summary>
        public string AddCarrierCode(string carrierCode)
        {
            Verify.ArgumentIsNotNullOrEmpty("carrierCode", carrierCode);
            string errorMessage = ValidationHelper.ValidateCarrierCode(carrierCode);
            if (string.IsNullOrEmpty(errorMessage))
            {
                errorMessage = ValidationHelper.ValidateMaximumInCollection(
                    UnderlyingCarrierCodes,
                    string.Empty,
                    "Carrier Code",
                    1,
                    400);

                if (string.IsNullOrEmpty(errorMessage))
                {
                    UnderlyingCarrierCodes.Add(carrierCode);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// All-or-nothing batch: every code is validated before anything is added. The first
        /// failing code's message is returned at once, so an invalid code anywhere leaves the list
        /// untouched.
        /// </summary>
        public string AddCarrierCode(ICollection<string> carrierCodes)
        {
            Verify.ArgumentIsNotNull("carrierCodes", carrierCodes);
            string errorMessage = null;
            foreach (string carrierCode in carrierCodes)
            {
                errorMessage = ValidationHelper.ValidateCarrierCode(carrierCode);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return errorMessage;
                }
            }

            // After the loop the message is null or empty, because any failure has already
            // returned. This branch therefore runs every time the loop finishes; an empty input
            // skips the loop with the message still null.
            if (string.IsNullOrEmpty(errorMessage))
            {
                // The limit check uses the whole batch size, so AddRange adds the entire batch or
                // nothing.
                errorMessage = ValidationHelper.ValidateMaximumInCollection(
                    UnderlyingCarrierCodes,
                    string.Empty,
                    "Carrier Code",
                    carrierCodes.Count,
                    400);

                if (string.IsNullOrEmpty(errorMessage))
                {
                    UnderlyingCarrierCodes.AddRange(carrierCodes);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Follows the single air segment pattern: null or empty throws, a limit of 400 applies,
        /// and the message is returned whether or not the reference was added.
        /// </summary>
        public string AddPassengerReference(string passengerReference)
        {
            Verify.ArgumentIsNotNullOrEmpty("passengerReference", passengerReference);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerReferences,
                "Passenger",
                "Reference",
                1,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingPassengerReferences.Add(passengerReference);
            }
            return errorMessage;
        }

        /// <summary>
        /// Follows the air segment batch pattern: an empty input passes the null check, and the
        /// count given to the helper lets the whole batch be accepted or refused at once.
        /// </summary>
        public string AddPassengerReference(ICollection<string> passengerReferences)
        {
            Verify.ArgumentIsNotNull("passengerReferences", passengerReferences);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingPassengerReferences,
                "Passenger",
                "Reference",
                passengerReferences.Count,
                400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingPassengerReferences.AddRange(passengerReferences);
            }
            return errorMessage;
        }

        /// <summary>
        /// Service groups use the lower limit of 10. A null group throws, while a limit failure
        /// comes back as a message with the list unchanged.
        /// </summary>
        public string AddServiceGroup(ServiceGroup serviceGroup)
        {
            Verify.ArgumentIsNotNull("serviceGroup", serviceGroup);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingServiceGroups,
                string.Empty,
                "ServiceGroup",
                1,
                _maximumServiceGroups);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingServiceGroups.Add(serviceGroup);
            }
            return errorMessage;
        }

        /// <summary>
        /// Batch groups: the batch count goes to the helper against the limit of 10. For example,
        /// three groups are checked as count 3, then all are added or none.
        /// </summary>
        public string AddServiceGroup(ICollection<ServiceGroup> serviceGroups)
        {
            Verify.ArgumentIsNotNull("serviceGroups", serviceGroups);
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(
                UnderlyingServiceGroups,
                string.Empty,
                "ServiceGroup",
                serviceGroups.Count,
                _maximumServiceGroups);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingServiceGroups.AddRange(serviceGroups);
            }
            return errorMessage;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// Each list/view pair backs one public property. The lists are written only by the Add
        /// methods, through the private getters.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyAirSegmentReferences;
        private List<string> _underlyingAirSegmentReferences;
        private ReadOnlyCollection<string> _readOnlyCarrierCodes;
        private List<string> _underlyingCarrierCodes;
        private ReadOnlyCollection<string> _readOnlyPassengerReferences;
        private List<string> _underlyingPassengerReferences;
        private ReadOnlyCollection<ServiceGroup> _readOnlyServiceGroups;
        private List<ServiceGroup> _underlyingServiceGroups;

        #endregion
    }
}
