/*
 * Calls configured HTTP services for derived factories. GetDataFromService looks up the service
 * base URL, gets a token from the JWTEndpoint service using the license key, sends the request as
 * JSON (or as a query string for GET) and deserializes a 200 reply into T. A missing endpoint or a
 * non-200 reply adds text to the caller's errors list and returns null, and each call creates its
 * own HttpClient, so calls share no state.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Fenvato.TravelData.ShoppingBroker.Enums;
using Fenvato.TravelData.ShoppingBroker.Interfaces;
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using GallaDor.Environment;
using TokenRequest = Fenvato.TravelData.ContentBroker.Models.Rail.TokenRequest;

namespace Fenvato.TravelData.ShoppingBroker.Factory
{
    public abstract class BaseFactory : IBaseFactory
    {
        #region Public Methods

        /// <summary>
        /// A failed token request only adds an error; the service call still goes out, just without
        /// an Authorization header.
        /// </summary>
        public T GetDataFromService<T>(string licenseKey, object request, string serviceName, ref List<string> errors,string serviceMethod = "", HttpVerb verb = HttpVerb.POST) 
            where T : class
        {
            T result = null;

            // A missing or empty base URL ends the call with one error and a null result, before
            // any token is requested.
            if (!global::GallaDor.Environment.EnvironmentHelper.Instance.Endpoints.ContainsKey(serviceName) ||
                    string.IsNullOrEmpty(EnvironmentHelper.Instance.Endpoints[serviceName]))
            {
                errors.Add(string.Format("Error calling service {0}: Service URL not informed", serviceName));
                return result;
            }

            string apiUrl = EnvironmentHelper.Instance.Endpoints[serviceName] + "/" + serviceMethod;
            string JWTEndpoint = EnvironmentHelper.Instance.Endpoints["JWTEndpoint"];
            string requestJSON = string.Empty;
            if (request != null)
            {
                requestJSON = JsonConvert.SerializeObject(request);
            }
            var content = new StringContent(requestJSON, Encoding.UTF8, "application/json");

            SetTrustSSL();

            HttpClient client = new HttpClient();

            string accessToken = GetJsonWebToken(JWTEndpoint, licenseKey, ref errors);
            if (!string.IsNullOrEmpty(accessToken))
            {
                client.DefaultRequestHeaders.Add("Authorization", accessToken);
            }

            HttpResponseMessage response = new HttpResponseMessage();

            switch (verb)
            {
                case HttpVerb.GET:
                    // GET sends no body; the JSON content built above is ignored and the request's
                    // string properties become query parameters.
                    string apiUrlWithParams = BuildQueryString(apiUrl, request);
                    response = client.GetAsync(apiUrlWithParams).Result;
                    break;
                case HttpVerb.POST:
                    response = client.PostAsync(apiUrl, content).Result;
                    break;
                case HttpVerb.PUT:
                    response = client.PutAsync(apiUrl, content).Result;
                    break;
                case HttpVerb.DELETE:
                    response = client.DeleteAsync(apiUrl).Result;
                    break;
                default:
                    break;
            }

            // Only 200 counts as success; any other code, even 201, is recorded as e.g. "Code =
            // 404 Message = Not Found" and the result stays null.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                result = JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().Result);
            }
            else
            {
                errors.Add(string.Format("Error calling service {0}: Code = {1} Message = {2}", serviceName, ((int)response.StatusCode), response.ReasonPhrase));
            }

            return result;
        }

        /// <summary>
        /// Shorthand for a POST with no service method; errors go into a local list that is
        /// discarded, so callers see only a null result.
        /// </summary>
        public T GetDataFromService<T>(string licenseKey, object request, string serviceName) where T : class
        {
            var requestErrors = new List<string>();
            return this.GetDataFromService<T>(licenseKey, request, serviceName, ref requestErrors);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Posts the key to the endpoint's GetServiceToken path and returns the parsed body, or an
        /// empty string after adding an error for any status other than 200 or 204.
        /// </summary>
        private string GetJsonWebToken(string endPoint, string tenantIdentitifier, ref List<string> errors)
        {
            var token = string.Empty;

            var request = new TokenRequest();
            request.Key = tenantIdentitifier;

            endPoint = endPoint + "/GetServiceToken";

            HttpClient client = new HttpClient();
            
            var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");

            HttpResponseMessage response = client.PostAsync(endPoint, content).Result;

            if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.NoContent)
            {
                errors.Add("Error getting Json Web Token " + response.StatusCode.ToString());
            }
            else
            {
                // JWT debug: https://jwt.io/#debugger-io
                token = response.Content.ReadAsStringAsync().Result;
                // The body is a JSON string literal, so it is deserialized to strip the quotes,
                // e.g. "abc" becomes abc.
                token = JsonConvert.DeserializeObject<string>(token);
            }

            return token;
        }

        private string BuildQueryString(string baseUrl, object request)
        {
            var result = baseUrl;
            if (request == null)
                return result;
            var paramsList = request.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && !String.IsNullOrWhiteSpace(p.GetValue(request, null)?.ToString()));
            if (paramsList.Any())
            {
                result = $"{result}?";
                var separator = string.Empty;
                foreach (var param in paramsList)
                {
                    // Only string properties with a non-blank value are used, and values are
                    // escaped but names are not; e.g. {From = "LON", To = "New York", Seats = 2}
                    // gives base?From=LON&To=New%20York, in the order reflection returns the
                    // properties.
                    result += $"{separator}{param.Name}={Uri.EscapeDataString(param.GetValue(request, null).ToString())}";
                    separator = "&";
                }
            }
            return result;
        }

        private void SetTrustSSL()
        {
        }

        #endregion
    }
}
