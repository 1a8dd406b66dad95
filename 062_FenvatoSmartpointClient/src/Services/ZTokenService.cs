namespace Fenvato.SmartpointClient.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Microsoft.Win32;
    using Fenvato.Core.Domain;
    using Fenvato.Core.Exceptions;
    using Fenvato.Core.Services;
    using Fenvato.Core.Services.Interfaces;
    using Fenvato.Core.Settings.Interfaces;
    using Fenvato.SmartpointClient.Factories.Interfaces;
    using Fenvato.SmartpointClient.Helpers.Interfaces;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers.Core;

    /// <summary>
    /// Provides a service for Shopping ZTokens
    /// </summary>
    public class ZTokenService : IZTokenService, IDisposable
    {
        #region Constants and Fields
        /// <summary>
        /// The SmartPointCommand to create new Shopping ZToken
        /// </summary>
        private const string TokenCreationCommand = "ZTOKENCREATETAS";

        /// <summary>
        /// The error message to show in the dialog when no token has been can be generated.
        /// </summary>
        private const string ZTokenGenerationError = "APPLICATION AUTHENTICATION ERROR - PLEASE TRY AGAIN";

        /// <summary>
        /// The Current Smartpoint Connection Name when the last Token was generated
        /// </summary>
        private string currentSmartpointConnectionName;

        /// <summary>
        /// The existing shopping ZToken object.
        /// </summary>
        private ZToken ztoken;

        /// <summary>
        /// The Timer that checks whether the Shopping ZToken is expired
        /// </summary>
        private readonly Timer ztokenExpiration;

        /// <summary>
        /// The desktop factory.
        /// </summary>
        private readonly IDesktopFactory desktopFactory;

        /// <summary>
        /// The settings manager.
        /// </summary>
        private readonly ISettingsManager settingsManager;

        /// <summary>
        /// The logging service.
        /// </summary>
        private readonly ILoggingService loggingService;

        /// <summary>
        /// The syncronization root
        /// </summary>
        private readonly object syncRoot = new object();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ZTokenService"/> class.
        /// </summary>
        /// <param name="desktopFactory">The desktop factory.</param>
        /// <param name="settingsManager">The settings manager.</param>
        /// <param name="loggingService">The logging service.</param>
        /// <param name="coreHelper">The Smartpoint core helper</param>
        public ZTokenService(IDesktopFactory desktopFactory, ISettingsManager settingsManager, ILoggingService loggingService, ISmartpointCoreHelper coreHelper)
        {
            this.desktopFactory = desktopFactory;
            this.settingsManager = settingsManager;
            this.loggingService = loggingService;

            coreHelper.OnWorkareaChanged += this.OnWorkareaChanged;
            coreHelper.OnUserEmulated += this.OnUserEmulated;
            coreHelper.OnTerminalPreSend += this.OnTerminalPreSend;
            SystemEvents.SessionSwitch += this.SystemEventsSessionSwitch;

            // The timer is created without a due time, so it does not fire until
            // ResetZTokenExpirationTimer sets one. When it fires, it clears the cached token.
            this.ztokenExpiration = new Timer(this.ResetZToken);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the shopping ZToken. If we don't have one yet, this method will initiate
        /// sending the ZTokenCreateTas smartpoint command and reading the shopping ZToken.
        /// </summary>
        /// <returns>
        /// The shopping ZToken.
        /// </returns>
        public ZToken GetToken()
        {
            this.loggingService.LogInfo();

            // The expiry is pushed back before the lock is taken, so a timer firing during this
            // call cannot clear a token that is about to be returned. It is pushed back again
            // after a token is created.
            this.ResetZTokenExpirationTimer();

            lock (this.syncRoot)
            {
                // This throws if ConnectionName is null. On the first call the stored name is
                // null, so the comparison counts as a change and forces a token to be created.
                var userHasChanged =
                    !this.desktopFactory.ConnectionName.Equals(this.currentSmartpointConnectionName, StringComparison.InvariantCultureIgnoreCase);
                if (userHasChanged)
                {
                    this.currentSmartpointConnectionName = this.desktopFactory.ConnectionName;
                }

                if (this.ztoken == null || userHasChanged)
                {
                    // The creation error is kept and passed on as the inner exception. Callers get
                    // SmartpointClientException both when creation throws and when it returns
                    // null.
                    Exception ex = null;
                    this.ztoken = null;
                    try
                    {
                        this.ztoken = this.CreateZToken();
                    }
                    catch (Exception e)
                    {
                        ex = e;
                    }

                    if (this.ztoken == null)
                    {
                        throw new SmartpointClientException(ZTokenGenerationError, ex);
                    }
                }

                this.ResetZTokenExpirationTimer();
                return this.ztoken;
            }
        }

        /// <summary>
        /// Reset the shopping ZToken.
        /// </summary>
        public void ResetToken()
        {
            this.loggingService.LogInfo();

            this.ResetZToken(null);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handles the OnUserEmulated event of the coreHelper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CoreHelperEventArgs"/> instance containing the event data.</param>
        private void OnUserEmulated(object sender, CoreHelperEventArgs e)
        {
            this.loggingService.LogInfo();

            this.ResetToken();
        }

        /// <summary>
        /// Handles the OnWorkareaChanged event of the coreHelper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CoreHelperEventArgs"/> instance containing the event data.</param>
        private void OnWorkareaChanged(object sender, CoreHelperEventArgs e)
        {
            this.loggingService.LogInfo();

            this.ResetToken();
        }

        /// <summary>
        /// Handles the OnPreSend event of the coreHelper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TerminalEventArgs"/> instance containing the event data.</param>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            this.loggingService.LogInfo();

            // When the token command is typed by hand in the terminal, the cached token is
            // dropped, because the host may issue a new token.
            if (e.TerminalEntry.Contains(TokenCreationCommand))
            {
                this.ResetToken();
            }
        }

        /// <summary>
        /// Event called when the computer's user session state changes.
        /// </summary>
        /// <param name="sender">
        ///     The source of the event.
        /// </param>
        /// <param name="e">
        ///     A <see cref="SessionSwitchEventArgs"/> that contains a value from the <see cref="SessionSwitchReason"/> enumeration that
        ///     specifies the type of state change that occurred.
        /// </param>
        private void SystemEventsSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            this.loggingService.LogInfo();

            this.ResetToken();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Creates new shopping ZToken.
        /// </summary>
        /// <returns>
        /// The shopping ZToken.
        /// </returns>
        private ZToken CreateZToken()
        {
            this.loggingService.LogInfo();

            List<string> lines = null;
            try
            {
                // If the user is not signed on, the error is logged and creation returns null,
                // which GetToken turns into its generic authentication error.
                lines = this.desktopFactory?.SendTerminalCommand(TokenCreationCommand)?.ToList();
            }
            catch (Fenvato.TravelData.DesktopUserNotSignedOnException ex)
            {
                this.loggingService.LogError(ex);
            }

            // Prompt-only lines are removed, so the remaining response must be exactly two lines
            // for the token to be parsed.
            lines?.RemoveAll(l => l?.Trim() == ">");

            if (lines == null || lines.Count != 2)
            {
                return null;
            }

            // Concatenate in case the string contains 32 chars and a new line was added in the middle
            List<string> tokenArray = (lines[0] + lines[1]).Trim().Split('/').ToList();

            // Checks if after the trim operation only TOKEN and AUTH returned
            if (tokenArray.Count != 2)
            {
                return null;
            }

            return new ZToken(tokenArray[0], tokenArray[1]);
        }

        /// <summary>
        /// Resets the shopping ZToken.
        /// </summary>
        /// <param name="state">The state.</param>
        private void ResetZToken(object state)
        {
            this.loggingService.LogInfo();

            lock (this.syncRoot)
            {
                this.ztoken = null;
            }
        }

        /// <summary>
        /// Resets the ZToken expiration.
        /// </summary>
        private void ResetZTokenExpirationTimer()
        {
            this.loggingService.LogInfo();

            // A zero period makes this a one-shot timer. Each call restarts the full
            // ZTokenExpirationInSeconds countdown.
            this.ztokenExpiration?.Change(TimeSpan.FromSeconds(this.settingsManager.GeneralApplicationSettings.ZTokenExpirationInSeconds), TimeSpan.Zero);
        }
        #endregion

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            this.loggingService.LogInfo();

            this.ztokenExpiration?.Dispose();

            // Only SessionSwitch is unsubscribed. SystemEvents is static, so without this the
            // service would stay referenced and keep receiving events.
            SystemEvents.SessionSwitch -= this.SystemEventsSessionSwitch;
        }
    }
}
