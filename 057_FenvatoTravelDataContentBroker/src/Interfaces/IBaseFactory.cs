/*
 * Contract for fetching a typed result from a named service under a license key.
 */
using System.Collections.Generic;
using Fenvato.TravelData.ContentBroker.Enums;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IBaseFactory
    {
        T GetDataFromService<T>(string licenseKey, object request, string serviceName) where T : class;
        /// <summary>
        /// Unlike the short overload, this one collects errors by ref and lets the caller choose
        /// the method name and verb.
        /// </summary>
        T GetDataFromService<T>(string licenseKey, object request, string serviceName, ref List<string> errors, string serviceMethod = "", HttpVerb verb = HttpVerb.POST) where T : class;
    }
}
