/*
 * Renders a link to a divided booking file as an inline Span. The text shows the record locator
 * with an asterisk in front, and clicking it runs the PNRViewer.PNR command with the bare locator
 * as its parameter.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;

    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.TravelData;
    
    /// <summary>
    /// Interaction logic for PNRDividedLine.xaml
    /// </summary>
    public partial class PNRDividedLine : Span
    {
        #region Properties
        public BookingFileLink BookingFileDivided { get; set; }
        public string Record { get; set; }
        #endregion

        #region Constructor
        public PNRDividedLine(BookingFileLink bookingFileDivided)
        {
            this.InitializeComponent();

            this.BookingFileDivided = bookingFileDivided;
            // Record has to be filled before DataContext is assigned below, because neither
            // property notifies bindings of later changes.
            this.Record = this.RecordLocator();
            DataContext = this;
            // The parameter leaves out the asterisk: a locator ABC123 is shown as *ABC123 but the
            // command receives ABC123.
            this.recordLink.CommandParameter = this.BookingFileDivided.RecordLocator;
            this.recordLink.Command = PNRViewer.PNR;
            
        }

        #endregion

        #region Methods
        private string RecordLocator()
        {
            return "*" + this.BookingFileDivided.RecordLocator;
        }
        #endregion
    }
}
