/*
 * Runs the plugin updater as a one-shot startup sequence. It logs a run marker, reads the user
 * settings, checks whether the process holds the Administrator role, and builds a
 * PluginsUpdaterHelper over the installed plugin cache and plugin folders. The helper is handed to
 * the shared UpdatePluginsViewModel, which becomes the data context of the update window. Pending
 * uninstallations are processed before pending updates, and the window is shown modally only when
 * installations remain; otherwise it is closed without being shown. A failure in this sequence is
 * logged and closes the main window, and the application is shut down once the sequence ends.
 */
namespace Fenvato.Marketplace.Updater
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;
    using System.Windows;
    using System.IO;
    using System.Reflection;
    using Fenvato.Marketplace.Updater.Helpers;
    using Fenvato.Marketplace.Updater.ViewModels;
    using Fenvato.Marketplace.Updater.Views;
    using System.Security.Principal;
    using Smartpoint.InstallationData;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Exposes the pending-work flags and the install and uninstall actions that OnStartup
        /// drives in order.
        /// </summary>
        PluginsUpdaterHelper pluginsUpdaterHelper;

        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                // Register to handle unhandled exceptions, and prevent the app from crashing
                base.OnStartup(e);
                // Any exception that reaches the dispatcher unhandled is logged, along with its
                // inner-exception chain, and the app is asked to shut down with exit code -1.
                DispatcherUnhandledException += (o, eargs) =>
                {
                    UpdaterLogger.LogException(eargs.Exception);
                    this.Shutdown(-1);
                };
                UpdaterLogger.Log("*********************************************************");

                // May be null when no settings file loads; GetTerminalServicesEnabledFlag then
                // hits an exception, catches and logs it, and returns false.
                var userSettingsFile = GetUserSettingsFile();
                bool terminalServicesEnabled = GetTerminalServicesEnabledFlag(userSettingsFile);

                var isRunningUnderAdminAccount = IsRunningUnderAdminAccount();

                // The admin flag is fixed once here at startup and passed in with the cache and
                // plugin directories.
                pluginsUpdaterHelper = new PluginsUpdaterHelper(InstalledData.Instance.PluginsCacheDir, InstalledData.Instance.PluginsDir, isRunningUnderAdminAccount);

                UpdatePluginsWindow updateWindow = new UpdatePluginsWindow();
                UpdatePluginsViewModel viewModel = UpdatePluginsViewModel.Instance;
                viewModel.Helper = pluginsUpdaterHelper;
                updateWindow.DataContext = viewModel;
                // MainWindow is set before any plugin work, so the catch block can close this
                // window if a later step throws.
                Current.MainWindow = updateWindow;

                // Order matters: uninstallations run first, then updates, and only after both does
                // the pending-installations check decide whether the window is shown.
                if (pluginsUpdaterHelper.HasPendingUninstallations)
                {
                    pluginsUpdaterHelper.UnInstallAllPendingUpdates();
                }

                if (pluginsUpdaterHelper.HasPendingUpdates)
                {
                    pluginsUpdaterHelper.InstallAllPendingUpdates();
                }

                if (pluginsUpdaterHelper.HasPendingInstallations)
                {
                    // ShowDialog blocks until the window closes, so the Shutdown call below runs
                    // only after the user is done.
                    updateWindow.ShowDialog();
                }
                else
                {
                    updateWindow.Close();
                }
            }
            catch (Exception exc)
            {
                UpdaterLogger.Log(string.Format("Fatal error occured= '{0}' ", exc.Message));

                if (Application.Current.MainWindow != null)
                {
                    Application.Current.MainWindow.Close();
                }

                Application.Current.Shutdown(-1);
            }

            // Reached on both the success and failure paths, so the app ends after startup rather
            // than waiting for a main window to close.
            Application.Current.Shutdown(0);
        }

        /// <summary>
        /// Throws InvalidOperationException when no identity is returned; otherwise true only when
        /// the current principal is in the built-in Administrator role.
        /// </summary>
        internal static bool IsRunningUnderAdminAccount()
        {
            var identity = WindowsIdentity.GetCurrent();

            if (identity == null)
            {
                throw new System.InvalidOperationException("Couldn't get the current Windows user identity");
            }

            var principal = new WindowsPrincipal(identity);
            var isRunningUnderAdminAccount = principal.IsInRole(WindowsBuiltInRole.Administrator);
            return isRunningUnderAdminAccount;
        }

        /// <summary>
        /// Builds a window that shows in the taskbar and sizes itself to the given control; it is
        /// centered on an owner only if the caller sets one before showing it.
        /// </summary>
        internal Window CreateNewUpdateWindow(System.Windows.Controls.UserControl control)
        {
            return new Window()
            {
                ShowInTaskbar = true,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = global::Fenvato.Marketplace.Updater.Properties.Resources.SMARTPOINT_UPDATES_TITLE,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Content = control,
            };
        }

        /// <summary>
        /// Reads user.config under the local app data folder, falling back to
        /// Fenvato.Smartpoint.config beside this executable. If neither loads, the error is logged
        /// and null is returned.
        /// </summary>
        private XDocument GetUserSettingsFile()
        {
            try
            {
                string userconfig = System.IO.Path.Combine(InstalledData.LocalAppDataFolder.FullName, "Fenvato.Smartpoint", "user.config");
                if (!File.Exists(userconfig))
                {
                    var assemblyLocation = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    // When no directory can be derived from the assembly location, there is no
                    // fallback path and null is returned.
                    if (assemblyLocation != null)
                    {
                        userconfig = System.IO.Path.Combine(assemblyLocation, "Fenvato.Smartpoint.config");
                    }
                    else
                    {
                        UpdaterLogger.Log(string.Format("Error retrieving user's settings file"));
                        return null;
                    }
                }
                    
                // A missing fallback file or malformed XML throws here and is caught below, so
                // callers get null rather than an exception.
                XDocument document = XDocument.Load(userconfig);
                return document;
            }
            catch (System.Exception exc)
            {
                UpdaterLogger.Log(string.Format("Error retrieving user's settings file {0}", exc));
            }

            return null;
        }

        /// <summary>
        /// This function parses the settings file and looks for the
        /// CheckTerminalServices boolean flag.
        /// If it finds it, it returns it's value
        /// This flag is used to control whether or not smartpoint should
        /// run only under SSL or Unsecured ports as well
        /// </summary>
        private bool GetTerminalServicesEnabledFlag(XDocument settingsDocument)
        {
            try
            {
                // Scans every matching settings section and every setting under it, returning the
                // value of the first CheckTerminalServices entry that has a value element.
                IEnumerable<XElement> elements = settingsDocument.Descendants("Fenvato.Smartpoint.Properties.Settings");
                foreach (XElement element in elements)
                {
                    IEnumerable<XElement> nameElements = element.Descendants("setting");

                    foreach (XElement s in nameElements)
                    {
                        XAttribute attr = s.Attribute("name");
                        if (attr != null && attr.Value == "CheckTerminalServices")
                        {
                            var valueNode = s.Descendants("value").FirstOrDefault();
                            if (valueNode != null)
                            {
                                // The text is lower-cased before comparing, so True and TRUE
                                // count; any other text, such as yes, 1 or " true", yields false.
                                return valueNode.Value.ToLower() == "true";
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                UpdaterLogger.Log(string.Format("Error deserializing settings file {0}", exc));
            }

            return false;
        }
    }
}
