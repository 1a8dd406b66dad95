using System;
using System.Windows;
using System.Windows.Documents;

using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    /// <summary>
    /// Interaction logic for HotelIndexDecodeSection.xaml
    /// </summary>
    public partial class HotelIndexDecodeSection : System.Windows.Documents.Span
    {
        private HotelProperty property;

        /// <summary>
        /// DataContext is set before VendorName is removed; without the vendor flag the section
        /// stays empty.
        /// </summary>
        public HotelIndexDecodeSection(bool showVendorDecode)
        {
            this.InitializeComponent();
            this.DataContext = this;
            if(!showVendorDecode) {
                Inlines.Remove(VendorName);
            }
        }

        /// <summary>
        /// Write-only; it must be set before the Vendor binding reads it, or Vendor throws on a
        /// null property.
        /// </summary>
        public HotelProperty Property {
            set {
                property = value;
            }
        }

        public string Vendor {
            get {
                return property.Vendor.Name.ToUpper();
            }
        }

    }
}
