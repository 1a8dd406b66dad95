/*
 * Pairs one Fare, exposed under the name Fares, with an Offer; both start null.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    public class PriceInfo : IPriceInfo
    {
        public Fare Fares
        {
            get;
            set;
        }

        public Offer Offer
        {
            get;
            set;
        }
    }
}
