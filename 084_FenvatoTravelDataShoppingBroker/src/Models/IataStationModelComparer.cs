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
            return obj.CodeTypeForAutocomplete.GetHashCode() ^
                (obj.RailLocationCode != null ? obj.RailLocationCode.GetHashCode() : 0) ^
                (obj.RelatedIATACode != null ? obj.RelatedIATACode.GetHashCode() : 0) ^
                (obj.SupplierStationCode != null ? obj.SupplierStationCode.GetHashCode() : 0);
        }
    }

}
