/*
 * Shows a modal form-of-payment dialog whose view model can be kept between openings. The model
 * lives in a static field. It is rebuilt when none exists or when the caller does not ask to
 * maintain state, and ClearFormOfPaymentWindow discards it so the next opening rebuilds it.
 */
using System.Linq;
using System.Windows;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Domain.Services;

namespace Fenvato.Smartpoint.Helpers
{
	public static class CreateFormOfPaymentWindow
	{
		#region Properties
		private static FormOfPaymentViewModel _formOfPaymentViewModel;

		public static FormOfPaymentViewModel FormOfPaymentViewModel
		{
			get
			{
				return _formOfPaymentViewModel;
			}
		}
		#endregion


        public static void FormOfPaymentWindow(bool maintainState, BookingFile bookingFile, string currencyCode, double totalAmount, bool isDeferredPaymentOptionVisible)
		{            
			var fopWindow = NewFormOfPaymentWindow();
			// When the stored model is reused, this call's currencyCode, totalAmount and vendor
			// list are not applied. Only the billing address below is refreshed.
			if (_formOfPaymentViewModel == null || maintainState == false)
			{
                // Creates one AirVendor per AIR optional service, so a supplier that appears on
                // two services is listed twice.
                var airVendors = bookingFile.OptionalServices.Where(op => op.Source == OptionalServiceSourceType.AIR).Select(op => new AirVendor(op.SupplierCode)).ToList();
				// The last argument is true only when deferred payment is visible and a held-seat
				// optional service is found.
				_formOfPaymentViewModel = new FormOfPaymentViewModel(UIHelper.Instance.CurrentTEControl.Gds, airVendors, currencyCode, totalAmount, new RetrieveUserInput(), null, isDeferredPaymentOptionVisible, SeatMapHelper.IsAnyHeldSeatOptionalServiceInAirretrieve() && isDeferredPaymentOptionVisible);
			}
            // Runs on every opening, whether the model was just built or reused.
            _formOfPaymentViewModel.PopulatePaymentViewModelBillingAddress(bookingFile);
			DisplayFormOfPaymentWindow(fopWindow);
		}

		public static void ClearFormOfPaymentWindow()
		{
			_formOfPaymentViewModel = null;
		}

        private static ISmartpointWindow NewFormOfPaymentWindow()
		{
			var smartFopWindow = UIHelper.Instance.CreateNewSmartDialogWindow("fopDialogWindow");
			smartFopWindow.Title = Resources.FORM_OF_PAYMENT_WINDOW_TITLE;
			smartFopWindow.ResizeMode = ResizeMode.NoResize;
			smartFopWindow.SizeToContent = SizeToContent.WidthAndHeight;
			smartFopWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);
			return smartFopWindow;
		}

        private static void DisplayFormOfPaymentWindow(ISmartpointWindow formOfPaymentWindow)
		{
			var fop = new FormOfPaymentView {DataContext = _formOfPaymentViewModel};
			formOfPaymentWindow.Content = fop;
			formOfPaymentWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
			formOfPaymentWindow.ShowDialog();
		}
	}
}
