/*
 * Builds hotel pins for the map: available hotels get AvailablePushpin, others UnavailablePushpin,
 * and the selected hotel a SelectedPushpin. Hotels lacking a latitude or longitude yield null. An
 * explicit location wins; otherwise a new pin that lands within threshold degrees of existing pins
 * is shifted east past them.
 */
using Microsoft.Maps.MapControl.WPF;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Map
{
    /// <summary>
    /// Creates custom pushpins based on a multi-use factory method pattern. 
    /// </summary>
    public static class CustomPushpinFactory
    {
        /// <summary>
        /// Tolerance in degrees, used both to detect overlap on each axis and as the step added to
        /// the longitude.
        /// </summary>
        private static double threshold = 0.0001;
        /// <summary>
        /// Gets the custom pushpin.
        /// </summary>
        /// <param name="hotel">The hotel.</param>
        /// <param name="pushpins">The pushpins already placed.</param>
        /// <param name="overridenLocation"></param>
        /// <returns><remarks>It will return null if invalid coordinates parameters have been passed.</remarks></returns>
        public static CustomPushpinBase GetCustomPushpin(HotelInfoDisplayModel hotel, IEnumerable<Pushpin> pushpins, Location overridenLocation = null)
        {
            var location = hotel?.Location;
            if (location?.Latitude == null || location.Longitude == null)
            {
                return null;
            }

            CustomPushpinBase pushpin;

            if (hotel.IsAvailable)
            {
                pushpin = new AvailablePushpin(hotel);
            }
            else
            {
                pushpin = new UnavailablePushpin(hotel);
            }

            if (overridenLocation != null)
            {
                pushpin.Location = overridenLocation;
            }
            else
            {
                // A pin overlaps when both its latitude and longitude differ from the hotel's by
                // less than threshold; pins without a Location are skipped.
                var overlappedPushpins = pushpins.Where(p => p.Location != null && System.Math.Abs(p.Location.Latitude - hotel.Location.Latitude.Value) < threshold && System.Math.Abs(p.Location.Longitude - hotel.Location.Longitude.Value) < threshold).ToList();

                if (overlappedPushpins.Count > 0)
                {
                    // pushpin.Location is set here because the constructor built it from the same
                    // non-null coordinates. Example: a hotel at longitude 10.00002 with
                    // overlapping pins at 10.00000 and 10.00005 gets 10.00005 + 0.0001 = 10.00015,
                    // and latitude is unchanged.
                    pushpin.Location.Longitude = overlappedPushpins.Where(p => p.Location != null).Max(p => p.Location.Longitude) + threshold;
                }
            }

            return pushpin;
        }

        public static SelectedPushpin GetSelectedPushpin(HotelInfoDisplayModel hotel, Location overridenLocation = null)
        {
            var location = hotel?.Location;
            if (location?.Latitude == null || location.Longitude == null)
            {
                return null;
            }

            SelectedPushpin pushpin = new SelectedPushpin(hotel);

            if (overridenLocation != null)
            {
                pushpin.Location = overridenLocation;
            }

            return pushpin;
        }
    }
}
