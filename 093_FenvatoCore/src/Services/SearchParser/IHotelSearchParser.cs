/*
 * Parses a command into new search parameters or applies a command to existing ones.
 */
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Services.SearchParser
{
    public interface IHotelSearchParser
    {
        ISearchParameters ParseCommand(string command);

        void UpdateParameters(ISearchParameters searchParameters, string command);
    }
}
