/*
 * Carries an updated HotelInfo, assigned through its public setter after construction.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Events.ViewModelEvents
{
    public class HotelsUpdatedEvent
    {
        public HotelInfo HotelInfo { get; set; }
    }
}
