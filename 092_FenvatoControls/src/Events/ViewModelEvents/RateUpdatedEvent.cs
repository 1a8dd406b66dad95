/*
 * Carries one updated RateInfo, assigned through its public setter after construction.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class RateUpdatedEvent
    {
        public RateInfo RateInfo { get; set; }
    }
}
