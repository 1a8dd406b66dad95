using Fenvato.Hads.Models;

namespace Fenvato.Hads.Interfaces
{
    /// <summary>
    /// The settings an availability request is built with; one set for fast loading and one for
    /// full loading.
    /// </summary>
    public interface IHadsConfiguration
    {
        string HotelAvailEchoToken { get; set; }

        bool HotelAvailExactMatchOnly { get; set; }

        bool HotelAvailSearchLiveOnly { get; set; }

        HS3_HotelAvailRQTarget HotelAvailTarget { get; set; }

        decimal HotelAvailVersion { get; set; }

        /// <summary>
        /// How long the service may wait for the hotels' answers, in milliseconds.
        /// </summary>
        int MaxWaitTime { get; set; }

        int GuestCount { get; set; }

        int AgeQualifyingCode { get; set; }

        /// <summary>
        /// How many rate plans the service returns per hotel.
        /// </summary>
        byte NumberOfRatePlans { get; set; }
    }
}
