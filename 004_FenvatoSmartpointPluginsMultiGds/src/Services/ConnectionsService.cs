using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Enterprise.Extensions;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    /// <summary>
    /// Connections service class
    /// </summary>
    public class ConnectionsService : IConnectionsService
    {
        /// <summary>
        /// The smartpoint core service
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;
        
        /// <summary>
        /// The configuration service
        /// </summary>
        private IConfigurationService configurationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionsService"/> class.
        /// </summary>
        /// <param name="smartpointCoreService">The smartpoint core service.</param>
        /// <param name="configurationService">The configuration service.</param>
        public ConnectionsService(ISmartpointCoreService smartpointCoreService, IConfigurationService configurationService)
        {
            this.smartpointCoreService = smartpointCoreService;
            this.configurationService = configurationService;
        }

        /// <summary>
        /// Gets the connection.
        /// </summary>
        /// <param name="multiGdsConnectiType">Type of the multi GDS connecti.</param>
        /// <returns>
        /// return Connection
        /// </returns>
        public Connection GetConnection(MultiGdsConnectionType multiGdsConnectiType)
        {
            // Stays null when no connection type is given; callers such as DoGetLocalDateTime then
            // report the session as inactive.
            Connection connection = null;
            if (multiGdsConnectiType != null)
            {
                // An existing connection of this type is reused; one is created only when the
                // terminal has none yet.
                connection = this.smartpointCoreService.TerminalCommunication.GetConnectionByType(multiGdsConnectiType.Connection);
                if (connection == null)
                {
                    connection = this.smartpointCoreService.TerminalCommunication.CreateConnection(multiGdsConnectiType.Connection);
                }
            }

            return connection;
        }

        /// <summary>
        /// Determines whether [is session active] [the specified connection].
        /// </summary>
        /// <param name="multiGdsConnectionType">Type of the multi GDS connection.</param>
        /// <returns>
        /// return whether [is session active] [the specified connection].
        /// </returns>
        public bool IsSessionActive(MultiGdsConnectionType multiGdsConnectionType)
        {
            // Any exception not caught below leaves this false, so an unexpected failure counts as
            // not signed on.
            var isSessionActive = false;
            try
            {
                isSessionActive = this.DoGetLocalDateTime(multiGdsConnectionType);
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogWarning(Resources.EXCEPTION_SIGN_ON_NOTUSERSIGNON);
            }
            catch (TransactionInProgressException)
            {
                Tracing.LogWarning(Resources.EXCEPTION_SIGN_ON_TRANSACTIONINPROGRESS);
                // A transaction in progress means the host is busy with this session, so the
                // session is treated as signed on.
                isSessionActive = true;
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, Resources.TRACING_TRANSACTIONINPROGRESS_KEEPALIVE);
            }

            return isSessionActive;
        }

        /// <summary>
        /// Gets the connections.
        /// </summary>
        /// <returns>
        /// return get configured connections.
        /// </returns>
        public List<MultiGdsConnectionType> GetConnectionsToConnect()
        {
            var configuredConnections = new List<MultiGdsConnectionType>();

            // The current terminal's connection always comes first and is cloned from
            // configuration rather than looked up by GDS.
            var currentConnection = configurationService.GetClonedConnection(this.smartpointCoreService.CurrentTEControl.Connection.ConnectionType);
            configuredConnections.Add(currentConnection);

            foreach (Gds gds in Enum.GetValues(typeof(Gds)))
            {
                // Skips the current connection's GDS so that GDS is never listed twice.
                if (!gds.Equals(currentConnection.Connection.Gds))
                {
                    var connection = configurationService.GetGdsPrimaryConnection(gds);
                    // A GDS with no configured primary connection is left out.
                    if (connection != null)
                    {
                        configuredConnections.Add(connection);
                    }
                }
            }

            return configuredConnections;
        }

        /// <summary>
        /// Gets the active connections.
        /// </summary>
        public List<MultiGdsConnectionType> GetActiveConnections()
        {
            var activeConnections = new List<MultiGdsConnectionType>();
            var configuredConnections = this.GetConnectionsToConnect();
            if (configuredConnections != null)
            {
                // Each call to IsSessionActive sends a host request, so this runs one round trip
                // per configured connection.
                activeConnections = configuredConnections.Where(c => this.IsSessionActive(c)).ToList();
            }

            return activeConnections;
        }

        /// <summary>
        /// Gets the not active connections.
        /// </summary>
        public List<MultiGdsConnectionType> GetNotActiveConnections()
        {
            var notActiveConnections = new List<MultiGdsConnectionType>();
            var configuredConnections = this.GetConnectionsToConnect();
            if (configuredConnections != null)
            {
                // This rebuilds the list and queries each host again rather than reusing
                // GetActiveConnections, so the two results can disagree if a session changes state
                // in between.
                notActiveConnections = configuredConnections.Where(c => !this.IsSessionActive(c)).ToList();
            }

            return notActiveConnections;
        }

        /// <summary>
        /// Gets the local date time.
        /// </summary>
        /// <param name="multiGdsConnectionType">Type of the multi GDS connection.</param>
        /// <exception cref="DesktopUserNotSignedOnException"></exception>
        /// <exception cref="TransactionInProgressException"></exception>
        public bool DoGetLocalDateTime(MultiGdsConnectionType multiGdsConnectionType)
        {
            var isClockInSyncWithCheckin = false;
            var connection = this.GetConnection(multiGdsConnectionType);

            if (connection != null)
            {
                // Only a successful host reply matters here; the location is just a fixed value
                // the local time request needs.
                var iataLocation = new IataLocation(NonLocalizableResources.GETLOCALTIME_LOCATION, LocationType.Airport);
          
                ((CommunicationFactory)connection.CommunicationFactory).GetLocalDateTime(iataLocation);
                // Reached only when the call returns without throwing; a not signed on or busy
                // session surfaces as an exception to IsSessionActive.
                isClockInSyncWithCheckin = true;
              
            }

            return isClockInSyncWithCheckin;
        }
    }
}
