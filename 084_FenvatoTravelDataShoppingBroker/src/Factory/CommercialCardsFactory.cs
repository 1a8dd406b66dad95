/*
 * Posts a request serialized as JSON to a configured service and parses the reply as XML. Unlike
 * the base class path, it fetches no token and checks no endpoint or status, so failures surface
 * as exceptions.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Fenvato.TravelData.ShoppingBroker.Enums;
using GallaDor.Environment;
using Newtonsoft.Json;
using System.Net;
using System;

namespace Fenvato.TravelData.ShoppingBroker.Factory
{
    public class CommercialCardsFactory : BaseFactory
    {
        #region Public Methods

        public XElement GetDataFromRestService<T>(object request, string serviceName, ref List<string> errors, string serviceMethod = "")
        {
            string apiUrl = EnvironmentHelper.Instance.Endpoints[serviceName] + "/" + serviceMethod;
            
            string requestJSON = string.Empty;
            if (request != null)
            {
                requestJSON = JsonConvert.SerializeObject(request);
            }

            using (var httpClient = new WebClient() {
                Encoding = System.Text.Encoding.UTF8,
                Headers = {
                    [HttpRequestHeader.ContentType] = "application/json"
                }
            })
            {
                var uri = new Uri(apiUrl);
                // UploadString throws WebException on a non-success status, and XElement.Parse
                // throws if the reply is not well-formed XML.
                return XElement.Parse(httpClient.UploadString(uri, "POST", requestJSON));
            }
        }

        #endregion
    }
}
