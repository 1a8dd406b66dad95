/*
 * Builds the plugin's tabbed main window model. The constructor wraps each feature's view model
 * around state taken from the Plugin object, pairs it with its view inside a TabItem, and then
 * picks the starting tab from the terminal's current display mode. The tab order is fixed, and
 * SetTripQuoteCopyTabIndex depends on it because it selects tabs by position rather than by
 * header. Changes to the tab list and the selection are raised through OnPropertyChanged so the
 * bound tab control follows them. A failure while building is logged rather than thrown, so the
 * object still exists even when its tabs were not created.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Fenvato.Logging;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.Smartpoint.Plugins.SmartCopy.Views;

namespace Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels
{  
    public class MainViewModel : Fenvato.MvvmHelper.ViewModels.ViewModelBase
    {
        #region Private Variables

        /// <summary>
        /// Bound tab list; SelectedIndex refers to a position in this list.
        /// </summary>
        private ObservableCollection<TabItem> _tabItems;
        /// <summary>
        /// Plugin instance whose screen view models and last entry seed the feature tabs.
        /// </summary>
        Plugin _plugin;
        /// <summary>
        /// Index into TabItems of the tab to show; 0 is PNR and 5 is Global Settings.
        /// </summary>
        private int _selectedIndex;

        #endregion Private Variables

        #region Public Variables
        public ObservableCollection<TabItem> TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                _tabItems = value;
                // Raising the change lets a bound tab control pick up a wholly new collection, not
                // just changes to its items.
                OnPropertyChanged("TabItems");
            }
        }

        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            set
            {
                _selectedIndex = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        #endregion Public Variables

        #region Constructors

        /// <summary>
        /// Takes the plugin that holds the per-screen state. Each sub view model is created before
        /// the tab list so it can be passed both to its view's constructor and as that view's
        /// DataContext.
        /// </summary>
        public MainViewModel(Plugin plugin)
        {
            try
            {
                _plugin = plugin;
                // Availability gets both the outbound and the inbound screen view models from the
                // plugin.
                AvailabilityViewModel availabilityViewModel = new AvailabilityViewModel(plugin.AvailabilityScreenViewModel, plugin.AvailabilityScreenViewModelInbound);
                ShoppingViewModel shoppingViewModel = new ShoppingViewModel(plugin.ShoppingScreenViewModel);
                HotelViewModel hotelViewModel = new HotelViewModel(_plugin.HotelViewModel);
                // Timetable is seeded from the plugin's last terminal entry rather than from a
                // screen view model.
                TimeTableViewModel timeTableViewModel = new TimeTableViewModel(_plugin.LastEntry);
                SettingsViewModel settingsViewModel = new SettingsViewModel();
                // The order here defines the indexes used by SetTripQuoteCopyTabIndex: 0 PNR, 1
                // Availability, 2 Shopping, 3 Hotel, 4 Timetable, 5 Global Settings. Inserting or
                // reordering a tab shifts those indexes.
                TabItems = new ObservableCollection<TabItem>
                {
                    new TabItem()
                    {
                        // The PNR view model is created inline with no plugin state, because it
                        // loads the booking file itself when constructed.
                        Content = new PNRView()
                        {
                            DataContext = new PNRViewModel()
                        },
                        Header = "PNR"
                    },
                    new TabItem()
                    {
                        Content = new AvailView(availabilityViewModel)
                        {
                            DataContext = availabilityViewModel
                        },
                        Header = "Availability"
                    },
                   new TabItem()
                    {
                        Content = new ShoppingView(shoppingViewModel)
                        {
                            DataContext = shoppingViewModel
                        },
                        Header = "Shopping"
                    },
                     new TabItem()
                    {
                        Content = new HotelView(hotelViewModel)
                        {
                            DataContext = hotelViewModel
                        },
                        Header = "Hotel"
                    },
                      new TabItem()
                    {
                        Content = new TimeTableView(timeTableViewModel)
                        {
                            DataContext = timeTableViewModel
                        },
                        Header = "Timetable"
                    },
                       new TabItem()
                    {
                        Content = new SettingsView(settingsViewModel)
                        {
                            DataContext = settingsViewModel
                        },
                        Header = "Global Settings"
                    }
                };
                // Runs after TabItems is set, so the chosen index points at an existing tab.
                SetTripQuoteCopyTabIndex();
            }
            catch(Exception exp)
            {
                // Exceptions are logged with a failure status and swallowed. If the failure
                // happens before TabItems is assigned, TabItems stays null.
                Helper.LogAppInsightException(exp, NonLocalizableResource.STATUS_FAILURE);
            }

            #endregion Constructors
        }

        #region Public Methods

        /// <summary>
        /// Maps the terminal's current display mode to a starting tab and logs a usage event naming
        /// that tab. Example: in ShoppingDisplay mode SelectedIndex becomes 2, the Shopping tab.
        /// Global Settings (index 5) is never chosen here.
        /// </summary>
        public void SetTripQuoteCopyTabIndex()
        {
            switch (UIHelper.Instance.CurrentTEControl.TerminalMode)
            {
                case Fenvato.Smartpoint.Common.TerminalMode.AvailabilityDisplay:
                    SelectedIndex = 1;
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_AVAILABILITY, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_AVAILABILITY, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                    break;
                case Fenvato.Smartpoint.Common.TerminalMode.ShoppingDisplay:
                    SelectedIndex = 2;
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_SHOPPING, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_SHOPPING, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                    break;
                case Fenvato.Smartpoint.Common.TerminalMode.HotelAvailabilityDisplay:
                    SelectedIndex = 3;
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_HOTEL, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_HOTEL, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                    break;
                case Fenvato.Smartpoint.Common.TerminalMode.TimeTableDisplay:
                    SelectedIndex = 4;
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_TIME_TABLE, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_TIME_TABLE, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                    break;
                // When the mode is Unavailable, the last terminal entry decides. An entry starting
                // with "S/" or "TT" opens Timetable. Any other entry leaves SelectedIndex
                // unchanged and logs no event.
                case Fenvato.Smartpoint.Common.TerminalMode.Unavailable:
                    string currentScreen = UIHelper.Instance.CurrentTEControl.LastEntry;
                    if(currentScreen.StartsWith("S/") || currentScreen.StartsWith("TT"))
                    {
                        SelectedIndex = 4;
                    }
                    break;
                // Every mode not listed above falls back to the PNR tab.
                default:
                    SelectedIndex = 0;
                    Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_PNR, TraceCustomEvent.EventType.Event, NonLocalizableResource.EVENT_NAME_PNR, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_CLICKED);
                    break;
            }
        }

        #endregion Public Methods
    }
}
