using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using System.Windows.Input;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Customer Id Line View Model
    /// </summary>
    public class PnrCustomerIdLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Pnr Customer Id Line view model constructor
        /// </summary>
        /// <param name="customerId">Customer Id</param>
        public PnrCustomerIdLineVM(CustomerId customerId)
        {
            // The customer id is held only for binding. Clicking the line always opens the same
            // account codes page, whichever id it shows.
            CustomerId = customerId;
            CustomerCommand = new RelayCommand(CustomerMouseCommand);
        }

        /// <summary>
        /// Gets or sets  CustomerCommand
        /// </summary>
        public ICommand CustomerCommand { get; set; }

        /// <summary>
        /// Gets CustomerIdProperty Object
        /// </summary>
        public CustomerId CustomerId { get; private set; }

        /// <summary>
        /// Launch the command to show the window
        /// </summary>
        /// <param name="sender">obj</param>
        private void CustomerMouseCommand(object sender)
        {
            // Open the menu options window
            CreateBookingFileRemarkWindow.BookingFileRemarksWindow((int)BookingFileRemarkDataChoices.AccountCodes);
        }
    }
}
