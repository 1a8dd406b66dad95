using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.CommonLibrary.Controls.CalendarViewer.ViewModels;
using System.Windows;
using Fenvato.Smartpoint.Controls.Search.Views;
using Fenvato.Smartpoint.Controls.Search.Models;
using Fenvato.Smartpoint.Controls.Search.ViewModels;
using Fenvato.Smartpoint.Helpers.UI;
using System.Windows.Controls;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.Smartpoint.Helpers.Core;
using System.Windows.Threading;

namespace Fenvato.Smartpoint.Controls.Search.Helpers
{
	/// <summary>
	/// Remembers the last search values per terminal window, so each terminal reopens its dialogs
	/// with its own cities and options.
	/// </summary>
	public static class SearchHelper
	{
        /// <summary>
        /// Every dictionary is created here, so readers may look up keys without first checking the
        /// dictionary for null.
        /// </summary>
        static SearchHelper()
        {
            LastAvailOrigin = new Dictionary<TEControl, string>();
            LastAvailDestination = new Dictionary<TEControl, string>();
            LastHotelAndCarOrigin = new Dictionary<TEControl, string>();
            LastCarCityDropOff = new Dictionary<TEControl, string>();
            LastShoppingArrivalDateFirstOption = new Dictionary<TEControl, DateTime>();
            LastAirOrigin = new Dictionary<TEControl, string>();
            LastAirDestination = new Dictionary<TEControl, string>();
            LastIsOneWay = new Dictionary<TEControl, bool>();
            LastNumberOfPassengers = new Dictionary<TEControl, int>();
            LastCurrentCarrier = new Dictionary<TEControl, AirVendor>();
            LastCurrentClass = new Dictionary<TEControl, string>();
            LastAllowSimilarClass = new Dictionary<TEControl, bool>();
        }
        public static Dictionary<TEControl, string> LastAvailOrigin { get; set; }

        public static Dictionary<TEControl, string> LastAvailDestination { get; set; }

        public static Dictionary<TEControl, string> LastAirOrigin { get; set; }

        public static Dictionary<TEControl, string> LastAirDestination { get; set; }

        public static Dictionary<TEControl, string> LastHotelAndCarOrigin { get; set; }

        public static Dictionary<TEControl, string> LastCarCityDropOff { get; set; }

        /// <summary>
        /// Holds DateTime.MinValue or no entry when no arrival date is known; the combined flight
        /// and hotel search treats both as absent.
        /// </summary>
        public static Dictionary<TEControl, DateTime> LastShoppingArrivalDateFirstOption { get; set; }

        public static Dictionary<TEControl, bool> LastIsOneWay { get; set; }

        public static Dictionary<TEControl, AirVendor> LastCurrentCarrier { get; set; }

        public static Dictionary<TEControl, string> LastCurrentClass { get; set; }

        public static Dictionary<TEControl, int> LastNumberOfPassengers { get; set; }

        public static Dictionary<TEControl, bool> LastAllowSimilarClass { get; set; }

		/// <summary>
		/// Creates a container control for the AvailabilityAndFocalpointShoppingControl 
		/// </summary>
		/// <param name="viewModel">The ViewModel the element belongs to. This will get the CurrentTEControl as a general value.</param>
		/// <param name="type">The ControlType to use.</param>
		/// <param name="startDate">(Optional) Sets the StartDate, defaults to Current Date on null</param>
		/// <param name="endDate">(Optional) Sets the Enddate, defaults to Current Date on null</param>
		/// <param name="func">Sets the CommandFunction bridge</param>
		/// <returns>Returns an AirAvailabilityAndFsContainerControl to use</returns>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.ViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.ViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
		///    viewModel, 
		///    AirAvailabilityAndFsControlType.FocalpointShopping, 
		///    DateTime.Now,
		///    DateTime.Now.AddMonths(1), 
		///    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public static AirAvailabilityAndFsContainerControl CreateAirAvailabilityAndFsContainerControl(ViewModelBase viewModel, AirAvailabilityAndFsControlType type, DateTime? startDate, DateTime? endDate, Func<AirAvailabilityAndFsViewModel, TEControl, bool> func)
		{
			AirAvailabilityAndFsContainerParameters ctrlParams = new AirAvailabilityAndFsContainerParameters()
			{
				ControlType = type,
				SearchCallbackFunc = func,
				StartDate = startDate,
				EndDate = endDate
			};

			AirAvailabilityAndFsContainerControl control = new AirAvailabilityAndFsContainerControl();

			AirAvailabilityAndFsContainerViewModel dataContext = control.DataContext as AirAvailabilityAndFsContainerViewModel;
			if (dataContext != null)
			{
				dataContext.LoadParameters(ctrlParams);
			}
			else
			{
				dataContext = new AirAvailabilityAndFsContainerViewModel(ctrlParams);
			}

			return control;
		}

