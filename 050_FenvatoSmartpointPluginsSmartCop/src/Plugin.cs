/*
 * Captures the latest shopping, air availability, hotel availability and timetable results from
 * the host terminal, then catches special "#C…" entries before they are sent and opens a copy
 * window for the matching data. Execute subscribes to the ready, TE-response and terminal-response
 * events. Once Smartpoint is ready, OnSmartpointReady adds the pre-send hook and puts a tools-menu
 * item on existing and new windows. The captured results live in fields that the capture handlers
 * write and OnTerminalPreSend reads. The public properties expose them, and each MenuHelper gets
 * this instance through SetParent.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Fenvato.Logging;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.AirAvailability.Views;
using Fenvato.Smartpoint.Plugins.FocalpointShopping.Views;
using Fenvato.Smartpoint.Plugins.SmartCopy.Common;
using Fenvato.Smartpoint.Plugins.SmartCopy.Properties;
using Fenvato.Smartpoint.Plugins.SmartCopy.ViewModels;

namespace Fenvato.Smartpoint.Plugins.SmartCopy
{
    /// <summary>
    /// Example plugin to demonstrate plugin mechanism.
    /// </summary>
    /// <remarks>
    /// Replace Develpoer, Name of the Company, 
    /// Small description about the plugin,
    /// Version number of the plugin and
    /// Build version of Smartpoint application.
    /// </remarks>
    [SmartPointPlugin(Developer = "Develpoer Name", Company = "Name of the Company", Description = "Small description about the plugin", Version = "Version number of the plugin", Build = "Build version of Smartpoint application")]
    public  class Plugin : HostPlugin
    {
        #region private constants
        //Command for Air Shopping
        private const string AirshopCommand = "#CFS";
        /// <summary>
        /// Each command has a plain form and a copy form. Only the plain form logs a
        /// keyboard-source event, and only the copy form passes true as the second argument of
        /// ShowWindow.
        /// </summary>
        private const string AirshopCopyCommand = "#CPFS";
        //Command for Air availability
        private const string AiravailabilityCommand = "#CA";
        private const string AiravailabilityCopycommand = "#CPA";
        //Command for hotel availability
        private const string HotelCommand = "#CHOA";
        private const string HotelCopycommand = "#CPHOA";
        //Command for PNR
        private const string PnrCommand = "#CNR";
        private const string PnrCopyCommand = "#CPNR";
        //Command for TimeTable
        private const string TimetableCommand = "#CTT";
        private const string TimetableCopyCommand = "#CPTT";
        //Command for Main
        private const string MainCommand = "#CMAIN";
        //Command for SignOut
        private const string SOFCommand = "SOF";
        /// <summary>
        /// SOF and SON are not intercepted; they still reach the host, but they reset the captured
        /// data at the end of OnTerminalPreSend.
        /// </summary>
        private const string SignOnCommand = "SON";
        #endregion

        #region private variables
        private Handler handler;
        private FocalpointShopping.ShoppingScreen shoppingViewModel;
        private AirAvailability.AvailabilityScreen availViewModel;
        private AirAvailability.AvailabilityScreen availViewModelInbound;
        private HotelAvailability.AvailabilityScreen hotelViewModel;
        /// <summary>
        /// Holds the raw response lines of the last timetable entry rather than a view model; only
        /// OnTerminalResponse fills it.
        /// </summary>
        private ReadOnlyCollection<string> ttViewModel;
        #endregion

        #region public properties
        /// <summary>
        /// Written on every terminal response, including ones with an empty entry.
        /// </summary>
        public string LastEntry { get; set; }
        public FocalpointShopping.ShoppingScreen ShoppingScreenViewModel { get { return shoppingViewModel; } }
        public AirAvailability.AvailabilityScreen AvailabilityScreenViewModel { get { return availViewModel; } }
        public AirAvailability.AvailabilityScreen AvailabilityScreenViewModelInbound { get { return availViewModelInbound; } }
        public HotelAvailability.AvailabilityScreen HotelViewModel { get { return hotelViewModel; } }
        public ReadOnlyCollection<string> TTViewModel { get { return ttViewModel; } }
        #endregion

        /// <summary>
        /// Only three subscriptions are made here; the pre-send hook and menu setup wait for
        /// OnSmartpointReady, when the terminal windows are available.
        /// </summary>
        public override void Execute()
        {
            CoreHelper.Instance.OnSmartpointReady += this.OnSmartpointReady;
            this.handler = new Handler();
            CoreHelper.Instance.OnReceiveResponseInTE += this.OnReceiveResponseInTE;
            CoreHelper.Instance.TerminalCommunication.OnTerminalResponse += OnTerminalResponse;

        }

        private void OnTerminalResponse(object sender, TerminalEventArgs e)
        {
            // LastEntry is assigned before the empty check, so an empty entry still overwrites the
            // previous value.
            LastEntry = e.TerminalEntry;
            var response = e.TerminalResponse;

            if (string.IsNullOrEmpty(e.TerminalEntry))
                return;

            // Which entry counts as a timetable request depends on the GDS: "TT" for Amadeus and
            // "S/" for any other. For example, "S/ABC" on a non-Amadeus host replaces ttViewModel
            // with that response.
            if (MyHelper.GetGDS() == GDS.Amadeus)
            {
                if (e.TerminalEntry.StartsWith("TT"))
                {
                    ttViewModel = response;
                }
            }
            else
            {
                if (e.TerminalEntry.StartsWith("S/"))
                {
                    ttViewModel = response;
                }
            }
        }

        /// <summary>
        /// Reads the current terminal's rich text box and takes the first block of the type
        /// expected for the last command. The prefix checks run in order, so a command such as
        /// "AHOA" goes to the availability branch and never reaches the "HOA" check. An unmatched
        /// command changes nothing.
        /// </summary>
        private void OnReceiveResponseInTE(object sender, CoreHelperEventArgs e)
        {
            var control = UIHelper.Instance.CurrentTEControl;
            var teResponse = CoreHelper.LastTerminalCommand;

            if (string.IsNullOrEmpty(teResponse))
                return;

            //Get the viewmodels from the active terminal
            if (teResponse.StartsWith("FS"))
            {
                // The shopping block itself is stored, while the availability and hotel branches
                // store the block's DataContext instead. When no block is found, the previous
                // value is kept.
                var flowData = ((RichTextBox)control.TerminalRTB).Document.Blocks.FirstOrDefault(b => (b is FocalpointShopping.ShoppingScreen)) as FocalpointShopping.ShoppingScreen;

                if (flowData != null)
                    shoppingViewModel = flowData;
            }
            else if (teResponse.StartsWith("A"))
            {
                // With a split terminal, the outbound screen is read from the top pane; otherwise
                // it comes from the single pane.
                var flowData = ((RichTextBox)(control.TopTEControl != null ? control.TopTEControl.TerminalRTB : control.TerminalRTB)).Document.Blocks.FirstOrDefault(b => (b is AirAvailability.AvailabilityScreen)) as AirAvailability.AvailabilityScreen;
                if (flowData != null)
                {
                    // If the block's DataContext is not an AvailabilityScreen, the cast gives null
                    // and the previously captured screen is replaced with null.
                    availViewModel = flowData.DataContext as AirAvailability.AvailabilityScreen;
                }
                // Cleared before the bottom pane is checked, so an inbound screen from an earlier
                // split display does not outlive a single-pane response.
                availViewModelInbound = null;
                if (control.BottomTEControl != null)
                {
                    flowData = ((RichTextBox)control.BottomTEControl.TerminalRTB).Document.Blocks.FirstOrDefault(b => (b is AirAvailability.AvailabilityScreen)) as AirAvailability.AvailabilityScreen;

                    if (flowData != null)
                        availViewModelInbound = flowData.DataContext as AirAvailability.AvailabilityScreen;
                }
            }
            else if (teResponse.Contains("HOA"))
            {
                //Get the HotelView from Terminal
                var flowData = ((RichTextBox)control.TerminalRTB).Document.Blocks.FirstOrDefault(b => (b is HotelAvailability.AvailabilityScreen)) as HotelAvailability.AvailabilityScreen;

                if (flowData != null)
                    hotelViewModel = flowData.DataContext as HotelAvailability.AvailabilityScreen;

            }
        }

        /// <summary>
        /// Subscribe events that are required for copy functionality.
        /// </summary>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            // Existing windows get the menu item through the loop below, and windows created later
            // get it through OnSmartPointWindowCreated.
            CoreHelper.Instance.TerminalCommunication.OnTerminalPreSend += OnTerminalPreSend;
            UIHelper.Instance.OnCreateSmartpointWindow += this.OnSmartPointWindowCreated;
            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                this.AddSmartCopyToSmartpointToolsMenu(window);
            }
        }
        /// <summary>
        /// The event handler to handle the action for different terminal entries
        /// </summary>
        private void OnTerminalPreSend(object sender, TerminalEventArgs e)
        {
            // These run for every entry, not only for the plugin's own commands.
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.ShowReady();
            UIHelper.Instance.CurrentTEControl.SmartTerminalWindow.HideSpinner();
            // A fresh MenuHelper is built for each entry, with this plugin as its parent.
            var menu = new MenuHelper();
            menu.SetParent(this);
            //Terminal entry #CFS
            if (e.TerminalEntry.Equals(AirshopCommand) || e.TerminalEntry.Equals(AirshopCopyCommand))
            {
                // Without captured data, a message box is shown instead; the entry is still marked
                // handled below.
                if (shoppingViewModel != null)
                {
                    if (e.TerminalEntry.Equals(AirshopCommand))
                    {
                        Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_SHOPPING, TraceCustomEvent.EventType.Unhandled,
                        NonLocalizableResource.EVENT_NAME_SHOPPING, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    }
                    // For example, "#CPFS" passes true and "#CFS" passes false.
                    menu.ShowWindow(ActionType.Shopping, e.TerminalEntry.Equals(AirshopCopyCommand));
                }
                else//when viewmodel is null
                    UIHelper.Instance.ShowMessageBox(Resources.Plugin_OnTerminalPreSend_No_Shopping_Data_exist);
                // Handled is set whether or not data existed, so a "#CFS" entry never goes to the
                // host as typed.
                e.Handled = true;
            }
            //Terminal entry #CA
            if (e.TerminalEntry.Equals(AiravailabilityCommand) || e.TerminalEntry.Equals(AiravailabilityCopycommand))
            {
                if (availViewModel != null)
                {
                    if (e.TerminalEntry.Equals(AiravailabilityCommand))
                    {
                        Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_AVAILABILITY, TraceCustomEvent.EventType.Unhandled,
                        NonLocalizableResource.EVENT_NAME_AVAILABILITY, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    }
                    menu.ShowWindow(ActionType.Availability, e.TerminalEntry.Equals(AiravailabilityCopycommand));
                }
                else
                    UIHelper.Instance.ShowMessageBox(Resources.Plugin_OnTerminalPreSend_No_Availability_Data_exist);
                e.Handled = true;
            }
            //Terminal entry #CHOA
            if (e.TerminalEntry.Equals(HotelCommand) || e.TerminalEntry.Equals(HotelCopycommand))
            {
                if (hotelViewModel != null)
                {
                    if (e.TerminalEntry.Equals(HotelCommand))
                    {
                        Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_HOTEL, TraceCustomEvent.EventType.Unhandled,
                        NonLocalizableResource.EVENT_NAME_HOTEL, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    }

                    menu.ShowWindow(ActionType.Hotel, e.TerminalEntry.Equals(HotelCopycommand));
                }
                else
                    UIHelper.Instance.ShowMessageBox(Resources.Plugin_OnTerminalPreSend_No_Hotel_Data_exist);

                e.Handled = true;
            }
            if (e.TerminalEntry.Equals(PnrCommand) || e.TerminalEntry.Equals(PnrCopyCommand))
            {
                // Unlike the other commands, PNR data is not captured in advance; a new
                // PNRViewModel is built for each entry and asked whether a PNR is available.
                var availability = new PNRViewModel();
                if (availability.IsPNRAvailable)
                {
                    if (e.TerminalEntry.Equals(PnrCommand))
                    {
                        Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_PNR, TraceCustomEvent.EventType.Unhandled,
                        NonLocalizableResource.EVENT_NAME_PNR, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    }
                    menu.ShowWindow(ActionType.PNR, e.TerminalEntry.Equals(PnrCopyCommand));
                }
                else
                    UIHelper.Instance.ShowMessageBox(Resources.Plugin_OnTerminalPreSend_No_PNR_Data_exist);
                e.Handled = true;
            }
            if (e.TerminalEntry.Equals(TimetableCommand) || e.TerminalEntry.Equals(TimetableCopyCommand))
            {
                if (ttViewModel != null)
                {
                    if (e.TerminalEntry.Equals(TimetableCommand))
                    {
                        Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_TIME_TABLE, TraceCustomEvent.EventType.Unhandled,
                        NonLocalizableResource.EVENT_NAME_TIME_TABLE, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);
                    }

                    menu.ShowWindow(ActionType.TT, e.TerminalEntry.Equals(TimetableCopyCommand));
                }
                else
                    UIHelper.Instance.ShowMessageBox(Resources.Plugin_OnTerminalPreSend_No_TimeTable_Data_exist);
                e.Handled = true;
            }
            // #CMAIN has no copy form; it always logs an event and opens the main view with false.
            if (e.TerminalEntry.Equals(MainCommand))
            {
                Helper.LogAppInsightEvents(NonLocalizableResource.EVENT_NAME_MAIN_VIEW, TraceCustomEvent.EventType.Unhandled,
                NonLocalizableResource.EVENT_NAME_MAIN_VIEW, NonLocalizableResource.EVENT_NAME_SOURCE, NonLocalizableResource.EVENT_NAME_KEYBRD);

                menu.ShowWindow(ActionType.MainView, false);
                e.Handled = true;
            }
            // A handled copy entry is emptied too, which is what keeps it from the host.
            if (e.Handled)
            {
                // Because the entry is now empty, the SOF/SON check below cannot match a plugin
                // command.
                e.TerminalEntry = string.Empty;
            }

            //SOF and SON
            if (e.TerminalEntry.Equals(SOFCommand) || e.TerminalEntry.Equals(SignOnCommand))
            {
                // After this reset, the #C commands show their "no data" messages until new
                // results are captured. The comparison is exact and case-sensitive, so only "SOF"
                // and "SON" match.
                hotelViewModel = null;
                shoppingViewModel = null;
                availViewModel = null;
                ttViewModel = null;
            }
        }

        /// <summary>
        /// Adding plugin to new smartpoint screen.
        /// </summary>
        private void OnSmartPointWindowCreated(object sender, EventArgs e)
        {
            // A sender that is not an ISmartTerminalWindow is ignored.
            var window = sender as ISmartTerminalWindow;
            if (window != null)
            {
                this.AddSmartCopyToSmartpointToolsMenu(window);
            }
        }

        /// <summary>
        /// Add smart copy menu item to smartpoint tools menu.
        /// </summary>
        internal void AddSmartCopyToSmartpointToolsMenu(ISmartTerminalWindow window)
        {
            SmartMenuItem menuItem;
            if (window != null)
            {
                var menuHelper = new MenuHelper();
                menuHelper.SetParent(this);
                menuItem = new SmartMenuItem
                {
                    Header = Fenvato.Smartpoint.Plugins.SmartCopy.Properties.Resources.TRIPQUOTE_COPY_TITLE
                };
                // TripQuoteCopy is one static RoutedCommand with an Alt+Y gesture that every
                // window shares; each window gets its own binding below.
                menuItem.Command = TripQuoteCopyCommands.TripQuoteCopy;

                // The lambda captures this window's MenuHelper and opens the main view just as
                // #CMAIN does, but without logging an event.
                UIHelper.Instance.BindCommandToSmartpointWindow(TripQuoteCopyCommands.TripQuoteCopy, () => menuHelper.ShowWindow(ActionType.MainView, false), window);
                UIHelper.Instance.SetMenuItemInToolsMenu(menuItem, window.SmartpointUserControl);
            }
        }
    }
}
