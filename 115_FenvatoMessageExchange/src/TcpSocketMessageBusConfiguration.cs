/*
 * Configuration section giving this bus's listening port and the peer endpoints it sends to;
 * TcpSocketMessageBus reads both once, in its constructor.
 */
using System.Configuration;

namespace Fenvato.MessageExchange
{
    public class TcpSocketMessageBusConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("serverPort", IsRequired = true)]
        public int ServerPort
        {
            get { return (int)this["serverPort"]; }
            set { this["serverPort"] = value; }
        }

        [ConfigurationProperty("clientEndpoints")]
        public TcpSocketEndpointsElementCollection ClientEndpoints
        {
            get { return (TcpSocketEndpointsElementCollection)this["clientEndpoints"]; }
            set { this["clientEndpoints"] = value; }
        }
    }
}
