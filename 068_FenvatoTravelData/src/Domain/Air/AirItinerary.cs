#region Using

using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Domain.Common;

#endregion

namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>An object encapsulating an air itinerary.</summary>
   public class AirItinerary
    {
        /// <summary>
        /// Each collection keeps a private list that only the Add methods change, exposed through a
        /// read-only view.
        /// </summary>
        private ReadOnlyCollection<AirSegment> _readOnlyAirSegments;
        private List<AirSegment> _underlyingAirSegments;

        private ReadOnlyCollection<APISRequirement> _readOnlyApisRequirements;
        private List<APISRequirement> _underlyingApisRequirements;

        private ReadOnlyCollection<HostToken> _readOnlyHostTokens;
        private List<HostToken> _underlyingHostTokens;

        /// <summary>
        /// Internal code reaches the list only through this property, so the view and the list are
        /// prepared by the helper before use.
        /// </summary>
        private List<AirSegment> UnderlyingAirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _underlyingAirSegments;
            }
        }

        private List<APISRequirement> UnderlyingApisRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApisRequirements, ref _readOnlyApisRequirements);
                return _underlyingApisRequirements;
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

        /// <summary>Constructor.</summary>
        /// <param name="airSegment">An <see cref="AirSegment">air segment</see> to be added to the itinerary.</param>
        public AirItinerary(AirSegment airSegment)
        {
            // The single-segment constructor adds directly and skips the 400-item check.
            Verify.ArgumentIsNotNull("airSegment", airSegment);
            UnderlyingAirSegments.Add(airSegment);
        }

        ///<summary>Constructor</summary>
        ///<param name="airSegments">A collection of <see cref="AirSegment">air segments</see> that make up the itinerary</param>
        public AirItinerary(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);
            // An itinerary must start with at least one segment. The empty case throws here
            // because the Add method below would accept an empty batch silently.
            if (airSegments.Count == 0)
                throw new System.ArgumentException("Cannot create an AirItinerary with no Air Segments.");
            // The error message is not checked, so a batch larger than the limit leaves the
            // itinerary with no segments instead of throwing.
            AddAirSegment(airSegments);
        }

        /// <summary>The air segment or segments.</summary>
        public ReadOnlyCollection<AirSegment> AirSegments
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingAirSegments, ref _readOnlyAirSegments);
                return _readOnlyAirSegments;
            }
        }
        /// <summary>A <see cref="System.Collections.ObjectModel.ReadOnlyCollection">list</see> of <see cref="HostToken">HostToken</see> objects.</summary>
        /// <value>An <see cref="System.Collections.ObjectModel.ReadOnlyCollection"/> of <see cref="HostToken">HostToken</see> objects.</value>
        public ReadOnlyCollection<HostToken> HostTokens
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingHostTokens, ref _readOnlyHostTokens);
                return _readOnlyHostTokens;
            }
        }

        /// <summary>The APIS requirements.</summary>
        public ReadOnlyCollection<APISRequirement> ApisRequirements
        {
            get
            {
                CommonHelper.InitializeUnderlyingListAndReadOnlyCollection(ref _underlyingApisRequirements, ref _readOnlyApisRequirements);
                return _readOnlyApisRequirements;
            }
        }
        /// <summary>This method will add Air Segment to the itinerary</summary>
        /// <param name="airSegment">Air Segment is to be added</param>
        /// <returns>A string containing an error message if the addition is not successful.</returns>
        public string AddAirSegment(AirSegment airSegment)
        {
            Verify.ArgumentIsNotNull("airSegment", airSegment);

            // The current segments, the number being added and the limit of 400 go to the
            // validator. Only an empty result allows the add.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingAirSegments.Add(airSegment);
            }

            return errorMessage;
        }
        /// <summary>This method will add Air Segment to the itinerary</summary>
        /// <param name="airSegments">Air Segment is to be added</param>
        public string AddAirSegment(ICollection<AirSegment> airSegments)
        {
            Verify.ArgumentIsNotNull("airSegments", airSegments);

            // The batch is validated as a whole. For example, three segments are counted as 3, so
            // the batch is added in full or not at all.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingAirSegments, string.Empty, "AirSegment", airSegments.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                // An empty collection passes validation and adds nothing, and still returns no
                // error.
                UnderlyingAirSegments.AddRange(airSegments);
            }

            return errorMessage;
        }

        /// <summary>This method will add APIS requirement to the itinerary</summary>
        /// <param name="apisRequirement"><see cref="APISRequirement">APISRequirement</see>to be added where 
        /// <see cref="APISRequirement">APISRequirement</see> is an object encapsulating the 
        /// API information specific to an air itinerary</param>
        public string AddApisRequirement(APISRequirement apisRequirement)
        {
            Verify.ArgumentIsNotNull("apisRequirement", apisRequirement);

            // APIS requirements have their own 400 limit, counted separately from segments and
            // host tokens.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingApisRequirements, string.Empty, "APISRequirement", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApisRequirements.Add(apisRequirement);
            }

            return errorMessage;
        }

        /// <summary>This method will add APIS requirement to the itinerary</summary>
        /// <param name="apisRequirements"><see cref="APISRequirement">APISRequirement</see>to be added where 
        /// <see cref="APISRequirement">APISRequirement</see> is an object encapsulating the 
        /// API information specific to an air itinerary</param>
        public string AddApisRequirement(ICollection<APISRequirement> apisRequirements)
        {
            Verify.ArgumentIsNotNull("apisRequirements", apisRequirements);

            // The batch count is checked against what is already held before anything is added.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingApisRequirements, string.Empty, "APISRequirement", apisRequirements.Count, 400);
            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingApisRequirements.AddRange(apisRequirements);
            }

            return errorMessage;
        }

        /// <summary>Add a single host token to the AirItinerary</summary>
        /// <param name="hostToken">A HostToken</param>
        public string AddHostToken(HostToken hostToken)
        {
            Verify.ArgumentIsNotNull("hostToken", hostToken);

            // Host tokens are limited to 400 independently of the other collections.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", 1, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingHostTokens.Add(hostToken);
            }

            return errorMessage;
        }

        /// <summary>Add a collection of host tokens to the AirItinerary</summary>
        /// <param name="hostTokens">A collection of HostTokens</param>
        public string AddHostToken(ICollection<HostToken> hostTokens)
        {
            Verify.ArgumentIsNotNull("hostTokens", hostTokens);

            // A refused batch leaves the existing host tokens unchanged, and the caller learns of
            // it only through the returned string.
            string errorMessage = ValidationHelper.ValidateMaximumInCollection(UnderlyingHostTokens, string.Empty, "HostToken", hostTokens.Count, 400);

            if (string.IsNullOrEmpty(errorMessage))
            {
                UnderlyingHostTokens.AddRange(hostTokens);
            }

            return errorMessage;
        }
    }
}
