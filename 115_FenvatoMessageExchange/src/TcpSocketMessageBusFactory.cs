/*
 * Keeps one shared TcpSocketMessageBus per process, built lazily from the endpoint file under the
 * application data folder. GetInstance stores the host, client and logger in static fields that
 * Initialize reads. Only the arguments of the call that first forces the Lazy take effect, and
 * later calls get the same bus until DropInstance puts in a fresh Lazy. Initialize returns null
 * when either endpoint is missing or the file cannot be found, and the Lazy caches that null just
 * as it would a bus.
 */
using Fenvato.Utility.Properties;
using System;
using Fenvato.MessageExchange.ServerConfigurations;
using System.IO;
using Fenvato.Core.Services;

namespace Fenvato.MessageExchange
{
    public sealed class TcpSocketMessageBusFactory
    {
        private static readonly object SyncObject = new object();
        /// <summary>
        /// Lazy's default mode lets only one thread run Initialize, and GetInstance also holds
        /// SyncObject while it reads Value.
        /// </summary>
        private static Lazy<TcpSocketMessageBus> lazy = new Lazy<TcpSocketMessageBus>(Initialize);

        private static string configPath;
        private static MessageBusHost msgBusHost;
        private static MessageBusHost msgBusClient;
        private static ILoggingService loggingService;

        private TcpSocketMessageBusFactory()
        {
        }

        public static TcpSocketMessageBus GetInstance(MessageBusHost messageBusHost, MessageBusHost messageBusClient, ILoggingService logService = null)
        {
            lock (SyncObject)
            {
                loggingService = logService;
                msgBusHost = messageBusHost;
                msgBusClient = messageBusClient;

                var appDataFolderName = Resources.Fenvato_MessageExchange_AppDataFolderName;
                // configPath becomes the folder that MessageBusConfigurations uses for the
                // endpoint file.
                configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), appDataFolderName);

                if (!Directory.Exists(configPath))
                {
                    Directory.CreateDirectory(configPath);
                }

                // Value runs Initialize only on first access, and it reads the static fields set
                // just above.
                return lazy.Value;
            }            
        }

        public static void DropInstance()
        {
            lock (SyncObject)
            {
                // Only the Lazy is replaced; the next GetInstance builds a new bus from the fields
                // it sets.
                lazy = new Lazy<TcpSocketMessageBus>(Initialize);
            }
        }

        /// <summary>
        /// Maps a host to its element in the endpoint file; any other host value gives null, and
        /// Initialize then returns no bus.
        /// </summary>
        internal static TcpSocketEndpointElement GetEndpointForHost(MessageBusHost host, MessageBusEndpoints endpoints)
        {
            switch (host)
            {
                case MessageBusHost.GdListener:
                    return endpoints.GdListenerPlugin;
                case MessageBusHost.TmcGui:
                    return endpoints.TmcGui;
                case MessageBusHost.WorldSpan:
                    return endpoints.WorldSpan;
                case MessageBusHost.TmcGuiWorldSpan:
                    return endpoints.TmcGuiWorldSpan;
                default:
                    return null;
            }
        }

        private static TcpSocketMessageBus Initialize()
        {
            try
            {
                // Building this can rename or generate the endpoint file, and it throws
                // FileNotFoundException when a generated file is still missing afterwards.
                var configs = new MessageBusConfigurations(configPath);
                var endpoint = GetEndpointForHost(msgBusHost, configs.Endpoints);
                var client = GetEndpointForHost(msgBusClient, configs.Endpoints);

                // If the current host cannot be found, no message bus can be created.
                if(endpoint == null || client == null)
                {
                    return null;
                }

                // The bus listens on its own endpoint's port and sends only to the single client
                // endpoint.
                var config = new TcpSocketMessageBusConfiguration
                {
                    ServerPort = endpoint.Port,
                    ClientEndpoints = new TcpSocketEndpointsElementCollection { client }
                };

                // The fallback strategy gets the same configuration object, so ports it saves or
                // reloads land in the endpoints this bus was built from.
                var fallback = new TcpConnectionFallbackStrategy(configs, msgBusHost, msgBusClient);

                return new TcpSocketMessageBus(config, fallback, loggingService);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }
    }
}
