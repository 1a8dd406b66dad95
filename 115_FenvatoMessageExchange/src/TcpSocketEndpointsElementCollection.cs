/*
 * Configuration collection of endpoints keyed by "host:port", so two entries with the same host
 * and port count as one item.
 */
using System.Configuration;

namespace Fenvato.MessageExchange
{
    public class TcpSocketEndpointsElementCollection : ConfigurationElementCollection
    {
        public void Add(TcpSocketEndpointElement element)
        {
            LockItem = false;
            BaseAdd(element);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            // Called when the configuration system needs an empty endpoint element to fill.
            return new TcpSocketEndpointElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            var endpoint = (TcpSocketEndpointElement)element;
            // Example: host localhost with port 3301 gives the key "localhost:3301".
            return string.Format("{0}:{1}", endpoint.Host, endpoint.Port);
        }
    }
}
