/*
 * Hooks the plugin into the host in two stages: Execute only subscribes to the core ready event,
 * and the real setup runs when that event fires. OnSmartpointReady loads the shared
 * SPInterceptorConfig singleton and stops after showing a dialog if loading fails. Otherwise it
 * adds the configured apps to every open terminal window, subscribes so later windows get the
 * same, and subscribes to the terminal pre-send event. OnTerminalPreSend upper-cases each entry,
 * tries the configured commands first and the apps second, and swallows the entry when one
 * matches. The window setup and both lookups read the same config singleton.
 */
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using System.Collections.Generic;
using Fenvato.SPInterceptor.Util;
using Fenvato.SPInterceptor.Exceptions;
using System;
using Fenvato.SPInterceptor.Apps;
using Fenvato.SPInterceptor.Commands;
using Fenvato.SPInterceptor.Properties;
using System.Globalization;

namespace Fenvato.SPInterceptor
{
    /// <summary>
    /// The attribute carries the metadata the host reads to register the plugin; Version and Build
    /// are both given as 0.1.
    /// </summary>
    [SmartPointPluginAttribute(Developer = "Jane Doe", Company = "Fenvato", Description = "Intercept host entry being entry to SP", Version = "0.1", Build = "0.1")]
    public class Plugin : Fenvato.Smartpoint.Common.HostPlugin
    {
        /// <summary>
        /// Invoke SP Plugin logic to execute
        /// </summary>
        public override void Execute()
        {
            Tracing.LogInformation(NonLocalizableResources.PLUGIN_EXECUTE);
            // Nothing else is set up here: config loading and all other event wiring wait for
            // OnSmartpointReady, which this subscription schedules.
            CoreHelper.Instance.OnSmartpointReady += (OnSmartpointReady);
        }

        /// <summary>
        /// Event handler for On Smartpoint Ready.  Will configure SPInterceptor
        /// </summary>
        /// <param name="sender">Object creating the event</param>
        /// <param name="arguments">Event arguments</param>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs arguments)
        {
            // config stays null when either catch block runs, and the null check below then aborts
            // all further setup.
            SPInterceptorConfig config = null;
            try
            {
                config = SPInterceptorConfig.Instance;
            }
            catch(SPInterceptorConfigLoadException configLoadEx)
            {
                UIHelper.Instance.ShowExceptionDialog(configLoadEx);
            }
            catch (Exception)
            {
                // Any exception other than a config load exception is replaced by a generic
                // SPInterceptorException, so its own details are not shown in this dialog.
                UIHelper.Instance.ShowExceptionDialog(new SPInterceptorException());
            }

            if (config == null) return;

            // This subscription covers windows created from now on; windows that are already open
            // are handled by the loop below.
            UIHelper.Instance.OnCreateSmartpointWindow += OnSmartPointWindowCreated;

            //if there are smart app, add them to the Tools Menu 
            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                ConfigureSmartAppForWindow(window);
            }

            // Hooked last, so terminal entries are only intercepted once the config has loaded.
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += (OnTerminalPreSend);
        }

        private void OnTerminalPreSend(object sender, Smartpoint.Common.TerminalEventArgs e)
        {
            try
            {
                // Invariant-culture upper-casing gives the same string on every locale; both the
                // pattern lookups and RunCommand receive this upper-cased form.
                string input = e.TerminalEntry.ToUpper(CultureInfo.InvariantCulture);
                bool isGenericCommand;
                ISmartCommand genericCommand =Util.Helper.IsGenericPluginCommand(input,out isGenericCommand);

                // Commands take precedence: an entry that matches both a command pattern and an
                // app pattern only runs the command.
                if (isGenericCommand)
                {
                    genericCommand.RunCommand(input,e.TEControl);
                    // Setting Handled and clearing the entry keeps the typed text from going to
                    // the host as an ordinary terminal request.
                    e.Handled = true;
                    e.TerminalEntry = string.Empty;
                    return;
                }

                bool isGenericApp;
                ISmartApp genericApp = Util.Helper.IsGenericPluginApp(input, out isGenericApp);

                if (isGenericApp)
                {
                    genericApp.RunApp();
                    e.Handled = true;
                    e.TerminalEntry = string.Empty;
                }
            }
            catch(SPInterceptorCommandExcecutionException cmdEx)
            {
                ExceptionHelper.Show(cmdEx);
            }
            catch (SPInterceptorAppExcecutionException appEx)
            {
                ExceptionHelper.Show(appEx);
            }
        }

        /// <summary>
        /// Configures Smart Apps to tools menu and ctrl+short cuts
        /// </summary>
        /// <param name="window">Terminal window to configure</param>
        private void ConfigureSmartAppForWindow(Fenvato.Smartpoint.Common.ISmartTerminalWindow window)
        {
            // A null window, for example when a created-window sender is not an
            // ISmartTerminalWindow, is skipped without error.
            if (window != null)
            {
                ICollection<ISmartApp> apps = SPInterceptorConfig.Instance.Apps;
                // Apps can be null, so it is checked before the loop.
                if (apps != null)
                {
                    foreach (var app in apps)
                    {
                        // Each app is offered both to the window's tools menu and as a ctrl
                        // shortcut on that window.
                        app.AddAppToToolsMenu(window);
                        app.AddAppShortCutCommand(window);
                    }
                }
            }
        }

        /// <summary>
        /// Executed when a SmartTerminalWindow is created
        /// Add Smart App to it
        /// </summary>
        /// <param name="sender">Created window</param>
        /// <param name="e">Event arguments</param>
        void OnSmartPointWindowCreated(object sender, EventArgs e)
        {
            // The 'as' cast yields null for any sender that is not a terminal window, and
            // ConfigureSmartAppForWindow ignores null.
            ISmartTerminalWindow createdWindow = sender as ISmartTerminalWindow;
            ConfigureSmartAppForWindow(createdWindow);
        }
    }
}
