using Fenvato.Controls.Events.ViewModelEvents.EventExtensions;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    /// <summary>
    /// Shows the hotel grid's prices in another currency.
    /// </summary>
    public class HotelsGridSetCurrencyEvent : TerminalCommandViewModelEvent
    {
        public HotelsGridSetCurrencyEvent(string currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        public string CurrencyCode { get; }
    }
}
