/*
 * Records the distance from a search location to an alternate location under a key, with every
 * value fixed at construction through private setters.
 */
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Air
{
    public class AlternateLocationDistance
    {
        public AlternateLocationDistance(string key, Distance distance, string searchLocation, string alternateSearchLocation)
        {
            // The key goes through the key helper first and the value it returns is stored, before
            // the other arguments are checked.
            Key = KeyGenerationHelper.ValidateKey(key);

            Verify.ArgumentIsNotNull("distance", distance);
            Verify.ArgumentIsNotNullOrEmpty("searchLocation", searchLocation);
            Verify.ArgumentIsNotNullOrEmpty("alternateSearchLocation", alternateSearchLocation);

            Distance = distance;
            SearchLocation = searchLocation;
            AlternateLocation = alternateSearchLocation;
        }

        public string Key { get; private set; }
        public string SearchLocation { get; private set; }
        public string AlternateLocation { get; private set; }
        public Distance Distance { get; private set; }
    }
}
