using System;
using System.Collections.Generic;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Raised when a terminal window changes its connection (command mode to native and back).
    /// </summary>
    public class TerminalConnectionChangedArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the connection the window now uses.
        /// </summary>
        public ConnectionType NewConnectionType { get; set; }
    }

    /// <summary>
    /// A set of character replacements applied to what the agent types (KeyboardMappings.xml),
    /// for the hosts and TCP/IP keyboard modes it applies to.
    /// </summary>
    public class KeyboardMapping
    {
        public KeyboardMapping()
        {
            this.ApplicableHosts = new List<Gds>();
            this.ApplicableTcpIpModes = new List<TcpIpKeyboardMode>();
            this.CharacterConversions = new Dictionary<string, string>();
        }

        public string Name { get; set; }

        /// <summary>
        /// Gets or sets whether the mapping is used when none is chosen.
        /// </summary>
        public bool ApplyAsDefault { get; set; }

        public List<Gds> ApplicableHosts { get; private set; }

        public List<TcpIpKeyboardMode> ApplicableTcpIpModes { get; private set; }

        /// <summary>
        /// Gets the replacement of each typed character.
        /// </summary>
        public Dictionary<string, string> CharacterConversions { get; private set; }

        public override string ToString()
        {
            return this.Name;
        }
    }

    /// <summary>
    /// The keyboard layout a TCP/IP connection uses.
    /// </summary>
    public enum TcpIpKeyboardMode
    {
        Unknown,
        ApolloElsavan,
        StandardWindows,
        ApolloElsavanCryptic,
        WsApsCryptic
    }

    /// <summary>
    /// Where the direct connect carriers of the agency are configured.
    /// </summary>
    public enum DirectConnectCarrierSource
    {
        None,
        Host,
        User,
        NoDirectCarriers
    }
}
