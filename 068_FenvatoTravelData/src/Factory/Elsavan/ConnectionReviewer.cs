namespace Fenvato.TravelData.Factory.Elsavan
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Connection Reviewer.
    /// </summary>
    internal class ConnectionReviewer
    {
        /// <summary>
        /// Maximum connection cities permitted.
        /// </summary>
        private const int MaxConnectionCitiesPermittedInElsavan = 3;

        /// <summary>
        /// Maximum connection cities for Apollo permitted.
        /// </summary>
        private const int MaxConnectionCitiesPermittedInApollo = 2;

        /// <summary>
        /// Max connection cities permitted.
        /// </summary>
        private int maxConnectionCitiesPermitted;

        /// <summary>
        /// Defines if is Apollo.
        /// </summary>
        private readonly bool isApollo;

        /// <summary>
        /// Gets or sets a value indicating whether is garrino.
        /// </summary>
        internal bool IsGarrino { get; set; }

        /// <summary>
        /// TwentyFourHours.
        /// </summary>
        private readonly TimeSpan twentyFourHours = new TimeSpan(24, 0, 0);

        /// <summary>
        /// TwelveHours.
        /// </summary>
        private readonly TimeSpan twelveHours = new TimeSpan(12, 0, 0);

        /// <summary>
        /// SixHours.
        /// </summary>
        private readonly TimeSpan sixHours = new TimeSpan(6, 0, 0);

        /// <summary>
        /// FourHours.
        /// </summary>
        private readonly TimeSpan FoursHours = new TimeSpan(4, 0, 0);

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionReviewer"/> class.
        /// </summary>
        /// <param name="apolloMode">if set to <c>true</c> [apollo mode].</param>
        public ConnectionReviewer(bool apolloMode = false)
        {
            this.isApollo = apolloMode;
        }

        /// <summary>
        /// Updates the segment connection status.
        /// </summary>
        /// <param name="segments">The segments.</param>
        public void UpdateSegmentConnectionStatus(List<Segment> segments)
        {
            // The limit is set on each call, so the mode chosen at construction always decides it:
            // 2 for Apollo, 3 otherwise.
            this.maxConnectionCitiesPermitted = this.isApollo ? MaxConnectionCitiesPermittedInApollo : MaxConnectionCitiesPermittedInElsavan;

            int connectionCounter = 0;

            // Each pass looks at one adjacent pair, so the loop stops one before the end. An empty
            // or single-item list does nothing.
            for (int segmentIndex = 0; segmentIndex < segments.Count() - 1; segmentIndex++)
            {
                AirSegment currentSegment = segments[segmentIndex] as AirSegment;
                AirSegment nextSegment = segments[segmentIndex + 1] as AirSegment;

                // When an air segment sits next to a non-air segment, the air side may be
                // unlinked. BreakOriginDestination decides this by mode.
                if (currentSegment != null && nextSegment == null)
                {
                    BreakOriginDestination(segments[segmentIndex + 1] is ArrivalUnknownSegment, currentSegment, true);
                    continue;
                }
                else if (currentSegment == null && nextSegment != null)
                {
                    BreakOriginDestination(segments[segmentIndex] is ArrivalUnknownSegment, nextSegment, false);
                    continue;
                }

                if (currentSegment != null)
                {
                    // This check runs before the status-code check. Once the counter passes the
                    // limit, the pair is split and the count starts over.
                    if (connectionCounter > this.maxConnectionCitiesPermitted)
                    {
                        connectionCounter = 0;
                        BreakConnection(currentSegment, nextSegment);
                    }
                    else if (!currentSegment.SegmentStatusCode.Contains("ZK") && !nextSegment.SegmentStatusCode.Contains("ZK"))
                    {
                        bool createConnection = this.ShouldCreateConnection(currentSegment, nextSegment);
                        if (createConnection)
                        {
                            // The previous pair is checked again before linking forward. If it
                            // does not qualify, any link into the current segment is cleared
                            // first.
                            if (segmentIndex > 0)
                            {
                                AirSegment previousSegment = segments[segmentIndex - 1] as AirSegment;

                                if (previousSegment != null && !this.ShouldCreateConnection(previousSegment, currentSegment))
                                {
                                    connectionCounter = 0;
                                    BreakConnection(previousSegment, currentSegment);
                                }
                            }

                            connectionCounter = this.CreateConnections(connectionCounter, currentSegment, nextSegment);
                        }
                        else
                        {
                            connectionCounter = 0;
                            BreakConnection(currentSegment, nextSegment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set group for Segments.
        /// </summary>
        /// <param name="airSegments">List of Air Segments.</param>
        public void SetSegmentGroups(ICollection<AirSegment> airSegments)
        {
            // nearSegment is only used here to tell the first segment from the later ones.
            AirSegment nearSegment = null;
            int groupId = 0;
            if (airSegments != null)
            {
                foreach (AirSegment airSegment in airSegments)
                {
                    // The test always matches, because the segment itself is in the collection, so
                    // every segment is renumbered.
                    if (airSegments.Any(segment => segment.Group == airSegment.Group))
                    {
                        // A new group starts at each segment after the first that has no incoming
                        // connection. With A→B linked and C standalone, the groups are 0, 0, 1.
                        if (nearSegment != null && airSegment.ConnectingFromSegment == null)
                        {
                            groupId++;
                        }

                        airSegment.Group = groupId.ToString(CultureInfo.InvariantCulture);
                    }

                    nearSegment = airSegment;
                }
            }
        }

        /// <summary>
        /// Revise Segment connections if their point of origin and
        /// destination were changed for bargain final or qualified
        /// fares. This must be called after SetSegmentGroups.
        /// </summary>
        /// <param name="airSegments">List of Air Segments.</param>
        public void ReviseSegmentConnections(ICollection<AirSegment> airSegments)
        {
            if (airSegments != null && airSegments.Count >= 2)
            {
                AirSegment nearSegment = airSegments.FirstOrDefault();
                foreach (AirSegment segment in airSegments.Skip(1))
                {
                    // A segment after one not flagged as a connection only moves the anchor forward.
                    // A segment after a flagged one is linked back to the segment just before it.
                    if (nearSegment == null || !nearSegment.Connection)
                    {
                        nearSegment = segment;
                        continue;
                    }

                    segment.ConnectingFromSegment = nearSegment;

                    if (nearSegment != null)
                    {
                        nearSegment.ConnectingToSegment = segment;
                    }

                    nearSegment = segment;
                }
            }
        }

        /// <summary>
        /// Break Connection of current and next segment.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        private static void BreakConnection(AirSegment currentSegment, AirSegment nextSegment)
        {
            currentSegment.Connection = false;
            currentSegment.ConnectingToSegment = null;
            nextSegment.ConnectingFromSegment = null;
        }

        /// <summary>
        /// Break Connection in case of different destination and origin.
        /// </summary>
        /// <param name="isArrivalUnknownSegment">if set to <c>true</c> [is arrival unknown segment].</param>
        /// <param name="airSegment">The air segment.</param>
        /// <param name="nonAirFollowAirSegment">if set to <c>true</c> [non air follow air segment].</param>
        private void BreakOriginDestination(bool isArrivalUnknownSegment, AirSegment airSegment, bool nonAirFollowAirSegment)
        {
            // In Apollo mode, only an arrival-unknown neighbour breaks the link. Other non-air
            // neighbours leave it as it is.
            if (this.isApollo & isArrivalUnknownSegment)
            {
                airSegment.Connection = false;
                
                // Only the link on the side facing the non-air segment is cleared.
                if (nonAirFollowAirSegment)
                {
                    airSegment.ConnectingToSegment = null;
                }
                else
                {
                    airSegment.ConnectingFromSegment = null;
                }
            }

            if (!this.isApollo)
            {
                airSegment.Connection = false;
                if (nonAirFollowAirSegment)
                {
                    airSegment.ConnectingToSegment = null;
                }
                else
                {
                    airSegment.ConnectingFromSegment = null;
                }
            }
        }

        /// <summary>
        /// Create Connections for current segment with next segment and calculate the counter if it's reach the maximum value.
        /// </summary>
        /// <param name="connectionCounter">The connection counter.</param>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        /// <returns>Connection counter.</returns>
        private int CreateConnections(int connectionCounter, AirSegment currentSegment, AirSegment nextSegment)
        {
            // At the limit, the pair is split and the counter reset instead of linked. So a chain
            // holds at most the limit plus one segments.
            if (connectionCounter == this.maxConnectionCitiesPermitted)
            {
                connectionCounter = 0;
                BreakConnection(currentSegment, nextSegment);
            }
            else
            {
                this.SetSegmentConnectionData(currentSegment, nextSegment);
                connectionCounter++;
            }

            return connectionCounter;
        }

        /// <summary>
        /// Define if Itinerary is International.
        /// </summary>
        /// <param name="itinerarySegments">List of segments.</param>
        /// <returns>Whether is a International Itinerary.</returns>
        private bool IsInternationalItinerary(IEnumerable<AirSegment> itinerarySegments)
        {
            string firstPointOfOrigin = itinerarySegments.First().Origin.CountryCode;
            // Only the first segment's origin country decides this. Anything other than a US or CA
            // origin counts as international.
            bool isInternationalItinerary = !(firstPointOfOrigin == "US" || firstPointOfOrigin == "CA");
            return isInternationalItinerary;
        }

        /// <summary>
        /// Determines whether should create connection.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        /// <returns>Whether is necessary to create a connection.</returns>
        private bool ShouldCreateConnection(AirSegment currentSegment, AirSegment nextSegment)
        {
            bool shouldCreateConnection = false;
            // A link needs a shared connection point, the first destination equal to the next
            // origin, and no return to the start. A round trip A→B→A is never linked.
            if (currentSegment.Destination != null && nextSegment.Origin != null && currentSegment.Destination.Code == nextSegment.Origin.Code && currentSegment.Origin != null && nextSegment.Destination != null && currentSegment.Origin.Code != nextSegment.Destination.Code)
            {
                bool isInternationalItinerary = this.IsInternationalItinerary(new AirSegment[] { currentSegment, nextSegment });
                if (this.IsGarrino)
                {
                    shouldCreateConnection = this.ShouldCreateConnectionInGarrino(currentSegment, nextSegment, isInternationalItinerary);
                }
                else
                {
                    shouldCreateConnection = this.ShouldCreateConnectionInElsavanApollo(currentSegment, nextSegment, isInternationalItinerary);
                }
            }

            return shouldCreateConnection;
        }

        /// <summary>
        /// Determines whether ElsavanApollo should create connection.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        /// <param name="isInternationalItinerary">Whether itinerary is International.</param>
        /// <returns>Whether is necessary to create a connection.</returns>
        private bool ShouldCreateConnectionInElsavanApollo(AirSegment currentSegment, AirSegment nextSegment, bool isInternationalItinerary)
        {
            // The time from the first segment's end to the next segment's start. It must be above
            // zero, so overlapping or same-time segments never link.
            TimeSpan arriveLandingTime = nextSegment.StartDateTime - currentSegment.EndDateTime;
            // Apollo allows 24 hours for any pair that is not US/CA to US/CA. Elsavan allows 12
            // hours for such pairs when the origin is US/CA.
            if (isInternationalItinerary || (!this.USDomesticItinerary(currentSegment, nextSegment) && this.isApollo))
            {
                return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.twentyFourHours;
            }
            else if (this.USDomesticItinerary(currentSegment, nextSegment))
            {
                // A domestic pair links only with a gap under 6 hours. For example, 5h59m links
                // and 6h00m breaks the chain.
                return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.sixHours;
            }

            return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.twelveHours;
        }

        /// <summary>
        /// Determines whether Garrino should create connection.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        /// <param name="isInternationalItinerary">Whether itinerary is International.</param>
        /// <returns>Whether is necessary to create a connection.</returns>
        private bool ShouldCreateConnectionInGarrino(AirSegment currentSegment, AirSegment nextSegment, bool isInternationalItinerary)
        {
            TimeSpan arriveLandingTime = nextSegment.StartDateTime - currentSegment.EndDateTime;
            if (isInternationalItinerary)
            {
                return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.twentyFourHours;
            }
            else if (this.USDomesticItinerary(currentSegment, nextSegment))
            {
                // Garrino is stricter for domestic pairs, under 4 hours, and allows 24 hours
                // otherwise.
                return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.FoursHours;
            }

            return arriveLandingTime > TimeSpan.Zero && arriveLandingTime < this.twentyFourHours;
        }

        /// <summary>
        /// Sets the segment connection data.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        private void SetSegmentConnectionData(AirSegment currentSegment, AirSegment nextSegment)
        {
            nextSegment.ConnectingFromSegment = currentSegment;
            currentSegment.Connection = true;
            currentSegment.ConnectingToSegment = nextSegment;
        }

        /// <summary>
        /// Check if itinerary is US Domestic.
        /// </summary>
        /// <param name="currentSegment">The current segment.</param>
        /// <param name="nextSegment">The next segment.</param>
        /// <returns>Boolean depending on domestic itinerary.</returns>
        private bool USDomesticItinerary(AirSegment currentSegment, AirSegment nextSegment)
        {
            // US and CA are treated together as domestic. The test uses the first segment's origin
            // and the second segment's destination.
            return (currentSegment.Origin.CountryCode == "US" || currentSegment.Origin.CountryCode == "CA")
                && (nextSegment.Destination.CountryCode == "US" || nextSegment.Destination.CountryCode == "CA");
        }
    }
}
