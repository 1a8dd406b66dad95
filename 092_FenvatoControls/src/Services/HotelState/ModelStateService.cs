/*
 * Keeps the selected hotel, its availability and the selected rate plan as read-only properties,
 * updated solely by aggregator events.
 */
using Caliburn.Micro;
using Fenvato.Controls.Events;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Services.HotelState
{
    public class ModelStateService : IModelStateService,
        IHandle<RateSelectedEvent>,
        IHandle<HotelSelectedEvent>,
        IHandle<HotelUnselectedEvent>
    {
        public ModelStateService(IEventAggregator eventAggregator)
        {
            // Subscribing here lets the aggregator deliver the three handled event types for this
            // instance's lifetime.
            eventAggregator.Subscribe(this);
        }

        public IHotelIdentifier SelectedHotelIdentifier { get; private set; }

        public bool IsHotelAvailable { get; private set; }

        public string SelectedRatePlan { get; private set; }

        public void Handle(RateSelectedEvent message)
        {
            SelectedRatePlan = message.RatePlan;
        }

        public void Handle(HotelSelectedEvent message)
        {
            SelectedHotelIdentifier = message.HotelIdentifier;
            IsHotelAvailable = message.IsAvailable;
        }

        public void Handle(HotelUnselectedEvent message)
        {
            // Unselecting clears the hotel and its availability, but SelectedRatePlan keeps its
            // last value.
            SelectedHotelIdentifier = null;
            IsHotelAvailable = false;
        }
    }
}
