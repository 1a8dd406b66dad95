/*
 * Builds WCF client proxies for the rules, shopping broker, markup and non-host-content services,
 * and gets rail and file-finishing service URLs from the environment's endpoint table. It also
 * makes a JSON POST to the file-finishing service and reads the reply as a boolean. Each proxy
 * getter first checks that the mapped configuration file has a matching endpoint element. It then
 * loads that file, builds a channel factory from it, replaces the address with the one in
 * EnvironmentHelper's Endpoints, and returns a new channel. RailParseHelper is a lazily created
 * singleton. It turns a low-cost fare response into a PriceLCCResp XML element and narrows rail
 * search legs to time windows set by modifiers left in CoreHelper's general storage.
 */
using GallaDor.Environment;
using System;
using System.Net;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Linq;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.ShoppingBroker.Extensions;
using Fenvato.TravelData.ShoppingBroker.Helpers.TokenJWT;
using Fenvato.TravelData.ShoppingBroker.LccPriceBookService;
using Fenvato.TravelData.ShoppingBroker.LccReportingService;
using Fenvato.TravelData.ShoppingBroker.LccShopService;
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using Fenvato.TravelData.ShoppingBroker.MarkupService;
using Fenvato.TravelData.ShoppingBroker.RulesService;
using Fenvato.TravelData.ShoppingBroker.ShoppingBrokerService;
using Fenvato.TravelData.ShoppingBroker.NhcCancelRefundService;
using Fenvato.TravelData.ShoppingBroker.NhcModifyService;
using System.IO;
using Fenvato.TravelData.ShoppingBroker.Models;
using RailExtraDataContainer = Fenvato.TravelData.ContentBroker.Models.Rail.RailExtraDataContainer;

namespace Fenvato.TravelData.ShoppingBroker.Helpers
{
    /// <summary>
    /// Holds no instance state, so every getter call reads the configuration file again and builds
    /// a new channel factory. Nothing is cached or shared between calls, and the returned channels
    /// are not closed here.
    /// </summary>
    class ProxyHelper
    {
        /// <summary>
        /// Each name serves two purposes: it is matched against endpoint elements in the
        /// configuration file, and it is used as a key into EnvironmentHelper.Instance.Endpoints,
        /// which supplies the URL actually used.
        /// </summary>
        private const string RulesEndpointName = "RulesEndpoint";


        private const string ShoppingBrokerEndpointName = "ShoppingBrokerEndpoint";

