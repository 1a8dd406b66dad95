/*
 * Defines two location models that satisfy ILocation, one built from an IATA code and one from a
 * code with an optional name. Both carry address, country, state, a nullable city flag and
 * nullable coordinates, and both start with an empty supplier list. The IATA variant stores
 * Supplier objects directly. Location instead stores the broader ISupplier list and meets the
 * interface through a view that filters that list down to Supplier entries.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Locations
{
    /// <summary>
    /// The ILocation Suppliers member is met directly here, because the list is already typed to
    /// Supplier.
    /// </summary>
    public class IATALocation : Models.Common.IATALocation, ILocation
    {
        public IATALocation(string iata) : base(iata)
        {
            Suppliers = new List<Supplier>();
        }

        public string Address { get; set; }
        public string CountryCode { get; set; }
        public bool? IsCity { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string StateCode { get; set; }
        public ICollection<Supplier> Suppliers { get; protected set; }
    }
    
    public class Location : Models.Common.Location, ILocation
    {
        public Location(string code, string name) : base(code, name)
        {
            Suppliers = new List<Interfaces.Common.ISupplier>();
        }

        public Location(string code) : base(code)
        {
            Suppliers = new List<Interfaces.Common.ISupplier>();
        }

        public string Address { get; set; }
        public string CountryCode { get; set; }
        public bool? IsCity { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string StateCode { get; set; }
        /// <summary>
        /// The interface view wraps the list, exposing the Supplier entries it holds.
        /// </summary>
        ICollection<Supplier> ILocation.Suppliers => new SupplierView(Suppliers);

        /// <summary>
        /// A fresh view is made on each access to the interface member, and it wraps whatever list
        /// Suppliers holds at that moment, so adds and removes through it change that same list.
        /// </summary>
        private sealed class SupplierView : ICollection<Supplier>
        {
            private readonly ICollection<Interfaces.Common.ISupplier> _items;
            public SupplierView(ICollection<Interfaces.Common.ISupplier> items) { _items = items; }
            /// <summary>
            /// Count, CopyTo and enumeration see only Supplier entries, so a list with two Supplier
            /// items and one other ISupplier reports a Count of 2.
            /// </summary>
            public int Count => _items.OfType<Supplier>().Count();
            public bool IsReadOnly => _items.IsReadOnly;
            public void Add(Supplier item) => _items.Add(item);
            /// <summary>
            /// Clear, Contains and Remove act on the whole wrapped list, so Clear also drops
            /// entries that are not Supplier.
            /// </summary>
            public void Clear() => _items.Clear();
            public bool Contains(Supplier item) => _items.Contains(item);
            public void CopyTo(Supplier[] array, int arrayIndex) => _items.OfType<Supplier>().ToList().CopyTo(array, arrayIndex);
            public bool Remove(Supplier item) => _items.Remove(item);
            public IEnumerator<Supplier> GetEnumerator() => _items.OfType<Supplier>().GetEnumerator();
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        }
        /// <summary>
        /// Initialised to an empty list by both constructors, and replaceable only by this class or
        /// subclasses.
        /// </summary>
        public ICollection<Interfaces.Common.ISupplier> Suppliers { get; protected set; }
    }
}
