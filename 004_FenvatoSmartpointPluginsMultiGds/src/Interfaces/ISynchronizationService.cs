using System.Collections.Generic;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces
{
    /// <summary>
    /// Keeps the sessions of several signed-on connections alive together and signs them off
    /// together.
    /// </summary>
    public interface ISynchronizationService
    {
        /// <summary>Whether the keep-alive timer runs.</summary>
        bool IsKeepAliveEnabled { get; }

        /// <summary>Starts the keep-alive timer when connections are to be kept alive.</summary>
        void StartKeepAlive();

        /// <summary>Stops the keep-alive timer.</summary>
        void StopKeepAlive();

        /// <summary>The connections to keep alive (two or more) and sign off together.</summary>
        void SetConnectionsToSynchronize(IEnumerable<MultiGdsConnectionType> connectionsToKeepAlive);

        /// <summary>Signs off the connections kept alive.</summary>
        void SynchronizedSignOff();
    }
}
