/*
 * Records a loyalty-tab click with the hotel brand and chain codes given to the constructor,
 * copied into LoyaltyTabDimentions with no measurements. Its stopwatch is created stopped, and
 * nothing here reads its time.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Fenvato.Core.Domain;
using Fenvato.Core.Tracking.Dimentions;
using Fenvato.Core.Interfaces;
using Fenvato.Tracking.Interfaces;

namespace Fenvato.Core.Tracking.Events
{
    public class LoyaltyTabClickEventTracking : IEventTracking
    {
        /// <summary>
        /// Set only by the constructor and copied unchanged into the dimensions.
        /// </summary>
        private string hotelBrandCode;
        private string hotelChainCode;
        public LoyaltyTabClickEventTracking(string brandCode, string chainCode)
        {
            hotelBrandCode = brandCode ;
            hotelChainCode = chainCode;

            // Not started, so elapsed time stays zero until Restart, which resets and starts it.
            WatchTimer = new Stopwatch();
        }

        public string EventName => "Loyalty Tab Click";
        
         public Stopwatch WatchTimer { get; }
        public ISearchParameters SearchParameters { get; set; }

        public ProviderType ProviderType { get; set; }

        public DynamicTelemetryData GenerateTrackingObject(IEnumerable<string> errorMessages = null)
        {
            var dimension = new LoyaltyTabDimentions
            {
                HotelBrandCode = hotelBrandCode,
                HotelChainCode = hotelChainCode,
            };
            return new DynamicTelemetryData(dimension, null);
        }
        public List<DynamicTelemetryData> GenerateMultiTrackingObject(
                            IEnumerable<string> errorMessages = null)
        {
            // Returns null; no list form.
            return null;
        }

        public void Restart()
        {
            WatchTimer.Restart();
        }

    }
}
