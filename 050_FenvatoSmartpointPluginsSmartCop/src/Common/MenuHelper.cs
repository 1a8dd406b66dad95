/*
 * Opens the SmartCopy screens, each as a view and view model chosen by ActionType and hosted in
 * one dialog window that is created once and then reused. ShowWindow builds the view model from
 * data on the plugin passed to SetParent, so SetParent has to run first. When copyData is true the
 * window is sized to zero, the view model copies its data, a usage event is logged and the window
 * is closed. Closing is cancelled and the window only collapses, so the same instance comes back
 * on the next call.
 */
using System.Windows;
using Fenvato.Logging;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;
using Fenvato.Smartpoint.Plugins.SmartCopy.Views;
using System;
using System.ComponentModel;
using System.Linq;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.Common
{
    public class MenuHelper
    {
        /// <summary>
        /// Set only by SetParent; the Shopping, Availability, Hotel, TimeTable and MainView
        /// branches read screen data from it.
        /// </summary>
        private  Plugin _plugin;
        /// <summary>
        /// The one dialog reused by every branch; it lives across calls because closing only hides
        /// it.
        /// </summary>
        private ISmartDialogWindow _spWindow;

        /// <summary>
        /// An ActionType matching none of the branches falls through and does nothing. MainView
        /// ignores copyData and always opens a normal-sized window.
        /// </summary>
        public void ShowWindow(ActionType actionType, bool copyData=false)
        {
            if (actionType == ActionType.MainView)
            {
                var view = new MainView() {DataContext = new MainViewModel(_plugin)};
                // MainView keeps the default title that CreateWindow sets, while the other
                // branches replace it with a formatted custom title.
                _spWindow = CreateWindow(view, false);
                _spWindow.Show();
                // Opening the main view logs empty source values, whereas the copy branches log
                // the source and keyboard names.
                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_SMARTCOPY_OPENED, TraceCustomEvent.EventType.UI,
                    NonLocalizableResource.EVENT_NAME_SMARTCOPY_OPENED, "", "");
                return;
            }
            if (actionType == ActionType.Shopping)
            {
                var vm = new ShoppingViewModel(_plugin.ShoppingScreenViewModel);
                var view = new ShoppingView(vm) {DataContext = vm, Padding = new Thickness(10)};
                // Passing copyData hides the window by giving it zero size, so a
                // keyboard-triggered copy runs without a visible dialog.
                _spWindow = CreateWindow(view, copyData);
                _spWindow.Title = String.Format(Resources.TRIPQUOTE_COPY_TITLE_CUSTOM, Resources.AIR_SHOPPING);
                _spWindow.Show();

                // Copying runs only after Show, so the view already has its content. Close then
                // goes through spWindow_Closing and only collapses the window.
                if (copyData)
                {
                    vm.CopyData();
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_SHOPPING_COPY, TraceCustomEvent.EventType.UI,
                        NonLocalizableResource.EVENT_NAME_SHOPPING_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                        NonLocalizableResource.EVENT_NAME_KEYBRD);
                    _spWindow.Close();
                }
                return;
            }
            if (actionType == ActionType.Availability)
            {
                // Both the outbound and inbound availability screens are passed in.
                var airAvailabilityViewModel = new AvailabilityViewModel(_plugin.AvailabilityScreenViewModel, _plugin.AvailabilityScreenViewModelInbound);
                var view = new AvailView(airAvailabilityViewModel)
                {
                    DataContext = airAvailabilityViewModel,
                    Padding = new Thickness(10)
                };
                _spWindow = CreateWindow(view, copyData);
                _spWindow.Title = String.Format(Resources.TRIPQUOTE_COPY_TITLE_CUSTOM, Resources.AIR_AVAILABILITY);
                _spWindow.Show();
                if (copyData)
                {
                    // The false argument is passed straight through to the view model's CopyData.
                    airAvailabilityViewModel.CopyData(false);
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_AVAILABILITY_COPY,
                        TraceCustomEvent.EventType.UI, NonLocalizableResource.EVENT_NAME_AVAILABILITY_COPY,
                        NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    _spWindow.Close();
                }
                return;
            }
            if (actionType == ActionType.PNR)
            {
                var vm = new PNRViewModel();
                var view = new PNRView() {DataContext = vm, Padding = new Thickness(10)};
                _spWindow = CreateWindow(view, copyData);
                _spWindow.Title = String.Format(Resources.TRIPQUOTE_COPY_TITLE_CUSTOM, Resources.PNR);
                _spWindow.Show();
                if (copyData)
                {
                    vm.CopyData();
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_PNR_COPY, TraceCustomEvent.EventType.UI,
                        NonLocalizableResource.EVENT_NAME_PNR_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                        NonLocalizableResource.EVENT_NAME_KEYBRD);
                    _spWindow.Close();
                }
                return;
            }
            if (actionType == ActionType.Hotel)
            {
                var vm = new HotelViewModel(_plugin.HotelViewModel);
                var view = new HotelView(vm) {DataContext = vm, Padding = new Thickness(10)};
                _spWindow = CreateWindow(view, copyData);
                _spWindow.Title = String.Format(Resources.TRIPQUOTE_COPY_TITLE_CUSTOM, Resources.HOTEL_SHOPPING);
                _spWindow.Show();
                if (copyData)
                {
                    vm.CopyData();
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_HOTEL_COPY, TraceCustomEvent.EventType.UI,
                        NonLocalizableResource.EVENT_NAME_HOTEL_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                        NonLocalizableResource.EVENT_NAME_KEYBRD);
                    _spWindow.Close();
                }
                return;
            }
            if (actionType == ActionType.TT)
            {
                var vm = new TimeTableViewModel(_plugin.LastEntry);
                // Unlike the other branches, this view gets no 10-unit padding.
                var view = new TimeTableView(vm) {DataContext = vm};
                _spWindow = CreateWindow(view, copyData);
                _spWindow.Title = String.Format(Resources.TRIPQUOTE_COPY_TITLE_CUSTOM, Resources.TIME_TABLE);
                _spWindow.Show();
                if (copyData)
                {
                    vm.CopyData();
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_TIME_TABLE_COPY, TraceCustomEvent.EventType.UI,
                        NonLocalizableResource.EVENT_NAME_TIME_TABLE_COPY, NonLocalizableResource.EVENT_NAME_SOURCE,
                        NonLocalizableResource.EVENT_NAME_KEYBRD);
                    _spWindow.Close();
                }
                return;
            }
        }

        /// <summary>
        /// Must be called before ShowWindow, because most branches dereference _plugin.
        /// </summary>
        public void SetParent(Plugin plugin)
        {
            _plugin = plugin;        }
        
        ///<summary>
        ///Finds and returns the first terminal control in the provided window
        /// </summary>
        internal static DependencyObject GetTerminalControlFromWindow(ISmartTerminalWindow window)
        {
            // First throws InvalidOperationException when the window has no terminal controls.
            var teControl = window.SmartpointUserControl.TEControls.First();
            return teControl;
        }

        /// <summary>
        /// The first call creates the dialog with a GUID-suffixed name so it is unique. Later calls
        /// reuse it and make it visible again after spWindow_Closing collapsed it. Each call resets
        /// size, start location, title and content, so nothing from the previous view carries over
        /// except the handlers already attached.
        /// </summary>
        private ISmartDialogWindow CreateWindow(object content, bool copyOnly)
        {
            if (_spWindow == null)
            {
                _spWindow = UIHelper.Instance.CreateNewSmartDialogWindow("SmartCopy_MAIN_WINDOW" + Guid.NewGuid());
                _spWindow.Alias = NonLocalizableResource.SPWINDOW_ALIAS;                
            }
            else
            {
                _spWindow.Visibility = Visibility.Visible;
            }
            
            // Zero size hides a copy-only window. The other branch restores automatic sizing, so a
            // window used for copying first is visible again when a normal view later reuses it.
            if (copyOnly)
            {
                _spWindow.Width = 0;
                _spWindow.Height = 0;                
            }
            else
            {
                // NaN width and height let WPF size the window to its content, capped at 800 by
                // 600.
                _spWindow.Width = double.NaN;
                _spWindow.Height = double.NaN;
                _spWindow.MaxWidth = 800;
                _spWindow.MaxHeight = 600;
            }
            _spWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            _spWindow.Title = Resources.TRIPQUOTE_COPY_TITLE;
            _spWindow.Content = content;
            _spWindow.Closing += spWindow_Closing;
            return _spWindow;
        }

        private void spWindow_Closing(object sender, CancelEventArgs e)
        {            
            // Cancelling the close keeps the window object alive, so CreateWindow can reuse
            // _spWindow instead of creating a new one.
            e.Cancel = true;
            _spWindow.Visibility = Visibility.Collapsed;
        }

    }
}
