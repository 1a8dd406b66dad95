/*
 * Opens modal dialogs for selling or modifying car bookings and, when a dialog closes, sends the
 * host command its view model produced. Each opener creates a dialog window, builds a view model,
 * binds it to a view and loads it, then attaches a Closed handler and blocks in ShowDialog. The
 * view models are kept in static fields so the Closed handlers, which ignore the sender, can read
 * HostRequest after the window is gone. Each new dialog replaces the stored model.
 */
using System;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.Sell.Views;

using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Helpers
{
	public static class CreateCarSellWindow
	{
		/// <summary>
		/// Replaced on every call to CarDirectSellModifyWindow. The Closed handler reads whichever
		/// instance is stored when the window closes.
		/// </summary>
		private static CarDirectSellModifyViewModel _carDirectSellModifyViewModel;
		private static CarPassiveSellViewModel _carPassiveSellViewModel;

		#region Car Direct Sell Modify

		/// <summary>
		/// Sends HostRequest to the current terminal control only when it is non-empty, so closing
		/// the dialog without producing a request sends nothing.
		/// </summary>
		private static void OnCarDirectSellModifyWindowClosed(object sender, EventArgs e)
		{
			if (_carDirectSellModifyViewModel != null && !string.IsNullOrEmpty(_carDirectSellModifyViewModel.HostRequest))
			{
				CoreHelper.Instance.SendHostCommand(_carDirectSellModifyViewModel.HostRequest, UIHelper.Instance.CurrentTEControl, true);
			}
		}

		/// <summary>
		/// isDirectSell chooses both the window title and the view model's mode, and tabIndex and
		/// segmentId pass straight through to the load call. Returns without showing anything when
		/// there is no current booking file.
		/// </summary>
		public static void CarDirectSellModifyWindow(int tabIndex = 0, bool isDirectSell = true, int? segmentId = null)
		{
			BookingFile bookingFile = GetBookingFile();

			if (bookingFile == null)
				return;

			ISmartpointWindow smartCarDirectModifyWindow = UIHelper.Instance.CreateNewSmartDialogWindow("carModifyDirectSellDialogWindow");
			Gds gds = UIHelper.Instance.CurrentTEControl.Gds;

			smartCarDirectModifyWindow.Title = isDirectSell ? Resources.CAR_DIRECT_SELL_WINDOW_TITLE : Resources.CAR_MODIFY_WINDOW_TITLE;
			smartCarDirectModifyWindow.ResizeMode = ResizeMode.NoResize;
			smartCarDirectModifyWindow.SizeToContent = SizeToContent.WidthAndHeight;
			smartCarDirectModifyWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

			// Only the guarantee pattern is chosen by GDS here. The frequent-traveller and CD
			// patterns are passed for both Apollo and Elsavan, and the view model picks between
			// them.
			string guaranteeCcPattern = gds == Gds.Apollo
				? Settings.Default.CarGuaranteeCreditCardApolloPattern
				: Settings.Default.CarGuaranteeCreditCardElsavanPattern;

			_carDirectSellModifyViewModel =
				new CarDirectSellModifyViewModel(
					isDirectSell,
                    guaranteeCcPattern,
					Settings.Default.CarFrequentTravellerApolloPnrField,
					Settings.Default.CarFrequentTravellerElsavanPnrField,
					Settings.Default.CarFrequentTravellerApolloNumberPattern,
					Settings.Default.CarFrequentTravellerElsavanNumberPattern,
					Settings.Default.CarCdNumberApolloPattern,
					Settings.Default.CarCdNumberElsavanPattern,
					Settings.Default.CarCdNumberApolloPattern,
					Settings.Default.CarCdNumberElsavanPattern);

			var carDirectSellModifyView = new CarDirectSellModifyView { DataContext = _carDirectSellModifyViewModel };
			var connection = UIHelper.Instance.CurrentTEControl.Connection;
		    // The communication factory is cast to the concrete CommunicationFactory type, so any
		    // other implementation would throw InvalidCastException here. Loading happens after
		    // DataContext is set and before the window is shown.
		    _carDirectSellModifyViewModel.LoadCarDirectSellModify(bookingFile, gds,
                (CommunicationFactory)connection.CommunicationFactory,
				connection.HostUserSettings.CurrentAgencyInformation, tabIndex, segmentId);

			smartCarDirectModifyWindow.Content = carDirectSellModifyView;
			smartCarDirectModifyWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			// The handler is attached before ShowDialog so it is in place for the close that ends
			// the modal loop. Each call attaches it to a new window object.
			smartCarDirectModifyWindow.Closed += OnCarDirectSellModifyWindowClosed;

			smartCarDirectModifyWindow.ShowDialog();
		}

		#endregion

		#region Car Passive Sell
		private static void OnCarPassiveSellWindowClosed(object sender, EventArgs e)
		{
			if (_carPassiveSellViewModel != null && !string.IsNullOrEmpty(_carPassiveSellViewModel.HostRequest))
			{
				CoreHelper.Instance.SendHostCommand(_carPassiveSellViewModel.HostRequest, UIHelper.Instance.CurrentTEControl, true);
			}
		}

		/// <summary>
		/// Unlike the direct sell path, this dialog needs no booking file and opens even when none
		/// is current.
		/// </summary>
		public static void CarPassiveSellWindow()
		{
			ISmartpointWindow smartCarPassiveSellWindow = UIHelper.Instance.CreateNewSmartDialogWindow("carDirectPassiveSellWindow");
			smartCarPassiveSellWindow.Title = Resources.CAR_PASSIVE_SELL_WINDOW_TITLE;
			smartCarPassiveSellWindow.ResizeMode = ResizeMode.NoResize;
			smartCarPassiveSellWindow.SizeToContent = SizeToContent.WidthAndHeight;
			smartCarPassiveSellWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

			var connection = UIHelper.Instance.CurrentTEControl.Connection;
            // Uses the same cast to the concrete CommunicationFactory type as the direct sell
            // path.
            _carPassiveSellViewModel = new CarPassiveSellViewModel((CommunicationFactory)connection.CommunicationFactory);
			var carDirectPassiveSellView = new CarPassiveSellView { DataContext = _carPassiveSellViewModel };
			_carPassiveSellViewModel.LoadCarPassiveSell();
			smartCarPassiveSellWindow.Content = carDirectPassiveSellView;
			smartCarPassiveSellWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			smartCarPassiveSellWindow.Closed += OnCarPassiveSellWindowClosed;

			smartCarPassiveSellWindow.ShowDialog();
		}
		#endregion

		/// <summary>
		/// Asks the current connection's communication factory for the booking file. A null result
		/// makes the direct sell opener return early.
		/// </summary>
		private static BookingFile GetBookingFile()
		{
			BookingFile bookingFile = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.RetrieveCurrentBookingFile();
			return bookingFile;
		}
    }
}
