/*
 * Holds search coordinates and the current search parameters, and reports whether coordinates are
 * set and whether the parameters carry a reference point.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public class LocationDescriptionService : ILocationDescriptionService
    {
        private ISearchParameters searchParameters;

        public IGeoCoordinates SearchCoordinates { get; set; }

        public bool HasAccurateSearchCoordinates => SearchCoordinates != null;

        /// <summary>
        /// Before SetCurrentSearchParameters is called, or when any part of the chain is null or
        /// empty, this is false.
        /// </summary>
        public bool HasReferencePoint => !string.IsNullOrEmpty(searchParameters?.HotelAddressParameters?.ReferencePoint);

        public void SetCurrentSearchParameters(ISearchParameters currentSearchParameters)
        {
            searchParameters = currentSearchParameters;
        }
    }
}
