/*
 * Opens a modal dialog for direct or passive flight sells and, when it closes, sends the host
 * command produced by its view model. The view model is kept in a static field so the Closed
 * handler can read its HostRequest after the window is gone. No dialog opens when there is no
 * current booking file.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Helpers
{
    public static class CreateFlightSellWindow
    {
        private static FlightDirectPassiveSellViewModel _flightDirectPassiveSellViewModel;

        /// <summary>
        /// Sends nothing when HostRequest is null or empty, for example when the dialog is closed
        /// without completing a sell.
        /// </summary>
        private static void OnFlightDirectPassiveSellWindowClosed(object sender, EventArgs e)
        {
            if (_flightDirectPassiveSellViewModel != null && !string.IsNullOrEmpty(_flightDirectPassiveSellViewModel.HostRequest))
            {
                CoreHelper.Instance.SendHostCommand(_flightDirectPassiveSellViewModel.HostRequest, UIHelper.Instance.CurrentTEControl, true);
            }
        }       

        public static void FlightDirectPassiveSellWindow()
        {
            BookingFile bookingFile = GetBookingFile();

            if (bookingFile == null)
                return;

            ISmartpointWindow smartFlightSellWindow = UIHelper.Instance.CreateNewSmartDialogWindow("FlightSellWindow");
            Gds gds = UIHelper.Instance.CurrentTEControl.Gds;

            smartFlightSellWindow.Title =Resources.FLIGHT_SELL_WINDOW_TITLE;         
            smartFlightSellWindow.ResizeMode = ResizeMode.NoResize;
            smartFlightSellWindow.SizeToContent = SizeToContent.WidthAndHeight;
            smartFlightSellWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            // A fresh view model replaces the stored one on every call. It is bound to the view
            // and loaded with the booking file and current GDS before the window is shown.
            _flightDirectPassiveSellViewModel = new FlightDirectPassiveSellViewModel();
            var flightDirectPassiveSellView = new FlightDirectPassiveSellView { DataContext = _flightDirectPassiveSellViewModel };
             
            _flightDirectPassiveSellViewModel.LoadFlightDirectPassiveSell(bookingFile, gds);

            smartFlightSellWindow.Content = flightDirectPassiveSellView;
            smartFlightSellWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Attached before ShowDialog, which blocks until the window closes.
            smartFlightSellWindow.Closed += OnFlightDirectPassiveSellWindowClosed;

            smartFlightSellWindow.ShowDialog();
        }
       
        private static BookingFile GetBookingFile()
        {
            BookingFile bookingFile = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.RetrieveCurrentBookingFile();
            return bookingFile;
        }
    }
}
