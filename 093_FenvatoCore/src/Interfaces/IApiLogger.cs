/*
 * Logs a provider call, with the response on success or the exception on failure; requestName may
 * be omitted.
 */
using System;

namespace Fenvato.Core.Interfaces
{
    public interface IApiLogger
    {
        void Log(string provider, object request, object response, string requestName = null);
        void Error(string provider, object request, Exception exception, string requestName = null);
    }
}