        private const string MarkupEndpointName = "MarkupEndpoint";
        private const string NHCShopEndpointName = "ShopEndpoint";
        private const string NHCPriceBookEndpointName = "PriceBookEndpoint";
        private const string NHCReportingEndpointName = "ReportingEndpoint";
        private const string NHCPrePayEndpointName = "PrePayEndpoint";
        private const string NHCCancelRefundEndpointName = "CancelRefundEndpoint";
        private const string NHCModifyEndpointName = "ModifyEndpoint";
        /// <summary>
        /// The three rail names and the file-finishing name are only used as keys into the
        /// environment endpoint table. They are never checked against the configuration file.
        /// </summary>
        private const string NHCRailStationsEndpointName = "RailStationsEndpoint";
        private const string NHCRailReportingEndpointName = "ReportingService";
        private const string NHCRailResendTicketBookingEndpointName = "ResendTicketEndpoint";        
        private const string FileFinishingEndpointName = "FileFinishingEndpoint";
        /// <summary>
        /// Get the Rules proxy client
        /// </summary>
        /// <returns>IShoppingBrokerRules proxy client</returns>
        internal IShoppingBrokerRules GetRulesProxyClient()
        {
            IShoppingBrokerRules proxyClient = null;

            try
            {
                // The existence check comes before the file is opened as a configuration. A
                // missing or unreadable file therefore ends up in the ENDVAL 01 exception below
                // rather than failing inside the channel factory.
                var configPath = Tools.GetConfigFilePath();
                if (this.EndpointExistInConfigurationFile(configPath, RulesEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    // Mapping the file as an exe configuration lets the channel factory read its
                    // system.serviceModel section in place of the running application's own
                    // configuration.
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    // The null remote address means the factory takes the address from the
                    // configuration. That address is then overwritten on the next statements.
                    var channelFactory = new ConfigurationChannelFactory<IShoppingBrokerRules>(
                        RulesEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[RulesEndpointName];
                    // The environment table wins over the address in the configuration file. The
                    // file only has to supply the binding and behaviour settings.
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    // EndpointExistInConfigurationFile returns false on any load or parse error as
                    // well as on a missing element, so all of those cases land here.
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for RulesEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }

        /// <summary>
        /// To get the Shopping Broker proxy client
        /// </summary>
        /// <returns>IXmlSelectSoap interface</returns>
        internal IXmlSelectSoap GetShoppingBrokerClient()
        {
            // Same steps as GetRulesProxyClient, producing an IXmlSelectSoap channel for the
            // ShoppingBrokerEndpoint entry.
            IXmlSelectSoap proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (this.EndpointExistInConfigurationFile(configPath, ShoppingBrokerEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<IXmlSelectSoap>(
                        ShoppingBrokerEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[ShoppingBrokerEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for ShoppingBrokerEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }

        /// <summary>
        /// To get the Markup proxy client
        /// </summary>
        /// <returns>IMarkup interface</returns>
        internal IMarkup GetMarkupProxyClient()
        {
            // Same steps as GetRulesProxyClient, producing an IMarkup channel for the
            // MarkupEndpoint entry.
            IMarkup proxyClient = null;

            try
            {
                string configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, MarkupEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<IMarkup>(
                        MarkupEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[MarkupEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for MarkupEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return proxyClient;
        }

        #region Non Host Content

        /// <summary>
        /// Same steps as GetRulesProxyClient, producing an ILCCShopManager channel for the
        /// ShopEndpoint entry.
        /// </summary>
        internal ILCCShopManager GetNonHostContentShopProxyClient()
        {
            ILCCShopManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, NHCShopEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<ILCCShopManager>(
                        NHCShopEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCShopEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for ShopEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }

        /// <summary>
        /// Same steps as GetRulesProxyClient, producing an ILCCPriceBookManager channel for the
        /// PriceBookEndpoint entry.
        /// </summary>
        internal ILCCPriceBookManager GetPriceBookProxyClient()
        {
            ILCCPriceBookManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, NHCPriceBookEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<ILCCPriceBookManager>(
                        NHCPriceBookEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCPriceBookEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for PriceBookEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }

        /// <summary>
        /// Same steps as GetRulesProxyClient, producing an ILCCReportingManager channel for the
        /// ReportingEndpoint entry.
        /// </summary>
        internal ILCCReportingManager GetReportingProxyClient()
        {
            ILCCReportingManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, NHCReportingEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<ILCCReportingManager>(
                        NHCReportingEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCReportingEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for ReportingEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }

        /// <summary>
        /// Same steps as GetRulesProxyClient, producing a pre-pay manager channel for the
        /// PrePayEndpoint entry.
        /// </summary>
        internal Fenvato.TravelData.ShoppingBroker.LccPrePayService.ILCCPrePayManager GetPrePayProxyClient()
        {
            Fenvato.TravelData.ShoppingBroker.LccPrePayService.ILCCPrePayManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, NHCPrePayEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };
                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<Fenvato.TravelData.ShoppingBroker.LccPrePayService.ILCCPrePayManager>(
                        NHCPrePayEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCPrePayEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
                }
                else
                {
                    throw new Exception("ENDVAL 01 - No endpoint information included in the configuration file for PrePayEndpoint");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return proxyClient;
        }


        /// <summary>
        /// Same steps as GetRulesProxyClient, producing an INHCRefundManager channel for the
        /// CancelRefundEndpoint entry.
        /// </summary>
        internal INHCRefundManager GetCancelRefundProxyClient()
        {
            INHCRefundManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if (EndpointExistInConfigurationFile(configPath, NHCCancelRefundEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };

                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<INHCRefundManager>(
                        NHCCancelRefundEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCCancelRefundEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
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

            return proxyClient;
        }
        /// <summary>
        /// Same steps as GetRulesProxyClient, producing an INHCModifyManager channel for the
        /// ModifyEndpoint entry.
        /// </summary>
        internal INHCModifyManager GetModifyProxyclient()
        {
            INHCModifyManager proxyClient = null;

            try
            {
                var configPath = Tools.GetConfigFilePath();
                if(EndpointExistInConfigurationFile(configPath, NHCModifyEndpointName))
                {
                    var exeConfigurationFileMap = new ExeConfigurationFileMap
                    {
                        ExeConfigFilename = configPath
                    };

                    var config = ConfigurationManager.OpenMappedExeConfiguration(
                        exeConfigurationFileMap,
                        ConfigurationUserLevel.None);
                    var channelFactory = new ConfigurationChannelFactory<INHCModifyManager>(
                        NHCModifyEndpointName,
                        config,
                        null);
                    // URL connection
                    var endpointAddress = EnvironmentHelper.Instance.Endpoints[NHCModifyEndpointName];
                    channelFactory.Endpoint.Address = new System.ServiceModel.EndpointAddress(endpointAddress);
                    proxyClient = channelFactory.CreateChannel();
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

            return proxyClient;
        }
        #endregion

        /// <summary>
        /// Returns the raw URL without any configuration-file check. Whatever the Endpoints indexer
        /// does with a missing key reaches the caller directly.
        /// </summary>
        internal string GetRailStationServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailStationsEndpointName];
        }

        internal string GetRailReportingServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailReportingEndpointName];
        }

        internal string GetRailResendTicketBookingServiceEndPoint()
        {
            return EnvironmentHelper.Instance.Endpoints[NHCRailResendTicketBookingEndpointName];
        }

        /// <summary>
        /// Posts an empty JSON body to the file-finishing endpoint and returns the service's
        /// boolean reply. The result is false on an unauthorized response or a handled web error.
        /// </summary>
        public bool GetFileFinishingPlaceHolders()
        {            
            return GetResponseFromService(GetFileFinishingEndpoint());
        }

        private string GetFileFinishingEndpoint()
        {
            string endpoint = string.Empty;
            // The ContainsKey guard turns a missing entry into an empty string instead of an
            // indexer failure. An empty URL then makes WebRequest.Create throw a non-web
            // exception, which GetResponseFromService rethrows as a plain Exception.
            if (EnvironmentHelper.Instance.Endpoints.ContainsKey(FileFinishingEndpointName))
            {
                endpoint = EnvironmentHelper.Instance.Endpoints[FileFinishingEndpointName];
            }
            return endpoint;
        }

        /// <summary>
        /// The request body is always zero bytes, so the POST carries no content and ContentLength
        /// is 0.
        /// </summary>
        private byte[] GenerateDataRequest()
        {
            return new byte[] { };
        }

        /// <summary>
        /// Sends an authorized POST and reads the whole response body as text. Only "true" or
        /// "false" (case-insensitive, surrounding spaces allowed) give a meaningful value; any
        /// other text leaves the result false.
        /// </summary>
        private bool GetResponseFromService(string endpoint)
        {
            var responseValue = false;

            try
            {
                string responseMessage = string.Empty;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endpoint);
                byte[] data = GenerateDataRequest();
                // A token is produced from the JWTEndpoint entry on every call and sent as the raw
                // Authorization header value, with no scheme prefix.
                string token = TokenHelper.GenerateToken(EnvironmentHelper.Instance.Endpoints["JWTEndpoint"]);

                request.Headers.Add("Authorization", token);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.ContentLength = data.Length;

                // The body has to be written and the request stream closed before GetResponse is
                // called, because the request is only sent once the declared content length has
                // been supplied.
                Stream stream = request.GetRequestStream();
                stream.Write(data, 0, data.Length);
                stream.Close();

                using (var streamReader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream()))
                {
                    responseMessage = streamReader.ReadToEnd();
                }
                // A failed TryParse sets responseValue to false, so for example a body of "yes"
                // returns false rather than throwing.
                if(bool.TryParse(responseMessage, out responseValue))
                {
                    responseValue = bool.Parse(responseMessage);
                }
                return responseValue;
            }
            catch (WebException exc)
            {
                // A 401 reply is treated as a plain negative answer with no message. Any other web
                // failure, including one with no response such as a timeout, shows a message box
                // and then falls through to return false.
                var response = exc.Response as HttpWebResponse;
                if (response != null)
                {                    
                    if (response.StatusCode.Equals(HttpStatusCode.Unauthorized))
                    {
                        responseValue = false;
                        return responseValue;
                    }
                }
                var message = string.Concat("There is an error in the Sign On Validation Service: ", exc.Message);
                UIHelper.Instance.ShowMessageBox(message);
            }
            catch(Exception ex)
            {
                // Any non-web failure is rethrown as a new Exception that keeps only the original
                // message.
                throw new Exception(ex.Message);
            }
            return responseValue;           
            
        }
        /// <summary>
        /// Reports whether the XML file at filePath has any endpoint element whose
        /// bindingConfiguration attribute equals endpointName, ignoring case. The endpoint's name
        /// attribute is not considered. For example, bindingConfiguration="rulesendpoint" matches
        /// "RulesEndpoint".
        /// </summary>
        private bool EndpointExistInConfigurationFile(string filePath, string endpointName)
        {
            var itemExist = false;
            try
            {
                // Setting XmlResolver to null stops the loader from fetching external DTDs or
                // entities referenced by the file.
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(filePath);
                if (doc != null)
                {
                    var xDoc = doc.DocumentElement.GetXElement();
                    // Elements named endpoint are searched at any depth, and elements without a
                    // bindingConfiguration attribute are skipped rather than causing a null
                    // dereference.
                    if (xDoc.Descendants("endpoint").Any())
                    {
                        var firstOrDefault = (from d in xDoc.Descendants("endpoint")
                                              where d.Attribute("bindingConfiguration") != null &&
                                                    d.Attribute("bindingConfiguration").Value.Equals(endpointName, StringComparison.InvariantCultureIgnoreCase)
                                              select d).FirstOrDefault();

                        if (firstOrDefault != null)
                        {
                            itemExist = true;
                        }
                    }
                    // Clean up 
                    xDoc = null;
                }
                // Clean up 
                doc = null;
            }
            catch (Exception)
            {
            }

            // The empty catch means a missing file, bad XML or any other load error is reported as
            // false, never as an exception.
            return itemExist;
        }

    }
    /// <summary>
    /// Turns a low-cost fare response into price XML for one selected offer, and adjusts rail
    /// search legs to arrival time windows taken from general storage.
    /// </summary>
    public class RailParseHelper
    {
        #region Private Helper Methods

        private static readonly object padlock = new object();

        private static RailParseHelper instance;

        /// <summary>
        /// Double-checked locking: the outer null test avoids taking the lock once the instance
        /// exists, and the inner test stops two threads that both passed the outer test from
        /// creating two instances.
        /// </summary>
        public static RailParseHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new RailParseHelper();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns a PriceLCCResp element. It contains an empty LCCBookingRef and a Price block
        /// only when some fare quote holds the offer; otherwise the element is returned empty.
        /// </summary>
        public XElement ParseLowCostFareResponseToXElement(LowCostFareResponse response, string offerID, string searchId)
        {
            XElement objXElement = new XElement("PriceLCCResp");
            XElement bookingInfo;
            // Picks the first fare quote having any fare whose rail extra data carries an OfferID
            // token equal to offerID, ignoring case. A null or empty FareQuotes list skips the
            // search and yields the empty result.
            var selectedResponse = response.FareQuotes == null || !response.FareQuotes.Any() ? null :
                response.FareQuotes.FirstOrDefault(x => x.Fares.Any(y => HasMatchingFares(y.ExtraDataContainer as RailExtraDataContainer, offerID)));

            if (selectedResponse != null)
            {
                bookingInfo = new XElement("LCCBookingRef");
                objXElement.Add(bookingInfo);

                var priceInfo = new XElement("Price");
                // If a total is null, SetElementValue adds no child element, so that price field
                // is simply absent from the output.
                priceInfo.SetElementValue("GrandTotal", selectedResponse.TotalFareAmount);
                priceInfo.SetElementValue("FareTax", selectedResponse.TotalTaxAmount);
                priceInfo.SetElementValue("FareBase", selectedResponse.TotalBaseFareAmount);
                priceInfo.SetElementValue("FareTotal", selectedResponse.TotalBaseFareAmount);
                priceInfo.SetElementValue("Currency", selectedResponse.TotalFareCurrency);
                var priceNode = new XElement("PriceBreakDown");

                var grandTotal = new XElement("Item");
                grandTotal.SetAttributeValue("TotalAmount", selectedResponse.TotalFareAmount);
                // The per-passenger amount is always written as "0.00". Only the total carries the
                // real fare.
                grandTotal.SetAttributeValue("PerPaxAmount", "0.00");
                grandTotal.SetAttributeValue("DisplayText", "Grand Total");
                grandTotal.SetAttributeValue("Currency", selectedResponse.TotalFareCurrency);
                grandTotal.SetAttributeValue("Type", "GrandTotal");
                grandTotal.SetAttributeValue("Code", "GrandTotal");
                priceNode.Add(grandTotal);

                // Adds one TaxBreakDown per entry in FareList, recording the requested passenger
                // type and passenger count. These entries carry no tax amounts.
                foreach (var fare in selectedResponse.FareList)
                {
                    var taxInfo = new XElement("TaxBreakDown");
                    taxInfo.SetAttributeValue("Type", fare.RequestedPassengerType);
                    taxInfo.SetAttributeValue("Count", fare.NumberOfPassengers);
                    priceNode.Add(taxInfo);
                }

                priceInfo.Add(priceNode);
                objXElement.Add(priceInfo);
            }

            return objXElement;
        }

        /// <summary>
        /// True when any low-cost token is named OfferID (case-insensitive) and its value equals
        /// offerID (case-insensitive).
        /// </summary>
        private bool HasMatchingFares(RailExtraDataContainer extraDataContainer, string offerID)
        {
            return extraDataContainer.TokenAry.LowCostTokens.Any(x => x.LccTokenName.Equals("OfferID", StringComparison.InvariantCultureIgnoreCase) &&
                x.LccTokenValue.Equals(offerID, StringComparison.InvariantCultureIgnoreCase));
        }

        #endregion
        /// <summary>
        /// Applies stored arrival-time modifiers to every leg of the request, then clears both
        /// storage entries so the next search covers the whole day.
        /// </summary>
        public void AddDepartureArrivalTimeFilter(ref LowCostFareSearch Request)
        {
            // The itinerary modifier is a single string for all legs. The legs modifier is a List
            // of strings read by leg index, one per entry in Routing.
            var itineraryModifier = CoreHelper.Instance.GetObjectFromGeneralStorage(Fenvato.TravelData.ShoppingBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER);
            var legsModifiers = CoreHelper.Instance.GetObjectFromGeneralStorage(Fenvato.TravelData.ShoppingBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS);
            
            if ((itineraryModifier != null && itineraryModifier.ToString() != string.Empty) ||
                ((legsModifiers != null) && ((List<string>)legsModifiers).Any()))
           {                
                
                // A non-empty itinerary modifier takes precedence, and the per-leg list is then
                // ignored even if it has entries.
                if (itineraryModifier != null && itineraryModifier.ToString() != string.Empty)
                {
                    for (int i = 0; i < Request.Routing.Count; i++)
                    {
                        Request.Routing[i] = CalculateTimeSpan(Request.Routing[i], itineraryModifier.ToString(), true);
                    }
                }
                else
                {
                    for (int i = 0; i < Request.Routing.Count; i++)
                    {
                        // Legs whose list entry is null or empty keep their existing time window.
                        if (!string.IsNullOrEmpty(((List<string>)legsModifiers)[i]))
                        {
                            Request.Routing[i] = CalculateTimeSpan(Request.Routing[i], ((List<string>)legsModifiers)[i], true);
                        }
                    }
                }
                
            }
            // recover complete day run
            CoreHelper.Instance.RemoveGeneralStorageFor(Fenvato.TravelData.ShoppingBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER);
            // This removal runs whether or not any modifier was applied, so stored modifiers
            // affect one request only.
            CoreHelper.Instance.RemoveGeneralStorageFor(Fenvato.TravelData.ShoppingBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS);
        }
        /// <summary>
        /// Sets TimeWindowStart, TimeWindowEnd and Time on the leg from a modifier code, and
        /// returns that same leg. Arrivals set the end of the window; departures set the start.
        /// </summary>
        private Fenvato.TravelData.Search.AirAvailabilitySearch CalculateTimeSpan(Fenvato.TravelData.Search.AirAvailabilitySearch routing, string itineraryModifier, bool calculateForArrivals)
        {
            var Route = routing;
            // Midnight on the departure date. It is used only for its time of day, which is 00:00.
            DateTime dateDefault = new DateTime(Route.DepartureDate.Year, Route.DepartureDate.Month, Route.DepartureDate.Day, 0, 0, 0);
            int hour;
            switch (itineraryModifier)
            {
                // MORN with arrivals gives a window of 00:00 to 12:00. Without arrivals,
                // AddHours(-12) lands on noon of the previous day, so the window is written as
                // start 12:00 and end 00:00.
                case "MORN":
                    if (calculateForArrivals)
                    {
                        Route.TimeWindowEnd = dateDefault.AddHours(12).TimeOfDay;
                        Route.Time = dateDefault.TimeOfDay;
                        Route.TimeWindowStart = dateDefault.TimeOfDay;
                    }
                    else
                    {
                        Route.TimeWindowEnd = dateDefault.TimeOfDay;
                        Route.Time = dateDefault.TimeOfDay;
                        Route.TimeWindowStart = dateDefault.AddHours(-12).TimeOfDay;
                    }
                    break;
                // EVE sets the same 00:00 to 23:59 window as a whole day, whichever direction is
                // asked for.
                case "EVE":
                    Route.TimeWindowEnd = new DateTime(dateDefault.Year, dateDefault.Month, dateDefault.Day, 23, 59, 00).TimeOfDay;
                    Route.Time = dateDefault.TimeOfDay;
                    Route.TimeWindowStart = dateDefault.TimeOfDay;
                    break;
                case "ANY":                    
                    Route.TimeWindowEnd = new DateTime(dateDefault.Year, dateDefault.Month, dateDefault.Day, 23, 59, 00).TimeOfDay;
                    Route.Time = dateDefault.TimeOfDay;
                    // ANY covers the whole day, except that when the departure date is today the
                    // window starts at the current time of day.
                    Route.TimeWindowStart = dateDefault.Date == DateTime.Now.Date ? DateTime.Now.TimeOfDay : new DateTime(dateDefault.Year, dateDefault.Month, dateDefault.Day, 0, 0, 0).TimeOfDay;
                    break;
                default:
                    hour = 0;

                    if (!string.IsNullOrEmpty(itineraryModifier))
                    {
                        // Reads the hour from the code. With a dot, the two characters after the
                        // first are taken (".05P" gives "05"). Without a dot, the first two
                        // characters are taken when the code is longer than two ("10P" gives
                        // "10"); otherwise the whole code is used ("7" gives 7).
                        var x = itineraryModifier.Contains('.') ? (itineraryModifier.Length > 2 ? itineraryModifier.Substring(1, 2) : itineraryModifier.Substring(1, 1)) :
                                                        (itineraryModifier.Length > 2 ? itineraryModifier.Substring(0, 2) : itineraryModifier);
                        hour = int.Parse(x, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    
                    // A trailing P adds 12 hours, and 24 wraps to 0. For example, "10P" gives 22,
                    // while "12P" gives 24 and becomes 0, which is midnight.
                    if (itineraryModifier.EndsWith("P", StringComparison.Ordinal)) { hour += 12; }
                    if (hour == 24) { hour = 0; }
                    
                    dateDefault = new DateTime(Route.DepartureDate.Year, Route.DepartureDate.Month, Route.DepartureDate.Day, 0, 0, 0); ;
                    Route.TimeWindowStart = dateDefault.TimeOfDay;
                    Route.Time = dateDefault.TimeOfDay;

                    // The adjusted hour must be between 0 and 23, or this DateTime constructor
                    // throws. For example, "13P" gives 25.
                    var timeOfDay = new DateTime(dateDefault.Year, dateDefault.Month, dateDefault.Day, hour, 0, 00).TimeOfDay;

                    // For arrivals the window runs from 00:00 to the parsed hour, so "10P" gives
                    // 00:00 to 22:00. Otherwise it runs from the parsed hour to 23:59.
                    if (calculateForArrivals)
                    {
                        Route.TimeWindowEnd = timeOfDay;
                    }
                    else
                    {
                        Route.TimeWindowStart = timeOfDay;
                        Route.TimeWindowEnd = new DateTime(dateDefault.Year, dateDefault.Month, dateDefault.Day, 23, 59, 00).TimeOfDay;
                    }
                    break;
            }
            return Route;
        }
    }
}
