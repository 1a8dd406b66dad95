/*
 * Passes the clicked RateInfo to handlers as SelectedRate, which is fixed at construction.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events
{
    public class RateValueClickedEvent : IControlEvent
    {
        public RateValueClickedEvent(RateInfo rateInfo)
        {
            SelectedRate = rateInfo;
        }

        public RateInfo SelectedRate { get; }
    }
}
