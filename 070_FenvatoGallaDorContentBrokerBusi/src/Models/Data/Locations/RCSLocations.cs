using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Locations
{
    /// <summary>
    /// Location looked up by IATA code, starting with an empty supplier list.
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
        /// The interface view casts the list; with the List&lt;ISupplier&gt; made by the
        /// constructors the cast gives null, not the suppliers.
        /// </summary>
        ICollection<Supplier> ILocation.Suppliers => Suppliers as ICollection<Supplier>;
        /// <summary>
        /// Protected setter so only derived types can swap the collection; callers add to it
        /// instead.
        /// </summary>
        public ICollection<Interfaces.Common.ISupplier> Suppliers { get; protected set; }
    }
}
