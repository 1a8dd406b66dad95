using System.Collections.Generic;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// The terminal connections of the configured GDS connections and the state of their host
    /// sessions.
    /// </summary>
    public interface IConnectionsService
    {
        /// <summary>The terminal connection of the configured connection, created when the terminal has none.</summary>
        Connection GetConnection(MultiGdsConnectionType multiGdsConnectiType);

        /// <summary>Whether the host session of the connection is signed on.</summary>
        bool IsSessionActive(MultiGdsConnectionType multiGdsConnectionType);

        /// <summary>The current terminal's connection, then the primary connection of every other GDS.</summary>
        List<MultiGdsConnectionType> GetConnectionsToConnect();

        /// <summary>The connections to connect whose session is signed on.</summary>
        List<MultiGdsConnectionType> GetActiveConnections();

        /// <summary>The connections to connect whose session is not signed on.</summary>
        List<MultiGdsConnectionType> GetNotActiveConnections();

        /// <summary>Asks the host of the connection for its local time; true when it answered.</summary>
        bool DoGetLocalDateTime(MultiGdsConnectionType multiGdsConnectionType);
    }
}
