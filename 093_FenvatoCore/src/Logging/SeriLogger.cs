/*
 * Writes API calls and failures to the global Serilog logger as structured events. The provider,
 * request and response (or exception message) are attached as context properties, and the request
 * type name is used when no request name is given.
 */
using System;
using Serilog;
using Fenvato.Core.Interfaces;

namespace Fenvato.Core.Logging
{
    internal class SeriLogger : IApiLogger
    {
        public void Log(string provider, object request, object response, string requestName = null)
        {
            // A null requestName falls back to the runtime type name of the request.
            var type = requestName ?? request.GetType().Name;
           
            // The true flag destructures request and response into structured properties rather
            // than storing their ToString text.
            Serilog.Log.Logger
                .ForContext("Provider", provider, false)
                .ForContext("Request", request, true)
                .ForContext("Response", response, true)
                .Information(@"{Provider} Call {RequestType}", provider, type);
        }

        public void Error(string provider, object request, Exception exception, string requestName = null)
        {
            var type = requestName ?? request.GetType().Name;
            
            Serilog.Log.Logger
                .ForContext("Provider", provider, false)
                .ForContext("Request", request, true)
                .ForContext("Response", exception.Message)
                .Error(exception, @"{Provider} Call {RequestType} failed", provider, type);    
        }
       
    }
}
