/*
 * Owns the single Smartpanel window and its control and view model, and builds them either as a
 * standard window, as a resizable dialog owned by the terminal window, or as content inside the
 * container area. CreatePanel and CreateFlexSmartpanel build a new window, control and view model
 * when there is no window or its owner is inactive. Otherwise they reuse the existing ones, and
 * CreatePanel may refresh them. Closing the standard window hides it and cancels the close, so the
 * instance survives for later calls. The tab methods pass through to the current view model and do
 * nothing before one exists. SearchMenuCommand times a layout refresh and logs where the request
 * came from on a background task.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Autofac;
using Fenvato.Smartpanel.Interfaces.Models;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.Smartpanel.Properties;
using Fenvato.Smartpoint.Plugins.Smartpanel.ViewModels;
using Fenvato.Smartpoint.Plugins.Smartpanel.Views;
using AgencyInformation = Fenvato.TravelData.AgencyInformation;
using Fenvato.Smartpoint.Common;
using Fenvato.Logging;
using Fenvato.GallaDor.Container;
using Fenvato.GallaDor.Framework.Interfaces;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Helpers
{
    internal class PanelUiHelper
    {
        /// <summary>
        /// Double-checked locking. The volatile field ensures a thread that skips the lock still
        /// sees a fully built instance.
        /// </summary>
        private static readonly object padlock = new object();
        private static volatile PanelUiHelper instance;

        private ISmartpointCoreService smartpointCoreService;
        
        public static PanelUiHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new PanelUiHelper();
                        }
                    }
                }
                
                return instance;
            }
        }

        public ISmartpointWindow SmartpanelWindow { get; set; }

        public SmartpanelControl SmartPanelControlView { get; set; }

        public SmartpanelControlViewModel SmartPanelControlViewModel { get; set; }

        public void CreatePanel()
        {
            // A window whose owner exists but is inactive is replaced. Note that the previous
            // window is not closed here.
            if (SmartpanelWindow == null || (SmartpanelWindow.Owner != null && !SmartpanelWindow.Owner.IsActive))
            {
                CreateSmartpanelControl();
                SmartpanelWindow = UIHelper.Instance.CreateNewSmartpointWindow(NonLocalizableResources.SMARTPANEL_WINDOW_ID);
                SmartpanelWindow.FooterVisibility = Visibility.Visible;
                SmartpanelWindow.SizeToContent = SizeToContent.WidthAndHeight;
                SmartpanelWindow.ResizeMode = ResizeMode.NoResize;
                SmartpanelWindow.MinHeight = 300;
                SmartpanelWindow.MinWidth = 700;
                SmartpanelWindow.Content = SmartPanelControlView;
                // Only this path subscribes the closing handler, so the flex dialog closes
                // normally.
                SmartpanelWindow.Closing += OnSmartPanelWindowClosing;
            }
            else
            {
                // Reusing the window keeps earlier tab state unless this setting requests a
                // refresh through the view model command.
                if (Settings.Default.RefreshPanelOnEveryLaunch)
                {
                    SmartPanelControlViewModel.Refresh.Execute(null);
                }
            }
        }

        public void CreateFlexSmartpanel()
        {
            if (SmartpanelWindow == null || (SmartpanelWindow.Owner != null && !SmartpanelWindow.Owner.IsActive))
            {
                CreateSmartpanelControl();
                SmartpanelWindow = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResources.SMARTPANEL_WINDOW_ID);
                SmartpanelWindow.SizeToContent = SizeToContent.WidthAndHeight;
                SmartpanelWindow.ResizeMode = ResizeMode.CanResize;
                SmartpanelWindow.MinHeight = 200;
                SmartpanelWindow.MinWidth = 500;
                SmartpanelWindow.MaxHeight = 450;
                SmartpanelWindow.MaxWidth = 900;
                SmartpanelWindow.Content = SmartPanelControlView;
                SmartpanelWindow.Owner = UIHelper.Instance
                        .GetOwnerWindow(UIHelper.Instance
                        .CurrentSmartTerminalWindow);
                SmartpanelWindow.Title = NonLocalizableResources.SMARTPANEL_FLEXWINDOW_TITLE;

                SmartpanelWindow.Show();
                // Measures the second tab at the dialog's maximum size. Tab index 1 is skipped
                // when there are fewer than two tabs.
                MeasureTabItem(1, SmartpanelWindow.MaxWidth, SmartpanelWindow.MaxHeight);
            }            
        }

        public void EmbedInPnrViewer()
        {
            // The control placed in the container is the one CreatePanel created or kept. It is
            // also the Content of the window built there.
            CreatePanel();
            UIHelper.Instance.AddToSmartContainerArea(SmartPanelControlView, true);
        }

        /// <summary>
        /// Requires that CreatePanel or CreateFlexSmartpanel has already run, since
        /// SmartpanelWindow is read without a null check.
        /// </summary>
        public void ShowPanel()
        {
            if (!SmartpanelWindow.IsVisible)
            {
                SmartpanelWindow.Title = NonLocalizableResources.SMARTPANEL_FLEXWINDOW_TITLE;
                SmartpanelWindow.Show();
            }
            else
            {
                SmartpanelWindow.Activate();
            }
        }

        public void SearchMenuCommand(object target, ExecutedRoutedEventArgs e)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();

            // A command coming from the terminal window is logged as a key access; any other
            // source is logged as a menu access.
            string accessOrigin = e.OriginalSource is Fenvato.Smartpoint.WindowsManager.Default.SmartTerminalWindow
                ? NonLocalizableResources.ANALYTICS_ACCESSORIGIN_KEY
                : NonLocalizableResources.ANALYTICS_ACCESSORIGIN_MENU;

            var splitter = UIHelper.Instance.GetChildOfType<GridSplitter>(UIHelper.Instance.CurrentSmartpointUserControl);

            UIHelper.Instance.CollapseAndRestoreWindow(splitter);
            UIHelper.Instance.ReactivateDefaultContent();
            RefreshAirTabs(true, false);

            // The stopwatch stops before logging starts, so the reported time covers only
            // collapsing the window, restoring the default content and refreshing the air tabs.
            watch.Stop();

            Task.Run(() => LogAccessOriginAnalytic(accessOrigin, watch.ElapsedMilliseconds));
        }

        public void HidePanel()
        {
            if (SmartpanelWindow.IsVisible)
            {
                SmartpanelWindow.Hide();
            }
        }

        public void ClearErrorMessages()
        {
            // Invoke runs the clearing on the UI thread and blocks the caller until it finishes,
            // so the method can be called from any thread.
            Application.Current.Dispatcher.Invoke((Action)delegate 
            {
                SmartPanelControlView.ErrorCollection.Clear();

                // Cancel any edit on each binding group, this will remove actual binding errors.
                foreach (ITabItemModel tabItem in SmartPanelControlView.TabControl.Items)
                {
                    // The cast assumes every tab's control is a UserControl; any other type throws
                    // InvalidCastException.
                    UserControl usercontrol = (UserControl)tabItem.TabItemControl;

                    if (usercontrol.BindingGroup != null)
                    {
                        usercontrol.BindingGroup.CancelEdit();
                    }
                }
            });
        }

        public void RefreshAirTabs(bool refreshPricingTab, bool focusPricingTab)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.UpdateAirTabs(refreshPricingTab, focusPricingTab);
            }
        }

        public void AddTabItems(List<ITabItemModel> tabItems)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.AddTabItemsControls(tabItems);
            }
        }

        public void ShowTabItem(string tabItemId)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.ShowTabItemControl(tabItemId);
            }
        }

        public void HideTabItem(string tabItemId)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.HideTabItemControl(tabItemId);
            }
        }

        public void DisableTabItem(string tabItemId)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.DisableTabItemControl(tabItemId);
            }
        }

        public void EnableTabItem(string tabItemId)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.EnableTabItemControl(tabItemId);
            }
        }

        public void RemoveTabItem(string tabItemName)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.RemoveTabItemControl(tabItemName);
            }
        }

        public void SelectTabItem(string tabItemId)
        {
            if (SmartPanelControlViewModel != null)
            {
                SmartPanelControlViewModel.SelectTabItemControl(tabItemId);
            }
        }

        /// <summary>
        /// Each call replaces both the view and the view model, dropping any previous tab state.
        /// The core service is resolved from the container once, then cached for later calls.
        /// </summary>
        private void CreateSmartpanelControl()
        {
            SmartPanelControlView = new SmartpanelControl();
            SmartPanelControlViewModel = new SmartpanelControlViewModel();

            SmartPanelControlView.DataContext = SmartPanelControlViewModel;

            smartpointCoreService = smartpointCoreService ?? PnrAssistContainer.Instance.Resolve<ISmartpointCoreService>();
            smartpointCoreService.RaiseOnSmartpanelControlCreated();
        }

        private void MeasureTabItem(int tabIndex, double width, double height)
        {
            if (SmartPanelControlView.TabControl.Items.Count > tabIndex)
            {
                Size size = new Size()
                {
                    Width = width,
                    Height = height
                };

                ((FrameworkElement)((ITabItemModel)SmartPanelControlView.TabControl.Items[tabIndex]).TabItemControl).Measure(size);
            }
        }

        public void LogAccessOriginAnalytic(string accessOrigin, long totalResponseTime)
        {
            var analytic = new TraceCustomEvent(NonLocalizableResources.ANALYTICS_SMARTPANEL_ACCESS, TraceCustomEvent.EventType.Start, NonLocalizableResources.ANALYTICS_SMARTPANEL_ACCESS);
            // The connection and host settings may be missing, so the PCC can be null and is still
            // added as a property.
            string currentPCC = UIHelper.Instance.CurrentTEControl.Connection?.HostUserSettings?.CurrentPcc;
            AgencyInformation currentPccAgency = UIHelper.Instance.CurrentTEControl.Connection?.HostUserSettings?.CurrentAgencyInformation;

            if (currentPccAgency != null)
            {
                analytic.AddProperty(NonLocalizableResources.ANALYTICS_AGENCY_CITY, currentPccAgency?.City);
                analytic.AddProperty(NonLocalizableResources.ANALYTICS_AGENCY_STATE_OR_PROVINCE, currentPccAgency?.State);
                analytic.AddProperty(NonLocalizableResources.ANALYTICS_AGENCY_COUNTRY, currentPccAgency?.Country);
            }

            analytic.AddProperty(NonLocalizableResources.ANALYTICS_AGENCY_PCC, currentPCC);
            analytic.AddProperty(NonLocalizableResources.ANALYTICS_ACCESSORIGIN, accessOrigin);
            analytic.AddProperty("Response Time", totalResponseTime);
            analytic.Execute();
        }

        /// <summary>
        /// Ignores closings from any window other than the current one.
        /// </summary>
        private void OnSmartPanelWindowClosing(object sender, CancelEventArgs e)
        {
            if (!ReferenceEquals(sender, SmartpanelWindow))
            {
                return;
            }

            SmartpanelWindow.Hide();

            try
            {
                // Removing the storage entry is best effort; a CoreHelperException only skips this
                // step.
                CoreHelper.Instance.RemoveGeneralStorageFor("NonHostContentModifiers");
            }
            catch (CoreHelperException)
            {
                //Generic Storage let it die
            }
            
            // Cancelling keeps the window object, so the next CreatePanel reuses it and refreshes
            // it instead of rebuilding it.
            e.Cancel = true;
        }
    }
}
