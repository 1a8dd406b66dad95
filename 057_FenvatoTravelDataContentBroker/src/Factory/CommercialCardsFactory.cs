using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using GallaDor.Environment;
using System.Collections.Generic;
using System.Net;

namespace Fenvato.TravelData.ContentBroker.Factory
{
    public class CommercialCardsFactory
      : BaseFactory
    {
        /// <summary>
        /// Gets data from a reservations Rest service
        /// </summary>
        /// <typeparam name="T">Class Type</typeparam>
        /// <param name="request">Request Object Model</param>
        /// <param name="serviceName">Service Name</param>
        /// <param name="errors">[OUT] List of Errors</param>
        /// <param name="serviceMethod">Service Method</param>
        /// <returns>Strongly Typed object</returns>
        public XElement GetDataFromRestService<T>(Object request, string serviceName, ref List<string> errors, string serviceMethod = "")
        {
            XElement response = null;

            String serviceURL = EnvironmentHelper.Instance.Endpoints[serviceName] + "/" + serviceMethod;

            string objectBody = String.Empty;
            if (request != null)
            {
                objectBody = JsonConvert.SerializeObject(request);
            }

            using (var webClient = new WebClient())
            {
                webClient.Encoding = System.Text.Encoding.UTF8;
                webClient.Headers[HttpRequestHeader.ContentType] = "application/json";

                // Sends JSON but parses the reply as XML. A non-XML reply throws from
                // XElement.Parse, and HTTP errors throw WebException.
                return XElement.Parse(webClient.UploadString(new Uri(serviceURL), "POST", objectBody));
            }
        }
    }
}
