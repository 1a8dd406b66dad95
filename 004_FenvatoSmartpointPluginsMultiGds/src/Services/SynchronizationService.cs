using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Interfaces;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Models;
using Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Services
{
    /// <summary>
    /// The SynchronizationService class
    /// </summary>
    public class SynchronizationService : ISynchronizationService
    {
        #region CONSTANTS

        /// <summary>
        /// Keep-alive interval in seconds used after a tick finds a transaction in progress, so the
        /// next attempt comes one second later instead of after the configured interval.
        /// </summary>
        private const int TransactionExceptionInterval = 1;

        #endregion

        #region PRIVATE VARIABLES

        /// <summary>
        /// The Keep Alive dispatcher timer.
        /// </summary>
        private DispatcherTimer keepAliveTimer;

        /// <summary>
        /// The connections that must be kept alive
        /// </summary>
        private IEnumerable<MultiGdsConnectionType> connectionsToKeepAlive;

        /// <summary>
        /// The connections service
        /// </summary>
        private IConnectionsService connectionsService;

        /// <summary>
        /// The sign on service
        /// </summary>
        private ISignOnService signOnService;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizationService" /> class
        /// </summary>
        /// <param name="connectionsService">The connections service.</param>
        /// <param name="signOnService">The sign on service.</param>
        public SynchronizationService(IConnectionsService connectionsService, ISignOnService signOnService)
        {
            this.connectionsService = connectionsService;
            this.signOnService = signOnService;
            // The timer is created here but does not start yet, because no connections are set
            // until SetConnectionsToSynchronize is called.
            this.InitializeKeepAliveTimer();
        }

        #endregion

        #region PUBLIC PROPERTIES

        /// <summary>
        /// Gets a value indicating whether the Keep Alive timer is enabled
        /// </summary>
        public bool IsKeepAliveEnabled
        {
            get
            {
                return this.keepAliveTimer.IsEnabled;
            }
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Stars the Keep Alive.
        /// </summary>
        public void StartKeepAlive()
        {
            // The timer only runs once SetConnectionsToSynchronize has stored at least two
            // connections.
            if (this.connectionsToKeepAlive != null)
            {
                this.keepAliveTimer.Start();
            }
        }

        /// <summary>
        /// Stops the Keep Alive.
        /// </summary>
        public void StopKeepAlive()
        {
            this.keepAliveTimer.Stop();
        }

        /// <summary>
        /// Sets the connections to synchronize.
        /// </summary>
        /// <param name="connectionsToKeepAlive">The connections to keep alive.</param>
        public void SetConnectionsToSynchronize(IEnumerable<MultiGdsConnectionType> connectionsToKeepAlive)
        {
            // With zero or one connection the stored list is cleared, so ticks and
            // SynchronizedSignOff do nothing for it.
            if (connectionsToKeepAlive.Count() > 1)
            {
                this.connectionsToKeepAlive = connectionsToKeepAlive;
                this.StartKeepAlive();
            }
            else
            {
                this.connectionsToKeepAlive = null; // If only one connection is signed it must not be synchronised
            }
        }

        /// <summary>
        /// Executes the synchronized sign off.
        /// </summary>
        public void SynchronizedSignOff()
        {
            // Synchronized Sign Off
            if (this.connectionsToKeepAlive != null && this.connectionsToKeepAlive.Any())
            {
                this.signOnService.SignOff(this.connectionsToKeepAlive);
                Helpers.Tracing.LogInformation(Resources.TRACING_SYNCHRONIZED_SIGN_OFF);
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Initialize the Keep Alive Dispatcher Timer
        /// </summary>
        /// <param name="interval">interval for retriggering the timer</param>
        private void InitializeKeepAliveTimer(int interval = 0)
        {
            if (this.keepAliveTimer == null)
            {
                this.keepAliveTimer = new DispatcherTimer(DispatcherPriority.Normal);
                this.keepAliveTimer.Tick += this.KeepConnectonsAlive;
            }
            else
            {
                // Stopping before changing the interval makes the restart below begin a full new
                // period.
                this.keepAliveTimer.Stop();
            }

            // An interval of 0 means use the configured KeepAliveInterval; both values are in
            // seconds.
            var currentInterval = interval == 0 ? Fenvato.Smartpoint.Plugins.MultiGdsConnectionSettings.Properties.Settings.Default.KeepAliveInterval : interval;
            this.keepAliveTimer.Interval = new TimeSpan(0, 0, currentInterval);
            this.StartKeepAlive();
        }

        /// <summary>
        /// Handles the Tick event of the KeepAliveTimer control. KeepAlive command will be executed afte each specific interval.
        /// </summary>
        private void KeepConnectonsAlive(object sender, EventArgs e)
        {
            // making sure to not run when no other QSB connections are signed
            if (this.connectionsToKeepAlive != null && this.connectionsToKeepAlive.Any())
            {
                var transactionInProgress = false; // flag to indicate if a transaction is in progress and needs to speed KeepAlive

                // Sessions that are not active are skipped and are not pinged.
                foreach (var connection in this.connectionsToKeepAlive.Where(conn => this.connectionsService.IsSessionActive(conn)))
                {
                    try
                    {
                        Fenvato.Smartpoint.Common.Connection connectionToken = this.connectionsService.GetConnection(connection);

                        // A missing connection token counts as a transaction in progress. The
                        // factory must be a ElsavanDesktopFactory; any other type makes the cast
                        // throw, and this loop does not catch that exception.
                        if (connectionToken != null && !((ElsavanDesktopFactory)connectionToken.CommunicationFactory).IsTransactionInProgress)
                        {
                            Helpers.Tracing.LogInformation(string.Format(Resources.TRACING_START_KEEPALIVE, connection.Connection.Description));

                            // Request the local time to refresh the transaction timer
                            this.connectionsService.DoGetLocalDateTime(connection);

                            Helpers.Tracing.LogInformation(string.Format(Resources.TRACING_END_KEEPALIVE, connection.Connection.Description));
                        }
                        else
                        {
                            // The loop stops at the first busy connection, so later connections
                            // are not pinged this round. They are retried on the next tick.
                            transactionInProgress = true;
                            break;
                        }
                    }
                    catch (DesktopUserNotSignedOnException)
                    {
                        // A connection that is not signed on is logged and skipped, and the loop
                        // continues with the others.
                        Helpers.Tracing.LogWarning(string.Format(Resources.TRACING_NOTACTIVE_KEEPALIVE, connection.Connection.Description));
                    }
                    catch (TransactionInProgressException)
                    {
                        Helpers.Tracing.LogWarning(Resources.TRACING_TRANSACTIONINPROGRESS_KEEPALIVE);
                        transactionInProgress = true;
                        break;
                    }
                }

                // For example, with a configured interval of 60 the next tick comes after 1 second
                // if a transaction was found, otherwise after 60 seconds.
                var interval = transactionInProgress ? TransactionExceptionInterval : 0;
                this.InitializeKeepAliveTimer(interval);
            }
        }

        #endregion
    }
}
