/*
 * Lists the four HTTP methods a service call can use.
 */
namespace Fenvato.TravelData.ShoppingBroker.Enums
{
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
