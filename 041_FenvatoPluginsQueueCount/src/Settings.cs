/*
 * Keeps the queue-count configuration in an XML file under the local application data folder, and
 * seeds that file on first use from a default copy in the application's base directory. The
 * constructor calls Read, which fills ConnectionSettings from each keyed QueueCount element and
 * sets the polling flag and interval from Polling elements. Save loads the per-user file, or the
 * default when it is absent. It then overwrites one connection's entry and the polling values in
 * memory and writes the whole document to FilePath, so entries for other keys already in the file
 * are kept. Save expects ConnectionSettings to already hold the key being saved.
 */
namespace Fenvato.Plugins.QueueCount {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using static Fenvato.Smartpoint.App;

    public sealed class Settings {
        private const string FileName = "Smartpoint.QueueCountConfig.xml";
        private const string ConnectionsConfigurationsXPath = "Configuration/QueueCount";
        private const string ConnectionConfigurationXPath = "Configuration/QueueCount[@key='{0}']";
        private const string PollingConfigurationXPath = "Configuration/Polling";
        /// <summary>
        /// Template for a new connection entry: {0} is the key, {1} to {3} are the three PCCs and
        /// {4} to {6} are the three queues, all filled by string.Format.
        /// </summary>
        private const string ConnectionQueueConfigurationXmlNodePattern =
            "<QueueCount key=\"{0}\">" +
                "<PCC1>{1}</PCC1>" +
                "<PCC2>{2}</PCC2>" +
                "<PCC3>{3}</PCC3>" +
                "<Queue1>{4}</Queue1>" +
                "<Queue2>{5}</Queue2>" +
                "<Queue3>{6}</Queue3>" +
            "</QueueCount>";

        /// <summary>
        /// The dictionary must exist before Read runs, because Read adds to it.
        /// </summary>
        public Settings() {
            this.ConnectionSettings = new Dictionary<string, ConnectionSetting>();
            this.Read();
        }

        public Dictionary<string, ConnectionSetting> ConnectionSettings {
            get;
            set;
        }

        public bool EnableQueueCountPolling {
            get;
            set;
        }

        public int Minutes {
            get;
            set;
        }

        public string FilePath {
            // The per-user file path, made by joining the local application data folder and the
            // file name with a backslash.
            get { return UIHelper.LocalAppDataFolder.FullName + "\\" + FileName; }
        }

        public void Read() {
            XmlDocument configurationFile = new XmlDocument();
            // A null resolver keeps Load from resolving external resources, such as a DTD, that
            // the file refers to.
            configurationFile.XmlResolver = null;
            if (File.Exists(FilePath))
            {
                configurationFile.Load(FilePath);
            }
            else
            {
                // On the first run, this loads the default file from the base directory and saves
                // a copy as the per-user file, so later reads and saves use that copy.
                configurationFile.Load(AppDomain.CurrentDomain.BaseDirectory + FileName);
                configurationFile.Save(FilePath);
            }

            this.LoadConnectionSettings(configurationFile);
            this.LoadPollingSettings(configurationFile);
        }

        public void Save(string key) {

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // Unlike Read, this does not copy the default file on its own. When the per-user file
            // is missing, the default is loaded and the final save writes it to FilePath.
            if (File.Exists(FilePath))
            {
                xmlDoc.Load(FilePath);
            }
            else
            {
                xmlDoc.Load(AppDomain.CurrentDomain.BaseDirectory + FileName);
            }

            // Both calls change only the in-memory document, and nothing reaches disk until the
            // save below.
            this.SaveConnectionQueueConfiguration(key, xmlDoc);
            this.SavePollingConfiguration(xmlDoc);

            xmlDoc.Save(this.FilePath);
        }

        private void LoadPollingSettings(XmlDocument configurationFile) {

            var nodes = configurationFile.SelectNodes(PollingConfigurationXPath);

            // Every Polling element is read, so when there are several, the last value found for
            // each setting wins.
            foreach (XmlNode node in nodes)
            {
                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    bool isEnableQueuePolling;
                    int minutesPolling;
                    switch (childNodes.Name)
                    {
                        case "EnableQueueCountPolling":
                            // bool.TryParse accepts True or False in any letter case, which
                            // matches what Save writes. Any other text turns polling off.
                            if (bool.TryParse(childNodes.InnerText, out isEnableQueuePolling))
                            {
                                this.EnableQueueCountPolling = isEnableQueuePolling;
                            }
                            else
                            {
                                this.EnableQueueCountPolling = false;
                            }

                            break;
                        case "Minutes":
                            // Text that int.TryParse rejects sets Minutes to 0.
                            if (int.TryParse(childNodes.InnerText, out minutesPolling))
                            {
                                this.Minutes = minutesPolling;
                            }
                            else
                            {
                                this.Minutes = 0;
                            }

                            break;
                        default:
                            break;
                    }

                }

            }

        }

