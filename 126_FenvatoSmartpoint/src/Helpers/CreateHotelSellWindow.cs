/*
 * Opens the modal hotel sell dialogs over the current terminal connection and, once a dialog
 * closes, sends the host request its view model built to the host terminal. Each opening method
 * creates a dialog window, builds and loads a view model, binds it to a view, attaches a Closed
 * handler and then blocks in ShowDialog. The view model of the last opened dialog of each kind is
 * kept in a static field, which is how the Closed handler reaches it after the window is gone. The
 * direct sell/modify dialog needs a current booking file and does not open without one.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers
{
    public static class CreateHotelSellWindow
    {
        /// <summary>
        /// Holds the view model of the most recently opened direct sell/modify dialog; each call to
        /// HotelDirectSellModifyWindow replaces it, and OnHotelDirectSellModifyWindowClosed reads
        /// its HostRequest, sending nothing when that is null or empty.
        /// </summary>
        private static HotelDirectSellModifyViewModel _hotelDirectSellModifyViewModel;

        /// <summary>
        /// Same role for the passive sell dialog: set by HotelPassiveSellWindow and read by
        /// OnHotelPassiveSellWindowClosed.
        /// </summary>
        private static HotelPassiveSellViewModel _hotelPassiveSellViewModel;
        
        /// <summary>
        /// Method to handling the Closing event for Hotel Direct Sell/Modify window.
        /// </summary>
        /// <param name="sender">sender<see cref="System.Object"/> object.</param>
        /// <param name="e"><see cref="System.EventArgs"/> object.</param>
        private static void OnHotelDirectSellModifyWindowClosed(object sender, EventArgs e)
        {
            // Check the view model
            if (_hotelDirectSellModifyViewModel != null && !string.IsNullOrEmpty(_hotelDirectSellModifyViewModel.HostRequest))
            {
                // send the command to host terminal.
                CoreHelper.Instance.SendHostCommand(_hotelDirectSellModifyViewModel.HostRequest, UIHelper.Instance.CurrentTEControl, true);
            }
        }

        /// <summary>
        /// Sends the Hotel Passive Sell message to host.
        /// </summary>
        /// <param name="sender">sender <see cref="System.Object"/> object.</param>
        /// <param name="e"><see cref="System.EventArgs"/> object.</param>
        private static void OnHotelPassiveSellWindowClosed(object sender, EventArgs e)
        {
            // Check the view model
            if (_hotelPassiveSellViewModel != null && !string.IsNullOrEmpty(_hotelPassiveSellViewModel.HostRequest))
            {
                // send the command to host terminal.
                CoreHelper.Instance.SendHostCommand(_hotelPassiveSellViewModel.HostRequest, UIHelper.Instance.CurrentTEControl, true);
            }
        }

        /// <summary>
        /// The direct sell modify window of Hotel is created here.
        /// </summary>
        /// <param name="tabIndex">The Tab index of the selected UIElement.</param>
        /// <param name="isDirectSell">if set to <c>true</c> [is direct sell].</param>
        /// <param name="segmentId">The segment identifier.</param>
        public static void HotelDirectSellModifyWindow(int tabIndex = 0, bool isDirectSell = true, int? segmentId = null)
        {
            // The eight frequent traveller, guarantee card and CD number patterns for Apollo and
            // Elsavan are read from application settings on every call and passed to the view
            // model constructor, so a settings change takes effect the next time the dialog opens.
            string hotelFrequentTravelerApolloNumberPattern = Settings.Default.HotelFrequentTravellerApolloNumberPattern;
            string hotelFrequentTravelerApolloPnrField = Settings.Default.HotelFrequentTravellerApolloPnrField;
            string hotelFrequentTravelerElsavanNumberPattern = Settings.Default.HotelFrequentTravellerElsavanNumberPattern;
            string hotelFrequentTravelerElsavanPnrField = Settings.Default.HotelFrequentTravellerElsavanPnrField;
            string hotelGuaranteeCreditCardApolloPattern = Settings.Default.HotelGuaranteeCreditCardApolloPattern;
            string hotelGuaranteeCreditCardElsavanPattern = Settings.Default.HotelGuaranteeCreditCardElsavanPattern;
            string hotelCdNumberElsavanPattern = Settings.Default.HotelCdNumberElsavanPattern;
            string hotelCdNumberApolloPattern = Settings.Default.HotelCdNumberApolloPattern;

            // When the factory returns no booking file the method returns before any window or
            // view model is created, so _hotelDirectSellModifyViewModel keeps whatever it held
            // before.
            BookingFile bookingFile = GetBookingFile();
            if (bookingFile == null)
            {
                return;
            }

            var hotelDirectSellModifyWindow = UIHelper.Instance.CreateNewSmartDialogWindow();
            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            // isDirectSell picks the title here and is also passed to the view model, so one
            // dialog serves both direct sell (true, the default) and modify (false).
            hotelDirectSellModifyWindow.Title = isDirectSell ? Resources.HOTEL_DIRECT_SELL_WINDOW_TITLE : Resources.HOTEL_MODIFY_WINDOW_TITLE;
            hotelDirectSellModifyWindow.ResizeMode = ResizeMode.NoResize;
            hotelDirectSellModifyWindow.SizeToContent = SizeToContent.WidthAndHeight;           
            // The owner is the window hosting the current terminal control, so the modal dialog
            // stays above it.
            hotelDirectSellModifyWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            // The connection's communication factory is cast to CommunicationFactory; a factory of
            // any other type throws InvalidCastException here, before the dialog is shown.
            _hotelDirectSellModifyViewModel = new HotelDirectSellModifyViewModel(isDirectSell, hotelFrequentTravelerApolloNumberPattern, hotelFrequentTravelerApolloPnrField, hotelFrequentTravelerElsavanNumberPattern, hotelFrequentTravelerElsavanPnrField, hotelGuaranteeCreditCardApolloPattern, hotelGuaranteeCreditCardElsavanPattern, hotelCdNumberElsavanPattern, hotelCdNumberApolloPattern, (CommunicationFactory)connection.CommunicationFactory);

            var hotelDirectSellModifyView = new HotelDirectSellModifyView
            {
                DataContext = _hotelDirectSellModifyViewModel
            };

            // CurrentGds is set before LoadHotelDirectSellModify so it already holds the
            // terminal's GDS when loading runs.
            _hotelDirectSellModifyViewModel.CurrentGds = UIHelper.Instance.CurrentTEControl.Gds;
            // tabIndex selects the tab to open (0 by default) and segmentId, when given, the
            // segment to work on; both are forwarded unchanged together with the agency
            // information from the host user settings.
            _hotelDirectSellModifyViewModel.LoadHotelDirectSellModify(bookingFile, connection.HostUserSettings.CurrentAgencyInformation, (CommunicationFactory)connection.CommunicationFactory, tabIndex, segmentId);
            hotelDirectSellModifyWindow.Content = hotelDirectSellModifyView;
            hotelDirectSellModifyWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The handler must be attached before ShowDialog, because ShowDialog blocks until the
            // window has closed and nothing after it runs while the dialog is open.
            hotelDirectSellModifyWindow.Closed += OnHotelDirectSellModifyWindowClosed;
            hotelDirectSellModifyWindow.ShowDialog();    
        }

        /// <summary>
        /// The window for Hotel Passive sell is created here.
        /// </summary>
        public static void HotelPassiveSellWindow()
        {
            // Unlike the direct sell dialog, this one needs no booking file and opens whenever
            // there is a current terminal control.
            var hotelPassiveSellWindow = UIHelper.Instance.CreateNewSmartDialogWindow();
            hotelPassiveSellWindow.Title = Resources.HOTEL_PASSIVE_SELL_WINDOW_TITLE;
            hotelPassiveSellWindow.ResizeMode = ResizeMode.NoResize;
            hotelPassiveSellWindow.SizeToContent = SizeToContent.WidthAndHeight;
            hotelPassiveSellWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            _hotelPassiveSellViewModel = new HotelPassiveSellViewModel();
            var hotelPassiveSellView = new HotelPassiveSellView
            {
                DataContext = _hotelPassiveSellViewModel
            };

            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            // Same cast as in HotelDirectSellModifyWindow; a factory of another type throws here.
            _hotelPassiveSellViewModel.LoadHotelPassiveSell((CommunicationFactory)connection.CommunicationFactory);
            hotelPassiveSellWindow.Content = hotelPassiveSellView;
            hotelPassiveSellWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            hotelPassiveSellWindow.Closed += OnHotelPassiveSellWindowClosed;
            hotelPassiveSellWindow.ShowDialog();
        }

        /// <summary>
        /// Asks the current connection's factory for its current booking file; a null result makes
        /// HotelDirectSellModifyWindow return without opening anything.
        /// </summary>
        private static BookingFile GetBookingFile()
        {
            var connection = UIHelper.Instance.CurrentTEControl.Connection;
            var currentConnection = connection.CommunicationFactory;
            var bookingFile = currentConnection.RetrieveCurrentBookingFile();
            return bookingFile;           
        }
    }
}
