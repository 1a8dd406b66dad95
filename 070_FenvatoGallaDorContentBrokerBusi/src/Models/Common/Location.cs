/*
 * Models a named place with a country code, an optional IATA code, optional coordinates and a map
 * of per-supplier codes. Identity rests on Id alone: Equals and GetHashCode both use it, so two
 * Locations with the same Id but different names match as set members or dictionary keys. Each
 * constructor leaves SupplierCodes as an empty dictionary. IsSupplierCode and GetCodeFor read that
 * dictionary, and IsIata is worked out from IataCode on each read.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;


namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class Location : Resource, ILocation
    {
        #region constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        public Location()
        {
            this.SupplierCodes = new Dictionary<string, string>();
            this.IsRailStation = false;
        }


        /// <summary>
        ///    Constructor 2
        /// </summary>
        /// <param name="id"></param>
        public Location(string id)
            : base(id)
        {
            this.SupplierCodes = new Dictionary<string, string>();
            this.IsRailStation = false;
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public Location(string id, string name)
            : this(id)
        {
            // Chains through the one-argument constructor first, so SupplierCodes and
            // IsRailStation are set before Name.
            this.Name = name;
        }

        #endregion


        public virtual string IataCode
        {
            get;
            set;
        }

        public string CountryCode
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public IDictionary<string, string> SupplierCodes
        {
            get;
            set;
        }
        public virtual bool IsIata
        {
            // True for any non-empty code, and a null or empty IataCode gives false; it is
            // virtual, so a subclass can change the rule.
            get { return !(string.IsNullOrEmpty(this.IataCode)); }
        }
        public bool IsRailStation
        {
            get;
            set;
        }
        public virtual bool IsSupplierCode
        {
            // Worked out from the dictionary's count, so SupplierCodes must not be null here; an
            // empty map gives false.
            get { return this.SupplierCodes.Count > 0; }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            Location objAsPart = obj as Location;
            if (objAsPart == null)
            {
                return false;
            }
            else
            {
                // Only Id is compared; Name, codes and coordinates play no part.
                return objAsPart.Id == Id;
            }
        }

        public string GetCodeFor(Supplier supplier)
        {
            if (supplier != null)
            {
                // Looks up by the supplier's Id; a null supplier gives null without touching the
                // dictionary.
                return this.GetCodeFor(supplier.Id);
            }
            return null;
        }

        public string GetCodeFor(string supplier)
        {
            if (this.SupplierCodes != null)
            {
                // The null result covers only a null dictionary; a supplier key absent from the
                // map makes the indexer throw KeyNotFoundException.
                return this.SupplierCodes[supplier];
            }
            return null;
        }
        public override int GetHashCode()
        {
            // Hashes Id alone to agree with Equals, so equal Locations share a hash; Id must be
            // non-null here.
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            // Example: Name "Central" and Id "L1" give "Central (L1)".
            return string.Format("{0} ({1})", this.Name, this.Id);
        }

        public decimal? Latitude
        { get; set; }

        public decimal? Longitude
        { get; set; }
    }
}
