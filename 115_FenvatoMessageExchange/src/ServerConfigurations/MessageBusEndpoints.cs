/*
 * XML shape of the endpoint file: one element per bus host, each read and written through
 * TcpSocketEndpointElement's own XML handling.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvato.MessageExchange.ServerConfigurations
{
    [Serializable]
    [XmlRoot("MessageBusEndpoints")]
    public class MessageBusEndpoints
    {
        /// <summary>
        /// Element names are fixed by attributes, so renaming a property keeps existing files
        /// readable.
        /// </summary>
        [XmlElement("GdListenerPlugin")]
        public TcpSocketEndpointElement GdListenerPlugin { get; set; }
        
        [XmlElement("TmcGui")]
        public TcpSocketEndpointElement TmcGui { get; set; }
        
        [XmlElement("WorldSpan")]
        public TcpSocketEndpointElement WorldSpan { get; set; }

        [XmlElement("TmcGuiWorldSpan")]
        public TcpSocketEndpointElement TmcGuiWorldSpan { get; set; }
    }
}
