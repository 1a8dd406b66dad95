/*
 * HTTP methods for service calls; the longer IBaseFactory overload defaults its verb to POST.
 */
namespace Fenvato.TravelData.ContentBroker.Enums
{
    public enum HttpVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
