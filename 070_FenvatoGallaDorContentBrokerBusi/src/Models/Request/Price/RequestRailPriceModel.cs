using CatalogOfferingsResource400.Models;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.Price
{
    /// <summary>
    /// Request to price a selected rail shopping option: the catalog offerings request of the
    /// selected journey plus the common request data (sent as JSON by the content broker).
    /// </summary>
    public class RequestRailPriceModel : BaseRequest
    {
        public CatalogOfferingsRequestAir CatalogOfferingsRequest { get; set; }
    }
}
