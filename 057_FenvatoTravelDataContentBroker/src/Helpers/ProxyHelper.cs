/*
 * Builds WCF channels for the shop, cancel/refund and modify services, and gets a yes/no
 * file-finishing answer from an HTTP POST. Each channel takes its endpoint settings from the
 * configuration file found by Tools.GetConfigFilePath. Its address is then replaced by the URL
 * stored under the same name in EnvironmentHelper.Instance.Endpoints, so both sources must know
 * that name. The rail station, reporting and resend-ticket getters only return such URLs.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Configuration;
using System.Xml;
using System.ServiceModel.Configuration;
using System.Xml.Linq;
using Fenvato.Smartpoint.Helpers.UI;
using GallaDor.Environment;
using Fenvato.TravelData.ContentBroker.LccShopService;
using Fenvato.TravelData.ContentBroker.Extensions;
using Fenvato.TravelData.ContentBroker.NhcCancelRefundService;
using Fenvato.TravelData.ContentBroker.Helpers.TokenJWT;
using Fenvato.TravelData.ContentBroker.NhcModifyService;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    internal class ProxyHelper
    {
        /// <summary>
        /// Each channel endpoint name serves three roles: the key into
        /// EnvironmentHelper.Instance.Endpoints, the configuration name given to
        /// ConfigurationChannelFactory, and the value EndpointExistInConfigurationFile looks for.
        /// </summary>
        private const string NHCShopEndpointName = "ShopEndpoint";
        private const string NHCCancelRefundEndpointName = "CancelRefundEndpoint";
        private const string NHCModifyEndpointName = "ModifyEndpoint";
        private const string NHCRailStationsEndpointName = "RailStationsEndpoint";
        private const string NHCRailReportingEndpointName = "ReportingService";
        private const string NHCRailResendTicketBookingEndpointName = "ResendTicketEndpoint";
        private const string FileFinishingEndpointName = "FileFinishingEndpoint";


        #region "Shop"
        internal ILCCShopManager GetNonHostContentShopProxyClient()
        {
            ILCCShopManager returnValue = null;

            try
            {
                string strPath = Tools.GetConfigFilePath();
                // The check matches any endpoint element whose bindingConfiguration attribute
                // equals ShopEndpoint. It does not match the endpoint's name attribute.
                if (EndpointExistInConfigurationFile(strPath, NHCShopEndpointName))
                {
                    ExeConfigurationFileMap exeConfigurationFile = new ExeConfigurationFileMap { ExeConfigFilename = strPath };

                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFile, ConfigurationUserLevel.None);

                    // No remote address is given here, so the factory starts with the address from
                    // the config file. The next lines overwrite that address.
                    ConfigurationChannelFactory<ILCCShopManager> configChannelFactory = new ConfigurationChannelFactory<ILCCShopManager>(NHCShopEndpointName, config, null);

                    string endPoint = EnvironmentHelper.Instance.Endpoints[NHCShopEndpointName];
                    // The URL comes from the environment endpoints, so the address written in the
                    // config file is not the one that gets called.
                    configChannelFactory.Endpoint.Address = new EndpointAddress(endPoint);
                    returnValue = configChannelFactory.CreateChannel();
                }
                else
                {
                    // This throw sits inside the try block, so it passes through the catch and is
                    // rethrown with the same message.
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for ShopEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }
        #endregion

        #region "Cancel/Refund"
        /// <summary>
        /// Uses the same steps as the shop client, but for the CancelRefundEndpoint entry.
        /// </summary>
        internal INHCRefundManager GetCancelRefundProxyClient()
        {
            INHCRefundManager returnValue = null;

            try
            {
                string strPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(strPath, NHCCancelRefundEndpointName))
                {
                    ExeConfigurationFileMap exeConfigurationFile = new ExeConfigurationFileMap { ExeConfigFilename = strPath };

                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFile, ConfigurationUserLevel.None);

                    ConfigurationChannelFactory<INHCRefundManager> configChannelFactory = new ConfigurationChannelFactory<INHCRefundManager>(NHCCancelRefundEndpointName, config, null);

                    string endPoint = EnvironmentHelper.Instance.Endpoints[NHCCancelRefundEndpointName];
                    configChannelFactory.Endpoint.Address = new EndpointAddress(endPoint);
                    returnValue = configChannelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for CancelRefundEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }
        #endregion

        #region "Modify"
        /// <summary>
        /// Uses the same steps as the shop client, but for the ModifyEndpoint entry.
        /// </summary>
        internal INHCModifyManager GetModifyProxyclient()
        {
            INHCModifyManager returnValue = null;

            try
            {
                string strPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(strPath, NHCModifyEndpointName))
                {
                    ExeConfigurationFileMap exeConfigurationFile = new ExeConfigurationFileMap { ExeConfigFilename = strPath };

                    Configuration config = ConfigurationManager.OpenMappedExeConfiguration(exeConfigurationFile, ConfigurationUserLevel.None);

                    ConfigurationChannelFactory<INHCModifyManager> configChannelFactory = new ConfigurationChannelFactory<INHCModifyManager>(NHCModifyEndpointName, config, null);

                    string endPoint = EnvironmentHelper.Instance.Endpoints[NHCModifyEndpointName];
                    configChannelFactory.Endpoint.Address = new EndpointAddress(endPoint);
                    returnValue = configChannelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for ModifyEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }
        #endregion
        
        /// <summary>
        /// These getters read their keys without the ContainsKey check that
        /// GetFileFinishingEndpoint uses.
        /// </summary>
        internal String GetRailStationServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailStationsEndpointName];
        }
        internal String GetReportingServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailReportingEndpointName];
        }
        internal String GetRailResendTicketBookingServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailResendTicketBookingEndpointName];
        }
        

        /// <summary>
        /// Posts to the file-finishing URL and returns the service's boolean reply. False covers a
        /// "false" reply, any reply that is not a boolean, and a handled web error.
        /// </summary>
        public bool GetFileFinishingPlaceHolders()
        {
            return GetResponseFromService(GetFileFinishingEndpoint());
        }
        private string GetFileFinishingEndpoint()
        {
            string serverUrl = string.Empty;
            // A missing key leaves an empty URL, and that empty URL is still passed on to
            // WebRequest.Create.
            if (EnvironmentHelper.Instance.Endpoints.ContainsKey(FileFinishingEndpointName))
                serverUrl = EnvironmentHelper.Instance.Endpoints[FileFinishingEndpointName];

            return serverUrl;
        }
        private byte[] GenerateDataRequest()
        {
            // The POST body is empty, so ContentLength becomes zero.
            return new byte[] { };
        }
        private bool GetResponseFromService(string endpoint)
        {
            bool returnValue = false;

            try
            {
                string POSTresult = string.Empty;

                var httpWebRequest = (HttpWebRequest)WebRequest.Create(endpoint);

                byte[] postBytes = GenerateDataRequest();
                // The Authorization header holds the string exactly as TokenHelper returns it for
                // the JWTEndpoint URL. No scheme prefix is added here.
                string tokenString = TokenHelper.GenerateToken(EnvironmentHelper.Instance.Endpoints["JWTEndpoint"]);
                httpWebRequest.Headers.Add("Authorization", tokenString);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = postBytes.Length;

                // The body must be written and the request stream closed before GetResponse sends
                // the request.
                Stream requestStream = httpWebRequest.GetRequestStream();

                requestStream.Write(postBytes, 0, postBytes.Length);

                requestStream.Close();

                using (var streamReader = new StreamReader(httpWebRequest.GetResponse().GetResponseStream()))
                {
                    POSTresult = streamReader.ReadToEnd();
                }

                // TryParse accepts "true" or "false" in any letter case, ignoring surrounding
                // white space. For any other body it leaves returnValue false.
                if (bool.TryParse(POSTresult, out returnValue))
                {
                    returnValue = bool.Parse(POSTresult);
                }

                return returnValue;
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // A 401 reply returns false without any message. Any other web failure, including
                // a missing response, shows a message box and also ends with false.
                if (response != null && response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                {
                    returnValue = false;
                }
                else
                {
                    string message = $"There is an error in the Sign On Validation Service: {ex.Message}";

                    UIHelper.Instance.ShowMessageBox(message);
                }
            }
            catch (Exception ex)
            {
                // Errors other than web errors are rethrown as a plain Exception that carries only
                // the original message.
                throw new Exception(ex.Message);
            }

            return returnValue;
        }

        private bool EndpointExistInConfigurationFile(string filePath, string endpointName)
        {
            bool returnValue = false;

            try
            {
                XmlDocument doc = new XmlDocument();
                // Clearing XmlResolver stops the load from resolving external DTDs or entities.
                doc.XmlResolver = null;

                doc.Load(filePath);

                if (doc != null)
                {
                    XElement configFile = doc.DocumentElement.GetXElement();

                    // The attribute comparison ignores case. For example, "shopendpoint" matches
                    // ShopEndpoint.
                    if (configFile.Descendants("endpoint").Any() &&
                        configFile.Descendants("endpoint").Where(d => string.Equals((string)d.Attribute("bindingConfiguration"), endpointName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault() != null)
                    {
                        returnValue = true;
                    }
                    configFile = null;
                }
                doc = null;
            }
            catch (Exception)
            { }

            // Any failure while loading or reading the file, such as a missing or malformed file,
            // is swallowed and reported as false. The channel getters then throw their ENDVAL 01
            // exception.
            return returnValue;
        }
    }
}
