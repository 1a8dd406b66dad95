using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Book;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents an Option
    /// </summary>
    public class Option
    {
        /// <summary>
        /// Creates a new instance of a <see cref="Option"/>
        /// </summary>
        /// <param name="key">Option key</param>
        public Option(string key)
        {
            // The validated key, not the raw argument, is what gets stored.
            key = KeyGenerationHelper.ValidateKey(key);
            Key = key;
        }

        private ReadOnlyCollection<BookingInfo> _readOnlyBookingInfos;
        private List<BookingInfo> _underlyingBookingInfos;

        private List<BookingInfo> UnderlyingBookingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<BookingInfo>(ref _underlyingBookingInfos, ref _readOnlyBookingInfos);
                return _underlyingBookingInfos;
            }
        }

        /// <summary>
        /// Gets the BookingInfo
        /// </summary>
        public ReadOnlyCollection<BookingInfo> BookingInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<BookingInfo>(ref _underlyingBookingInfos, ref _readOnlyBookingInfos);
                return _readOnlyBookingInfos;
            }
        }
        private ReadOnlyCollection<Connection> _readOnlyConnections;
        private List<Connection> _underlyingConnections;

        private List<Connection> UnderlyingConnections
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Connection>(ref _underlyingConnections, ref _readOnlyConnections);
                return _underlyingConnections;
            }
        }

        /// <summary>
        /// Gets the Connections
        /// </summary>
        public ReadOnlyCollection<Connection> Connections
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection<Connection>(ref _underlyingConnections, ref _readOnlyConnections);
                return _readOnlyConnections;
            }
        }

        /// <summary>
        /// Gets the Option Key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Gets the TravelTime metric
        /// </summary>
        public string TravelTime { get; internal set; }

        /// <summary>
        /// Adds a colection of booking information
        /// </summary>
        /// <param name="bookingInfos">Collection of BookingInfo</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddBookingInfo(ICollection<BookingInfo> bookingInfos)
        {
            // A null bookingInfos throws when Count is read, since there is no explicit null check
            // here.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection<BookingInfo>(UnderlyingBookingInfos, String.Empty, "BookingInfo", bookingInfos.Count, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                // Added only when the whole batch fits within the 400 cap.
                UnderlyingBookingInfos.AddRange(bookingInfos);
            }

            return validationErrorMessage;
        }

        /// <summary>
        /// Adds a colection of connections
        /// </summary>
        /// <param name="connections">Collection of Connections</param>
        /// <returns>Error message populated if validation fails</returns>
        public string AddConnection(ICollection<Connection> connections)
        {
            // As with booking infos, a null collection fails on Count; connections are capped at
            // 400.
            string validationErrorMessage = ValidationHelper.ValidateMaximumInCollection<Connection>(UnderlyingConnections, String.Empty, "Connection", connections.Count, 400);

            if (String.IsNullOrEmpty(validationErrorMessage))
            {
                UnderlyingConnections.AddRange(connections);
            }
            
            return validationErrorMessage;
        }
    }
}
