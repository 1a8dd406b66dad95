/*
 * Lets other plugins add and remove report sources through two host commands, keeps them in one
 * static view model, and shows a toolbar button opening a popup of those sources while the list is
 * non-empty. Execute only subscribes to host events: plugins-loaded resolves the core service, and
 * smartpoint-ready creates the view model, watches its collection and starts listening for new
 * windows. Each collection change removes the button and adds it back only if a source remains.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ReportLauncher.Models;
using Fenvato.Smartpoint.Plugins.ReportLauncher.ViewModels;
using Fenvato.Smartpoint.Plugins.ReportLauncher.Views;
using Fenvato.GallaDor.Container;

namespace Fenvato.Smartpoint.Plugins.ReportLauncher
{
    /// <summary>
    /// Plugin class.
    /// </summary>
    [SmartPointPlugin(
        Id = "{233A3EA0-3398-4068-B7BD-94305E118F8E}",
        Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}",
        Developer = "Jane Doe, John Roe",
        Company = "Fenvato",
        Description = "ReportLauncher register plugins that will display reports content. " +
        "Then, display them to the user so they can invoke them.",
        Version = "1.0",
        Build = "1")]
    public class Plugin : HostPlugin
    {

        /// <summary>
        /// Keys that callers must put in the dictionaries passed to the register and unregister
        /// commands.
        /// </summary>
        private const string CodeKey = "CODE";
        private const string DescriptionKey = "DESCRIPTION";
        private const string InvokedMethodKey = "INVOKED_METHOD";

        /// <summary>
        /// Static, so every instance shares one list; it is null until OnSmartpointReady runs, so
        /// both commands rely on that event having fired.
        /// </summary>
        private static ReportLauncherPopupViewModel reportLauncherPopupViewModel;

        /// <summary>
        /// Set in OnPluginsLoaded and read in AddToolbarButton to skip the button in multi-window
        /// layouts.
        /// </summary>
        private Fenvato.GallaDor.Framework.Interfaces.ISmartpointCoreService smartpointCoreService;

        /// <summary>
        /// Registers a plugin in the ReportLauncher plugin.
        /// Inputs:
        /// CODE(string)           => Report source unique code
        /// DESCRIPTION(string)    => Button's label being registered
        /// INVOKED_METHOD(string) => Button's command to be related
        /// </summary>
        [PluginInvokedMethod(Command = "REPORT_LAUNCHER_REGISTER")]
        public Dictionary<string, object> RegisterPlugin(IPlugin pluginSender, Dictionary<string, object> parameters)
        {

            // All three keys are required, and GetParameter throws before anything is added if one
            // is missing. No existing code is checked, so registering a code twice lists it twice.
            var reportSource = new ReportSourceModel
            {
                Code = GetParameter(parameters, CodeKey),
                Description = GetParameter(parameters, DescriptionKey),
                InvokedMethod = GetParameter(parameters, InvokedMethodKey),
            };

            // Adding raises CollectionChanged, which refreshes the toolbar button.
            reportLauncherPopupViewModel.CurrentReportSources.Add(reportSource);

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Unregisters a plugin in the ReportLauncher plugin.
        /// Input:
        /// CODE(string) => Report source unique code.
        /// </summary>
        [PluginInvokedMethod(Command = "REPORT_LAUNCHER_UNREGISTER")]
        public Dictionary<string, object> UnregisterPlugin(IPlugin pluginSender, Dictionary<string, object> parameters)
        {
            var reportSource = GetParameter(parameters, CodeKey);

            // Code equality is exact and case-sensitive; with duplicate codes only the first match
            // is removed, and an unknown code leaves the list unchanged.
            var reportSourceToRemove = reportLauncherPopupViewModel.CurrentReportSources.FirstOrDefault(r => r.Code.Equals(reportSource));

            if (reportSourceToRemove != null)
            {
                reportLauncherPopupViewModel.CurrentReportSources.Remove(reportSourceToRemove);
            }

            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Executes this instance.
        /// </summary>
        public override void Execute()
        {
            // Only subscriptions happen here; the core service and view model are built when these
            // events fire.
            CoreHelper.Instance.OnPluginsLoaded += OnPluginsLoaded;
            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        }

        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            reportLauncherPopupViewModel = new ReportLauncherPopupViewModel();
            reportLauncherPopupViewModel.CurrentReportSources.CollectionChanged += CurrentReportSources_CollectionChanged;
            // Subscribed only after the view model exists, because OnCreateSmartpointWindow reads
            // its collection.
            UIHelper.Instance.OnCreateSmartpointWindow += OnCreateSmartpointWindow;
        }


        private void CurrentReportSources_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Removing first means each change swaps in a new button and popup: a second
            // registration (count 2) rebuilds it, while removing the only source (count 0) leaves
            // it out.
            RemoveToolBarButton(UIHelper.Instance.CurrentSmartTerminalWindow);
            if ((sender as ObservableCollection<ReportSourceModel>).Any())
            {
                AddToolbarButton(UIHelper.Instance.CurrentSmartTerminalWindow);
            }
        }

        private static string GetParameter(Dictionary<string, object> parameters, string targetKey)
        {
            if (!parameters.ContainsKey(targetKey))
            {
                throw new ArgumentException($"{targetKey} INVOKED_METHOD key not found in parameters");
            }
            // A key present with a null value fails at ToString instead of raising this
            // ArgumentException.
            return parameters[targetKey].ToString();
        }

        private void AddToolbarButton(ISmartTerminalWindow currentTerminalWindow)
        {
            ObservableCollection<SmartCommandToolbarButton> toolbar = currentTerminalWindow.CommandToolbar;
            if (toolbar != null)
            {
                bool isInToolbar = toolbar.Any(c => c is ReportLauncherCommandToolbarButtonView);
                if (!isInToolbar && !smartpointCoreService.IsMultiWindowLayout)
                {
                    var commandToolbarButtonView = new ReportLauncherCommandToolbarButtonView();
                    toolbar.Add(commandToolbarButtonView);

                    var popupView = new ReportLauncherPopupView();
                    // The popup binds to the shared view model, so it shows the live source list.
                    popupView.DataContext = reportLauncherPopupViewModel;
                    commandToolbarButtonView.View = popupView;
                }
            }
        }

        private void RemoveToolBarButton(ISmartTerminalWindow currentTerminalWindow)
        {
            ObservableCollection<SmartCommandToolbarButton> toolbar = currentTerminalWindow.CommandToolbar;
            if (toolbar != null)
            {
                // Matches the exact button type, whereas the check in AddToolbarButton also
                // accepts subclasses.
                var newUsersToolbarButton = toolbar.FirstOrDefault(x => x.GetType() == typeof(ReportLauncherCommandToolbarButtonView));
                if (newUsersToolbarButton != null)
                {
                    toolbar.Remove(newUsersToolbarButton);
                }
            }
        }

        private void OnPluginsLoaded(object sender, CoreHelperEventArgs e)
        {
            if (!PnrAssistContainer.IsInitialized)
            {
                // Initializes the container only when needed, before the core service is resolved
                // from it.
                PnrAssistContainer.Initialize();
            }

            smartpointCoreService = PnrAssistContainer.Instance.Resolve<Fenvato.GallaDor.Framework.Interfaces.ISmartpointCoreService>();
        }

        private void OnCreateSmartpointWindow(object sender, EventArgs e)
        {
            // New windows get the button only if sources already exist; later changes go through
            // the collection handler on the current window.
            if (sender is ISmartTerminalWindow && reportLauncherPopupViewModel.CurrentReportSources.Any())
            {
                AddToolbarButton(sender as ISmartTerminalWindow);
            }
        }
    }
}
