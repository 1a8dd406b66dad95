/*
 * Wraps calls to a JSON web service and one XML serialization step. DynamicServiceCaller builds a
 * URL from server and method, and for GET adds the data as a path segment and returns the response
 * body. For other verbs it sends the data, JSON-serialized with the given contract type, as the
 * request body. IsServiceAvailable probes a "TestService" endpoint once and keeps the answer in a
 * static field. Validatetoken chains DynamicServiceCaller with a GET and hands the body to a JSON
 * deserializer.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Configuration;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using Fenvato.PolicyProvider.PNRAssist.Properties;

namespace Fenvato.PolicyProvider.PNRAssist.Helpers
{
    /// <summary>
    /// All the Service Wrapper methods for Policy Gateway
    /// </summary>
    public class ServiceHelper
    {
        /// <summary>
        /// Null means no probe has run yet. Once set, it holds for the life of the process, and
        /// later calls return it without contacting the service, whatever url they pass.
        /// </summary>
        private static bool? isServiceAvailable;

        /// <summary>
        /// Used to dynamically call webservice
        /// </summary>
        /// <param name="server">server name</param>
        /// <param name="method">method name</param>
        /// <param name="data">passed in parameter</param>
        /// <param name="postType">post type</param>
        /// <param name="contractType">contract type</param>
        /// <returns>service XML result string</returns>
        public static string DynamicServiceCaller(string server, string method, object data, string postType, Type contractType)
        {
            string str = string.Empty;
            MemoryStream buffer = new MemoryStream();

            // Serializes data into buffer using contractType; only the non-GET branch sends these
            // bytes.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(contractType);
            serializer.WriteObject(buffer, data);

            WebClient client = new WebClient();
            client.Proxy = WebRequest.DefaultWebProxy;
            client.Credentials = CredentialCache.DefaultCredentials;

            using (WebClient jsonStream = client)
            {
                jsonStream.Proxy.Credentials = CredentialCache.DefaultCredentials;
                jsonStream.Headers.Add(HttpRequestHeader.ContentType, "application/json");

                // The verb comparison ignores case, so Validatetoken's "get" takes this branch.
                if (postType.ToUpper().Equals("GET"))
                {
                    Uri domUri = null;
                    if (data != null)
                    {
                        domUri = new Uri(string.Format("{0}/{1}/{2}", server, method, data));
                    }
                    else
                    {
                        domUri = new Uri(string.Format("{0}/{1}", server, method));
                    }

                    str = jsonStream.DownloadString(domUri);
                }
                else
                {
                    Uri domUri = new Uri(string.Format("{0}/{1}", server, method));
                    // Uploads the JSON bytes with the uppercased verb as the HTTP method.
                    jsonStream.UploadData(domUri, postType.ToUpper(), buffer.ToArray());
                }

                return str;
            }
        }

        /// <summary>
        /// Check the URL availability by calling the service
        /// </summary>
        /// <param name="url">url</param>
        /// <returns>true if url is available</returns>
        public static bool IsServiceAvailable(string url)
        {
            bool result = false;

            // Check if the service availability has been already checked and is there any
            // previous response postive or negative
            if (isServiceAvailable == null)
            {
                try
                {
                    using (WebClient jsonStream = new WebClient())
                    {
                        jsonStream.Proxy = WebRequest.DefaultWebProxy;
                        jsonStream.Credentials = CredentialCache.DefaultCredentials;
                        jsonStream.Proxy.Credentials = CredentialCache.DefaultCredentials;
                        jsonStream.Headers.Add(HttpRequestHeader.ContentType, "application/json");

                        Uri domUri = new Uri(string.Format("{0}/{1}", url, "TestService"));
                        string response = jsonStream.DownloadString(domUri);

                        // A body that is empty or only whitespace leaves result false.
                        if (!string.IsNullOrEmpty(response.Trim()))
                        {
                            result = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = false;
                    // Any failure, such as a network error, yields false, and that false is cached
                    // below like a real answer.
                    Smartpoint.Helpers.Tracing.LogError(ex, Resource.Error_checking_the_service_availability);
                }

                // Setting the service availability value
                isServiceAvailable = Convert.ToBoolean(result);
            }
            else
            {
                // Reuses the cached outcome, so a negative answer is never retried.
                result = Convert.ToBoolean(isServiceAvailable);
            }

            return result;
        }

        /// <summary>
        /// Serialize item object to XML.
        /// </summary>
        /// <param name="item">item</param>
        /// <returns>XML format in string</returns>
        public static string SerializeObjectToXML(object item)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(item.GetType());
                MemoryStream stream = new MemoryStream();
                XmlTextWriter xmlWriter = new XmlTextWriter(stream, Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;

                using (xmlWriter)
                {
                    serializer.Serialize(xmlWriter, item);
                    // BaseStream is the MemoryStream the writer was built on, so this reads back
                    // the serialized bytes.
                    stream = (MemoryStream)xmlWriter.BaseStream;

                    // Decodes the whole buffer as UTF-8 to match the writer's encoding.
                    string xmlData = new UTF8Encoding().GetString(stream.ToArray());
                    stream.Dispose();

                    return xmlData;
                }
            }
            catch (Exception ex)
            {
                Smartpoint.Helpers.Tracing.LogError(ex, "Error serializing object to XML");
                // Returns null instead of throwing, so callers must check for null. A null item
                // also ends here, because item.GetType() throws.
                return null;
            }
        }
        /// <summary>
        /// Sends the token and client as two path segments of a GET to the service named by the
        /// MiscllaneousServiceEP app setting, and returns the decoded string.
        /// </summary>
        public string Validatetoken(string strToken,string client)
        {
            Type sType = typeof(string);

            //Added to return the token string from webservice end
            string result = DynamicServiceCaller(ConfigurationManager.AppSettings["MiscllaneousServiceEP"], "Validatetoken", strToken +'/'+client, "get", sType);

            // An empty or null body gives string.Empty; otherwise the body is passed to
            // CommonHelper.JsonDeserialize<string>.
            if (!string.IsNullOrEmpty(result))
            {
                return CommonHelper.JsonDeserialize<string>(result);
            }

            return string.Empty;
        }
    }
}
