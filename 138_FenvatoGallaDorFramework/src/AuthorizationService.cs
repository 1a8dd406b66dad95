using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.GallaDor.Framework.Properties;
using Fenvato.GallaDor.Utils;

namespace Fenvato.GallaDor.Framework
{
    /// <summary>
    /// AuthorizationService class
    /// </summary>
    public class AuthorizationService : IAuthorizationService
    {
        /// <summary>
        /// cacheDictionary
        /// </summary>
        private Dictionary<string, string> cacheDictionary;

        /// <summary>
        /// currentProfile
        /// </summary>
        private string currentProfile;

        /// <summary>
        /// smartpointCoreService
        /// </summary>
        private ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationService" /> class.
        /// </summary>
        /// <param name="smartpointCoreService">The smartpoint core service.</param>
        public AuthorizationService(ISmartpointCoreService smartpointCoreService)
        {
            // The same handler runs for ready, workarea change and emulation, so each can re-check
            // the office's token.
            this.smartpointCoreService = smartpointCoreService;
            this.smartpointCoreService.OnSmartpointReady += this.OnTerminalReady;
            this.smartpointCoreService.OnTerminalConnectionChanged += this.TerminalConnectionChanged;
            this.smartpointCoreService.OnWorkareaChanged += this.OnTerminalReady;
            this.smartpointCoreService.OnUserEmulated += this.OnTerminalReady;
            this.smartpointCoreService.OnUserSignedOn += this.OnSignOn;
            // Keyed by office code plus client id; entries are never removed, so a token fetched
            // once stays for the life of this instance.
            this.cacheDictionary = new Dictionary<string, string>();
        }

        /// <summary>
        /// Occurs when [on tenant token changed].
        /// </summary>
        public event EventHandler<TenantTokenChangedEventArgs> OnTenantTokenChanged;

        /// <summary>
        /// Called when [sign on].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="coreHelperEventArgs">The <see cref="CoreHelperEventArgs"/> instance containing the event data.</param>
        private void OnSignOn(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            if (!Fenvato.Smartpoint.Properties.Settings.Default.AutoDisplayEmulationWindow)
            {
                // The emulation hint is held back while the terminal shows a line starting with
                // ">STD/".
                if (IsServiceBureau() && !this.IsPasswordChangeRequired())
                {
                    this.smartpointCoreService.SetMessageInCurrentTerminal(NonLocalizableResources.EMULATE_USING_COMMAND);
                }
            }
        }

        /// <summary>
        /// Determines whether [is password change required].
        /// </summary>
        /// <returns></returns>
        private bool IsPasswordChangeRequired()
        {
            return smartpointCoreService.CurrentUIHelper
                .GetLinesFromTerminal(smartpointCoreService.CurrentTEControl)
                .Any(line => line.StartsWith(">STD/"));
        }

        /// <summary>
        /// Terminals the connection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="terminalConnectionChangedArgs">The <see cref="TerminalConnectionChangedArgs"/> instance containing the event data.</param>
        private void TerminalConnectionChanged(object sender, TerminalConnectionChangedArgs terminalConnectionChangedArgs)
        {
            this.CheckAuthorization();
        }

        /// <summary>
        /// Called when [terminal ready].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="coreHelperEventArgs">The <see cref="CoreHelperEventArgs"/> instance containing the event data.</param>
        private void OnTerminalReady(object sender, CoreHelperEventArgs coreHelperEventArgs)
        {
            this.CheckAuthorization();
        }

        /// <summary>
        /// Checks the authorization.
        /// </summary>
        private void CheckAuthorization()
        {
            // Read before the service-bureau check, but only used after it.
            string pcc = this.smartpointCoreService.CurrentConnection.HostUserSettings.CurrentPcc;

            //Skip authorization if Service Bureau
            if (IsServiceBureau())
            {
                // Service-bureau offices get no token and no OnTenantTokenChanged event, only the
                // emulation hint.
                this.smartpointCoreService.SetMessageInCurrentTerminal(NonLocalizableResources.EMULATE_USING_COMMAND);
                return;
            }

            // Create composite string from pcc + ClientId
            var clientId = ((GdConnection)this.smartpointCoreService.CurrentConnection.ConnectionType).ConnectionName
                .ClientID;
            // Example: office "ABC1" with client id "XY" gives the key "ABC1XY".
            var clientPcc = pcc + clientId;

            //Skip if profile is already stored
            if (string.IsNullOrEmpty(this.currentProfile)
                || !this.currentProfile.Equals(clientPcc, StringComparison.InvariantCultureIgnoreCase))
                this.currentProfile = clientPcc;
            else
            {
                // The same key as last time, compared ignoring case, means the token already went
                // out, so no event is raised again.
                return;
            }

            // Stays empty if the first request throws; an empty value is not cached by the
            // finally block.
            string token = string.Empty;

            //Check for cached values
            if (cacheDictionary.Keys.Contains(clientPcc))
            {
                token = cacheDictionary[clientPcc];
            }
            else
            {
                // The finally block caches the key only when a token was obtained, so the next check
                // for this key asks again otherwise.
                try
                {
                    // Loop while token is null or empty or we have end < 3 times
                    for (int end = 3, count = 0; count < end; count++)
                    {
                        // RequestNewTenantToken returns an empty string when no token comes back,
                        // so the loop retries on that.
                        token = RequestNewTenantToken();
                        if (!string.IsNullOrEmpty(token))
                            break;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    //add token to local cache and propagate to service layer
                    if (!string.IsNullOrEmpty(token))
                        this.cacheDictionary.Add(clientPcc, token);
                    else
                        this.currentProfile = null;
                }
            }

            // Raised only when a handler is attached.
            var handler = this.OnTenantTokenChanged;
            if (handler != null)
                handler(this, new TenantTokenChangedEventArgs() {NewToken = token});
        }

        /// <summary>
        /// Determines whether [is service bureau].
        /// </summary>
        /// <returns></returns>
        private static bool IsServiceBureau()
        {
            var pcc = Fenvato.Smartpoint.Helpers.UI.UIHelper.Instance.CurrentTEControl.Connection.HostUserSettings.CurrentPcc;

            // Split with StringSplitOptions.None, so an empty ServiceBureau setting gives one
            // empty entry that only matches an empty office code.
            List<string> serviceBureauList = Settings.Default.ServiceBureau.Split(new[] { Settings.Default.ListSeparator }, StringSplitOptions.None).ToList();
            if (serviceBureauList.Any(x => x == pcc))
                return true;

            return false;
        }

        /// <summary>
        /// Requests the new tenant token.
        /// </summary>
        /// <returns></returns>
        private string RequestNewTenantToken()
        {
            // Call GETTOKEN plugin command
            var inputParameters = new Dictionary<string, object>
            {
                {"ServiceKey", Settings.Default.AuthServiceKey}
            };

            // Runs the GETTOKEN plugin command with the configured service key.
            var outputParameters = CoreHelper.Instance.InvokePluginCommand("GETTOKEN", inputParameters, new HostPlugin());

            if (outputParameters != null && outputParameters.ContainsKey("TenantToken"))
            {
                return outputParameters["TenantToken"].ToString();
            }

            // A missing reply or a reply without TenantToken gives an empty string, not null.
            return string.Empty;
        }
    }
}
