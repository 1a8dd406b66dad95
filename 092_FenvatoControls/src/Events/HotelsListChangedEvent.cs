using System.Collections.Generic;

using Fenvato.Controls.Models;

namespace Fenvato.Controls.Events
{
    /// <summary>
    /// Event raised after the List of Hotels was Updated
    /// </summary>
    public class HotelsListChangedEvent : IControlEvent
    {
        /// <summary>
        /// Keeps the caller's list, so subscribers see any later changes made to it.
        /// </summary>
        public HotelsListChangedEvent(List<HotelInfoDisplayModel> hotels)
        {
            Hotels = hotels;
        }

        public List<HotelInfoDisplayModel> Hotels { get; }
    }
}
