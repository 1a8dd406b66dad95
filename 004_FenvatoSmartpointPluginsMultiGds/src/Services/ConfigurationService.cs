/*
 * Keeps per-connection settings for GDS connections in an XML file under the user's local
 * application data folder, along with an in-memory list that mirrors it. The constructor fixes the
 * file paths, fills the two language lists, writes a default file when none exists, loads the file
 * into the list and then appends nodes for available connections not yet in it. Connections are
 * matched by their Description throughout, so that string links file entries to available
 * connection types. Callers read copies through the Clone-based getters and replace the whole file
 * through SaveConfiguration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    public class ConfigurationService : IConfigurationService
    {
        /// <summary>
        /// Supplies the available connection types read during construction and the channel for
        /// agent alerts.
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;
        private string connectionSettingsFilePath;
        /// <summary>
        /// Ends with the separator carried by the relative part of the path; SaveSettingsFile
        /// creates this folder on demand.
        /// </summary>
        private string connectionSettingsFolderPath;
        /// <summary>
        /// Mirrors the file in memory: LoadConfiguration and SaveConfiguration replace it and
        /// UpdateConnections appends to it. It is not null after construction, because
        /// LoadConfiguration assigns an empty list before reading.
        /// </summary>
        private List<MultiGdsConnectionType> configuredConnections { get; set; }

        public ConfigurationService(ISmartpointCoreService smartpointCoreService)
        {
            this.smartpointCoreService = smartpointCoreService;

            // Paths come first because every later step reads or writes the settings file.
            SetConfigurationPaths();

            // Languages are loaded before LoadConfiguration because converting a node looks up its
            // stored keys in these lists.
            LoadPrimaryLanguages();
            LoadSecondaryLanguages();

            // On a first run the file is seeded from the available connections, so
            // LoadConfiguration finds a file to read.
            if (!File.Exists(connectionSettingsFilePath))
            {
                CreateDefaultConfiguration();
            }

            LoadConfiguration();
            // Runs after loading because it compares against configuredConnections to find
            // available connections that have no entry yet.
            UpdateConnections();
        }

        /// <summary>
        /// Each pair holds a language key, which is what the file stores, and a display text from
        /// resources.
        /// </summary>
        public List<KeyValuePair<string, string>> PrimaryCrypticLanguages { get; set; }

        public List<KeyValuePair<string, string>> SecondaryCrypticLanguages { get; set; }

        public void SaveConfiguration(List<MultiGdsConnectionType> currentConnections)
        {
            // A null or empty list writes nothing and keeps the cached list, so this method cannot
            // save a file with no connections.
            if (currentConnections != null && currentConnections.Any())
            {
                // The file is rebuilt from the given list alone, so entries not in the list are
                // dropped from disk.
                var rootNode = new XElement("ConnectionPreferences");
                foreach (var connection in currentConnections)
                {
                    var connectionNode = CreateConnectionNode(connection);
                    rootNode.Add(connectionNode);
                }

                SaveSettingsFile(rootNode);
                // A new list is stored, so later Add or Remove calls on the caller's list leave
                // the cache unchanged, though the elements are the same objects.
                configuredConnections = new List<MultiGdsConnectionType>(currentConnections);
            }
        }

        public List<MultiGdsConnectionType> GetClonedConfiguredConnections()
        {
            // Applies Clone to every element and returns a fresh list of the results rather than
            // the cached instances.
            return configuredConnections.Select(c => c.Clone()).ToList();
        }

        public MultiGdsConnectionType GetGdsPrimaryConnection(Gds connectionGds)
        {
            // Takes the first entry for the Gds that is flagged primary, so if the file held
            // several primaries for one Gds, the earliest in file order wins.
            var connection = configuredConnections.FirstOrDefault(c => c.Connection.Gds == connectionGds && c.IsPrimaryConnection);
            if (connection == null)
            {
                return null;
            }

            return connection.Clone();
        }

        public MultiGdsConnectionType GetClonedConnection(ConnectionType connection)
        {
            // Looks up by Description only, the same key LoadConfiguration and UpdateConnections
            // use, so two connection types that share a description resolve to the first one
            // stored.
            var configuredConnection = configuredConnections.FirstOrDefault(c => c.Connection.Description.Equals(connection.Description));
            if (configuredConnection == null)
            {
                return null;
            }

            return configuredConnection.Clone();
        }

        private void SetConfigurationPaths()
        {
            var appData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var deltaPath = @"Fenvato\0035.00.MultiGdsConnectionSettings\";
            var fileName = "MultiGdsConnectionSettings.xml";
            // string.Normalize applies Unicode normalization, not path cleanup.
            connectionSettingsFolderPath = Path.Combine(appData, deltaPath).Normalize();
            connectionSettingsFilePath = Path.Combine(appData, deltaPath, fileName).Normalize();
        }

        private void LoadPrimaryLanguages()
        {
            // Default entries written by CreateDefaultConfiguration and UpdateConnections use
            // Gds.ToCode() as the primary key, so that code has to equal one of these keys for the
            // entry to load.
            PrimaryCrypticLanguages = new List<KeyValuePair<string, string>>();
            PrimaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_G, Fenvato.Smartpoint.Properties.NonLocalizableResources.ELSAVAN));
            PrimaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_V, Fenvato.Smartpoint.Properties.NonLocalizableResources.APOLLO));
        }

        private void LoadSecondaryLanguages()
        {
            SecondaryCrypticLanguages = new List<KeyValuePair<string, string>>();
            // The first entry has an empty key, which matches the empty SecondaryCrypticLanguage
            // written for new connections, so default entries resolve to it.
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(string.Empty, Fenvato.Smartpoint.Properties.NonLocalizableResources.NOT_USE));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_G, Fenvato.Smartpoint.Properties.NonLocalizableResources.ELSAVAN));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_V, Fenvato.Smartpoint.Properties.NonLocalizableResources.APOLLO));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_P, Fenvato.Smartpoint.Properties.NonLocalizableResources.WORLDSPAN));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_A, Fenvato.Smartpoint.Properties.NonLocalizableResources.AMADEUS));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_S, Fenvato.Smartpoint.Properties.NonLocalizableResources.SABRE));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_B, Fenvato.Smartpoint.Properties.NonLocalizableResources.ABACUS));
            SecondaryCrypticLanguages.Add(new KeyValuePair<string, string>(Fenvato.Smartpoint.Properties.NonLocalizableResources.NUMBER_1_J, Fenvato.Smartpoint.Properties.NonLocalizableResources.GARRINO));
        }

        private void CreateDefaultConfiguration()
        {
            var rootNode = new XElement("ConnectionPreferences");
            // Only GdConnection instances are kept, since the primary test below casts each one to
            // read ConnectionName.IsDefault.
            var availableConnections = smartpointCoreService.CurrentSmartpointUserControl.AvailableConnectionTypes.Where(c => c is GdConnection);
            if (availableConnections.Any())
            {
                // Example: if a Gds offers A then B and neither is default, A is primary and B is
                // not; if only B has IsDefault set, B is primary and A is not; if both are
                // default, both get the flag.
                var defaultConnections = from connection in availableConnections
                                         select new
                                         {
                                             Connection = connection,
                                             // Uses the default flag when the Gds has a default connection, otherwise the first connection of the Gds is primary
                                             IsPrimaryConnection = availableConnections.Any(conn => conn.Gds == connection.Gds && ((GdConnection)conn).ConnectionName.IsDefault) ?
                                                                    ((GdConnection)connection).ConnectionName.IsDefault :
                                                                    availableConnections.First(c => c.Gds == connection.Gds).Description == connection.Description
                                         };

                foreach (var currentConnection in defaultConnections)
                {
                    // New entries take the Gds code as primary language and empty strings for all
                    // other settings.
                    var connectionNode = CreateConnectionNode(currentConnection.Connection, currentConnection.Connection.Gds.ToCode(), string.Empty, string.Empty, string.Empty, string.Empty, currentConnection.IsPrimaryConnection);
                    rootNode.Add(connectionNode);
                }
            }

            // Saved even when no connections are available, which leaves an empty root that loads
            // as an empty list.
            SaveSettingsFile(rootNode);
        }

        /// <summary>
        /// Builds the element shape that ConvertNodeToMultiGdsConnection requires: three attributes
        /// and five child elements, and a node missing any of them is skipped on load. The GDS
        /// attribute is written, but loading matches by description alone.
        /// </summary>
        private XElement CreateConnectionNode(ConnectionType currentConnection, string primaryCrypticLanguage, string secondaryCrypticLanguage, string keyboardMapping, string defaultPcc, string defaultSignOn, bool isPrimaryConnection)
        {
            var connectionNode = new XElement("Connection",
                                                new XAttribute("GDS", currentConnection.Gds.ToCode()),
                                                new XAttribute("description", currentConnection.Description),
                                                new XAttribute("isPrimary", isPrimaryConnection.ToString()));

            connectionNode.Add(new XElement("PrimaryCrypticLanguage", primaryCrypticLanguage));
            connectionNode.Add(new XElement("SecondaryCrypticLanguage", secondaryCrypticLanguage));
            connectionNode.Add(new XElement("KeyboardMapping", keyboardMapping));
            connectionNode.Add(new XElement("DefaultPCC", defaultPcc));
            connectionNode.Add(new XElement("DefaultSignOn", defaultSignOn));

            return connectionNode;
        }

        private XElement CreateConnectionNode(MultiGdsConnectionType multiGdsConnectionType)
        {
            var connectionNode = new XElement("Connection",
                                                new XAttribute("GDS", multiGdsConnectionType.Connection.Gds.ToCode()),
                                                new XAttribute("description", multiGdsConnectionType.Connection.Description),
                                                new XAttribute("isPrimary", multiGdsConnectionType.IsPrimaryConnection.ToString()));

            // Only the keys of the language pairs are stored; the display texts come back from the
            // language lists on load.
            connectionNode.Add(new XElement("PrimaryCrypticLanguage", multiGdsConnectionType.PrimaryCrypticLanguage.Key));
            connectionNode.Add(new XElement("SecondaryCrypticLanguage", multiGdsConnectionType.SecondaryCrypticLanguage.Key));
            // Writes the mapping Value whenever the Key is set or the Value is non-empty. For
            // example, Key null with Value abc writes abc, Key k with Value v writes v, and a
            // default pair with null Key and Value writes an empty element.
            if (multiGdsConnectionType.KeyboardMapping.Key == null && !string.IsNullOrEmpty(multiGdsConnectionType.KeyboardMapping.Value))
            {
                connectionNode.Add(new XElement("KeyboardMapping", multiGdsConnectionType.KeyboardMapping.Value));
            }
            else
            {
                connectionNode.Add(new XElement("KeyboardMapping", multiGdsConnectionType.KeyboardMapping.Key != null ? multiGdsConnectionType.KeyboardMapping.Value : string.Empty));
            }

            connectionNode.Add(new XElement("DefaultPCC", multiGdsConnectionType.DefaultPcc));
            connectionNode.Add(new XElement("DefaultSignOn", multiGdsConnectionType.DefaultSignOn));

            return connectionNode;
        }

        private void SaveSettingsFile(XElement connectionPreferences)
        {
            // Creates the folder only when needed; XElement.Save overwrites any existing file at
            // the path.
            if (!Directory.Exists(connectionSettingsFolderPath))
            {
                Directory.CreateDirectory(connectionSettingsFolderPath);
            }

            connectionPreferences.Save(connectionSettingsFilePath);
        }

        private void LoadConfiguration()
        {
            var alertMessage = string.Empty;
            // Assigned before reading, so any caught failure leaves an empty list rather than a
            // stale or null one.
            configuredConnections = new List<MultiGdsConnectionType>();
            try
            {
                var rootNode = XElement.Load(connectionSettingsFilePath);
                // The //Connection expression matches Connection elements at any depth, not only
                // direct children of the root.
                var connections = rootNode.XPathSelectElements("//Connection").ToList();
                if (connections.Any())
                {
                    // The available connections are read once and shared by every conversion
                    // below.
                    var currentConnections = smartpointCoreService.CurrentSmartpointUserControl.AvailableConnectionTypes.Where(c => c is GdConnection).ToList();
                    // Nodes whose description matches no available connection, or that lack an
                    // attribute or child element, convert to null and are left out of the list.
                    // They stay in the file until the next SaveConfiguration rewrites it.
                    configuredConnections = connections.Where(c => ConvertNodeToMultiGdsConnection(c, currentConnections) != null)
                                                        .Select(c => ConvertNodeToMultiGdsConnection(c, currentConnections)).ToList();
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                // Access and IO failures only raise an agent alert; the file is left as it is and
                // configuredConnections stays empty.
                alertMessage = string.Format(Resources.IO_ERROR_ACCESS_DENIED_CONNECTION_HANDLER, exception.Message, exception.Data.ToString());
                smartpointCoreService.PushAgentAlertMessage(NonLocalizableResources.AGENT_ALERT_CATEGORY, alertMessage, Fenvato.Smartpoint.CommonLibrary.Interfaces.MessageTypeEnum.Error, true, true);
            }
            catch (IOException exception)
            {
                alertMessage = string.Format(Resources.IO_ERROR_ACCESS_DENIED, exception.Message, exception.Data.ToString());
                smartpointCoreService.PushAgentAlertMessage(NonLocalizableResources.AGENT_ALERT_CATEGORY, alertMessage, Fenvato.Smartpoint.CommonLibrary.Interfaces.MessageTypeEnum.Error, true, true);
            }
            catch (Exception exception) when (exception is System.Xml.XmlException || exception is FormatException || exception is InvalidOperationException)
            {
                // A malformed file is replaced by an empty root, and UpdateConnections then adds
                // every available connection again.
                SaveSettingsFile(new XElement("ConnectionPreferences"));
            }
        }

        private MultiGdsConnectionType ConvertNodeToMultiGdsConnection(XElement node, List<ConnectionType> currentConnections)
        {
            MultiGdsConnectionType multiGdsConnection = null;
            var descriptionAttribute = node.Attribute("description");
            var isPrimaryAttribute = node.Attribute("isPrimary");
            var primaryCrypticLanguageNode = node.Element("PrimaryCrypticLanguage");
            var secondaryCrypticLanguageNode = node.Element("SecondaryCrypticLanguage");
            var keyboardMappingNode = node.Element("KeyboardMapping");
            var defaultPccNode = node.Element("DefaultPCC");
            var defaultSignOnNode = node.Element("DefaultSignOn");

            // All seven parts are required; a node missing any of them yields null instead of
            // throwing.
            if (descriptionAttribute != null && isPrimaryAttribute != null &&
                primaryCrypticLanguageNode != null && secondaryCrypticLanguageNode != null &&
                keyboardMappingNode != null && defaultPccNode != null && defaultSignOnNode != null)
            {
                // Binds the stored entry to the live connection object with the same description.
                var connection = currentConnections.FirstOrDefault(n => n.Description.Equals(descriptionAttribute.Value));
                if (connection != null)
                {
                    // bool.Parse accepts "True" or "False" in any case, which is what ToString
                    // writes. Other text throws FormatException. A language key with no matching
                    // entry makes First throw InvalidOperationException. LoadConfiguration catches
                    // both and resets the file.
                    multiGdsConnection = new MultiGdsConnectionType(connection, keyboardMappingNode.Value)
                    {
                        IsPrimaryConnection = bool.Parse(isPrimaryAttribute.Value),
                        PrimaryCrypticLanguage = PrimaryCrypticLanguages.First(p => p.Key == primaryCrypticLanguageNode.Value),
                        SecondaryCrypticLanguage = SecondaryCrypticLanguages.First(p => p.Key == secondaryCrypticLanguageNode.Value),
                        DefaultPcc = defaultPccNode.Value,
                        DefaultSignOn = defaultSignOnNode.Value
                    };
                }
            }

            return multiGdsConnection;
        }

        private void UpdateConnections()
        {
            // Descriptions already in the cache mark the connections that need no new node.
            var configuredConnectionTypes = configuredConnections.Select(c => c.Connection).ToList();
            var currentConnectionTypes = smartpointCoreService.CurrentSmartpointUserControl.AvailableConnectionTypes.Where(c => c is GdConnection).ToList();
            // Example: with A, B and C available and only A cached, B and C are created.
            var connectionsToCreate = currentConnectionTypes.Where(c => !configuredConnectionTypes.Any(x => x.Description == c.Description)).ToList();
            XElement rootNode;
            try
            {
                // Reading the file again, rather than rebuilding it from the cache, keeps the
                // nodes LoadConfiguration left out when the file is written back.
                rootNode = XElement.Load(connectionSettingsFilePath);
            }
            catch (UnauthorizedAccessException)
            {
                // On an access or IO failure nothing is added to the cache or the file.
                return;
            }
            catch (IOException)
            {
                return;
            }

            connectionsToCreate.ForEach(
                currentConnection =>
                {
                    // Evaluated for each item against a cache that grows inside this loop. For new
                    // B and C of a Gds with no primary, B becomes primary and, once its conversion
                    // succeeds and it is added, C is not primary.
                    var isPrimaryConnection = !configuredConnections.Any(conn => conn.Connection.Gds.Equals(currentConnection.Gds) && conn.IsPrimaryConnection);
                    var connectionNode = CreateConnectionNode(currentConnection, currentConnection.Gds.ToCode(), string.Empty, string.Empty, string.Empty, string.Empty, isPrimaryConnection);
                    rootNode.Add(connectionNode);
                    // Converts the node with the same code used on load, so the cache entry
                    // matches what a later load would produce.
                    var connection = ConvertNodeToMultiGdsConnection(connectionNode, currentConnectionTypes);
                    if (connection != null)
                    {
                        configuredConnections.Add(connection);
                    }
                });

            // Written even when there were no new connections to add.
            SaveSettingsFile(rootNode);
        }
    }
}
