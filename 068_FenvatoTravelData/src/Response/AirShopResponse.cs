/*
 * Gathers the parts of an air shopping response, such as itinerary solutions, price points,
 * segments, fare data, routes and host tokens, into separate lists that are each shown read-only.
 * Every list has a private List field and a ReadOnlyCollection field, and each getter, private or
 * public, passes both by reference to CommonHelper's initializer before returning one of them.
 * Eleven of the thirteen lists have a private accessor and an Add method that appends a whole
 * collection; BrandInfos and AlternateRoutes have neither and are only read here. Unlike the other
 * responses, adds here skip null input, apply no limit and always return an empty string.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Response
{
    /// <summary>
    /// Does not derive from BaseResponse, so unlike the price and fare rule responses it carries no
    /// ResponseMessages.
    /// </summary>
    public class AirShopResponse
    {
        /// <summary>
        /// Each collection uses a pair of fields: the List is what the Add methods change, and the
        /// ReadOnlyCollection is what callers are given.
        /// </summary>
        private ReadOnlyCollection<AirItinerarySolution> _readOnlyAirItinerarySolutions;
        private List<AirItinerarySolution> _underlyingAirItinerarySolutions;

        private ReadOnlyCollection<AirPricePoint> _readOnlyAirPricePoints;
        private List<AirPricePoint> _underlyingAirPricePoints;

        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;

        private ReadOnlyCollection<AlternateLocationDistance> _readOnlyAlternateLocationDistances;
        private List<AlternateLocationDistance> _underlyingAlternateLocationDistances;

        /// <summary>
        /// AlternateRoutes holds the same Route type as Routes but has its own pair of fields;
        /// AddRoute fills only Routes.
        /// </summary>
        private ReadOnlyCollection<Route> _readOnlyAlternateRoutes;
        private List<Route> _underlyingAlternateRoutes;

        private ReadOnlyCollection<APISRequirement> _readOnlyAPISRequirements;
        private List<APISRequirement> _underlyingAPISRequirements;

        /// <summary>
        /// The brand pair is named Brands while its public property is BrandInfos, and no Add
        /// method in this class touches it.
        /// </summary>
        private ReadOnlyCollection<BrandInfo> _readOnlyBrands;
        private List<BrandInfo> _underlyingBrands;

        private ReadOnlyCollection<FareInfo> _readOnlyFareInfos;
        private List<FareInfo> _underlyingFareInfos;

        private ReadOnlyCollection<FareNote> _readOnlyFareNotes;
        private List<FareNote> _underlyingFareNotes;

        private ReadOnlyCollection<FareRemark> _readOnlyFareRemarks;
        private List<FareRemark> _underlyingFareRemarks;

        private ReadOnlyCollection<FlightDetailInfo> _readOnlyFlightDetails;
        private List<FlightDetailInfo> _underlyingFlightDetails;

        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;

        private ReadOnlyCollection<Route> _readOnlyRoutes;
        private List<Route> _underlyingRoutes;

        /// <summary>
        /// Private accessors give the Add methods the mutable List, each passing the same two
        /// fields to the same initializer call as the matching public property.
        /// </summary>
        private List<AirItinerarySolution> UnderlyingAirItinerarySolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirItinerarySolutions, ref _readOnlyAirItinerarySolutions);
                return _underlyingAirItinerarySolutions;
            }
        }

        private List<AirPricePoint> UnderlyingAirPricePoints
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricePoints, ref _readOnlyAirPricePoints);
                return _underlyingAirPricePoints;
            }
        }

        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<AlternateLocationDistance> UnderlyingAlternateLocationDistances
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAlternateLocationDistances, ref _readOnlyAlternateLocationDistances);
                return _underlyingAlternateLocationDistances;
            }
        }

        private List<APISRequirement> UnderlyingAPISRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAPISRequirements, ref _readOnlyAPISRequirements);
                return _underlyingAPISRequirements;
            }
        }

        private List<FareInfo> UnderlyingFareInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareInfos, ref _readOnlyFareInfos);
                return _underlyingFareInfos;
            }
        }

        private List<FareNote> UnderlyingFareNotes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNotes, ref _readOnlyFareNotes);
                return _underlyingFareNotes;
            }
        }

        private List<FareRemark> UnderlyingFareRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRemarks, ref _readOnlyFareRemarks);
                return _underlyingFareRemarks;
            }
        }

        private List<FlightDetailInfo> UnderlyingFlightDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetails, ref _readOnlyFlightDetails);
                return _underlyingFlightDetails;
            }
        }

        private List<HostToken> UnderlyingHostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _underlyingHostTokens;
            }
        }

        private List<Route> UnderlyingRoutes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRoutes, ref _readOnlyRoutes);
                return _underlyingRoutes;
            }
        }

        /// <summary>
        /// Public getters hand out only the ReadOnlyCollection, so callers cannot add through it;
        /// the Add methods below are the way in.
        /// </summary>
        public ReadOnlyCollection<AirItinerarySolution> AirItinerarySolutions
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirItinerarySolutions, ref _readOnlyAirItinerarySolutions);
                return _readOnlyAirItinerarySolutions;
            }
        }

        public ReadOnlyCollection<AirPricePoint> AirPricePoints
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirPricePoints, ref _readOnlyAirPricePoints);
                return _readOnlyAirPricePoints;
            }
        }

        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }

        public ReadOnlyCollection<AlternateLocationDistance> AlternateLocationDistances
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAlternateLocationDistances, ref _readOnlyAlternateLocationDistances);
                return _readOnlyAlternateLocationDistances;
            }
        }

        public ReadOnlyCollection<Route> AlternateRoutes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAlternateRoutes, ref _readOnlyAlternateRoutes);
                return _readOnlyAlternateRoutes;
            }
        }

        public ReadOnlyCollection<APISRequirement> APISRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAPISRequirements, ref _readOnlyAPISRequirements);
                return _readOnlyAPISRequirements;
            }
        }

        public ReadOnlyCollection<BrandInfo> BrandInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingBrands, ref _readOnlyBrands);
                return _readOnlyBrands;
            }
        }

        /// <summary>
        /// The setter is internal and this class never assigns it, so it stays null unless code
        /// within the assembly sets it.
        /// </summary>
        public string Currency { get; internal set; }

        public ReadOnlyCollection<FareInfo> FareInfos
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareInfos, ref _readOnlyFareInfos);
                return _readOnlyFareInfos;
            }
        }

        public ReadOnlyCollection<FareNote> FareNotes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareNotes, ref _readOnlyFareNotes);
                return _readOnlyFareNotes;
            }
        }

        public ReadOnlyCollection<FareRemark> FareRemarks
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFareRemarks, ref _readOnlyFareRemarks);
                return _readOnlyFareRemarks;
            }
        }

        public ReadOnlyCollection<FlightDetailInfo> FlightDetails
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingFlightDetails, ref _readOnlyFlightDetails);
                return _readOnlyFlightDetails;
            }
        }

        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>
        /// Public setter; nothing in this class reads or writes it.
        /// </summary>
        public string NextResultReference { get; set; }

        public ReadOnlyCollection<Route> Routes
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingRoutes, ref _readOnlyRoutes);
                return _readOnlyRoutes;
            }
        }

        #region Adds

        /// <summary>
        /// Every Add here follows one pattern: a null collection is ignored, and a non-null one is
        /// appended in its given order with no limit or duplicate check. string.Empty is returned
        /// in both cases, so a caller testing string.IsNullOrEmpty always sees success.
        /// </summary>
        public string AddFlightDetail(ICollection<FlightDetailInfo> flightDetails)
        {
            if (flightDetails != null)
                UnderlyingFlightDetails.AddRange(flightDetails);

            return string.Empty;
        }

        /// <summary>
        /// Nothing is merged: calling this twice with the same two segments leaves four entries in
        /// AirSegments.
        /// </summary>
        public string AddAirSegment(ICollection<AirSegment> airSegment)
        {
            if (airSegment != null)
                UnderlyingAirSegments.AddRange(airSegment);

            return string.Empty;
        }

        /// <summary>
        /// An empty collection is accepted, changes nothing and returns string.Empty, just as a
        /// null one does.
        /// </summary>
        public string AddFareInfo(ICollection<FareInfo> fareInfo)
        {
            if (fareInfo != null)
                UnderlyingFareInfos.AddRange(fareInfo);

            return string.Empty;
        }

        public string AddFareRemark(ICollection<FareRemark> fareRemark)
        {
            if (fareRemark != null)
                UnderlyingFareRemarks.AddRange(fareRemark);

            return string.Empty;
        }

        /// <summary>
        /// Appends the solutions alone; nothing here adds their segments, fares or other parts to
        /// the other lists.
        /// </summary>
        public string AddAirItinerarySolution(ICollection<AirItinerarySolution> airItinerarySolution)
        {
            if (airItinerarySolution != null)
                UnderlyingAirItinerarySolutions.AddRange(airItinerarySolution);
            return string.Empty;
        }

        /// <summary>
        /// Host tokens go only into HostTokens; they are kept apart from the segment and fare
        /// lists.
        /// </summary>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            if (hostTokens != null)
                UnderlyingHostTokens.AddRange(hostTokens);

            return string.Empty;
        }

        public string AddAPISRequirement(ICollection<APISRequirement> apisRequirement)
        {
            if (apisRequirement != null)
                UnderlyingAPISRequirements.AddRange(apisRequirement);

            return string.Empty;
        }

        public string AddFareNote(ICollection<FareNote> fareNote)
        {
            if (fareNote != null)
                UnderlyingFareNotes.AddRange(fareNote);

            return string.Empty;
        }

        /// <summary>
        /// Only Routes is filled; AlternateRoutes, though it holds the same Route type, is not
        /// touched here.
        /// </summary>
        public string AddRoute(ICollection<Route> route)
        {
            if (route != null)
                UnderlyingRoutes.AddRange(route);
            return string.Empty;
        }

        /// <summary>
        /// Like every add in this class, the argument's Count is never checked, so no cap applies
        /// whatever its size.
        /// </summary>
        public string AddAlternateLocationDistance(ICollection<AlternateLocationDistance> alternateLocationDistances)
        {
            if (alternateLocationDistances != null)
                UnderlyingAlternateLocationDistances.AddRange(alternateLocationDistances);
            return string.Empty;
        }

        /// <summary>
        /// Price points are appended after any already held; for example, 3 held plus 2 given
        /// leaves 5 in AirPricePoints in that order.
        /// </summary>
        public string AddAirPricePoint(ICollection<AirPricePoint> airPricePoints)
        {
            if (airPricePoints != null)
                UnderlyingAirPricePoints.AddRange(airPricePoints);

            return string.Empty;
        }

        #endregion
    }
}
