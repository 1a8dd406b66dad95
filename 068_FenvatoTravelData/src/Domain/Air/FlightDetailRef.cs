using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents Class of Service availability information
    /// </summary>
    public class ClassOfServiceAvailabilityInfo
    {
        /// <summary>
        /// Creates a new instance of a <see cref="ClassOfServiceAvailabilityInfo"/>
        /// </summary>
        /// <param name="availableBookings">Number of available bookings</param>
        public ClassOfServiceAvailabilityInfo(string availableBookings)
        {
            // The count is kept as the provider's string and is not parsed or checked;
            // ClassOfService stays null with this overload.
            AvailableBookings = availableBookings;
        }

        /// <summary>
        /// Creates a new instance of a <see cref="ClassOfServiceAvailabilityInfo"/>
        /// </summary>
        /// <param name="availableBookings">Number of available bookings</param>
        /// <param name="classOfService">Class Of Service information</param>
        public ClassOfServiceAvailabilityInfo(string availableBookings, ClassOfService classOfService)
        {
            AvailableBookings = availableBookings;
            ClassOfService = classOfService;
        }

        /// <summary>
        /// Gets the number of Available Bookings
        /// </summary>
        public string AvailableBookings { get; private set; }

        /// <summary>
        /// Gets the <see cref="ClassOfService"/>
        /// </summary>
        public ClassOfService? ClassOfService { get; private set; }
    }

    /// <summary>
    /// Represents a FlightOption
    /// </summary>
    public class FlightOption
    {
        /// <summary>
        /// Creates a new instance of a <see cref="FlightOption"/>
        /// </summary>
        /// <param name="origin">Origin IATA Location</param>
        /// <param name="destination">Destination IATA Location</param>
        /// <param name="option">Option associated with the Origin/Destination locations</param>
        public FlightOption(IataLocation origin, IataLocation destination, Option option)
        {
            // All three arguments are required, and the single option is added directly without
            // passing through the capacity check.
            Verify.ArgumentIsNotNull("origin", origin);
            Verify.ArgumentIsNotNull("destination", destination);
            Verify.ArgumentIsNotNull("option", option);

            Origin = origin;
            Destination = destination;
            UnderlyingOptions.Add(option);
        }

        /// <summary>
        /// Creates a new instance of .<see cref="FlightOption"/>
        /// </summary>
        /// <param name="origin">Origin IATA Location</param>
        /// <param name="destination">Destination IATA Location</param>
        /// <param name="options">Collection of Options associated with the Origin/Destination locations</param>
        public FlightOption(IataLocation origin, IataLocation destination, ICollection<Option> options)
        {
            Verify.ArgumentIsNotNull("origin", origin);
            Verify.ArgumentIsNotNull("destination", destination);
            Verify.ArgumentIsNotNull("options", options);

            Origin = origin;
            Destination = destination;
            // The returned validation message is discarded, so more than 400 options leaves
            // Options empty instead of throwing; an empty collection is accepted.
            AddOption(options);
        }

        /// <summary>
        /// Gets the Leg Reference
        /// </summary>
        public string LegReference { get; internal set; }

        /// <summary>
        /// Gets the Origin IATA location
        /// </summary>
        public IataLocation Origin { get; internal set; }

        /// <summary>
        /// Gets the Destination IATA location
        /// </summary>
        public IataLocation Destination { get; internal set; }

        private ReadOnlyCollection<Option> _readOnlyOptions;
        private List<Option> _underlyingOptions;

        private List<Option> UnderlyingOptions
        {
            get
            {
                // The list and its read-only view are created together on first use from either
                // property.
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Option>(ref _underlyingOptions, ref _readOnlyOptions);
                return _underlyingOptions;
            }
        }

        /// <summary>
        /// Gets the Options
        /// </summary>
        public ReadOnlyCollection<Option> Options
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Option>(ref _underlyingOptions, ref _readOnlyOptions);
                return _readOnlyOptions;
            }
        }

        /// <summary>
        /// Adds a single Option to the underlying collection
        /// </summary>
        /// <param name="option">Option information</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddOption(Option option)
        {
            Verify.ArgumentIsNotNull("option", option);

            // Options are capped at 400; a rejected add is reported only through the returned
            // message.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptions, String.Empty, "Option", 1, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingOptions.Add(option);
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Adds a collection of Options to the underlying collection
        /// </summary>
        /// <param name="options">Option information</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddOption(ICollection<Option> options)
        {
            Verify.ArgumentIsNotNull("options", options);

            // The whole batch is checked against the cap, so nothing is added if the total would
            // exceed 400.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingOptions, String.Empty, "Option", options.Count, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingOptions.AddRange(options);
            }

            return validationErrorMessage;
        }

    }
}
