/*
 * Loyalty preference with a read-only name, description and rate access code, a settable chain
 * list, and checks against a chain or against codes from a command.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Interfaces
{
    public interface IFrequentGuestPreference
    {
        string Description { get; }
        List<string> HotelChains { get; set; }
        string Name { get; }
        string RateAccessCode { get; }
        bool IsRestricted { get; }
        bool IsActualForHotelChain(string hotelChain);
        bool CanBeUsed(List<IRateAccessCode> codesFromCommand);
    }
}
