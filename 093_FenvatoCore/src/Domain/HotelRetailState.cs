using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The hotel retail window layout and the options kept between sessions. WindowStates holds
    /// the geometry of each window under its name ("MainWindowState", "RoomsAndMoreWindowState",
    /// "HelpDocWindowState").
    /// </summary>
    public class HotelRetailState
    {
        public HotelRetailState()
        {
            WindowStates = new Dictionary<string, HotelRetailWindowState>();
        }

        /// <summary>
        /// A separate copy of the given state, window geometries included; a null state gives the
        /// defaults.
        /// </summary>
        public HotelRetailState(HotelRetailState state) : this()
        {
            if (state == null)
            {
                return;
            }

            RateListHeight = state.RateListHeight;
            TerminalHeight = state.TerminalHeight;
            IsManuallyDragged = state.IsManuallyDragged;
            RatesIsNonRefundableIncluded = state.RatesIsNonRefundableIncluded;
            HotelRefundableFilterIncluded = state.HotelRefundableFilterIncluded;
            CloseAfterBooking = state.CloseAfterBooking;
            SupressResolutionWarningPopup = state.SupressResolutionWarningPopup;
            ShowAverageRates = state.ShowAverageRates;
            foreach (var windowState in state.WindowStates)
            {
                WindowStates[windowState.Key] = (HotelRetailWindowState)windowState.Value?.Clone();
            }
        }

        public Dictionary<string, HotelRetailWindowState> WindowStates { get; private set; }
        public double RateListHeight { get; set; }
        public double TerminalHeight { get; set; }
        public bool IsManuallyDragged { get; set; }
        public bool RatesIsNonRefundableIncluded { get; set; }
        public bool HotelRefundableFilterIncluded { get; set; }
        public bool CloseAfterBooking { get; set; }
        public bool SupressResolutionWarningPopup { get; set; }
        public bool ShowAverageRates { get; set; }

        /// <summary>A copy of the values that shares the window geometries with this state.</summary>
        public HotelRetailState GetShallowCopy()
        {
            return (HotelRetailState)MemberwiseClone();
        }
    }
}
