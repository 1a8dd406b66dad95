using System;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel's chain code and property identifier. Equal to any hotel identifier with the same
    /// chain and property (ignoring case), so it can key dictionaries of hotels.
    /// </summary>
    public class HotelIdentifier : IHotelIdentifier
    {
        public HotelIdentifier(string hotelChain, string propertyIdentifier)
        {
            HotelChain = hotelChain;
            PropertyIdentifier = propertyIdentifier;
        }

        public string HotelChain { get; }
        public string PropertyIdentifier { get; }

        public override bool Equals(object obj)
        {
            var other = obj as IHotelIdentifier;
            return other != null
                && string.Equals(HotelChain, other.HotelChain, StringComparison.OrdinalIgnoreCase)
                && string.Equals(PropertyIdentifier, other.PropertyIdentifier, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ((HotelChain ?? string.Empty).ToUpperInvariant() + "|" + (PropertyIdentifier ?? string.Empty).ToUpperInvariant()).GetHashCode();
        }

        public override string ToString()
        {
            return HotelChain + PropertyIdentifier;
        }
    }
}
