/*
 * Opens a modal service segment dialog for the current booking file and handles its submit.
 * LuanchServiceSegement validates the booking file, builds the view and view model, fills the
 * passenger and segment lists, then blocks on ShowDialog. The view model field is shared by the
 * populate methods and by the submit command's execute and can-execute callbacks, so those only
 * work after a launch has created it. A submit passes the view model to SellServiceSegmentModel,
 * refreshes the booking file and turns each per-passenger result into a notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Enumerations;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Helpers;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Model;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Properties;
using Fenvato.Smartpoint.Plugins.ServiceSegments.ViewModels;
using Fenvato.Smartpoint.Plugins.ServiceSegments.Views;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Controller
{
    internal class ServiceSegmentsController
    {
        /// <summary>
        /// Set on each launch and read by the populate, submit and can-execute methods; it is null
        /// until LuanchServiceSegement reaches its creation.
        /// </summary>
        private ServiceSegmentsViewModel serviceSegmentsViewModel;
        private AirlineEmdHelper airlineEmdHelper;

        /// <summary>
        /// Luanches the service segement.
        /// </summary>
        internal bool LuanchServiceSegement()
        {
            airlineEmdHelper = new AirlineEmdHelper();
            BookingFile bookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
            // When validation fails, this returns before any window is created; the validator has
            // already shown its message, so the caller only sees false.
            if (!ValidateCreateServiceSegmentLaunch(bookingFile))
            {
                return false;
            }

            var dialogWindow = UIHelper.Instance.CreateNewSmartDialogWindow("SERVICE_SEGMENTS");
            dialogWindow.Title = Resources.SVC_SEGMENT_TITLE;
            dialogWindow.ResizeMode = ResizeMode.NoResize;
            dialogWindow.SizeToContent = SizeToContent.WidthAndHeight;
            dialogWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            var serviceSegmentView = new ServiceSegmentsView();
            dialogWindow.Content = serviceSegmentView;
            serviceSegmentsViewModel = new ServiceSegmentsViewModel(bookingFile);
            // The command's enabled state comes from CanExecuteSubmit, which reads the view model
            // created on the line above.
            serviceSegmentsViewModel.SubmitCommand = new RelayCommand(ExecuteSubmitCommand, CanExecuteSubmit);
            PopulateServiceSegmentsViewModel();

            serviceSegmentView.DataContext = serviceSegmentsViewModel;
            // ShowDialog is modal, so true is returned only after the user closes the dialog.
            dialogWindow.ShowDialog();
            return true;
        }

        /// <summary>
        /// Validates the Launch of service Segment request.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>is success as bool value</returns>
        private bool ValidateCreateServiceSegmentLaunch(BookingFile bookingFile)
        {
            return ValidatePassengerStatus(bookingFile);
        }

        /// <summary>
        /// Validates the passenger status.
        /// </summary>
        /// <param name="bookingFile">The booking file.</param>
        /// <returns>is success as bool value</returns>
        private bool ValidatePassengerStatus(BookingFile bookingFile)
        {
            // Passes when a booking file exists and its passenger collection is null or has
            // entries; a null booking file or an empty passenger collection shows the
            // name-required message and returns false.
            if (bookingFile != null && (bookingFile.Passengers == null || bookingFile.Passengers.Count != 0))
                return true;

            UIHelper.Instance.ShowMessageBox(Resources.SVC_SEGMENT_NAME_REQUIRED_MESSAGE, Resources.SVC_SEGMENT_TITLE);
            return false;
        }

        /// <summary>
        /// Intialize Service Segments View Model properties. 
        /// </summary>
        private void PopulateServiceSegmentsViewModel()
        {
            // Built only once per view model. With more than one passenger, the all-passengers
            // entry goes first and becomes the default selection: A and B give [all, A, B] with
            // all selected, and a single A gives [A]. SellServiceSegment expands that entry into
            // one sale per name.
            if (serviceSegmentsViewModel.PassengersList == null)
            {
                serviceSegmentsViewModel.PassengersList = new List<string>();
                if (serviceSegmentsViewModel.BookingFile.Passengers.Count > 1)
                    serviceSegmentsViewModel.PassengersList.Add(Resources.ALL_PASSENGERS);
                serviceSegmentsViewModel.BookingFile.Passengers.ToList()
                    .ForEach(p => serviceSegmentsViewModel.PassengersList.Add(p.FullName));
                serviceSegmentsViewModel.SelectedPassenger = serviceSegmentsViewModel.PassengersList.First();
            }
            PopulateSegmentList();
        }

        /// <summary>
        /// Populates the segment list.
        /// </summary>
        private void PopulateSegmentList()
        {
            // Reset to null first so that a booking without air segments ends with no list rather
            // than a stale one from an earlier call.
            serviceSegmentsViewModel.SegmentList = null;
            if (serviceSegmentsViewModel.BookingFile.SegmentList != null && serviceSegmentsViewModel.BookingFile.AirSegments.Any())
            {
                serviceSegmentsViewModel.SegmentList = airlineEmdHelper.GetValidEmdSegmentList(serviceSegmentsViewModel.BookingFile);
            }
        }

        /// <summary>
        /// Executes the submit command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExecuteSubmitCommand(object parameter)
        {
            serviceSegmentsViewModel.ClearNotifications();
            SellServiceSegmentModel sellServiceSegmentModel = new SellServiceSegmentModel();
            Collection<ServiceSegmentSellStatusModel> status = sellServiceSegmentModel.SellServiceSegment(serviceSegmentsViewModel,serviceSegmentsViewModel.BookingFile);

            // A null or empty result shows nothing and leaves the booking file untouched.
            if (status!= null && status.Count > 0)
            {
                // Refreshed whenever any result exists, since every result comes from a command
                // sent to the terminal, failed ones included.
                PnrHelper.Instance.RefreshCurrentBookingFile();
                // After at least one success the form is cleared and, if the old booking had air
                // segments, the booking is reloaded and the segment list rebuilt; with only
                // failures the input stays for another try.
                if (status.Any(p => p.Status == ServiceSegmentStatus.Success))
                {
                    serviceSegmentsViewModel.ClearAll();
                    if (serviceSegmentsViewModel.BookingFile.SegmentList != null && serviceSegmentsViewModel.BookingFile.AirSegments.Any())
                    {
                        serviceSegmentsViewModel.BookingFile = PnrHelper.Instance.RetrieveCurrentBookingFileInfo();
                        PopulateSegmentList();
                    }
                }

                // Each result becomes one notification: Success as a success message, Failed as an
                // error, Unkown as a warning.
                foreach (ServiceSegmentSellStatusModel p in status)
                {
                    switch (p.Status)
                    {
                        case ServiceSegmentStatus.Success:
                            serviceSegmentsViewModel.AddSuccessMessage(p.Message);
                            break;

                        case ServiceSegmentStatus.Failed:
                            serviceSegmentsViewModel.AddErrorMessage(p.Message);
                            break;

                        case ServiceSegmentStatus.Unkown:
                            serviceSegmentsViewModel.AddWarningMessage(p.Message);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Validates add service segment view model to ensure valid request can be sent from the View.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns>is success as bool value</returns>
        private bool CanExecuteSubmit(object parameter)
        {
           // RelayCommand calls this to enable or disable submit; it inverts the view model's own
           // invalid check.
           return !serviceSegmentsViewModel.IsViewModelInValid();
        }
    }
}