        private void LoadConnectionSettings(XmlDocument configurationFile) {
            XmlNodeList nodes = configurationFile.SelectNodes(ConnectionsConfigurationsXPath);
            foreach (XmlNode node in nodes)
            {
                // Each QueueCount element needs a key attribute. Without one, the attribute
                // indexer returns null and reading Value throws NullReferenceException.
                string key = node.Attributes["key"].Value;
                // Child elements that are absent leave the ConnectionSetting defaults in place,
                // and unknown elements are ignored.
                ConnectionSetting connectionConfiguration = new ConnectionSetting();
                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    switch (childNodes.Name)
                    {
                        case "PCC1":
                            connectionConfiguration.PCC1 = childNodes.InnerText;
                            break;
                        case "PCC2":
                            connectionConfiguration.PCC2 = childNodes.InnerText;
                            break;
                        case "PCC3":
                            connectionConfiguration.PCC3 = childNodes.InnerText;
                            break;
                        case "Queue1":
                            connectionConfiguration.Queue1 = childNodes.InnerText;
                            break;
                        case "Queue2":
                            connectionConfiguration.Queue2 = childNodes.InnerText;
                            break;
                        case "Queue3":
                            connectionConfiguration.Queue3 = childNodes.InnerText;
                            break;
                        default:
                            break;
                    }
                }

                // Dictionary.Add throws ArgumentException for a key already present, whether the
                // key is repeated in the file or left over from an earlier Read on the same
                // instance.
                this.ConnectionSettings.Add(key, connectionConfiguration);
            }
        }

        private void SavePollingConfiguration(XmlDocument configurationFile) {
            var nodes = configurationFile.SelectNodes(PollingConfigurationXPath);

            // Only the first Polling element is updated, and only the child elements it already
            // has. When no Polling element exists, the polling values are not written.
            if (nodes != null && nodes.Count > 0)
            {
                XmlNodeList childNodes = nodes[0].ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    switch (childNode.Name)
                    {
                        case "EnableQueueCountPolling":
                            // bool.ToString writes True or False, which LoadPollingSettings parses
                            // back.
                            childNode.InnerText = this.EnableQueueCountPolling.ToString();
                            break;
                        case "Minutes":
                            childNode.InnerText = this.Minutes.ToString();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void SaveConnectionQueueConfiguration(string key, XmlDocument xmlDoc) {
            // ConnectionSettings must contain key, because every branch below reads it through the
            // indexer, which throws KeyNotFoundException otherwise.
            XmlNodeList xmlNodeList = xmlDoc.SelectNodes(string.Format(ConnectionConfigurationXPath, key));
            if (xmlNodeList != null && xmlNodeList.Count > 0)
            {
                // For an existing entry, only the child elements already present are overwritten,
                // and missing ones are not added.
                XmlNodeList childNodes = xmlNodeList[0].ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    switch (childNode.Name)
                    {
                        case "PCC1":
                            childNode.InnerText = this.ConnectionSettings[key].PCC1;
                            break;
                        case "PCC2":
                            childNode.InnerText = this.ConnectionSettings[key].PCC2;
                            break;
                        case "PCC3":
                            childNode.InnerText = this.ConnectionSettings[key].PCC3;
                            break;
                        case "Queue1":
                            childNode.InnerText = this.ConnectionSettings[key].Queue1;
                            break;
                        case "Queue2":
                            childNode.InnerText = this.ConnectionSettings[key].Queue2;
                            break;
                        case "Queue3":
                            childNode.InnerText = this.ConnectionSettings[key].Queue3;
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // No entry exists for this key yet, so one is built from the template with the
                // three PCCs and the three queues in order.
                var xmlString = string.Format(ConnectionQueueConfigurationXmlNodePattern, key, this.ConnectionSettings[key].PCC1, this.ConnectionSettings[key].PCC2, this.ConnectionSettings[key].PCC3, this.ConnectionSettings[key].Queue1, this.ConnectionSettings[key].Queue2, this.ConnectionSettings[key].Queue3);

                var xmlTextReader = new XmlTextReader(new StringReader(xmlString));
                var node = xmlDoc.ReadNode(xmlTextReader);
                // The new element is appended as a child of the document's first node, so it sits
                // beside the other QueueCount entries only when that node is the Configuration
                // element.
                xmlDoc.FirstChild.AppendChild(node);
            }
        }
    }
}
