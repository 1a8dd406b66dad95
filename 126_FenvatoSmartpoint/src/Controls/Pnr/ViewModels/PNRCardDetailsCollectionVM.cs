namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    using Fenvato.MvvmHelper;
    using Fenvato.MvvmHelper.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// PNR card details collection view model.
    /// </summary>
    internal class PNRCardDetailsCollectionVM : SimpleViewModelBase
    {
        /// <summary>
        /// PNR card line.
        /// </summary>
        private BookingFileDiscountCard bookingFileCardLine;
        /// <summary>
        /// Initializes a new instance of the <see cref="PNRCardDetailsCollectionVM"/> class.
        /// </summary>
        /// <param name="bookingfileCard">booking file card.</param>
        public PNRCardDetailsCollectionVM(BookingFileDiscountCard bookingfileCard)
        {
            // Set through the property so the change notification is raised for the first
            // assignment as well.
            this.BookingFileCardLine = bookingfileCard;
        }

        /// <summary>
        /// Gets or sets the booking file card line.
        /// </summary>
        public BookingFileDiscountCard BookingFileCardLine
        {
            get
            {
                return this.bookingFileCardLine;
            }

            set
            {
                // Nothing here checks the card for null; a null card is kept as it is given.
                this.bookingFileCardLine = value;
                this.OnPropertyChanged("BookingFileCardLine");
            }
        }
    }
}
