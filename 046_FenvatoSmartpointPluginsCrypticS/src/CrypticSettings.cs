using Fenvato.Smartpoint.Common;
using System.Windows;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.Controls;
using System;
using System.Collections.Generic; 

namespace Fenvato.Smartpoint.Plugins.CrypticSettings
{
    [SmartPointPlugin(Developer = "Jane Doe",
        Company = "Fenvato",
        Description = "Allows user configuration of the primary and secondary cryptic language and keyboard mapping",
        Version = "1.0",
        Build = "1")]
    public class CrypticSettings:HostPlugin
    {
        public override void Execute()
        {
            Tracing.LogInformation("*Cryptic Settings* Initialized.");
            // Buttons and mappings are only added once the host is ready, because terminal windows
            // and the UI helper are used from that point.
            App.HostContainer.SmartpointReady += HostContainer_SmartpointReady;
        }

        /// <summary>
        /// Gets a list of keyboard mappings which are applicable to the current
        /// TE connection. 
        /// </summary>
        /// <param name="window">The smart terminal being examined.</param>
        /// <returns>A list of keyboard mappings that could be used with this window.</returns>
        internal static List<KeyboardMapping> GetApplicableKeyboardMappings(SmartTerminalWindow window)
        {
            List<KeyboardMapping> availableKeyboardMappings = new List<KeyboardMapping>();
            // Returns an empty list when there is no connection type, so callers see no applicable
            // mappings.
            ConnectionType ct = window.TEConfiguration.ConnectionType;
            if (ct == null) return availableKeyboardMappings;

            Gds gds = ct.Gds;
            GdConnection gdc = window.TEConfiguration.ConnectionType as GdConnection;
            // Only GdConnection carries the mode flag; any other connection uses WsApsCryptic
            // here, but line 159 then rejects every mapping because gdc is null.
            TcpIpKeyboardMode mode = (gdc != null && gdc.ConnectionName.ApolloElsavanMode) ?
                TcpIpKeyboardMode.ApolloElsavanCryptic : TcpIpKeyboardMode.WsApsCryptic;

            foreach (KeyboardMapping km in App.HostContainer.AvailableKeyboardMappings)
            {
                // A mapping must list both the host and the TCP/IP mode, and the connection must
                // be a GdConnection.
                if (km.ApplicableHosts.Contains(gds) && gdc != null && km.ApplicableTcpIpModes.Contains(mode))
                {
                    availableKeyboardMappings.Add(km);
                }
            }

            return availableKeyboardMappings;
        }

        /// <summary>
        /// Activate a keyboard mapping.
        /// </summary>
        /// <param name="window">The window with which the mapping is associated.</param>
        private void ActivateKeyboardMapping(SmartTerminalWindow window)
        {
            // Selection comes before detection so the TE controls detect against the mapping just
            // chosen.
            SelectDefaultKeyboardMapping(window);
            UpdateMappingDetection(window);

            // A handler is added on every call, with nothing removing it, so detection is
            // refreshed for all later mapping changes.
            window.TEConfiguration.KeyboardMappingChanged += (s, e) =>
            {
                UpdateMappingDetection(window);
            };
        }

        /// <summary>
        /// Trigger a keyboard mapping detection on all the TE controls for a given window. 
        /// </summary>
        /// <param name="window">The window whose TE control keyboard mappings require refreshes.</param>
        private void UpdateMappingDetection(SmartTerminalWindow window)
        {
            foreach (TEControl te in window.FindChildren<TEControl>())
            {
                te.UpdateKeyboardMappingDetection(); 
            }
        }

