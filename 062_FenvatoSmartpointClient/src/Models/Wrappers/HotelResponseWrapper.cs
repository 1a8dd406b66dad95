/*
 * Exposes a HotelResponse through IHotelResponse by forwarding every property to the wrapped
 * instance, and hands that same instance back from ToHotelResponse.
 */
using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.SmartpointClient.Models.Wrappers
{
    public class HotelResponseWrapper : IHotelResponse
    {
        private readonly HotelResponse hotelResponse;

        /// <summary>
        /// A null response is accepted here; the first property read then throws
        /// NullReferenceException.
        /// </summary>
        public HotelResponseWrapper(HotelResponse hotelResponse)
        {
            this.hotelResponse = hotelResponse;
        }

        public bool AdditionalResultsAvailable => hotelResponse.AdditionalResultsAvailable;
        public ReadOnlyCollection<string> AdvertisingHeadlines => hotelResponse.AdvertisingHeadlines;
        public string CityRefPointMatched => hotelResponse.CityRefPointMatched;
        public DistanceUnit DistanceUnit => hotelResponse.DistanceUnit;
        public ReadOnlyCollection<string> ErrorMessages => hotelResponse.ErrorMessages;
        public string HeaderAlertMessage => hotelResponse.HeaderAlertMessage;
        public bool InsideAvailabilityResponse => hotelResponse.InsideAvailabilityResponse;
        public ReadOnlyCollection<Place> Places => hotelResponse.Places;
        public ReadOnlyCollection<HotelProperty> Properties => hotelResponse.Properties;
        public string ReferencePoint => hotelResponse.ReferencePoint;
        public TravelScreenPreferences TravelScreenPreferences => hotelResponse.TravelScreenPreferences;

        /// <summary>
        /// Returns the wrapped field itself, so any change made to it shows through this wrapper's
        /// properties.
        /// </summary>
        public HotelResponse ToHotelResponse()
        {
            return hotelResponse;
        }
    }
}
