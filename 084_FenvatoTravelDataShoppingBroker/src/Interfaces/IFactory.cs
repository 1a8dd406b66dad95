/*
 * Shared request and credential shapes plus a factory that fetches typed data from a named
 * service. IBaseRequest carries the tokens, GWS and RCS credentials, provider list and pseudo city
 * code a call needs, and IBaseCredentials holds endpoint, login and target environment.
 */
using System.Collections.Generic;
using Fenvato.TravelData.ShoppingBroker.Enums;
using Fenvato.TravelData.ShoppingBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail.Request;
using GWSCredentials = Fenvato.TravelData.ContentBroker.Models.GWSCredentials;
using RCSCredentials = Fenvato.TravelData.ContentBroker.Interfaces.RCSCredentials;

namespace Fenvato.TravelData.ShoppingBroker.Interfaces
{
    public interface IBaseRequest
    {
        string SecurityContextToken { get; set; }
        string SessionToken { get; set; }
        GWSCredentials GWSCredentials { get; set; }
        RCSCredentials RCSCredentials { get; set; }
        List<Provider> Providers { get; set; }
        string GDSPseudoCityCode { get; set; }
    }

    public interface IBaseCredentials
    {
        string EndPoint { get; set; }
        string Password { get; set; }
        string UserName { get; set; }
        EnvironmentType TargetEnvironment { get; set; }
    }

    public interface IBaseFactory
    {
        T GetDataFromService<T>(string licenseKey,
            object request,
            string serviceName)
            where T : class;

        /// <summary>
        /// Overload that adds errors to the caller's list through ref and lets the caller choose a
        /// service method, empty by default, and an HTTP verb, POST by default.
        /// </summary>
        T GetDataFromService<T>(string licenseKey,
            object request,
            string serviceName,
            ref List<string> errors,
            string serviceMethod = "",
            HttpVerb verb = HttpVerb.POST)
            where T : class;
    }
}
