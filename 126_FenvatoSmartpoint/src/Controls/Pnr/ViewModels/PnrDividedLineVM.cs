using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers.PNR;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Divided Line VM
    /// </summary>
    public class PnrDividedLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Pnr Divided Line VM constructor
        /// </summary>
        /// <param name="bookingFileDivided">Divided booking file reference</param>
        public PnrDividedLineVM(BookingFileLink bookingFileDivided)
        {
            // This must be assigned before RecordLocator runs, because that method reads from it.
            BookingFileDivided = bookingFileDivided;
            // The display text carries the record locator key prefix, while the command parameter
            // below is the bare locator.
            Record = RecordLocator();
            CommandParameter = BookingFileDivided.RecordLocator;
            // The command parameter is cast to a string, so the view must bind CommandParameter or
            // something else that is a string. The true flag goes to the refresh helper unchanged.
            PnrControlCommand = new RelayCommand(x => PnrHelper.Instance.RefreshPnrByLocator((string)x, true));
        }

        /// <summary>
        /// Gets or sets PnrControlCommand
        /// </summary>
        public ICommand PnrControlCommand { get; set; }

        /// <summary>
        /// Gets or sets Booking Files Divided object
        /// </summary>
        public BookingFileLink BookingFileDivided { get; set; }

        /// <summary>
        /// Gets or sets RecordLocator
        /// </summary>
        public string Record { get; set; }

        /// <summary>
        /// Recover a record locator of the PNR
        /// </summary>
        /// <returns>Record Locator</returns>
        private string RecordLocator()
        {
            // For example, with the prefix "X" and the locator "ABC123", this returns "XABC123",
            // because the prefix is prepended directly with no separator.
            return NonLocalizableResources.RECORDLOCATORKEY + BookingFileDivided.RecordLocator;
        }

        /// <summary>
        /// gets or sets the pnr divided command launcher
        /// </summary>
        public string CommandParameter { get; set; }
    }
}
