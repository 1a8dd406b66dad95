using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Model;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.GallaDor.Utils.Models;
using Fenvato.GallaDor.Utils.Properties;
using Fenvato.UnusedTicketGateway;
using Fenvato.UnusedTicketGateway.Models;

namespace Fenvato.GallaDor.Utils.Proxies
{
    /// <summary>
    /// Defines the <see cref="UnusedTicketsProxy" />
    /// </summary>
    public sealed class UnusedTicketsProxy : IUnusedTicketsProxy
    {
        /// <summary>
        /// Gets or sets the Provider Configuration.
        /// </summary>
        public ProviderConfiguration ProviderConfiguration
        {
            get
            {
                // Reads and writes go to the gateway singleton, so this value is shared by every
                // user of the gateway.
                return this.CurrentUnusedTicketGateway.ProviderConfiguration;
            }

            set
            {
                this.CurrentUnusedTicketGateway.ProviderConfiguration = value;
            }
        }

        /// <summary>
        /// Gets the CurrentCommonHelper. 
        /// </summary>
        private CommonHelper CurrentCommonHelper
        {
            get
            {
                return CommonHelper.Instance;
            }
        }

        /// <summary>
        /// Gets the current UnusedTicketGateway.
        /// </summary>
        private UnusedTicketGateway.UnusedTicketGateway CurrentUnusedTicketGateway
        {
            get
            {
                return UnusedTicketGateway.UnusedTicketGateway.Instance;
            }
        }

        /// <summary>
        /// Displays the UTT.
        /// </summary>
        public void DisplayUTT(UttRequestModeEnum requestMode)
        {
            // Does nothing when the provider is not configured.
            if (this.CurrentUnusedTicketGateway.IsProviderConfigured())
            {
                this.LoadUTTData(requestMode);
            }
        }

        /// <summary>
        /// Return true if the current provider has all needed configurations.
        /// </summary>
        /// <returns>If provider is configured.</returns>
        public bool IsProviderConfigured()
        {
            return this.CurrentUnusedTicketGateway.IsProviderConfigured();
        }

        /// <summary>
        /// Set the given content in the Smart Container Area.
        /// </summary>
        /// <param name="contentToDisplay">The given content.</param>
        private static void SetContentInSmartContainerArea(UIElement contentToDisplay)
        {
            if (contentToDisplay != null)
            {
                var dictionary = new Dictionary<string, object>
                {
                    { ParameterNameConstants.Content, contentToDisplay },
                    { ParameterNameConstants.IsDefaultContent, false }
                };

                // Pumps pending UI messages before the content is handed to the container plugin.
                CoreHelper.Instance.DoEvents();

                // Notify the SmartContainerArea plugin to set the given content.
                CoreHelper.Instance.InvokePluginCommand("SMARTCONTAINERAREA_SETCONTENT", dictionary);
            }
        }

        /// <summary>
        /// Loads the UTT data in the background.
        /// </summary>
        private void LoadUTTData(UttRequestModeEnum requestMode)
        {
            var parameters = new Dictionary<string, object>
            {
                { ParameterNameConstants.UttRequestMode, requestMode }
            };

            // The work runs off the UI thread. The result goes back to the dispatcher at idle
            // priority, so other UI work runs first.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                var results = this.UTTRequestDoWork(parameters);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new System.Action(() => this.UTTRequestRunWorkerCompleted(results)));
            });
        }

        /// <summary>
        /// Processes the UTT.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The results holding the view.</returns>
        private Dictionary<string, object> UTTRequestDoWork(Dictionary<string, object> parameters)
        {
            UttRequestModeEnum requestMode = (UttRequestModeEnum)parameters[ParameterNameConstants.UttRequestMode];
            UIElement view = null;

            // A second configuration check is made, since it may have changed since DisplayUTT
            // checked.
            if (this.CurrentUnusedTicketGateway.IsProviderConfigured())
            {
                // ShowUtt builds UI elements, so it must run synchronously on the terminal
                // control's dispatcher thread.
                UIHelper.Instance.CurrentTEControl.Dispatcher.Invoke(DispatcherPriority.Render, new System.Action(() =>
                    {
                        view = this.CurrentUnusedTicketGateway.ShowUtt(requestMode);
                    }));
            }

            var results = new Dictionary<string, object>
            {
                { ParameterNameConstants.View, view }
            };

            return results;
        }

        /// <summary>
        /// Runs when UTT tasks run complete.
        /// </summary>
        /// <param name="results">The results.</param>
        private void UTTRequestRunWorkerCompleted(Dictionary<string, object> results)
        {
            // A null view, from an unconfigured provider, is skipped by
            // SetContentInSmartContainerArea.
            SetContentInSmartContainerArea(results[ParameterNameConstants.View] as UIElement);
        }

        /// <summary>
        /// Parameter Constants Class.
        /// </summary>
        private static class ParameterNameConstants
        {
            public const string UttRequestMode = "UTT_REQUEST_MODE";
            public const string View = "VIEW";
            public const string Content = "CONTENT";
            public const string IsDefaultContent = "ISDEFAULTCONTENT";
        }
    }
}
