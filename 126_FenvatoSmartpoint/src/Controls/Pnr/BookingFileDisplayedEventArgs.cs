namespace Fenvato.Smartpoint.Controls.Pnr
{
    using System;
    using System.Windows.Documents;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.Pnr.ViewModels;
    using Fenvato.TravelData;

    /// <summary>
    /// Book file loaded arguments.
    /// </summary>
    public class BookingFileDisplayedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the BookingFileDisplayedEventArgs class.
        /// </summary>
        public BookingFileDisplayedEventArgs()
        {
        }

        /// <summary>
        /// Gets or sets the loaded book file.    
        /// </summary>
        public BookingFile BookingFile { get; set; }

        /// <summary>
        /// Gets or sets the PNR in text format.
        /// </summary>
        public string PnrAsText { get; set; }

        /// <summary>
        /// Gets or sets the PNR Connection.
        /// </summary>
        public Connection Connection { get; set; }

        /// <summary>
        /// Gets or sets the Document form-flow document.
        /// </summary>
        public FlowDocument Document { get; set; }

        /// <summary>
        /// Gets or sets the current PNR view model. 
        /// </summary>
        public CurrentPnrScreenVM ViewModel { get; set; }
    }
}
