/*
 * Loads, creates and saves the XML file that gives each of four bus hosts a loopback TCP port. The
 * constructor first renames a file that has the alternate name in the given folder, then loads
 * endpoints. Loading prefers a copy in the per-user application data folder over the given folder.
 * When neither file exists, four free ports are chosen and written to the given folder's file.
 * Saving always writes to the application data folder, so after one save every later load reads
 * that copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Fenvato.Core.Helpers;
using Fenvato.Utility;

namespace Fenvato.MessageExchange.ServerConfigurations
{
    public class MessageBusConfigurations
    {
        /// <summary>
        /// The same file name is used in both the given folder and the application data folder.
        /// </summary>
        private const string Filename = "HotelRetail.TcpMessageExchangeConfigurations.xml";

        private readonly string configFileName;
        private MessageBusEndpoints endpoints;

        public MessageBusConfigurations(string xmlConfigFolderPath)
        {
            configFileName = Path.Combine(xmlConfigFolderPath, Filename);

            CheckForOldFileAndRename(configFileName);
            endpoints = LoadEndpoints();
        }

        public MessageBusEndpoints Endpoints
        {
            get { return endpoints; }
        }

        public static MessageBusEndpoints GenerateMessageBusEndpoints()
        {
            // One port per endpoint below; if fewer than four come back, indexing availablePorts
            // throws ArgumentOutOfRangeException.
            var availablePorts = GetAvailableTcpPorts(4);

            return new MessageBusEndpoints()
            {
                GdListenerPlugin = new TcpSocketEndpointElement() { Host = "localhost", Port = availablePorts[0] },
                TmcGui = new TcpSocketEndpointElement() { Host = "localhost", Port = availablePorts[1] },
                WorldSpan = new TcpSocketEndpointElement() { Host = "localhost", Port = availablePorts[2] },
                TmcGuiWorldSpan = new TcpSocketEndpointElement() { Host = "localhost", Port = availablePorts[3] }
            };
        }

        /// <summary>
        /// Collects ports in batches, scanning up from 3300. Each batch of candidates from
        /// TcpUtility is checked again one by one, passing ports are kept, and the next batch
        /// starts above the highest candidate. The loop stops early when a batch comes back short,
        /// so the result can hold fewer than portsCount. Example with portsCount 4: if candidates
        /// 3300–3303 come back and 3302 fails the check, three ports are kept and the next scan
        /// starts at 3304.
        /// </summary>
        public static List<int> GetAvailableTcpPorts(int portsCount)
        {
            var ports = new List<int>(portsCount);
            var startPort = 3300;

            while (ports.Count != portsCount)
            {
                var tcpPorts = TcpUtility.GetFreeTcpPorts(startPort, portsCount);
                if (tcpPorts.Count < portsCount)
                {
                    break;
                }

                for (var i = 0; i < portsCount; i++)
                {
                    if (TcpUtility.CheckLocalTcpPort(tcpPorts[i]))
                    {
                        ports.Add(tcpPorts[i]);
                    }
                }

                // Starting above the highest candidate keeps this batch's ports from being offered
                // again.
                startPort = tcpPorts.Max() + 1;
            }

            return ports;
        }

        public void SaveConfiguration()
        {
            // FileMode.Create truncates any existing file, and FileShare.None keeps other
            // processes from opening it during the write.
            using (var fstream = new FileStream(GetConfigFilePath(true), FileMode.Create, FileAccess.Write, FileShare.None))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(MessageBusEndpoints));
                serializer.Serialize(fstream, endpoints);
            }
        }

        public MessageBusEndpoints ReloadConfiguration()
        {
            endpoints = LoadEndpoints();
            return endpoints;
        }

        private MessageBusEndpoints LoadEndpoints()
        {
            var filename = GetConfigFilePath(false);

            // The generated file goes where GetConfigFilePath pointed, which is the given folder
            // whenever the application data copy is missing.
            if (!File.Exists(filename))
            {
                var configFileXml = XmlHelper.Serialize<MessageBusEndpoints>(GenerateMessageBusEndpoints(), false, ConformanceLevel.Document, Encoding.UTF8);
                configFileXml.Save(filename);

                // Checked again after saving; the exception message names only the bare file name,
                // not the full path.
                if (!File.Exists(filename))
                {
                    throw new FileNotFoundException(string.Format("file {0} is not found", Filename));
                }
            }

            using (FileStream fstream = File.OpenRead(filename))
            {
                return XmlHelper.Deserialize<MessageBusEndpoints>(fstream);
            }
        }

        private string GetConfigFilePath(bool forWriting)
        {
            // The application data subfolder is named after the assembly that GetCallingAssembly
            // returns.
            var moduleName = Assembly.GetCallingAssembly().GetName().Name;
            var configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), moduleName);

            if (!Directory.Exists(configFilePath))
            {
                // The folder is created even for reads, so it can exist without the file.
                Directory.CreateDirectory(configFilePath);
            }

            configFilePath = Path.Combine(configFilePath, Filename);

            if (forWriting)
            {
                // Always save to the app data folder
                return configFilePath;
            }

            // Read from the app data folder, if it's there, otherwise read from the beginning. 
            // We don't create the file in App data here because that also happens in the LoadEndpoints method.
            return !File.Exists(configFilePath) ? configFileName : configFilePath;
        }

        private static void CheckForOldFileAndRename(string configFilePath)
        {
            // Runs only when the file with the current name is absent. A failed move is ignored,
            // which leaves the other file in place and lets loading fall back to the remaining
            // sources.
            if (!File.Exists(configFilePath))
            {
                // Old config name, do a file system call to see if this one exists
                var oldFileName = Path.Combine(Path.GetDirectoryName(configFilePath), "TMC.GUI.TcpMessageExchangeConfigurations.xml");
                if (File.Exists(oldFileName))
                {
                    try { File.Move(oldFileName, configFilePath); } catch { }
                }
            }
        }
    }
}
