using System;
using System.Collections.ObjectModel;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.GallaDor.Framework.Interfaces
{
    /// <summary>
    /// The travel data of the current terminal: its host, the factory of its connection and the
    /// host entries sent through it.
    /// </summary>
    public interface ITraveldataService
    {
        /// <summary>Gets the factory of the current terminal's connection (null when it is not an Elsavan desktop connection).</summary>
        ElsavanDesktopFactory CurrentFactory { get; }

        /// <summary>Gets the host of the current terminal's connection.</summary>
        Gds CurrentGds { get; }

        /// <summary>Sends a host entry on the current terminal's connection and gives the host's answer.</summary>
        ReadOnlyCollection<string> SendTerminalCommand(string terminalEntry);

        /// <summary>Raised when the current connection sends an XML request to the host.</summary>
        event EventHandler<SendingXmlRequestEventArgs> SendingXmlRequest;

        /// <summary>Raised when the current connection receives an XML response from the host.</summary>
        event EventHandler<ReceivedXmlResponseEventArgs> ReceivedXmlResponse;
    }
}
