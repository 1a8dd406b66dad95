using System;
using System.Collections.ObjectModel;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// The travel data of the current terminal: the factory and host of its connection, the host
    /// entries sent on it and the XML exchanged by its factory.
    /// </summary>
    public class TraveldataService : ITraveldataService
    {
        /// <summary>
        /// Gets the factory of the current terminal's connection when it is an Elsavan desktop
        /// connection; null otherwise or without a terminal.
        /// </summary>
        public ElsavanDesktopFactory CurrentFactory => CurrentConnection?.CommunicationFactory as ElsavanDesktopFactory;

        /// <summary>
        /// Gets the host of the current terminal's connection (UnknownOrMultiple without a terminal).
        /// </summary>
        public Gds CurrentGds => CurrentConnection?.ConnectionType?.Gds ?? Gds.UnknownOrMultiple;

        private static Connection CurrentConnection => UIHelper.Instance.CurrentTEControl?.Connection;

        /// <summary>
        /// Raised when the factory of the current connection sends an XML request.
        /// </summary>
        public event EventHandler<SendingXmlRequestEventArgs> SendingXmlRequest
        {
            add
            {
                var factory = CurrentConnection?.CommunicationFactory;
                if (factory != null)
                {
                    factory.SendingXmlRequest += value;
                }
            }

            remove
            {
                var factory = CurrentConnection?.CommunicationFactory;
                if (factory != null)
                {
                    factory.SendingXmlRequest -= value;
                }
            }
        }

        /// <summary>
        /// Raised when the factory of the current connection receives an XML response.
        /// </summary>
        public event EventHandler<ReceivedXmlResponseEventArgs> ReceivedXmlResponse
        {
            add
            {
                var factory = CurrentConnection?.CommunicationFactory;
                if (factory != null)
                {
                    factory.ReceivedXmlResponse += value;
                }
            }

            remove
            {
                var factory = CurrentConnection?.CommunicationFactory;
                if (factory != null)
                {
                    factory.ReceivedXmlResponse -= value;
                }
            }
        }

        /// <summary>
        /// Sends a host entry on the current terminal's connection and gives the host's answer.
        /// </summary>
        public ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry)
        {
            return CurrentConnection.SendEntry(terminalEntry);
        }
    }
}
