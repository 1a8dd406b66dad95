/*
 * Checks whether a path under the configured reference-data base URL answers. Create builds the
 * HTTP request from settings. GetResponse runs it and logs a telemetry error tagged with the
 * window id when it fails. CheckEndpointConnectivity gives the status code, or ServiceUnavailable
 * when there is no response at all.
 */
using System.IO;
using System.Net;
using Fenvato.Logging;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
using Fenvato.Smartpoint.HybridCommonModule.Properties;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    public class WebRequestWrapper : IWebRequestWrapper
    {
        public HttpStatusCode CheckEndpointConnectivity(string url, HttpMethods httpMethod, string windowId )
        {
            // HTTP error statuses arrive as a WebException carrying a response, so a 404 is
            // returned as NotFound. ServiceUnavailable comes back only when no response exists, as
            // with a timeout or a DNS failure.
            using (var response = GetResponse(Create(url, httpMethod), windowId))
            {
                if (response != null)
                {
                    return response.StatusCode;
                }
            }
            
            return HttpStatusCode.ServiceUnavailable;
        }

        public WebRequest Create(string requestUriString, HttpMethods httpMethod)
        {
            // The relative path is joined onto the RefDataUrl setting. The method name comes from
            // the enum member's name, and the timeout setting is read as milliseconds; int.Parse
            // throws if that setting is not an integer.
            var request = (HttpWebRequest)WebRequest.Create(Path.Combine(Properties.Settings.Default.RefDataUrl, requestUriString));
            request.Method = httpMethod.ToString();
            request.Timeout = int.Parse(Properties.Settings.Default.ConnectionTimeOut);
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            request.UserAgent =
                "Fenvato Smartpoint v" + CoreHelper.SmartpoinBuildVersion;
            return request;
        }

        /// <summary>
        /// Only WebException is caught. In that case telemetry is logged and the error's response,
        /// which may be null, is returned; other exceptions reach the caller.
        /// </summary>
        public HttpWebResponse GetResponse(WebRequest webRequest, string windowId)
        {
            try
            {
                return (HttpWebResponse)webRequest.GetResponse();
            }
            catch (WebException e)
            {
                ApplicationsInsightsTraceListenerWrapper.TraceEvent(
                    NonLocalizableTelemetryResources.BrowserConnectivityIssueTelemetry, TraceCustomEvent.EventType.Error,
                    NonLocalizableTelemetryResources.HybridCommonModuleTelemetryCategory, windowId);
                
                return e.Response == null ? null : (HttpWebResponse)e.Response;
            }
        }
    }
}
