/*
 * Reports the DailyRatePriceType now in effect after the average-rates display changed; the value
 * is fixed once constructed.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// ViewModel event
    /// </summary>
    public class ShowAverageRatesChangedEvent
    {
        public ShowAverageRatesChangedEvent(DailyRatePriceType currentType)
        {
            CurrentDailyRatePriceType = currentType;
        }

        public DailyRatePriceType CurrentDailyRatePriceType { get; private set; }
    }
}
