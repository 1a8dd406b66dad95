#region Using Directives
using Fenvato.Smartpoint.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.Common;
using System.Windows;
#endregion

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Contains all Smartpoint commands
    /// </summary>
    public static class SmartpointCommands
    {
        #region SmartpointUserControl Commands

        /// <summary>
        /// Grid Toolbar Command.
        /// </summary>
        public static RoutedCommand GridView = new RoutedCommand("GridView", typeof(SmartpointUserControl), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F10, ModifierKeys.Alt | ModifierKeys.Control) }));

        /// <summary>
        /// ToggleLeftPanel Toolbar Command.
        /// </summary>
        public static RoutedCommand ToggleLeftPanel = new RoutedCommand("ToggleLeftPanel", typeof(ISmartTerminalWindow));

        /// <summary>
        /// ToggleTopPanel Toolbar Command.
        /// </summary>
        public static RoutedCommand ToggleTopPanel = new RoutedCommand("ToggleTopPanel", typeof(ISmartTerminalWindow));

        /// <summary>
        /// ToggleRightPanel Toolbar Command.
        /// </summary>
        public static RoutedCommand ToggleRightPanel = new RoutedCommand("ToggleRightPanel", typeof(ISmartTerminalWindow));

        /// <summary>
        /// ToggleBottomPanel Toolbar Command.
        /// </summary>
        public static RoutedCommand ToggleBottomPanel = new RoutedCommand("ToggleBottomPanel", typeof(ISmartTerminalWindow));

        /// <summary>
        /// QuickCommands Toolbar Command.
        /// </summary>
        public static RoutedCommand QuickCommands = new RoutedCommand("QuickCommands", typeof(ISmartTerminalWindow), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F12, ModifierKeys.Alt) }));

        /// <summary>
        /// CloseToolbarToggleButton Toolbar Command.
        /// </summary>
        public static RoutedCommand CloseToolbarToggleButton = new RoutedCommand("CloseToolbarToggleButton", typeof(SmartToolbarButtonBase));

        /// <summary>
        /// NativeMode Command.
        /// </summary>
        public static RoutedCommand NativeMode = new RoutedCommand("NativeMode", typeof(ISmartTerminalWindow), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.N, ModifierKeys.Control) }));

        /// <summary>
        /// SwapTerminalPrn Command.
        /// </summary>
        public static RoutedCommand SwapTerminalPrn = new RoutedCommand("SwapTerminalPrn", typeof(ISmartTerminalWindow), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.P, ModifierKeys.Alt) }));

        /// <summary>
        /// FullScreenMode Command.
        /// </summary>
        public static RoutedCommand FullScreenMode = new RoutedCommand("FullScreenMode", typeof(ISmartTerminalWindow), new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.F11, ModifierKeys.Alt) }));

        /// <summary>
        /// Used when user set the coordinate 'A' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaA = new RoutedCommand("SelectAreaA", typeof(ISmartpointWindow));

        /// <summary>
        /// Used when user set the coordinate 'B' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaB = new RoutedCommand("SelectAreaB", typeof(ISmartpointWindow));

        /// <summary>
        /// Used when user set the coordinate 'C' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaC = new RoutedCommand("SelectAreaC", typeof(ISmartpointWindow));

        /// <summary>
        /// Used when user set the coordinate 'D' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaD = new RoutedCommand("SelectAreaD", typeof(ISmartpointWindow));

        /// <summary>
        /// Used when user set the coordinate 'E' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaE = new RoutedCommand("SelectAreaE", typeof(ISmartpointWindow));

        /// <summary>
        /// Used when user set the coordinate 'F' in the windows states.
        /// </summary>
        public static RoutedCommand SelectAreaF = new RoutedCommand("SelectAreaF", typeof(ISmartpointWindow));


        /// <summary>
        /// Handler for ContextMenu Copy PNR /As Text Command.
        /// </summary>
        public static RoutedCommand CopyPnrAsText = new RoutedCommand("CopyPnrAsText", typeof(SmartpointUserControl));
        /// <summary>
        /// Handler for ContextMenu Copy PNR /As Image Command.
        /// </summary>
        public static RoutedCommand CopyPnrAsImage = new RoutedCommand("CopyPnrAsImage", typeof(SmartpointUserControl));

        /// <summary>
        /// Handler for ContextMenu Copy TE control /As Text Command.
        /// </summary>
        public static RoutedCommand CopyTEControlAsText = new RoutedCommand("CopyTEControlAsText", typeof(SmartpointUserControl));
        /// <summary>
        /// Handler for ContextMenu Copy TE control /As Image Command.
        /// </summary>
        public static RoutedCommand CopyTEControlAsImage = new RoutedCommand("CopyTEControlAsImage", typeof(SmartpointUserControl));

        /// <summary>
        /// Close Window.
        /// </summary>
        public static RoutedCommand CloseWindow = new RoutedCommand("CloseWindow", typeof(ISmartpointWindow));

        /// <summary>
        /// Minimize Window.
        /// </summary>
        public static RoutedCommand MinimizeWindow = new RoutedCommand("MinimizeWindow", typeof(ISmartpointWindow));

        /// <summary>
        /// Maximize Window.
        /// </summary>
        public static RoutedCommand MaximizeWindow = new RoutedCommand("MaximizeWindow", typeof(ISmartpointWindow));

        /// <summary>
        /// TogglePNR Command.
        /// </summary>
        public static RoutedCommand TogglePNR = new RoutedCommand("TogglePNR", typeof(SmartpointUserControl), new InputGestureCollection(
            new InputGesture[] { new KeyGesture(Key.V, ModifierKeys.Alt) }));
        /// <summary>
        /// SwapTerminal Command.
        /// </summary>
        public static RoutedCommand SwapTerminal = new RoutedCommand("SwapTerminal", typeof(SmartpointUserControl), new InputGestureCollection(
            new InputGesture[] { new KeyGesture(Key.L, ModifierKeys.Alt) }));

        /// <summary>
        /// Opens the Next Window
        /// </summary>
        public static RoutedCommand NextWindow = new RoutedCommand("NextWindow", typeof(ISmartpointWindow), new InputGestureCollection(
            new InputGesture[] { new KeyGesture(Key.Q, ModifierKeys.Control) }));

        #endregion
       

        #region TEControlCommands

        /// <summary>
        /// Copies selected text of the TE control to the clipboard as text
        /// </summary>
        public static RoutedCommand CopyTEToClipboardAsText = new RoutedCommand("CopyTEToClipboardAsText", typeof(TEControl),
                                                           new InputGestureCollection(new InputGesture[] { new KeyGesture(Key.C, ModifierKeys.Alt) }));

        /// <summary>
        /// Copies the selected text of the current terminal (the menu's and content window's Copy As Text).
        /// </summary>
        public static RoutedCommand CopyAsText = new RoutedCommand("CopyAsText", typeof(TEControl));

        /// <summary>
        /// Sets the focus on the new empthy tab.
        /// </summary>
        public static RoutedCommand NewTerminalTab = new RoutedCommand("NewTerminalTab", typeof(TEControl), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.N, ModifierKeys.Alt) }));

        /// <summary>
        /// Closes current tab.
        /// </summary>
        public static RoutedCommand RemoveTerminalTab = new RoutedCommand("RemoveTerminalTab", typeof(TEControl), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.R, ModifierKeys.Alt) }));
               
        /// <summary>
        /// Goes to current TE tab
        /// </summary>
        public static RoutedCommand GoToCurrentTE = new RoutedCommand("GoToCurrentTE", typeof(TEControl), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.H, ModifierKeys.Alt) }));

        #endregion

        #region SmartpointTerminalWindow Commands

        /// <summary>
        /// UpTE Command
        /// </summary>
        public static RoutedCommand UpTE = new RoutedCommand("UpTE", typeof(DoubleTEControl), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.U, ModifierKeys.Alt) }));

        /// <summary>
        /// DownTE Command
        /// </summary>
        public static RoutedCommand DownTE = new RoutedCommand("DownTE", typeof(DoubleTEControl), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D, ModifierKeys.Alt) }));

        /// <summary>
        /// Print Command.
        /// </summary>
        public static RoutedCommand Print = new RoutedCommand("Print", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.B, ModifierKeys.Control) }));

        /// <summary>
        /// PrintScreen Command.
        /// </summary>
        public static RoutedCommand PrintScreen = new RoutedCommand("PrintScreen", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.P, ModifierKeys.Control) }));

        /// <summary>
        /// Handler command for Move Back link.
        /// </summary>
        public static RoutedCommand MoveBackLink = new RoutedCommand("MoveBackLink", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.B, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for Save Window size and locations
        /// </summary>
        public static RoutedCommand SaveWinLocations = new RoutedCommand("SaveWinLocations", typeof(Window), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.S, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for Restore Window size and locations
        /// </summary>
        public static RoutedCommand RestoreWinLocations = new RoutedCommand("RestoreWinLocations", typeof(Window), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.X, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for Month Calendar
        /// </summary>       
        public static RoutedCommand MonthCalendar = new RoutedCommand("MonthCalendar", typeof(Window), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.M, ModifierKeys.Control) }));

        /// <summary>
        /// Handler command for Month Calendar
        /// </summary>       
        public static RoutedCommand OnClickMonthCalendar = new RoutedCommand("OnClickMonthCalendar", typeof(Window), new InputGestureCollection(
                   new InputGesture[] { new MouseGesture(MouseAction.LeftClick) }));
        /// <summary>
        /// Handler command for calculator
        /// </summary>       
        public static RoutedCommand Calculator = new RoutedCommand("Calculator", typeof(Window), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.K, ModifierKeys.Control) }));


        /// <summary>
        /// Handler command for More link.
        /// </summary>
        public static RoutedCommand MoreLink = new RoutedCommand("MoreLink", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.M, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for AcceptDialogButton command.
        /// </summary>
        public static RoutedCommand AcceptDialogButton = new RoutedCommand("AcceptDialogButton", typeof(Window));

        /// <summary>
        /// Handler for CancelDialogButton command.
        /// </summary>
        public static RoutedCommand CancelDialogButton = new RoutedCommand("CancelDialogButton", typeof(Window));

        /// <summary>
        /// Handler command for ExpandButtonBar.
        /// </summary>
        public static RoutedCommand ExpandButtonBar = new RoutedCommand("ExpandButtonBar", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.W, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for CollapseButtonBar.
        /// </summary>
        public static RoutedCommand CollapseButtonBar = new RoutedCommand("CollapseButtonBar", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.E, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for TEHistoryBack
        /// </summary>
        public static RoutedCommand TEHistoryBack = new RoutedCommand("TEHistoryBack", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.Up, ModifierKeys.Alt) }));

        /// <summary>
        ///  Handler command for TEHistoryForward
        /// </summary>
        public static RoutedCommand TEHistoryForward = new RoutedCommand("TEHistoryForward", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.Down, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for NavigateHistory
        /// </summary>
        public static RoutedCommand NavigateHistory = new RoutedCommand("NavigateHistory", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.Right, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler command for NextTab
        /// </summary>
        public static RoutedCommand NextTab = new RoutedCommand("NextTab", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.Tab, ModifierKeys.Control) }));

        /// <summary>
        /// Copy window        
        /// </summary>
        public static RoutedCommand CopyWindow = new RoutedCommand("CopyWindow", typeof(ISmartpointWindow));

        /// <summary>
        /// FindInPnr Command.
        /// </summary>
        public static RoutedCommand FindInPnr = new RoutedCommand("FindInPnr", typeof(ISmartpointWindow));
        
        /// <summary>
        /// Handler for opening all windows from the host </summary>
        public static RoutedCommand ShowAllWindows = new RoutedCommand("ShowAllWindows", typeof(ISmartpointWindow), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.A, ModifierKeys.Control | ModifierKeys.Shift) }));

        #endregion SmartpointTerminalWindow Commands


        #region TerminalExpanderControl Commands

        /// <summary>
        /// Handler command for Hide WarningIcon
        /// </summary>
        public static RoutedCommand HideWarningIconInTEControl = new RoutedCommand("HideWarningIconInTEControl", typeof(TerminalExpanderControl));

        /// <summary>
        /// Handler command for Show WarningIcon.
        /// </summary>
        public static RoutedCommand ShowWarningIconInTEControl = new RoutedCommand("ShowWarningIconInTEControl", typeof(TerminalExpanderControl));

        /// <summary>
        /// Handler command for Show CustomerInformation.
        /// </summary>
        public static RoutedCommand CustomerInformationCommand = new RoutedCommand("CustomerInformationCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for Show BookingFileRemarks.
        /// </summary>
        public static RoutedCommand BookingFileRemarksCommand = new RoutedCommand("BookingFileRemarksCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for Show Special Services.
        /// </summary>
        public static RoutedCommand SpecialServicesCommand = new RoutedCommand("SpecialServicesCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for Show Seat Assignments.
        /// </summary>
        public static RoutedCommand SeatAssignmentsCommand = new RoutedCommand("SeatAssignmentsCommand", typeof(ISmartTerminalWindow));

        #region On Click commands for booking control panel

        /// <summary>
        /// Handler command for opening the window for AirAvailabilitySearch.
        /// </summary>
        public static RoutedCommand AirAvailabilitySearchCommand = new RoutedCommand("AirAvailabilitySearchCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for HotelAvailabilitySearch.
        /// </summary>
        public static RoutedCommand HotelAvailabilitySearchCommand = new RoutedCommand("HotelAvailabilitySearchCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for CarAvailabilitySearch.
        /// </summary>
        public static RoutedCommand CarAvailabilitySearchCommand = new RoutedCommand("CarAvailabilitySearchCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for FlightShopping.
        /// </summary>
        public static RoutedCommand FlightShoppingSearchCommand = new RoutedCommand("FlightShoppingSearchCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for FlightAndHotelShopping.
        /// </summary>
        public static RoutedCommand FlightShoppingAndHotelSearchCommand = new RoutedCommand("FlightShoppingAndHotelSearchCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for HotelDirectSell.
        /// </summary>
        public static RoutedCommand HotelDirectSellCommand = new RoutedCommand("HotelDirectSellCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for HotelPassiveSell.
        /// </summary>
        public static RoutedCommand HotelPassiveSellCommand = new RoutedCommand("HotelPassiveSellCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for CarDirectSell.
        /// </summary>
        public static RoutedCommand CarDirectSellCommand = new RoutedCommand("CarDirectSellCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for CarPassiveSell.
        /// </summary>
        public static RoutedCommand CarPassiveSellCommand = new RoutedCommand("CarPassiveSellCommand", typeof(ISmartTerminalWindow));

        /// <summary>
        /// Handler command for opening the window for FlightSell.
        /// </summary>
        public static RoutedCommand FlightSellCommand = new RoutedCommand("FlightSellCommand", typeof(ISmartTerminalWindow));

        #endregion On Click commands for booking control panel

        #endregion TerminalExpanderControl Commands

        #region SmartRicheTextBox Commands

        #region SendTerminalResults commands

        /// <summary>
        /// Handler for Send results to terminal0 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal0 = new RoutedCommand("SendResultsToTerminal0", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D0, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal1 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal1 = new RoutedCommand("SendResultsToTerminal1", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D1, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal2 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal2 = new RoutedCommand("SendResultsToTerminal2", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D2, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal3 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal3 = new RoutedCommand("SendResultsToTerminal3", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D3, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal4 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal4 = new RoutedCommand("SendResultsToTerminal4", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D4, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal5 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal5 = new RoutedCommand("SendResultsToTerminal5", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D5, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal6 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal6 = new RoutedCommand("SendResultsToTerminal6", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D6, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal7 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal7 = new RoutedCommand("SendResultsToTerminal7", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D7, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal8 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal8 = new RoutedCommand("SendResultsToTerminal8", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D8, ModifierKeys.Alt) }));

        /// <summary>
        /// Handler for Send results to terminal9 command.
        /// </summary>
        public static RoutedCommand SendResultsToTerminal9 = new RoutedCommand("SendResultsToTerminal9", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D9, ModifierKeys.Alt) }));

        #endregion SendTerminalResults commands


        #region SendFocusToTerminal commands

        /// <summary>
        /// Sends the focus to the first teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal1 = new RoutedCommand("SendFocusToTerminal1", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D1, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the second teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal2 = new RoutedCommand("SendFocusToTerminal2", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D2, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the third teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal3 = new RoutedCommand("SendFocusToTerminal3", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D3, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the fourt teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal4 = new RoutedCommand("SendFocusToTerminal4", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D4, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the fifth teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal5 = new RoutedCommand("SendFocusToTerminal5", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D5, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the sixth teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal6 = new RoutedCommand("SendFocusToTerminal6", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D6, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the seventh teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal7 = new RoutedCommand("SendFocusToTerminal7", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D7, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the eighth teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal8 = new RoutedCommand("SendFocusToTerminal8", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D8, ModifierKeys.Control) }));

        /// <summary>
        /// Sends the focus to the nineth teriminal on the host.
        /// </summary>
        public static RoutedCommand SendFocusToTerminal9 = new RoutedCommand("SendFocusToTerminal9", typeof(SmartRichTextBox), new InputGestureCollection(
                   new InputGesture[] { new KeyGesture(Key.D9, ModifierKeys.Control) }));

        #endregion SendFocusToTerminal commands

        #endregion SmartRicheTextBox Commands

    }
}
