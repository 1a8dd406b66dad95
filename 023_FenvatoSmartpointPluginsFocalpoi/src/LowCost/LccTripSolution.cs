/*
 * Joins several low-cost flight options into one trip and derives totals from them: the fare sum,
 * the flight minutes and the ground time between the first two flights. IsValid checks that the
 * flights follow one another in time.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FocalpointShopping.LowCost
{
    public class LccTripSolution
    {
        public LccTripSolution()
        {
            this.FlightShopOptions = new Collection<LccFlightShopOption>();
        }

        public Collection<LccFlightShopOption> FlightShopOptions { get; set; }

        public double TotalFareAmount
        {
            get
            {
                return this.GetTotalFareAmount();
            }
        }

        public bool IsMoreDisplay { get; set; }

        public string GroundTime
        {
            get
            {
                return this.GetGroundTime();
            }
        }

        public double OverallJourneyTimeMinutes
        {
            get
            {
                return this.GetOverallJourneyTimeMinutes();
            }
        }

        public double GroundTimeSeconds
        {
            get
            {
                // Needs at least two options, or the indexer throws. The value is negative when
                // the second flight leaves before the first lands.
                TimeSpan groundTimeSeconds = this.FlightShopOptions[1].Segment.StartDateTime - this.FlightShopOptions[0].Segment.EndDateTime;
                return groundTimeSeconds.TotalSeconds;
            }
        }

        /// <summary>
        /// Each flight must start strictly after the previous one ends; once a pair fails, the
        /// result stays false.
        /// </summary>
        internal bool IsValid()
        {
            bool isValid = true;
            AirSegment previousSegment = null;

            foreach (LccFlightShopOption option in this.FlightShopOptions)
            {
                if (previousSegment != null)
                {
                    if (previousSegment.EndDateTime < option.Segment.StartDateTime)
                    {
                        previousSegment = option.Segment;
                    }

                    else
                    {
                        isValid = false;
                    }
                }
                else
                {
                    previousSegment = option.Segment;
                }
            }

            return isValid;
        }

        private double GetTotalFareAmount()
        {
            double aux = 0;

            // Adds each option's quoted total; with no options the total is 0.
            this.FlightShopOptions.ToList().ForEach(i => aux += i.AirfareQuote.TotalFareAmount);

            return aux;
        }

        private string GetGroundTime()
        {
            string groundTime = string.Empty;

            if (this.FlightShopOptions.Count == 2)
            {
                // Hours is only the hours component, so whole days are dropped; a gap of 1 h 5 min
                // gives "01:05". The result is empty unless there are exactly two options.
                TimeSpan time = this.FlightShopOptions[1].Segment.StartDateTime - this.FlightShopOptions[0].Segment.EndDateTime;

                int hours = time.Hours;
                groundTime = hours.ToString("00") + ":" + time.Minutes.ToString("00");
            }

            return groundTime;
        }

        private double GetOverallJourneyTimeMinutes()
        {
            double result = 0;

            // Sums flight durations only; ground time between flights is not included.
            this.FlightShopOptions.ToList().ForEach(shopOption => result += shopOption.Segment.Duration.TotalMinutes);
            return result;
        }
    }
}
