/*
 * Asks for a hotel search with a new list of rate access codes; the list reference is kept as
 * passed, so later changes to it show through.
 */
using System.Collections.Generic;
using Fenvato.Core.Interfaces;

namespace Fenvato.Controls.Events
{
    public class HotelsSearchWithNewRateCodesRequestedEvent : IControlEvent
    {
        public HotelsSearchWithNewRateCodesRequestedEvent(List<IRateAccessCode> rateCodes)
        {
            this.RateCodes = rateCodes;
        }

        public List<IRateAccessCode> RateCodes { get; private set; }
    }
}