		/// <summary>
		/// Creates container control for the FacilitiesSearchControl
		/// </summary>
		/// <param name="viewModel">The ViewModel the element belongs to. This will get the CurrentTEControl as a general value.</param>
		/// <param name="startDate">(Optional) Sets the StartDate, defaults to Current Date on null</param>
		/// <param name="endDate">(Optional) Sets the Enddate, defaults to Current Date on null</param>
		/// <param name="func">(Optional) Sets the CommandFunction bridge, defaults to HotelAvail on null</param>
		/// <returns>Returns a FacilitiesSearch element to use</returns>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateFacilitesContainer(
		///    viewModel, 
		///    DateTime.Now,
		///    DateTime.Now.AddMonths(1), 
		///    HotelSearchHelper.DoHotelSearchFunc);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public static FacilitiesSearch CreateFacilitesContainer(SimpleViewModelBase viewModel, DateTime? startDate, DateTime? endDate, Func<FacilitiesSearchViewModel, bool> func)
		{
			FacilitiesSearch control = BuildFacilities(viewModel, startDate, endDate, string.Empty, string.Empty, func);
			return control;
		}

		/// <summary>
		/// Creates container control for the FacilitiesSearchControl
		/// </summary>
		/// <param name="viewModel">The ViewModel the element belongs to. This will get the CurrentTEControl as a general value.</param>
		/// <param name="startDate">(Optional) Sets the StartDate, defaults to Current Date on null</param>
		/// <param name="endDate">(Optional) Sets the Enddate, defaults to Current Date on null</param>
		/// <param name="iataLocation">Sets the iata location, there is no default for this and this element is required when using the OvernightHotelAvailCommand</param>
		/// <param name="numberAdultPassengers">Sets the number of adult passengers</param>
		/// <param name="func">(Optional) Sets the CommandFunction bridge, defaults to null.</param>
		/// <returns>Returns a FacilitiesSearch element to use</returns>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateOvernightFacilitesContainer(
		///    viewModel, 
		///    DateTime.Now,
		///    DateTime.Now.AddMonths(1), 
		///    "DFW",
		///    string.Empty,
		///    null);
		///
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public static FacilitiesSearch CreateOvernightFacilitesContainer(
            SimpleViewModelBase viewModel, 
            DateTime? startDate, 
            DateTime? endDate, 
            string iataLocation, 
            string numberAdultPassengers,
            Func<FacilitiesSearchViewModel, bool> func)
		{ 
			FacilitiesSearch control = BuildFacilities(viewModel, startDate, endDate, iataLocation, numberAdultPassengers, func);
			return control;
        }

        /// <summary>
        /// Shared by both facilities builders. The general builder passes empty strings for the
        /// location and adult count. A view model is loaded even when the control has none, but it
        /// is not attached to the control.
        /// </summary>
        private static FacilitiesSearch BuildFacilities(SimpleViewModelBase viewModel, DateTime? startDate, DateTime? endDate, string iataLocation, string numberAdultPassengers, Func<FacilitiesSearchViewModel, bool> func)
        {
            FacilitiesSearchParameters ctrlParams = new FacilitiesSearchParameters()
            {
                ViewModel = viewModel,
                StartDate = startDate,
                EndDate = endDate,

                IataLocation = iataLocation,
                NumberAdultPassengers = numberAdultPassengers,

                SearchFunc = func
            };

            FacilitiesSearch control = new FacilitiesSearch();

            FacilitiesSearchViewModel dataContext = control.DataContext as FacilitiesSearchViewModel;
            if (dataContext == null)
            {
                dataContext = new FacilitiesSearchViewModel();
            }
            dataContext.LoadControl(ctrlParams);

            return control;
        }