        /// <summary>
        /// Searches for a default keyboard mapping for a given window.
        /// </summary>
        /// <param name="window">The window that should have a default keyboard mapping, if applicable.</param>
        private void SelectDefaultKeyboardMapping(SmartTerminalWindow window)
        {
            List<KeyboardMapping> applicableKeyboardMappings = GetApplicableKeyboardMappings(window);

            //Remove the keyboard mapping if it isnt applicable
            KeyboardMapping activeMapping = App.UIHelper.GetKeyboardMapping(window);
            // A mapping kept from an earlier connection is cleared when it no longer fits the
            // current one.
            if (activeMapping != null && !applicableKeyboardMappings.Contains(activeMapping))
            {
                App.UIHelper.SetKeyboardMapping(window, null);
                activeMapping = null;
            }

            // Apply the default keyboard mapping.
            if (activeMapping == null)
            {
                // Every default is applied in turn, so with several defaults the last one in list
                // order wins. With none, the window stays without a mapping.
                foreach (KeyboardMapping km in applicableKeyboardMappings)
                {
                    if (km.ApplyAsDefault)
                    {
                        App.UIHelper.SetKeyboardMapping(window, km);
                    }
                }
            }
        }

        private void HostContainer_SmartpointReady(object sender, HostContainerEventArgs e)
        {
            // Subscribed first so windows created later also get a button.
            App.UIHelper.CreateSmartpointWindow += UIHelper_CreateSmartpointWindow;

            try
            {
                // Add the CrypticSettings Object to the settings UI.
                foreach (SmartTerminalWindow te in App.UIHelper.GetTerminalWindows())
                {
                    // Windows without a custom bottom panel get neither a button nor a default
                    // mapping.
                    var customBottomPanel = te.CustomBottomPanel;
                    if (customBottomPanel == null)
                        continue;

                    // Get the primary cryptic language.
                    string primaryLanguage = App.UIHelper.GetPrimaryCrypticLanguage(te);

                    // Add the button to the custom bottom panel.
                    customBottomPanel.Children.Add(new CrypticSettingsButton(primaryLanguage));

                    te.Refresh();

                    ActivateKeyboardMapping(te);
                }
            }
            finally
            {
                // In finally so the connection check is registered even if setting up an existing
                // window throws.
                App.UIHelper.TerminalConnectionChanged += UIHelper_TerminalConnectionChanged;
            }
        }

        private void UIHelper_CreateSmartpointWindow(object sender, EventArgs e)
        {
            SmartTerminalWindow te = sender as SmartTerminalWindow;
            if (te != null)
            {
                var customBottomPanel = te.CustomBottomPanel;
                if (customBottomPanel != null)
                {
                    // Get the primary cryptic language.
                    string primaryLanguage = App.UIHelper.GetPrimaryCrypticLanguage(te);

                    // Add the button to the custom bottom panel.
                    customBottomPanel.Children.Add(new CrypticSettingsButton(primaryLanguage));

                    te.Refresh();

                    ActivateKeyboardMapping(te);
                }
            }
        }

        private void UIHelper_TerminalConnectionChanged(object sender, TerminalConnectionChangedArgs e)
        {
            SmartTerminalWindow te = sender as SmartTerminalWindow;
            if (te != null)
            {
                // The secondary cryptic language must not be the same as the host connection.
                string secondaryLanguage = App.UIHelper.GetSecondaryCrypticLanguage(te);
                if (secondaryLanguage != null)
                {
                    // Compares the raw GDS code with the language code exactly, so case
                    // differences pass.
                    string hostCode = te.TEConfiguration.ConnectionType.Gds.ToCode();
                    if (secondaryLanguage == hostCode)
                    {
                        string message = TranslationManager.Instance.Translate("SECONDARY_CRYPTIC_LANGUAGE_CANNOT_BE_THE_SAME_AS_HOST_CONNECTION").ToString();
                        App.UIHelper.ShowMessageDialog(message);
                        // Clears the secondary language and then shows the message.
                        App.UIHelper.SetSecondaryCrypticLanguage(te, String.Empty);
                    }
                }

                // A new connection can change the host and mode, so the mapping is checked again.
                SelectDefaultKeyboardMapping(te);
            }
        }

    }
}
