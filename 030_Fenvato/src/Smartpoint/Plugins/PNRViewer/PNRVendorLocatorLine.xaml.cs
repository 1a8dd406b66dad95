/*
 * Shows one vendor locator entry as a Span whose XAML binds to text properties built in the
 * constructor. DataContext is set last, once those values are ready.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Fenvato.TravelData;

using Fenvato.Smartpoint.Animations;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRVendorLocatorLine.xaml
    /// </summary>
    public partial class PNRVendorLocatorLine : Span
    {
        public BookingFileVendorLocator VendorLocatorProperty { get; private set; }
        public String VRecordLocator { get; set; }
        public String VDateTime { get; set; }
        public String VIndex { get; set; }

        public PNRVendorLocatorLine(Fenvato.TravelData.BookingFileVendorLocator vendorLocator, int index)
        {
            InitializeComponent();
            this.VendorLocatorProperty = vendorLocator;
            this.VIndex = index.ToString();
            // The record locator is shown with a leading '*'.
            this.VRecordLocator = "*" + this.VendorLocatorProperty.RecordLocator;
            // The creation stamp is '/' followed by the formatted date, a space, then the
            // formatted time.
            this.VDateTime = "/"+Common.formatedDate(this.VendorLocatorProperty.CreationDateTime) + " " + Common.formatedTime(this.VendorLocatorProperty.CreationDateTime);
            DataContext = this;
        }
    }
}
