/*
 * Fetches unused-ticket records from a SOAP data service and turns them into ticket models. GetUtt
 * packs the request model into the service's positional RequestData, builds a channel from an
 * endpoint defined in a config file next to the assembly, and calls GetData. It parses the
 * returned text as XML and keeps each DATA element, optionally only those whose Flag matches the
 * request. Finally it drops tickets whose residual amount is above the requested amount. The class
 * holds no state, so each call opens and closes its own channel factory.
 */
namespace Fenvato.UnusedTicketProvider.Custom.Helpers
{
    using System;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.ServiceModel.Configuration;
    using System.Xml;
    using Fenvato.UnusedTicketGateway.Models;
    using Fenvato.UnusedTicketProvider.Custom.Models;
    using Fenvato.UnusedTicketProvider.Custom.UTTService;

    /// <summary>
    /// ValsanexHelper Class
    /// </summary>
    public class VALSANEXHelper
    {
        /// <summary>
        /// Gets the configuration file path.
        /// </summary>
        private static string ConfigFilePath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"Fenvato.UnusedTicketProvider.Custom.config");

        /// <summary>
        /// Gets the Utt.
        /// </summary>
        /// <param name="valsanexRequestModel">The VALSANEX request model.</param>
        /// <returns>UnusedTicketModel collection</returns>
        public static ObservableCollection<BaseUnusedTicketModel> GetUtt(VALSANEXRequestModel valsanexRequestModel)
        {
            ObservableCollection<BaseUnusedTicketModel> uttModelCollection = new ObservableCollection<BaseUnusedTicketModel>();

            var parameters = prepareWebServiceParameters(valsanexRequestModel);

            // Mapping ExeConfigFilename loads the named file instead of the host application's own
            // config, so the endpoint and binding settings must be defined there.
            var exeMap = new ExeConfigurationFileMap { ExeConfigFilename = ConfigFilePath };

            // Get the configuration from the config file beside the assembly.
            var configFile = ConfigurationManager.OpenMappedExeConfiguration(exeMap, ConfigurationUserLevel.None);

            // The endpoint name must match a client endpoint in that config file; passing null for
            // the address means the endpoint's configured address is used.
            ConfigurationChannelFactory<IDataAccess> channelFactory = new ConfigurationChannelFactory<IDataAccess>("BasicHttpBinding_IDataAccess", configFile, null);
            string result;
            try
            {
                // Line breaks are removed from the payload before it is parsed as XML.
                result = channelFactory.CreateChannel().GetData(parameters).Results.Replace("\r\n", string.Empty);
                // The factory is closed only after a successful call.
                channelFactory.Close();
            }
            catch
            {
                // On any failure the factory is aborted rather than closed, and the bare throw
                // rethrows the original exception with its stack trace intact.
                channelFactory.Abort();
                throw;
            }

            // With a null resolver, no external DTDs or entities are fetched while parsing.
            XmlDocument xmlDocument = new XmlDocument { XmlResolver = null };
            xmlDocument.LoadXml(result);

            // The payload carries its records as escaped text. Setting InnerXml re-parses the
            // unescaped string, so "&lt;DATA&gt;" becomes a real DATA element that
            // GetElementsByTagName can find. If the unescaped text is not well-formed, this
            // throws.
            xmlDocument.InnerXml = xmlDocument.InnerXml.Replace("&lt;", "<").Replace("&gt;", ">");

            foreach (XmlNode xmlNode in xmlDocument.GetElementsByTagName("DATA"))
            {
                // With no FlagType every DATA row is kept. Otherwise a row is kept only if its
                // Flag text equals FlagType.ToString() exactly, case included. The XmlNode indexer
                // returns null for a missing child, so a row without any of these elements throws.
                if (valsanexRequestModel.FlagType == null)
                {
                    uttModelCollection.Add(new VALSANEXUnusedTicketModel
                    {
                        TicketNumber = xmlNode["TktNum"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        PurchaseDateTime = xmlNode["purchdt"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        FOPFare = xmlNode["ResidualAmt"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        Carrier = xmlNode["Carrier"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        ExpirationDate = xmlNode["ExpDate"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        RecordLocator = xmlNode["Carrier"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        TypeId = xmlNode["TktTypeID"].InnerXml.ToString(CultureInfo.InvariantCulture),
                    });
                }
                else if (xmlNode["Flag"].InnerXml.ToString(CultureInfo.InvariantCulture).Equals(valsanexRequestModel.FlagType.ToString(), StringComparison.InvariantCulture))
                {
                    uttModelCollection.Add(new VALSANEXUnusedTicketModel
                    {
                        TicketNumber = xmlNode["TktNum"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        PurchaseDateTime = xmlNode["purchdt"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        FOPFare = xmlNode["ResidualAmt"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        Carrier = xmlNode["Carrier"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        ExpirationDate = xmlNode["ExpDate"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        RecordLocator = xmlNode["Carrier"].InnerXml.ToString(CultureInfo.InvariantCulture),
                        TypeId = xmlNode["TktTypeID"].InnerXml.ToString(CultureInfo.InvariantCulture),
                    });
                }
            }

            // The amount filter runs after the flag filter and returns a new collection that
            // replaces the one built above.
            uttModelCollection = InternalFilterByAmount(uttModelCollection, valsanexRequestModel);

            return uttModelCollection;
        }

        /// <summary>
        /// Internals the filter by amount.
        /// </summary>
        /// <param name="uttCollection">The utt collection.</param>
        /// <param name="valsanexRequestModel">The VALSANEX request model.</param>
        /// <returns>
        /// UnusedTicketModel collection
        /// </returns>
        private static ObservableCollection<BaseUnusedTicketModel> InternalFilterByAmount(ObservableCollection<BaseUnusedTicketModel> uttCollection, VALSANEXRequestModel valsanexRequestModel)
        {
            // Removals go to this copy while the loop walks the original, so the enumerated
            // collection is never modified during iteration.
            ObservableCollection<BaseUnusedTicketModel> filteredCollection = new ObservableCollection<BaseUnusedTicketModel>(uttCollection);

            foreach (var item in uttCollection)
            {
                double ticketFopFare = 0;
                double requestAmount = 0;

                // AllowDecimalPoint with the invariant culture accepts only digits and a '.'
                // separator. "1,250.00", a sign or surrounding spaces make parsing fail, and then
                // the ticket is kept.
                if (double.TryParse(item.FOPFare, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out ticketFopFare) &&
                    double.TryParse(valsanexRequestModel.Amount, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out requestAmount))
                {
                    // Only a fare strictly greater than the requested amount is removed. For
                    // example, a fare of 250.00 against an amount of 200 is removed, while 200.00
                    // against 200 stays.
                    if (ticketFopFare > requestAmount)
                    {
                        filteredCollection.Remove(item);
                    }
                }
            }

            return filteredCollection;
        }

        /// <summary>
        /// Prepares the web service parameters into a RequestData object.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>RequestData object</returns>
        private static RequestData prepareWebServiceParameters(VALSANEXRequestModel parameters)
        {
            // A null model yields a RequestData with every property left at its default.
            if (parameters == null)
            {
                return new RequestData();
            }

            // The service takes positional parameters. Parameter1 to Parameter12 carry the request
            // fields, and Parameter13 to Parameter40 are sent as empty strings rather than left
            // unset.
            return new RequestData
            {
                CD = parameters.CD,
                Parameter1 = parameters.AgentID,
                Parameter10 = parameters.FinishScript,
                Parameter11 = parameters.Amount,
                Parameter12 = parameters.PageNumber,
                Parameter13 = string.Empty,
                Parameter14 = string.Empty,
                Parameter15 = string.Empty,
                Parameter16 = string.Empty,
                Parameter17 = string.Empty,
                Parameter18 = string.Empty,
                Parameter19 = string.Empty,
                Parameter2 = parameters.PNRLocator,
                Parameter20 = string.Empty,
                Parameter21 = string.Empty,
                Parameter22 = string.Empty,
                Parameter23 = string.Empty,
                Parameter24 = string.Empty,
                Parameter25 = string.Empty,
                Parameter26 = string.Empty,
                Parameter27 = string.Empty,
                Parameter28 = string.Empty,
                Parameter29 = string.Empty,
                Parameter3 = parameters.CustomerID,
                Parameter30 = string.Empty,
                Parameter31 = string.Empty,
                Parameter32 = string.Empty,
                Parameter33 = string.Empty,
                Parameter34 = string.Empty,
                Parameter35 = string.Empty,
                Parameter36 = string.Empty,
                Parameter37 = string.Empty,
                Parameter38 = string.Empty,
                Parameter39 = string.Empty,
                Parameter4 = parameters.TravelerName,
                Parameter40 = string.Empty,
                Parameter5 = parameters.OBTID,
                Parameter6 = parameters.Carrier1,
                Parameter7 = parameters.Carrier2,
                Parameter8 = parameters.Carrier3,
                Parameter9 = parameters.LineOfBusiness,
                SP = parameters.SP,
            };
        }
    }
}
