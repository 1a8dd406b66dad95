/*
 * Host plugin that hooks into the terminal once the host reports it is ready. Both a "#BARCODE"
 * entry and a toolbar button open a borderless embedded browser on a configured URL. Before
 * opening, LoadPortal checks that the user is signed on and has a booking with a record locator.
 * The page gets a synchronously bound JavaScript object (an SmartpointSDKConnector) for booking,
 * ticket and clipboard data. Completed PDF downloads are opened through that same connector.
 * Settings such as URL and Debug are read straight from the plugin assembly's own .config file
 * rather than the host's.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Reflection;
using System.Configuration;
using System.Diagnostics;
using System.Text.RegularExpressions;
using CefSharp;
using CefSharp.Event;
using CefSharp.JavascriptBinding;
using CefSharp.Wpf;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Fenvato.Barcode.Generator.Plugin.Helpers;
using Fenvato.Barcode.Generator.Plugin.Model;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.MvvmHelper;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using SmartpointHelpers = Fenvato.Smartpoint.Helpers;

namespace Fenvato.Barcode.Generator.Plugin
{
    /// <summary>
    /// Host Plugin Class
    /// </summary>
    [SmartPointPlugin(
        Developer = "Example Developer",
        Company = "Example Travel Solutions",
        Id = "{96B9DBFE-B49B-4C18-9BC0-B7DB4304808A}",
        Description = "2D Barcode Generator PDF417",
        Version = "1.42",
        Build = "1.42")]
    public class Plugin : HostPlugin
    {
        /// <summary>
        /// Created in Execute; only its output hook is used here, for every terminal response.
        /// </summary>
        private Handler handler;

        /// <summary>
        /// This method is executed when [IPluginArgs] are setup.
        /// </summary>
        public override void Execute()
        {
            // Terminal hooks and the toolbar button are set up in OnSmartpointReady, because the
            // terminal window and its communication objects are reached only after this event
            // fires.
            SmartpointHelpers.Core.CoreHelper.Instance.OnSmartpointReady += this.OnSmartpointReady;
            this.handler = new Handler();
        }

        // Register the event handler.
        private void OnSmartpointReady(object sender, SmartpointHelpers.Core.CoreHelperEventArgs e)
        {
            // Pre-send lets the plugin intercept user entries before they go to the host;
            // pre-response passes every host reply to the handler.
            SmartpointHelpers.Core.CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += this.OnTerminalPreSend;
            SmartpointHelpers.Core.CoreHelper.Instance.TerminalCommunication.OnTerminalPreResponse += this.OnTerminalPreResponse;
            addCustomToolbarTerminalItem();
        }

        /// <summary>
        /// The regex matches anywhere in the entry and ignores case, so "#barcode" or "xx #BARCODE
        /// yy" both open the portal, but "#TPBARCODE" does not, because "#" is not directly before
        /// "BARCODE".
        /// </summary>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Check if the command inputted is #BARCODE
            if (Regex.Match(e.TerminalEntry, "#BARCODE", RegexOptions.IgnoreCase).Success)
            {
                LoadPortal();
                e.Handled = true; // e.Handled will suppress the terminal
                e.TerminalEntry = string.Empty; // and an empty entry is not sent to the host
            }
        }

        /// <summary>
        /// Handler.HandleOutputCommand currently leaves the event untouched, so host responses pass
        /// through unchanged.
        /// </summary>
        private void OnTerminalPreResponse(object sender, TerminalEventArgs e)
        {
            this.handler.HandleOutputCommand(e);
        }

        /// <summary>
        /// Builds the toolbar entry that opens the same portal as the terminal command.
        /// FindResource throws if the "CustomToolbarButton" style cannot be found from this
        /// control.
        /// </summary>
        private void addCustomToolbarTerminalItem()
        {
            SmartCustomToolbarButton newCustomToolbarItem = new SmartCustomToolbarButton();
            // Creating a style to get rid of the default menu item highlight
            newCustomToolbarItem.Style = (Style)newCustomToolbarItem.FindResource("CustomToolbarButton");
            // Delegate the event to the ExecuteCommand method to execute
            // the command on the Terminal Window
            newCustomToolbarItem.Command = new RelayCommand((a) =>
            {
                LoadPortal();
            });
            // Set Menu Text
            newCustomToolbarItem.ButtonContentDefault = "Barcode";
            // The selected state reuses the default text, so the label does not change when the
            // button is active.
            newCustomToolbarItem.ButtonContentSelected = newCustomToolbarItem.ButtonContentDefault;
            // Set header with BOLD
            newCustomToolbarItem.ButtonContentHover = new TextBlock(new Bold(new Run("Barcode Generator"))); // using bold text
            newCustomToolbarItem.ToolTip = "Barcode Generator"; // set tooltip
            newCustomToolbarItem.Content = "2D Barcode Generator";
            // Adding the new custom command to the Command Collection
            UIHelper.Instance.CurrentSmartTerminalWindow.CustomToolbar.Add(newCustomToolbarItem);
        }

        /// <summary>
        /// Validates the terminal state before any window is built. The order matters: the booking
        /// lookup can throw the not-signed-on exception, which is caught here and shown as a
        /// message instead of opening an empty portal.
        /// </summary>
        private void LoadPortal()
        {
            SmartpointSDKConnector conn = new SmartpointSDKConnector();
            var communication = SmartpointHelpers.UI.UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory as ElsavanDesktopFactory;
            try
            {
                var booking = communication.RetrieveCurrentBookingFile();
                // A booking with no record locator means no PNR is loaded, so the user is prompted
                // and nothing opens.
                if (booking.RecordLocator == null)
                {
                    SmartpointHelpers.UI.UIHelper.Instance.ShowMessageBox("Please retrieve a PNR to load the portal", MessageBoxButton.OK);
                    return;
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                SmartpointHelpers.UI.UIHelper.Instance.ShowMessageBox("Please sign on to Smartpoint before using this plugin.", MessageBoxButton.OK);
                return;
            }

            // Ticket data comes back as JSON; on any failure the connector returns "[]", so this
            // step does not stop the window from opening.
            var ticketIssued = conn.GetTicketInformations();
            string url = GetConfigValue("URL");
            
            var version = conn.GetVersion();
            // The version string is used for both the browser id and the title, e.g. "Barcode
            // Generator 1.43" for each.
            CreateWebBrowserWindow(new Uri(url), $"Barcode Generator {version}", $"Barcode Generator {version}", ticketIssued).Show();
        }

        /// <summary>
        /// Sets up the borderless owned window, the JavaScript binding, download handling, cleanup
        /// on close and debug tooling, and returns the window without showing it. One connector
        /// instance is shared by the page binding and the download handler.
        /// </summary>
        private ISmartBrowserWindow CreateWebBrowserWindow(Uri url, string browserId, string title, string issuedTickets)
        {
            // Create a new Browser window or return the current one if it exists
            if (string.IsNullOrEmpty(browserId))
                browserId = "Browser";

            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow(browserId);
            browserWindow.WindowStyle = System.Windows.WindowStyle.None;
            browserWindow.Title = title;
            browserWindow.NoClose = false;
            // Sized to 80% of the primary screen, e.g. 1920x1080 gives 1536x864, and centred on
            // the terminal window that owns it.
            browserWindow.Height = SystemParameters.PrimaryScreenHeight * 0.8;
            browserWindow.Width = SystemParameters.PrimaryScreenWidth * 0.8;
            browserWindow.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
            browserWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            var wb = browserWindow.Content as SmartBrowserControl;
            wb = new SmartBrowserControl();
            wb.ShowNavigationButtons = false;

            // This instance is what the page sees as spHelper, so ignore-list changes made from
            // JavaScript persist for later calls from the same page.
            SmartpointSDKConnector spFunctions = new SmartpointSDKConnector();
            try
            {
                // Synchronous (isAsync:false) object binding in CefSharp needs WCF enabled, so
                // this must be set before the object is registered.
                CefSharpSettings.WcfEnabled = true;
                // ResolveObject fires when page script asks to bind an object by name; only the
                // name "spHelper" is served, and methods show up camel-cased, e.g. GetCurrentPnr
                // as getCurrentPnr.
                wb.WebBrowserControl.JavascriptObjectRepository.ResolveObject += (sender, e) =>
                {
                    var repo = e.ObjectRepository;
                    if (e.ObjectName == "spHelper")
                    {
                        BindingOptions bindingOptions = BindingOptions.DefaultBinder;

                        //By default CefSharp will do camelCaseJavascriptNames
                        repo.NameConverter = new CamelCaseJavascriptNameConverter();
                        repo.Register("spHelper", spFunctions, isAsync:false, bindingOptions);
                    }
                };
                // Debug is read again on each bind; bool.TryParse leaves false for anything other
                // than "true" or "false" in any case, so only a literal "true" shows the message.
                wb.WebBrowserControl.JavascriptObjectRepository.ObjectBoundInJavascript += (sender, e) =>
                {
                    // Validate if the debug value is exist. If exist, get and set into variable.
                    bool.TryParse(GetConfigValue("Debug"), out bool debugValue);

                    if (debugValue)
                        UIHelper.Instance.ShowMessageBox($"Object {e.ObjectName} was bound successfully.", System.Windows.MessageBoxImage.Asterisk);
                };
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox(string.Format("Encounter error: {0}", ex), System.Windows.MessageBoxImage.Error);
            }

            // Navigation starts before the download handler and content are attached; the handlers
            // below are in place before the page can trigger a download.
            wb.NavigateTo(url);

            //Attach download handler
            DownloadHandler downloadHandler = new DownloadHandler();
            // Update events repeat during a download; the PDF is handed to LaunchPdf only once the
            // item reports complete, and LaunchPdf itself ignores non-PDF or missing paths.
            downloadHandler.OnDownloadUpdatedFired += (sender, item) =>
            {
                if (item.IsComplete)
                {
                    spFunctions.LaunchPdf(item.FullPath);
                }
            };
            wb.WebBrowserControl.DownloadHandler = downloadHandler;
            browserWindow.Content = wb;

            // Closing the window also closes the embedded browser so its CEF resources are
            // released with the window.
            browserWindow.Closed += (a, e) =>
            {
                wb.Close();
            };


            // FrameLoadEnd runs for every frame load, so dev tools are opened on each load when
            // Debug is true.
            wb.WebBrowserControl.FrameLoadEnd += (sender, eventArgs) =>
            {
                IBrowserHost host = eventArgs.Browser.GetHost();
                if (host != null)
                {
                    // Validate if the debug value is exist. If exist, get and set into variable.
                    bool.TryParse(GetConfigValue("Debug"), out bool debugValue);
                    if (debugValue)
                        host.ShowDevTools();
                }

                if (string.IsNullOrEmpty(title))
                {
                    // The event is raised off the WPF thread, so the title update is sent through
                    // the control's dispatcher; this runs only when no title was given.
                    wb.WebBrowserControl.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                    {
                        browserWindow.Title = wb.WebBrowserControl.Title;
                    }));
                }
            };

            return browserWindow;
        }

        /// <summary>
        /// Reads a value from the plugin's applicationSettings section and takes the inner text of
        /// the last child of its value XML. A missing section or key surfaces as an exception
        /// rather than a default.
        /// </summary>
        private string GetConfigValue(string key)
        {
            return ((ClientSettingsSection)GetDllConfiguration(this.GetType().Assembly)
                        .GetSection("applicationSettings/Fenvato.Barcode.Generator.Plugin.Production"))
                        .Settings.Get(key)
                        .Value.ValueXml.LastChild.InnerText.ToString();
        }

        private Configuration GetDllConfiguration(Assembly targetAsm)
        {
            // The config file is the assembly path plus ".config", e.g. "...\Plugin.dll.config",
            // so settings travel with the DLL instead of the host executable.
            string configPath = targetAsm.Location + ".config";

            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = configPath };
            return ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
        }
    }
}
