/*
 * Displays one booking-file row of a QueueListScreen, with its data context set to itself so the
 * XAML can bind to the booking file and the formatted travel date. Clicking the traveler name
 * signs into the parent screen's queue, using its queue number, category code and PCC, and
 * retrieves this booking by record locator.
 */
namespace Fenvato.Plugins.QueueCount {
    using System.Windows.Input;
    using Fenvato.TravelData;

    /// <summary>
    /// Interaction logic for QueueListLine.xaml
    /// </summary>
    public partial class QueueListLine  {
        public QueueListLine(QueueBookingFile bookingFileProperty, QueueListScreen parent) {
            this.InitializeComponent();
            this.BookingFileProperty = bookingFileProperty;
            this.ParentScreen = parent;
            this.DataContext = this;
        }

        public QueueBookingFile BookingFileProperty {
            get;
            set;
        }

        public QueueListScreen ParentScreen {
            get;
            set;
        }

        /// <summary>
        /// Shows a dash when TravelDate has no value, and otherwise the date as formatted by
        /// Helper.FormatedDate.
        /// </summary>
        public string DateBookingFile {
            get {
                if (this.BookingFileProperty.TravelDate != null) {
                    return Helper.FormatedDate(this.BookingFileProperty.TravelDate.Value);
                }

                return "-";
            }
        }

        private void TravelerNameLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Helper.SignInQueueAndRetrieveSpecificBookingFile(this.ParentScreen.QueueNumber, this.ParentScreen.QueueCategoryCode, this.BookingFileProperty.RecordLocator, this.ParentScreen.Pcc);
            Helper.SwitchControls(System.Windows.Visibility.Collapsed);
            // The queue-count popup is hidden only when the parent screen has no previous screen
            // to return to.
            if (this.ParentScreen.PreviousScreen == null) {
                Helper.HideQueueCountPopup(this);
            }
        }
    }
}
