using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ShoppingBroker.Models 
{
    /// <summary>
    /// Groups stations that describe the same place, for use with Distinct or hash-based
    /// collections.
    /// </summary>
    public class IataStationModelComparer : IEqualityComparer<IataStationModel>
    {
        public bool Equals(IataStationModel x, IataStationModel y)
        {
            // Rail codes decide only when both sides share the same autocomplete code type;
            // otherwise the IATA and supplier codes are tried in turn.
            if (x.CodeTypeForAutocomplete.Equals(y.CodeTypeForAutocomplete)
                && x.RailLocationCode != null && y.RailLocationCode != null)
                return x.RailLocationCode.Equals(y.RailLocationCode);

            if (x.RelatedIATACode != null && y.RelatedIATACode != null)
                return x.RelatedIATACode.Equals(y.RelatedIATACode);

            if (x.SupplierStationCode != null && y.SupplierStationCode != null)
                return x.SupplierStationCode.Equals(y.SupplierStationCode);

            // When no code pair can be compared, the two stations count as equal.
            return true;
        }

        public int GetHashCode(IataStationModel obj)
        {
            // Equals may match stations on any one of several codes, or on none at all,
            // so no field can safely feed the hash; every station shares one bucket.
            return 0;
        }
    }

}
