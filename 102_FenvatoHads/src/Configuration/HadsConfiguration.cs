/*
 * Holds the values HadsRequestBuilder copies unchanged into each availability request: echo token,
 * target, version, match and live-search flags, wait time and rate plan count, plus the single
 * guest count entry.
 */
using Fenvato.Hads.Interfaces;
using Fenvato.Hads.Models;

namespace Fenvato.Hads.Configuration
{
    /// <summary>
    /// The settings an availability request is built with.
    /// </summary>
    public class HadsConfiguration : IHadsConfiguration
    {
        public string HotelAvailEchoToken { get; set; }

        public bool HotelAvailExactMatchOnly { get; set; }

        public bool HotelAvailSearchLiveOnly { get; set; }

        public HS3_HotelAvailRQTarget HotelAvailTarget { get; set; }

        public decimal HotelAvailVersion { get; set; }

        public int MaxWaitTime { get; set; }

        public int GuestCount { get; set; }

        public int AgeQualifyingCode { get; set; }

        public byte NumberOfRatePlans { get; set; }
    }
}
