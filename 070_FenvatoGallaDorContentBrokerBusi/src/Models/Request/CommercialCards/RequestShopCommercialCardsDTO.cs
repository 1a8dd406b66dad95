/*
 * Carries a rail shop availability request together with session and security tokens and library
 * credentials, in the same shape as the ticketing DTO and without deriving from BaseRequest.
 */
using Fenvato.Rail.RCH;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request.CommercialCards;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request.CommercialCards
{
    public class RequestShopCommercialCardsDTO :IRequestShopCommercialCardsDTO
    {
        public RailShopAPIRequestRailAvailRQ Request { get; set; }
        
        public string SecurityContextToken { get; set; }
        
        public string SessionToken { get; set; }
        
        public Rail.RCS.Credentials.Credentials RCSCredentials { get; set; }
    }
}
