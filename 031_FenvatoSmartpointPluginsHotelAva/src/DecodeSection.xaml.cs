/*
 * A WPF inline span that shows a hotel property's upper-cased vendor name and its currency name.
 * The constructor can drop either inline, and the Property setter makes the control its own
 * DataContext so the values are read from the getters below.
 */
using System;
using System.Windows.Documents;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability {
    public partial class DecodeSection : Span {
        private Fenvato.TravelData.HotelProperty property;
        /// <summary>
        /// Removing an inline from Inlines takes it out of the span entirely, so a decode that is
        /// turned off leaves no text at all.
        /// </summary>
        public DecodeSection(bool showVendorDecode, bool showCurrencyDecode) {
            InitializeComponent();
            if (!showVendorDecode) {
                Inlines.Remove(VendorName);
            }


            if (!showCurrencyDecode) {
                Inlines.Remove(CurrencyName);
            }

            
        }

        public Fenvato.TravelData.HotelProperty Property {
            set {
                property = value;
                // The control is its own binding source, so the Runs read Vendor and Currency from
                // this instance; the caller sets Property after construction, hence here.
                DataContext = this;
            }
        }

        public String Vendor {
            get {
                // Throws if read before Property is set, because property is still null.
                return property.Vendor.Name.ToUpper();
            }
        }

        public String Currency {
            get {
                String c = String.Empty;
                // An alternate currency, when present, takes precedence over the property's own
                // currency.
                if (property.AlternateCurrency != null) {
                    c = property.AlternateCurrency.Name;
                }
                else {
                    c = property.Currency.Name;
                }
                return c;
            }
        }
    }
}
