using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using System.Globalization;
using System.Windows.Input;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Itinerary Remark Line view model
    /// </summary>
    public class PnrItineraryRemarkLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Backing field for Data attribute
        /// </summary>
        private string data;

        /// <summary>
        /// Pnr Itinerary Remark Line view model constructor
        /// </summary>
        /// <param name="screen">Current Pnr screen</param>
        /// <param name="itineraryLine">Itinerary remark line</param>
        public PnrItineraryRemarkLineVM(CurrentPnrScreenVM screen, BookingFileRemark itineraryLine)
        {
            // The line must be set before FillData, which reads its text.
            ItineraryLine = itineraryLine;
            Screen = screen;
            FillData();
            // A pad of 7 aligns the itinerary number; manual and invoice lines use 2 or 3.
            ItineraryNumberPadLeft = 7;
            ItineraryNumberBoundText = ItineraryLine.Number.ToString(CultureInfo.InvariantCulture);
            ItineraryNumberCommand = new RelayCommand(ItineraryCommand);
        }

        /// <summary>
        /// Gets or sets  ItineraryNumberCommand
        /// </summary>
        public ICommand ItineraryNumberCommand { get; set; }

        /// <summary>
        /// Gets or sets info associated with the current Pnr
        /// </summary>
        public CurrentPnrScreenVM Screen { get; set; }

        /// <summary>
        /// Gets BookingFileRemark itinerary line property value.
        /// </summary>
        public BookingFileRemark ItineraryLine { get; private set; }

        #region Bound Data Attributes

        #region Text

        /// <summary>
        /// Gets or sets ItineraryNumberPadLeft attribute
        /// </summary>
        public int ItineraryNumberPadLeft { get; set; }

        /// <summary>
        /// Gets or sets ItineraryNumberBoundText attribute
        /// </summary>
        public string ItineraryNumberBoundText { get; set; }

        #endregion Text

        #endregion Bound Data Attributes

        #region Methods

        /// <summary>
        /// Gets Data attribute
        /// </summary>
        public string Data
        {
            get
            {
                return data;
            }
            private set
            {
                data = value;
            }
        }

        /// <summary>
        /// Fill the line with the File and Ticket
        /// </summary>
        private void FillData()
        {
            string processItineraryLine = ItineraryLine.Text;
            // Null text shows as empty.
            Data = !string.IsNullOrEmpty(processItineraryLine) ? processItineraryLine : string.Empty;
        }

        /// <summary>
        /// Launch the SmartRun in case is itinerary or file remark
        /// </summary>
        /// <param name="sender">Not used</param>
        private void ItineraryCommand(object sender)
        {
            // Default windows options
            var optionsType = (int)BookingFileRemarkDataChoices.None;
            // A segment number above zero opens the travel components page. A null, zero or
            // negative segment number opens the invoice remarks page.
            if (ItineraryLine.SegmentNumber != null &&
                ItineraryLine.SegmentNumber > 0)
            {
                // Opens the itinerary remark data window
                optionsType = (int)BookingFileRemarkDataChoices.TravelComponents;
            }
            else
            {
                // Opens the File remark data window
                optionsType = (int)BookingFileRemarkDataChoices.InvoiceRemarks;
            }

            // Only these two values can reach the switch, so the default branch covers only the
            // invoice remarks case.
            switch (optionsType)
            {
                case (int)BookingFileRemarkDataChoices.TravelComponents:
                    {
                        CreateBookingFileRemarkWindow.BookingFileRemarksWindow((int)BookingFileRemarkDataChoices.TravelComponents);
                    }

                    break;
                default:
                    {
                        CreateBookingFileRemarkWindow.BookingFileRemarksWindow((int)BookingFileRemarkDataChoices.InvoiceRemarks);
                    }

                    break;
            }
        }
        #endregion
    }
}
