/*
 * Keeps search coordinates for the current search parameters and reports whether they are accurate
 * and whether a reference point exists.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.Interfaces
{
    public interface ILocationDescriptionService
    {
        IGeoCoordinates SearchCoordinates { get; set; }

        bool HasAccurateSearchCoordinates { get; }

        bool HasReferencePoint { get; }
        
        void SetCurrentSearchParameters(ISearchParameters currentSearchParameters);
    }
}
