using System.Globalization;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Properties;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Pnr Manual Data View Model
    /// </summary>
    public class PnrManualDataLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Pnr Manual Data Line constructor
        /// </summary>
        /// <param name="screen">Current Pnr Screen View Model</param>
        /// <param name="manualProperty">Manual Data data</param>
        /// <param name="index">Enumeration index</param>
        public PnrManualDataLineVM(CurrentPnrScreenVM screen, BookingFileManualSsr manualProperty, int index)
        {
            ManualDataProperty = manualProperty;
            Screen = screen;
            // The SSR code is the prefix followed directly by the code and vendor code, with no
            // separator. A null part adds nothing.
            SSRCode = NonLocalizableResources.SSRCodeText + ManualDataProperty.Code + ManualDataProperty.VendorCode;
            NumberLinkSmartRunPadLeft = 3;
            // This constructor numbers by the caller's index, with pad 3 and no prefix text.
            NumberLinkSmartRunBoundText = index.ToString(CultureInfo.InvariantCulture);
            ManualDataLineCommand = new RelayCommand(ManualDataLeftButtonDown);
        }

        /// <summary>
        /// Pnr Manual Data Line constructor
        /// </summary>
        /// <param name="screen">Current Pnr Screen View Model</param>
        /// <param name="manualProperty">Manual Data data</param>
        public PnrManualDataLineVM(CurrentPnrScreenVM screen, BookingFileManualSsr manualProperty)
        {
            ManualDataProperty = manualProperty;
            Screen = screen;
            // Here the number comes from the SSR itself, under the prefix text with pad 2, so the
            // two constructors display different numbers.
            SSRCode = NonLocalizableResources.SSRCodeText + ManualDataProperty.Code + ManualDataProperty.VendorCode;

            // Format the Number
            PrefixLinkSmartRunBoundText = NonLocalizableResources.PnrManualDataPrefixText;
            NumberLinkSmartRunPadLeft = 2;
            var number = manualProperty.Number;
            NumberLinkSmartRunBoundText = number.ToString(CultureInfo.InvariantCulture);
            ManualDataLineCommand = new RelayCommand(ManualDataLeftButtonDown);
        }

        /// <summary>
        /// Gets info associated with the current Pnr
        /// </summary>
        public CurrentPnrScreenVM Screen { get; private set; }

        /// <summary>
        /// Gets or sets ManualDataProperty object
        /// </summary>
        public BookingFileManualSsr ManualDataProperty { get; private set; }

        /// <summary>
        /// Gets SSR Code
        /// </summary>
        public string SSRCode { get; private set; }

        #region Bound Data Attributes

        #region Text

        /// <summary>
        /// Gets or sets NumberLinkSmartRunBoundText attribute
        /// </summary>
        public string NumberLinkSmartRunBoundText { get; set; }

        /// <summary>
        /// Gets or sets NumberLinkSmartRunPadLeft attribute
        /// </summary>
        public int NumberLinkSmartRunPadLeft { get; set; }

        /// <summary>
        /// Gets or sets PrefixLinkSmartRunBoundText attribute
        /// </summary>
        public string PrefixLinkSmartRunBoundText { get; set; }

        #endregion Text

        #endregion Bound Data Attributes

        #region ICommand Properties

        /// <summary>
        /// Gets or sets  ManualDataLineCommand
        /// </summary>
        public ICommand ManualDataLineCommand { get; set; }

        #endregion ICommand Properties

        /// <summary>
        /// Show the window
        /// </summary>
        /// <param name="sender">Any object</param>
        private void ManualDataLeftButtonDown(object sender)
        {
            // Open the menu options window
            CreateSpecialServiceWindow.SpecialServiceWindow(0, null, ManualDataProperty);
        }
    }
}
