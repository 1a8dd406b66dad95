using System;
using System.Windows;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Controls.ViewModels
{
    /// <summary>What a hotel search form opens with.</summary>
    public class HotelSearchParameters
    {
        public Visibility VisibilityHotel { get; set; }

        /// <summary>IATA code of the city to search in; null leaves the city empty.</summary>
        public string IataLocationCode { get; set; }

        /// <summary>Check-in; null opens on today.</summary>
        public DateTime? StartDate { get; set; }

        /// <summary>Check-out; null gives one night after check-in.</summary>
        public DateTime? EndDate { get; set; }

        /// <summary>Number of adults as text; null or unreadable gives one.</summary>
        public string AdultNumber { get; set; }

        /// <summary>The host connection the form reads its defaults from (the open booking file).</summary>
        public CommunicationFactory CommunicationFact { get; set; }
    }
}
