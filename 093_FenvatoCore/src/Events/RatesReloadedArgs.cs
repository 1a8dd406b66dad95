/*
 * Carries the hotels whose rates were reloaded; a null list passed to the constructor becomes an
 * empty list.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Events
{
    public class RatesReloadedArgs
    {
        public RatesReloadedArgs(List<IHotelIdentifier> hotels) => Hotels = hotels ?? new List<IHotelIdentifier>();

        public List<IHotelIdentifier> Hotels { get; set; }
    }
}
