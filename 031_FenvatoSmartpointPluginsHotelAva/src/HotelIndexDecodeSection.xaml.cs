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
        /// Without the vendor flag VendorName is removed and the section stays empty; DataContext
        /// is set by the Property setter.
        /// </summary>
        public HotelIndexDecodeSection(bool showVendorDecode)
        {
            this.InitializeComponent();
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
                // The caller sets Property after construction, so the bindings are joined here.
                this.DataContext = this;
            }
        }

        public string Vendor {
            get {
                return property.Vendor.Name.ToUpper();
            }
        }

    }
}
