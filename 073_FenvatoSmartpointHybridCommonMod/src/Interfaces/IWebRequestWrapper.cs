/*
 * Declares three HTTP operations: creating a request for a method, fetching its response, and
 * checking an endpoint's connectivity. The last two take a window id, and the connectivity check
 * returns a status code.
 */
using System.Net;
using Fenvato.Smartpoint.HybridCommonModule.Enums;

namespace Fenvato.Smartpoint.HybridCommonModule.Interfaces
{
    public interface IWebRequestWrapper
    {
        WebRequest Create(string requestUriString, HttpMethods httpMethod);

        HttpWebResponse GetResponse(WebRequest webRequest, string windowId);

        HttpStatusCode CheckEndpointConnectivity(string url, HttpMethods httpMethod, string windowId);
    }
}
