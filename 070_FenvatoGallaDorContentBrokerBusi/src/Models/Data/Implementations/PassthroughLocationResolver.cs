/*
 * A location resolver that treats every input as an IATA code, with no lookup. FindByIATA wraps
 * the string in a new IATALocation, and FindAll returns a one-item list built the same way from
 * the name, ignoring supplier and limit. The supplier-code and RCH-code lookups throw
 * NotImplementedException.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Locations;
using System;
using System.Collections.Generic;
using ILocation = Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations.ILocation;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Implementations
{
    public class PassthroughLocationResolver : ILocationResolver
    {
        public ILocation FindByIATA(string iata)
        {
            return new IATALocation(iata) {
                IataCode = iata
            };
        }

        public ILocation FindBySupplierCode(string code, string supplierCode)
        {
            throw new NotImplementedException("Non-IATA is not supported in this demo");
        }

        public IEnumerable<ILocation> FindAll(string name, ISupplier supplier = null, int limit = 0)
        {
            return new List<ILocation>() {FindByIATA(name)};
        }

        public ILocation FindByRCHCode(string code)
        {
            throw new NotImplementedException("Non-IATA is not supported in this demo");
        }


    }
}
