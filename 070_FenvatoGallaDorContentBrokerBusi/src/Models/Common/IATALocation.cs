/*
 * A location identified by an IATA code. The code is passed to the base constructor and also
 * stored in IataCode, and IsIata always reports true.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class IATALocation : Common.Location
    {
        public IATALocation(string iata) : base(iata)
        {
            IataCode = iata;
        }

        public override bool IsIata
        {
            get
            {
                return true;
            }
        }
    }
}
