using System;
using System.Globalization;
using System.Linq;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using Fenvato.Smartpoint.Controls.Pnr.Views;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Represents a line in the vendor locator section, including index and vendor lines.
    /// </summary>
    public class PnrVendorLocatorLineVM : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {
        #region Properties

        /// <summary>
        /// View model of <see cref="Fenvato.TravelData.BookingFileVendorLocator"/> 
        /// </summary>
        public BookingFileVendorLocator VendorLocatorProperty
        {
            get
            {
                return vendorLocatorProperty;
            }
            private set
            {
                vendorLocatorProperty = value;
                OnPropertyChanged("VendorLocatorProperty");
            }
        }

        /// <summary>
        /// Record locator from vendor locator
        /// </summary>
        public string RecordLocator
        {
            get
            {
                return recordLocator;
            }
            set
            {
                recordLocator = value;
                OnPropertyChanged("RecordLocator");
            }
        }

        /// <summary>
        /// Creation date and time from vendor locator
        /// </summary>
        public string DateTimeLocator
        {
            get
            {
                return dateTimeLocator;
            }
            set
            {
                dateTimeLocator = value;
                OnPropertyChanged("DateTimeLocator");
            }
        }

        /// <summary>
        /// Creation date and day of the week from vendor locator
        /// </summary>
        public string DateTimeWithDay
        {
            get
            {
                // The day name is cut to its first two letters and upper-cased, so a Monday
                // creation date ends in "MO". A description shorter than two characters would make
                // Substring throw.
                return Common.FormatedDate(VendorLocatorProperty.CreationDateTime) + " " + VendorLocatorProperty.CreationDateTime.DayOfWeek.GetDescription().Substring(0, 2).ToUpperInvariant();
            }
        }

        /// <summary>
        /// Index of the vendor locator section
        /// </summary>
        public string IndexLocator
        {
            get
            {
                return indexLocator;
            }
            set
            {
                indexLocator = value;
                OnPropertyChanged("IndexLocator");
            }
        }

        /// <summary>
        /// False when <see cref="VendorLocatorVIndexVisibility"/> hides the index number
        /// </summary>
        public bool NumberVisible
        {
            get
            {
                return numberVisible;
            }
            set
            {
                numberVisible = value;
                OnPropertyChanged("NumberVisible");
            }
        }

        /// <summary>
        /// False when <see cref="VendorLocatorVIndexVisibility"/> hides the index dot
        /// </summary>
        public bool DotVisible
        {
            get
            {
                return dotVisible;
            }
            set
            {
                dotVisible = value;
                OnPropertyChanged("DotVisible");
            }
        }

        #endregion

        #region Construtor
        /// <summary>
        /// The vendor locator must not be null: every step after the first assignment reads it.
        /// </summary>
        public PnrVendorLocatorLineVM(BookingFileVendorLocator vendorLocator, int index)
        {
            VendorLocatorProperty = vendorLocator;
            // The index is kept as invariant-culture text so that VendorLocatorVIndexVisibility
            // can compare it with "0" as a string.
            IndexLocator = index.ToString(CultureInfo.InvariantCulture);
            RecordLocator = NonLocalizableResources.SIMBOL_ASTERISK + VendorLocatorProperty.RecordLocator;
            // Two spaces separate the date from the time. The result is the slash symbol, the
            // formatted date, two spaces, then the hour and minute.
            DateTimeLocator = NonLocalizableResources.SIMBOL_SLASH + Common.FormatedDate(VendorLocatorProperty.CreationDateTime) +"  "
                 + VendorLocatorProperty.CreationDateTime.ToHHMMFormatString();
        }
        #endregion 

        #region Variables
        private BookingFileVendorLocator vendorLocatorProperty;

        private string recordLocator;

        private string dateTimeLocator;

        private string indexLocator;

        private bool numberVisible = true;

        private bool dotVisible = true;

        #endregion

        /// <summary>
        /// Hides the index number and dot for the vendor locator index value
        /// </summary>
        public void VendorLocatorVIndexVisibility()
        {
            // Only the exact text "0" hides the number and dot. Any other index leaves both flags
            // at their initial true value, and nothing here sets them back to true.
            if ( IndexLocator.Equals( "0" ) )
            {
                NumberVisible = false;
                DotVisible = false;
            }
        }
    }


}
