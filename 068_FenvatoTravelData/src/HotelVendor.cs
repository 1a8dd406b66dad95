using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// A hotel chain, known by its two-letter vendor code.
    /// </summary>
    public sealed class HotelVendor : IEquatable<HotelVendor>
    {
        public HotelVendor(string code)
        {
            Code = code;
        }

        public string Code { get; internal set; }

        public string Name { get; set; }

        /// <summary>
        /// The chain's short name where one is known; Name is the full one.
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// Every hotel chain the brand associations name, once each.
        /// </summary>
        public static ReadOnlyCollection<HotelVendor> AllHotelVendors
        {
            get
            {
                return new ReadOnlyCollection<HotelVendor>(HotelBrand.HotellAllBrands
                    .Where(b => !string.IsNullOrEmpty(b.ChainCode))
                    .Select(b => new HotelVendor(b.ChainCode))
                    .Distinct()
                    .ToList());
            }
        }

        public string Description
        {
            get { return string.IsNullOrEmpty(Name) ? Code : Code + " - " + Name; }
        }

        public bool Equals(HotelVendor other)
        {
            return other != null && string.Equals(other.Code, Code, StringComparison.OrdinalIgnoreCase);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as HotelVendor);
        }

        public override int GetHashCode()
        {
            return (Code ?? string.Empty).ToUpperInvariant().GetHashCode();
        }

        public override string ToString()
        {
            return Code;
        }
    }
}
