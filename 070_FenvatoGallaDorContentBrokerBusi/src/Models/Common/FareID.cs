/*
 * A plain name/value pair; Fare.VendorPaxType searches for one named "VendorPaxType".
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class FareID : IFareID
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