		/// <summary>
		/// Creates container control for the FsAndHotelSearchControl
		/// </summary>
		/// <param name="type">The ControlType to use.</param>
		/// <param name="startDate">(Optional) Sets the StartDate</param>
		/// <param name="endDate">(Optional) Sets the Enddate</param>
		/// <param name="func">Sets the CommandFunction bridge, a custom one is available through the FsAndHotelSearchHelper class.</param>
		/// <returns>Returns an FsAndHotelContainerControl element to use</returns>
		/// <example>
		/// WindowContent = SearchHelper.CreateFsAndHotelContainerControl(
		///    AirAvailabilityAndFsControlType.FocalpointShopping, 
		///    DateTime.Now,
		///    null, 
		///    FsAndHotelSearchHelper.Instance.DoSearchFsAndHotel);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public static FsAndHotelContainerControl CreateFsAndHotelContainerControl(AirAvailabilityAndFsControlType type, DateTime? startDate, DateTime? endDate, Func<FsAndHotelContainerViewModel, bool> func)
		{
			
			// Infants are not counted as adults. With no passengers, or only infants, the count
			// falls back to 1; for example two adults and one infant give 2.
			int adultTravelerCnt = 0; 
			var travelers = CommonLibrary.Helpers.Common.GetCurrentBookingFile((CommunicationFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory).Passengers; 
			if (travelers!=null)
			{
				adultTravelerCnt = travelers.Count(traveler => traveler.PassengerType != PassengerType.Infant);
			}


			FsAndHotelContainerParameters ctrlParams = new FsAndHotelContainerParameters()
			{
				ControlType = type,
				StartDate = startDate,
				EndDate = endDate,
				SearchCallbackFunc = func,
				AdultsCount =adultTravelerCnt>0?adultTravelerCnt:1
			};

			FsAndHotelContainerControl control = new FsAndHotelContainerControl();

			FsAndHotelContainerViewModel dataContext = control.DataContext as FsAndHotelContainerViewModel;
			if (dataContext != null)
			{
				dataContext.LoadParameters(ctrlParams);
			}
			else
			{
				dataContext = new FsAndHotelContainerViewModel(ctrlParams);
			}

			return control;
		}

		/// <summary>
		/// Meant as a dispatcher callback; setting Continue to false ends the nested loop that
		/// pushed this frame. The argument must be a DispatcherFrame.
		/// </summary>
		public static object ExitFrame(object f)
		{
			(f as DispatcherFrame).Continue = false;

			return null;
		}

		/// <summary>
		/// Opens a window for the search tools, please be aware that the control and windows have to match in size, for example:
		/// if you that search tool at minimum will have about 660x130 pixels then that has to be the window's size.
		/// </summary>
		/// <param name="searchControl">A Search Control refers to FacilitiesSearch or AirAvailabilityAndFsContainer.</param>
		/// <param name="windowId"></param>
		/// <example>
		/// Fenvato.MvvmHelper.ViewModels.ViewModelBase viewModel = this.DataContext as Fenvato.MvvmHelper.ViewModels.ViewModelBase;
		///
		/// WindowContent = SearchHelper.CreateAirAvailabilityAndFsContainerControl(
		///    viewModel, 
		///    AirAvailabilityAndFsControlType.AirAvailability, 
		///    DateTime.Now,
		///    null, 
		///    AirAvailabilityAndFsSearchHelper.FocalpointShoppingSearch);
		///    
		///SearchHelper.OpenSearchWindow(
		///    WindowContent as Control, 
		///    "Example Windows Title");
		/// </example>
		public static void OpenSearchWindow(Control searchControl, string windowId)
		{
			var window = UIHelper.Instance.CreateNewSmartDialogWindow(windowId);

			window.Content = searchControl;
			window.SizeToContent = SizeToContent.WidthAndHeight;
			window.ResizeMode = ResizeMode.NoResize;
			window.Title = windowId;
			window.WindowStartupLocation = WindowStartupLocation.CenterScreen;

			// Sets the busy cursor and pumps pending UI work before the modal loop starts.
			// ShowDialog blocks until the window closes.
			UIHelper.Instance.SetBusyState();
			CoreHelper.Instance.DoEvents();

			searchWindow = window;
			window.ShowDialog();
			searchWindow = null;
		}

		/// <summary>The search window <see cref="OpenSearchWindow"/> shows, while it is open.</summary>
		private static Fenvato.Smartpoint.Common.ISmartDialogWindow searchWindow;

		/// <summary>
		/// Closes the search window <see cref="OpenSearchWindow"/> opened, when it is open
		/// (<paramref name="embedded"/> false). The searches of this program are shown in that window
		/// only, so there is no embedded search to close.
		/// </summary>
		public static void CloseSearchWindow(bool embedded)
		{
			var window = searchWindow;
			if (!embedded && window != null)
			{
				searchWindow = null;
				window.Close();
			}
		}
	}
}
