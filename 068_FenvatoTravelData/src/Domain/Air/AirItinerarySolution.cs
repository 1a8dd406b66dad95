#region Using

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating air itinerary solution information.</summary>
    public class AirItinerarySolution
    {
        /// <summary>
        /// The segment references are plain keys, not segment objects. They are held in their own
        /// list, separate from the connections.
        /// </summary>
        private ReadOnlyCollection<string> _readOnlyAirSegmentReferences;
        private List<string> _underlyingAirSegmentReferences;

        private ReadOnlyCollection<Connection> _readOnlyConnections;
        private List<Connection> _underlyingConnections;

        /// <summary>
        /// Internal code uses this property so that the list and its read-only view are prepared by
        /// the helper.
        /// </summary>
        private List<string> UnderlyingAirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences);
                return _underlyingAirSegmentReferences;
            }
        }

        private List<Connection> UnderlyingConnections
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingConnections, ref _readOnlyConnections);
                return _underlyingConnections;
            }
        }

        /// <summary>Constructor.</summary>
        public AirItinerarySolution(string key)
        {
            // The key is stored as returned by the validation helper, not as passed. Whatever that
            // helper does with a null or empty key applies here.
            Key = KeyGenerationHelper.ValidateKey(key);
        }

        /// <summary>The air segment key references.</summary>
        public ReadOnlyCollection<string> AirSegmentReferences
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegmentReferences, ref _readOnlyAirSegmentReferences);
                return _readOnlyAirSegmentReferences;
            }
        }

        /// <summary>The <see cref="System.Collections.ObjectModel.ReadOnlyCollection">collection</see> of air segment connections.</summary>
        public ReadOnlyCollection<Connection> Connections
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingConnections, ref _readOnlyConnections); 
                return _readOnlyConnections;
            }
        }

        /// <summary>The key.</summary>
        public string Key { get; private set; }

        /// <summary>Add air segment keys to the itinerary solution.</summary>
        /// <param name="airSegmentReference">A string specifying the individual air segment key.</param>
        /// <returns>A string containing an error message if the addition is not successful.</returns>
        public string AddAirSegmentReference(string airSegmentReference)
        {
            // A single reference must be neither null nor empty, which is stricter than the
            // collection overload.
            Verify.ArgumentIsNotNullOrEmpty("airSegmentReference", airSegmentReference);

            // The limit is 400 references. An empty string returned means the reference may be
            // added.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentReferences, string.Empty, "AirSegmentReference", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirSegmentReferences.Add(airSegmentReference);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of air segment references to the itinerary.</summary>
        /// <param name="airSegmentReferences">A collection of air segment keys.</param>
        /// <returns>A string containing an error message if the addition is not successful.</returns>
        public string AddAirSegmentReference(ICollection<string> airSegmentReferences)
        {
            // Only the collection itself is null-checked. Null or empty strings inside it are
            // added as they are.
            Verify.ArgumentIsNotNull("airSegmentReferences", airSegmentReferences);

            // The batch is checked by its total count, so it is added in full or not at all.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegmentReferences, string.Empty, "AirSegmentReference", airSegmentReferences.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirSegmentReferences.AddRange(airSegmentReferences);
            }

            return errorMessage;
        }

        /// <summary>Add connection information to the Air Itinerary Solution.</summary>
        /// <param name="connection">A connection.</param>
        /// <returns>A string containing an error message if the addition is not successful.</returns>
        public string AddConnection(Connection connection)
        {
            Verify.ArgumentIsNotNull("connection", connection);

            // Connections have a separate limit of 400 from the segment references.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingConnections, string.Empty, "Connection", 1, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingConnections.Add(connection);
            }

            return errorMessage;
        }

        /// <summary>Add connection information to the Air Itinerary Solution.</summary>
        /// <param name="connections">A collection of connections.</param>
        /// <returns>A string containing an error message if the addition is not successful.</returns>
        public string AddConnection(ICollection<Connection> connections)
        {
            Verify.ArgumentIsNotNull("connections", connections);

            // An empty batch passes the check and adds nothing, without returning an error.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingConnections, string.Empty, "Connection", connections.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingConnections.AddRange(connections);
            }

            return errorMessage;
        }
    }
}
