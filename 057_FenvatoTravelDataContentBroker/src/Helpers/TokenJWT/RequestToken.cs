/*
 * Request body with a single Key, serialized as JSON when a service token is requested.
 */
namespace Fenvato.TravelData.ContentBroker.Helpers.TokenJWT
{
    public class RequestToken
    {
        public string Key { get; set; }
    }
}
