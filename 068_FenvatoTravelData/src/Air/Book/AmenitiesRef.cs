/*
 * Pairs a key with a flight-details reference; both arguments go through
 * Verify.ArgumentIsNotNullOrEmpty before being stored, and private setters keep them fixed after
 * construction.
 */
namespace Fenvato.TravelData.Air.Book
{
    public class AmenitiesRef
    {
        public AmenitiesRef(string key, string flightDetailsRef)
        {
            Helpers.Verify.ArgumentIsNotNullOrEmpty("key", key);
            Helpers.Verify.ArgumentIsNotNullOrEmpty("flightDetailsRef", flightDetailsRef);

            Key = key;
            FlightDetailsRef = flightDetailsRef;
        }

        public string Key { get; private set; }
        public string FlightDetailsRef { get; private set; }
    }
}
