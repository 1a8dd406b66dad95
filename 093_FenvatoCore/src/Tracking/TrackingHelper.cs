/*
 * Derives the reported query from search parameters. Terminal and advertisement searches yield the
 * terminal entry as hoaQuery, and map-field and coordinate searches yield the coordinates' string
 * as gpsQuery.
 */
using Fenvato.Core.Domain;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Tracking
{
    internal static class TrackingHelper
    {
        public static void GetHoaOrGpsQuery(ISearchParameters searchParameters, out string hoaQuery, out string gpsQuery)
        {
            // Both outputs start null, so null parameters or any other search type report neither
            // query.
            hoaQuery = null;
            gpsQuery = null;

            if (searchParameters == null)
            {
                return;
            }

            switch (searchParameters.SearchType)
            {
                case SearchTypes.FromTerminal:
                case SearchTypes.ByAdvertisement:
                    hoaQuery = searchParameters.TerminalEntry;
                    break;
                case SearchTypes.ByMapLocationField:
                case SearchTypes.ByCoordinates:
                    gpsQuery = searchParameters.GeoCoordinatesForSearch?.ToString();
                    break;
            }
        }
    }
}
