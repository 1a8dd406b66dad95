using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// The stored preferences of each GDS connection (cryptic languages, keyboard mapping, default
    /// PCC and sign-on, primary connection of its GDS).
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>The cryptic languages a connection may use first (code, name).</summary>
        List<KeyValuePair<string, string>> PrimaryCrypticLanguages { get; set; }

        /// <summary>The cryptic languages a connection may use second (code, name); the first one means none.</summary>
        List<KeyValuePair<string, string>> SecondaryCrypticLanguages { get; set; }

        /// <summary>Stores the preferences of the connections.</summary>
        void SaveConfiguration(List<MultiGdsConnectionType> currentConnections);

        /// <summary>Copies of the stored connections.</summary>
        List<MultiGdsConnectionType> GetClonedConfiguredConnections();

        /// <summary>A copy of the primary connection of the GDS, or null.</summary>
        MultiGdsConnectionType GetGdsPrimaryConnection(Gds connectionGds);

        /// <summary>A copy of the stored connection of the connection type, or null.</summary>
        MultiGdsConnectionType GetClonedConnection(ConnectionType connection);
    }
}
