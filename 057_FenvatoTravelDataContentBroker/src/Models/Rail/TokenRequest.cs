/*
 * Request holding one public Key string, derived from ITokenRequest.
 */
using Fenvato.TravelData.ContentBroker.Interfaces;

namespace Fenvato.TravelData.ContentBroker.Models.Rail
{
    public class TokenRequest: ITokenRequest
    {
        public string Key { get; set; }
    }
}
