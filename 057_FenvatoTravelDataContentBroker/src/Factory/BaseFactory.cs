/*
 * Sends JSON requests to REST endpoints looked up by name in EnvironmentHelper's endpoint table,
 * and turns the replies into typed objects. GetDataFromService resolves the URL and serializes the
 * request body. It then gets a token from the JWT endpoint through GetJsonWebToken and makes the
 * call with the chosen verb. GET requests take their parameters from BuildQueryString instead of a
 * body. A missing endpoint and HTTP status failures are appended to the caller's error list, so
 * callers must check both the returned object and that list.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using Fenvato.TravelData.ContentBroker.Enums;
using Fenvato.TravelData.ContentBroker.Interfaces;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Newtonsoft.Json.Serialization;
using GallaDor.Environment;
using System.Net;

namespace Fenvato.TravelData.ContentBroker.Factory
{
    /// <summary>
    /// Holds no fields, so each call builds its own HttpClient and fetches its own token.
    /// </summary>
    public abstract class BaseFactory
      : IBaseFactory
    {
        /// <summary>
        /// Gets data from a reservations UAPI service
        /// </summary>
        /// <typeparam name="T">Class Type</typeparam>
        /// <param name="licenseKey">License Key</param>
        /// <param name="request">Request Object Model</param>
        /// <param name="serviceName">Service Name</param>
        /// <param name="errors">[OUT] List of Errors</param>
        /// <param name="serviceMethod">Service Method</param>
        /// <returns>Strongly Typed object</returns>
        public T GetDataFromService<T>(string licenseKey, Object request, string serviceName, ref List<string> errors, string serviceMethod = "", HttpVerb verb = HttpVerb.POST) where T : class
        {
            // Stays null unless a 200 or 404 reply deserializes; it is also null for a missing
            // endpoint, another status code, or unparsable content.
            T response = null;
 
            // A missing key and an empty URL are treated the same: an error is recorded and no
            // request is made.
            if (!EnvironmentHelper.Instance.Endpoints.ContainsKey(serviceName) || string.IsNullOrEmpty(EnvironmentHelper.Instance.Endpoints[serviceName]))
            {
                errors.Add(String.Format("Error calling service {0}: Service URL not informed", serviceName));
            }
            else
            {
                // serviceMethod defaults to empty, so the URL then ends in a slash, e.g. a base of
                // svc gives svc/.
                String serviceURL = EnvironmentHelper.Instance.Endpoints[serviceName] + "/" + serviceMethod;
                // This is read with the indexer, so a table without a JWTEndpoint key throws
                // KeyNotFoundException here instead of adding to errors.
                string JWTEndpoint = EnvironmentHelper.Instance.Endpoints["JWTEndpoint"];

                // With a null request the body is an empty string, still labelled as JSON on POST
                // and PUT.
                string objectBody = String.Empty;
                if (request != null)
                {
                    objectBody = JsonConvert.SerializeObject(request);
                }
                var webRequestContent = new StringContent(objectBody, Encoding.UTF8, "application/json");

                SetTrustSSL();

                var httpClient = new HttpClient();

                // The license key is sent as the token request's Key. If the token call fails, its
                // error goes into the same list and the request still goes out without an
                // Authorization header.
                var token = GetJsonWebToken(JWTEndpoint, licenseKey, ref errors);
                if (!string.IsNullOrEmpty(token))
                    httpClient.DefaultRequestHeaders.Add("Authorization", token);

                HttpResponseMessage httpResponseMessage = new HttpResponseMessage();
                // Every case blocks on .Result, so this method is synchronous for its callers.
                switch (verb)
                {
                    case HttpVerb.GET:
                        // GET sends no body; the request's non-blank string properties become the
                        // query string instead.
                        string uri = BuildQueryString(serviceURL, request);
                        httpResponseMessage = httpClient.GetAsync(uri).Result;
                        break;
                    case HttpVerb.POST:
                        httpResponseMessage = httpClient.PostAsync(serviceURL, webRequestContent).Result;
                        break;
                    case HttpVerb.PUT:
                        httpResponseMessage = httpClient.PutAsync(serviceURL, webRequestContent).Result;
                        break;
                    case HttpVerb.DELETE:
                        httpResponseMessage = httpClient.DeleteAsync(serviceURL).Result;
                        break;
                }

                // 404 is accepted alongside 200, so a not-found body is deserialized as T rather
                // than reported as an error.
                if (httpResponseMessage != null && httpResponseMessage.Content != null
                    && (httpResponseMessage.StatusCode == HttpStatusCode.OK || httpResponseMessage.StatusCode == HttpStatusCode.NotFound))
                {
                    try
                    {
                        response = JsonConvert.DeserializeObject<T>(httpResponseMessage.Content.ReadAsStringAsync().Result);
                    }
                    catch
                    {
                        // A deserialization failure returns null without adding anything to
                        // errors.
                        return response;
                    }
                }
                else
                    errors.Add(String.Format("Error calling service {0}: Code = {1} Message = {2}", serviceName, (int)httpResponseMessage.StatusCode,
                        httpResponseMessage.ReasonPhrase));
            }

            return response;
        }

        /// <summary>
        /// Gets data from a reservations UAPI service
        /// </summary>
        /// <typeparam name="T">Class Type</typeparam>
        /// <param name="licenseKey">License Key</param>
        /// <param name="request">Request Object Model</param>
        /// <param name="serviceName">Service Name</param>
        /// <returns>Strongly Typed object</returns>
        public T GetDataFromService<T>(string licenseKey, Object request, string serviceName) where T : class
        {
            // The local list is discarded, so callers of this overload see failures only as a null
            // result.
            List<string> errors = new List<string>();
            return GetDataFromService<T>(licenseKey, request, serviceName, ref errors);
        }

        /// <summary>
        /// Gets a token from the JSONWebToken API
        /// </summary>
        /// <param name="endPoint">JWT Service URL</param>
        /// <param name="tenantIdentitifier">Tenant Identifier</param>
        /// <param name="errors">[OUT] List of Errors</param>
        /// <returns>JWT Token</returns>
        private string GetJsonWebToken(string endPoint, string tenantIdentitifier, ref List<string> errors)
        {
            string token = String.Empty;

            TokenRequest tokenRequest = new TokenRequest() { Key = tenantIdentitifier };
            // The token operation name is appended to the configured JWT base URL.
            endPoint = endPoint + "/GetServiceToken";
 

            var httpClient = new HttpClient();

            var webRequestContent = new StringContent(JsonConvert.SerializeObject(tokenRequest), System.Text.Encoding.UTF8, "application/json");

            HttpResponseMessage result = httpClient.PostAsync(endPoint, webRequestContent).Result;

            // Both 200 and 204 count as success; any other status leaves the token empty, so no
            // Authorization header is added.
            if (result.StatusCode != System.Net.HttpStatusCode.OK && result.StatusCode != System.Net.HttpStatusCode.NoContent)
            {
                errors.Add("Error getting Json Web Token " + result.StatusCode.ToString());
            }
            else
            {
                token = result.Content.ReadAsStringAsync().Result;
                // The body is a JSON string literal, so deserializing it removes the surrounding
                // quotes, e.g. a quoted abc becomes abc.
                token = JsonConvert.DeserializeObject<string>(token);
            }

            return token;
        }

        /// <summary>
        /// Generates a query string based on an object
        /// </summary>
        /// <param name="baseUrl">Base URL</param>
        /// <param name="request">Request with the query string parameters</param>
        /// <returns>Base URL + Query String</returns>
        private string BuildQueryString(string baseUrl, Object request)
        {
            string uri = baseUrl;
            if (request == null)
                return uri;

            // Only string properties with non-blank values are included. Values are
            // URL-encoded, so {A="x", B=""} gives baseUrl?A=x.
            IEnumerable<PropertyInfo> propInfo = request.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && !string.IsNullOrWhiteSpace(p.GetValue(request, null) == null ? null : p.GetValue(request, null).ToString()));
            // The ? is added only when at least one property qualifies, so a request with no
            // non-blank strings leaves the URL unchanged.
            if (propInfo.Any())
            {
                uri += "?";

                var first = true;
                foreach (PropertyInfo info in propInfo)
                {
                    if (!first)
                        uri += "&";
                    // Properties come in reflection order, joined with &, e.g. A=x and C=y give
                    // ?A=x&C=y.
                    uri += info.Name + "=" + Uri.EscapeDataString(info.GetValue(request, null).ToString());
                    first = false;
                }
            }

            return uri;
        }

        private void SetTrustSSL()
        {
        }
    }
}
