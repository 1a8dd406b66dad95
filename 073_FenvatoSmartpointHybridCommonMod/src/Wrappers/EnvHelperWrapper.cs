/*
 * Manages which back-end environment the module talks to, and keeps that choice in
 * Settings.Default, which all the methods share. ShowOrHideEnvironmentSelector turns a typed
 * command into three visibility flags. AddEnvSelectorInAllWindows and GetEnvComboBox read those
 * flags to build one environment combo box per terminal window, named after the browser window id.
 * When the user picks an entry, EnvComboBox_SelectionChanged either opens the custom-environment
 * input window or stores the matching service and reference-data URLs through GetUrlEndpoints, and
 * then closes the browser. GetCurrentUrlEndpoint maps the stored environment name back to its URL.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Autofac;
using Autofac.Core.Activators.Reflection;
using Fenvato.Logging;
using Fenvato.Smartpoint.CommonLibrary;
using Fenvato.Smartpoint.Container;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.HybridCommonModule.Enums;
using Fenvato.Smartpoint.HybridCommonModule.Properties;
using Fenvato.Smartpoint.HybridCommonModule.Views;

namespace Fenvato.Smartpoint.HybridCommonModule.Wrappers
{
    using MvvmHelper;
    using Fenvato.Smartpoint.Helpers;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using Fenvato.Smartpoint.HybridCommonModule.Interfaces;
    public class EnvHelperWrapper : IEnvHelperWrapper
    {
        /// <summary>
        /// The injected browser helper supplies WindowId, which names each combo box and lets
        /// DisableOrEnableEnvSelector and SetComboBoxSelectedItem find it again. The selection
        /// handler resolves its own keyed instance instead of using this field.
        /// </summary>
        private readonly IUIHelperWrapper _uiHelperWrapper;
        private readonly IBrowserHelperWrapper _browserHelperWrapper;

        public EnvHelperWrapper(IUIHelperWrapper uiHelperWrapper, IBrowserHelperWrapper browserHelperWrapper)
        {
            _uiHelperWrapper = uiHelperWrapper;
            _browserHelperWrapper = browserHelperWrapper;
        }

        /// <summary>
        /// Environment ComboBox SelectionChanged event Handler
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Selection changed arguments</param>
        internal void EnvComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection arrives as a string because GetEnvComboBox fills Items with enum
            // names. A sender that is not a ComboBox gives null, which skips the TXx branch and
            // reaches GetUrlEndpoints, where parsing fails and null is stored as the environment.
            var selectedEnvironment = (sender as ComboBox)?.SelectedItem as string;

            // Choosing TXx only opens the custom environment input window and leaves the settings
            // and IsComboBoxSelectionChanged untouched. Any other name, for example PP, sets Url
            // to PpUrl and RefDataUrl to PpRefDataUrl, saves them and marks the selection as
            // changed.
            if (selectedEnvironment?.CompareTo(Environments.TXx.ToString()) == 0)
            {
                _browserHelperWrapper.OpenCustomEnvInputWindow(true);
            }
            else
            {
                GetUrlEndpoints(selectedEnvironment);
                IsComboBoxSelectionChanged = true;
            }

            // The browser helper is looked up by the key BrowserHelper from the container on every
            // change.
            var browserHelper = SmartpointContainer.Instance.ResolveKeyed<IBrowserHelperWrapper>("BrowserHelper");
            var uiHelper = browserHelper.GetUIHelperWrapper();
            var smartpointSmartBrowser = uiHelper.GetSmartBrowserWindow();

            if (browserHelper != null)
            {
                // The hybrid connection is notified of the new environment, and ChangeEnvironment
                // is called with an empty string, only when the smart browser window is visible.
                // CloseAndExit runs either way.
                if (smartpointSmartBrowser?.Visibility == Visibility.Visible)
                {
                    browserHelper.NotifyHybridConnectionChange(selectedEnvironment);
                    browserHelper.ChangeEnvironment(string.Empty);
                }
                browserHelper.CloseAndExit();
            }
            else
            {
                SmartpointContainer.Instance.Resolve<IPnrHelperWrapper>().RefreshPnrViewer();
                return;
            }
        }

        /// <summary>
        /// Only the selection handler sets this, after a non-TXx pick. No method here sets it back
        /// to false, so once true it stays true for this instance.
        /// </summary>
        public bool IsComboBoxSelectionChanged { get; set; }

        /// <summary>
        /// Gets the Environment ComboBox
        /// </summary>
        /// <param name="defaultEnvironment">Default value</param>
        /// <returns>Enviromnent combobox</returns>
        public ComboBox GetEnvComboBox(string defaultEnvironment)
        {
            // UnlocalizableResources.EnvPadding must parse as a double, or double.Parse throws;
            // the value sets only the left margin.
            var envComboBox = new ComboBox
            {
                Name = _browserHelperWrapper?.WindowId,
                Margin = new Thickness(double.Parse(UnlocalizableResources.EnvPadding), 0, 0, 0)
            };

            // With EnvInternalStatus set, every Environments value is listed. With EnvStatus or
            // UatStatus set, only UAT and PN are listed. With no flag set, the list stays empty.
            foreach (Environments env in Enum.GetValues(typeof(Environments)))
            {
                if (Settings.Default.EnvInternalStatus)
                {                    
                     envComboBox.Items.Add(env.ToString());
                }

                if ((Settings.Default.EnvStatus || Settings.Default.UatStatus) && (env.Equals(Environments.UAT) || env.Equals(Environments.PN)))
                {
                    envComboBox.Items.Add(env.ToString());
                }
            }

            // A default that is not in the list, such as PP when only UAT and PN are shown, falls
            // back to PN.
            if (envComboBox.Items.Contains(defaultEnvironment))
            {
                envComboBox.SelectedItem = defaultEnvironment;
            }
            else
            {
                envComboBox.SelectedItem = Environments.PN.ToString();
            }
            
            // The handler is attached after the initial SelectedItem is set, so building the box
            // does not trigger the environment switch and close the browser.
            envComboBox.SelectionChanged += EnvComboBox_SelectionChanged;

            return envComboBox;
        }

        /// <summary>
        /// Shows or Hides the environment combobox
        /// </summary>
        /// <param name="entry">Entry string</param>
        public void ShowOrHideEnvironmentSelector(string entry)
        {
            // Every call clears all three flags and then sets at most one, so afterwards no two
            // flags are on together. An entry that matches no command hides the selector. Example:
            // the UatEnable command leaves only UatStatus true.
            var envStatus = false;
            var uatStatus = false;
            var envInternal = false;

            // entry must not be null, because CompareTo is called on it.
            if (entry.CompareTo(Settings.Default.EnvEnableCommand) == 0)
            {
                envStatus =  true;
            }
            else if (entry.CompareTo(Settings.Default.UatEnable) == 0)
            {
                uatStatus = true;
            }
            else if (entry.CompareTo(Settings.Default.UatDisable) == 0)
            {
                // Disabling UAT switches the URLs back to PN and saves them; the flags are also
                // cleared below.
                GetUrlEndpoints(Environments.PN.ToString());
            }
            else if (entry.CompareTo(Settings.Default.EnvEnableInternalCommand) == 0)
            {
                envInternal = true;
            }

            Settings.Default.EnvStatus = envStatus;
            Settings.Default.UatStatus = uatStatus;
            Settings.Default.EnvInternalStatus = envInternal;
            Settings.Default.Save();
        }

        /// <summary>
        /// Creates the environment combo box
        /// </summary>
        /// <param name="headerToolbar">The header tool bar</param>
        /// <param name="defaultEnvironment">The default environment</param>
        public void CreateEnvironmentCombo(ObservableCollection<UIElement> headerToolbar, string defaultEnvironment)
        {
            headerToolbar.Add(GetEnvComboBox(defaultEnvironment));
        }

        /// <summary>
        /// Adds environment selector to all windows
        /// </summary>
        /// <param name="smartTerminalWindows">The smart terminal windows</param>
        /// <returns>Whether the combobox selection is changed or not</returns>
        public bool AddEnvSelectorInAllWindows(IEnumerable<ISmartTerminalWindow> smartTerminalWindows)
        {
            // A combo box is added to each window only when at least one flag is on. The return
            // value is the handler's flag, not whether anything was added.
            if ((Settings.Default.EnvStatus || Settings.Default.UatStatus || Settings.Default.EnvInternalStatus) && smartTerminalWindows != null)
            {
                //Create environment selector
                foreach (var t in smartTerminalWindows)
                {
                    CreateEnvironmentCombo(t.HeaderToolbar, Settings.Default.Environment);
                }
            }

            return IsComboBoxSelectionChanged;
        }

        /// <summary>
        /// To disable or enable evn selector requirement
        /// </summary>
        /// <param name="isEnabled">Is Enabled flag</param>
        public void DisableOrEnableEnvSelector(bool isEnabled)
        {
            var bw = _uiHelperWrapper.GetCurrentSmartTerminalWindow();
            // Uses the first ComboBox in the current window's toolbar whose Name equals WindowId.
            // If there is no window or no match, nothing changes.
            var env = bw?.HeaderToolbar.Select(k => k).OfType<ComboBox>().FirstOrDefault<ComboBox>(h => h.Name.CompareTo(_browserHelperWrapper?.WindowId) == 0);
            if (env != null)
                env.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Sets the Environment selector combo box selected item
        /// </summary>
        public void SetComboBoxSelectedItem()
        {
            var bw = _uiHelperWrapper.GetCurrentSmartTerminalWindow();
            var env = bw?.HeaderToolbar.Select(k => k).OfType<ComboBox>().FirstOrDefault<ComboBox>(h => h.Name.CompareTo(_browserHelperWrapper?.WindowId) == 0);
            // A null stored environment falls back to PP. Because the handler is attached, a
            // selection that differs from the current one raises EnvComboBox_SelectionChanged.
            if (env != null) env.SelectedItem = Settings.Default.Environment ?? Environments.PP.ToString();
        }

        /// <summary>
        /// To get the url endpoints
        /// </summary>
        /// <param name="selectedEnvironment">Selected environment</param>
        public void GetUrlEndpoints(string selectedEnvironment)
        {
            // Enum.TryParse is case-sensitive here. A null or unknown name skips the switch and
            // leaves both URLs as they were, yet the raw string is still stored as Environment and
            // saved.
            if (Enum.TryParse(selectedEnvironment, out Environments env))
            {
                switch (env)
                {
                    case Environments.DV1:
                        Settings.Default.Url = Settings.Default.Dev1Url;
                        Settings.Default.RefDataUrl = Settings.Default.Dev1RefDataUrl;

                        break;

                    case Environments.PF1:
                        Settings.Default.Url = Settings.Default.Perf1Url;
                        Settings.Default.RefDataUrl = Settings.Default.Perf1RefDataUrl;

                        break;
                    case Environments.PN:
                        Settings.Default.Url = Settings.Default.PnUrl;
                        Settings.Default.RefDataUrl = Settings.Default.PNRefDataUrl;

                        break;
                    case Environments.PP:
                        Settings.Default.Url = Settings.Default.PpUrl;
                        Settings.Default.RefDataUrl = Settings.Default.PpRefDataUrl;

                        break;
                    case Environments.PP2:
                        Settings.Default.Url = Settings.Default.Pp2Url;
                        Settings.Default.RefDataUrl = Settings.Default.Pp2RefDataUrl;

                        break;

                    case Environments.QA1:
                        Settings.Default.Url = Settings.Default.Qa1Url;
                        Settings.Default.RefDataUrl = Settings.Default.Qa1RefDataUrl;

                        break;
                    case Environments.SBX:
                        Settings.Default.Url = Settings.Default.SbxUrl;
                        Settings.Default.RefDataUrl = Settings.Default.SBXRefDataUrl;

                        break;

                    case Environments.TX1:
                        Settings.Default.Url = Settings.Default.Texas1Url;
                        Settings.Default.RefDataUrl = Settings.Default.Texas1RefDataUrl;

                        break;

                    case Environments.TX2:
                        Settings.Default.Url = Settings.Default.Texas2Url;
                        Settings.Default.RefDataUrl = Settings.Default.Texas2RefDataUrl;

                        break;
                    case Environments.TX3:
                        Settings.Default.Url = Settings.Default.Texas3Url;
                        Settings.Default.RefDataUrl = Settings.Default.Texas3RefDataUrl;

                        break;
                    case Environments.TX4:
                        Settings.Default.Url = Settings.Default.Texas4Url;
                        Settings.Default.RefDataUrl = Settings.Default.Texas4RefDataUrl;

                        break;

                    case Environments.UAT:
                        Settings.Default.Url = Settings.Default.UatUrl;
                        Settings.Default.RefDataUrl = Settings.Default.UatRefDataUrl;

                        break;

                    // Members without a case here, such as TXx, keep the current URLs.
                    default:
                        Settings.Default.Url = Settings.Default.Url;
                        Settings.Default.RefDataUrl = Settings.Default.RefDataUrl;

                        break;
                }
            }

            Settings.Default.Environment = selectedEnvironment;
            Settings.Default.Save();
        }

        /// <summary>
        /// Returns the current url endpoint
        /// </summary>
        /// <returns>Url endpoint string</returns>
        public string GetCurrentUrlEndpoint()
        {
            var selectedEnvironment = Settings.Default.Environment;

            if (Enum.TryParse(selectedEnvironment, out Environments env))
            {

                // Every case except DV1 also writes the URL into Settings.Default.Url without
                // calling Save, and RefDataUrl is never changed here.
                switch (env)
                {
                    case Environments.DV1:
                        return Settings.Default.Dev1Url;

                    case Environments.PF1:
                        return Settings.Default.Url = Settings.Default.Perf1Url;

                    case Environments.PN:
                        return Settings.Default.Url = Settings.Default.PnUrl;

                    case Environments.PP:
                        return Settings.Default.Url = Settings.Default.PpUrl;

                    case Environments.PP2:
                        return Settings.Default.Url = Settings.Default.Pp2Url;

                    case Environments.QA1:
                        return Settings.Default.Url = Settings.Default.Qa1Url;

                    case Environments.SBX:
                        return Settings.Default.Url = Settings.Default.SbxUrl;

                    // TX1 to TX4 return the matching Texas URLs, as GetUrlEndpoints maps them.
                    case Environments.TX1:
                        return Settings.Default.Url = Settings.Default.Texas1Url;

                    case Environments.TX2:
                        return Settings.Default.Url = Settings.Default.Texas2Url;

                    case Environments.TX3:
                        return Settings.Default.Url = Settings.Default.Texas3Url;

                    case Environments.TX4:
                        return Settings.Default.Url = Settings.Default.Texas4Url;

                    case Environments.UAT:
                        return Settings.Default.Url = Settings.Default.UatUrl;

                    default:
                        return Settings.Default.Url = Settings.Default.Url;

                }
            }

            // A null or unparseable Environment returns the current Url unchanged.
            return Settings.Default.Url = Settings.Default.Url;
        }
    }
}
