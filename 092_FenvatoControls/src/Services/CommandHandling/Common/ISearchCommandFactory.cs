/*
 * Builds a search request string from search parameters plus property, chain and location codes.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Services.CommandHandling.Common
{
    public interface ISearchCommandFactory
    {
        string GetSearchRequestByAdvertisementData(ISearchParameters searchParameters, string propertyId, string chainCode, string locationCode);
    }
}
