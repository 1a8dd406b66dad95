using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Selects the rate with the line number of the rate list; with
    /// <see cref="PresetSelectedRateLine"/> the line is only kept, to be selected once the rates
    /// are shown.
    /// </summary>
    public class SelectRateLineEvent : TerminalCommandViewModelEvent
    {
        public SelectRateLineEvent(int rateLine, bool presetSelectedRateLine = false)
        {
            RateLine = rateLine;
            PresetSelectedRateLine = presetSelectedRateLine;
        }

        public int RateLine { get; }

        public bool PresetSelectedRateLine { get; }
    }
}
