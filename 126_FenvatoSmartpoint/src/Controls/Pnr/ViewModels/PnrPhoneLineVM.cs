using System.Globalization;
using System.Windows.Input;
using Fenvato.MvvmHelper;
using Fenvato.Smartpoint.Helpers;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using System;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Class for the Phone lines
    /// </summary>
    public class PnrPhoneLineVM : Fenvato.MvvmHelper.ViewModels.SimpleViewModelBase
    {
        #region Properties

        /// <summary>
        /// Object Parent
        /// </summary>
        public CurrentPnrScreenVM Screen { get; set; }
        
        /// <summary>
        /// View model of <see cref="Fenvato.TravelData.BookingFilePhone"/> 
        /// </summary>
        public BookingFilePhone PhoneLine
        {
            get
            {
                return phoneLine;
            }
            private set
            {
                phoneLine = value;
                OnPropertyChanged("PhoneLine");
            }
        }

        public string TypeCode { get; private set; }

        /// <summary>
        /// First index of phone line
        /// </summary>
        public bool FirstVisible
        {
            get
            {
                return firstVisible;
            }
            set
            {
                firstVisible = value;
                OnPropertyChanged("FirstVisible");
            }
        }

        /// <summary>
        /// Is the separated line between the indexes visible?
        /// </summary>
        public bool LineVisible
        {
            get
            {
                return lineVisible;
            }
            set
            {
                lineVisible = value;
                OnPropertyChanged("LineVisible");
            }
        }

        /// <summary>
        /// Index of phone line
        /// </summary>
        public bool NoFirstVisible
        {
            get
            {
                return noFirstVisible;
            }
            set
            {
                noFirstVisible = value;
                OnPropertyChanged("NoFirstVisible");
            }
        }

        /// <summary>
        /// Property for the dot 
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

        /// <summary>
        /// New index i line to padleft
        /// </summary>
        public int NoFirstSmartRunPadLeft
        {
            get
            {
                return noFirstSmartRunPadLeft;
            }
            set
            {
                noFirstSmartRunPadLeft = value;
                OnPropertyChanged("NoFirstSmartRunPadLeft");
            }
        }

        /// <summary>
        /// For the new index a different than 1
        /// </summary>
        public string NoFirstSmartRunBoundText
        {
            get
            {
                return noFirstSmartRunBoundText;
            }
            set
            {
                noFirstSmartRunBoundText = value;
                OnPropertyChanged("NoFirstSmartRunBoundText");
            }
        }

        /// <summary>
        /// Smart Text Box Value for the index 1
        /// </summary>
        public string FirstSmartRunBoundText
        {
            get
            {
                return firstSmartRunBoundText;
            }
            set
            {
                firstSmartRunBoundText = value;
                OnPropertyChanged("FirstSmartRunBoundText");
            }
        }

        /// <summary>
        /// Clicking on this line will open the customer information screen.
        /// </summary>
        public ICommand PhoneLineCommand { get; set; }

        #endregion

        #region Constructor       

        /// <summary>
        /// Constructor of <see cref="Fenvato.Smartpoint.Controls.Pnr.ViewModels.PnrPhoneLineVM"/>
        /// </summary>
        public PnrPhoneLineVM(CurrentPnrScreenVM screen, BookingFilePhone phoneLine, bool isApollo = false)
        {
            PhoneLine = phoneLine;
            Screen = screen;
            // The boolean constructor can only choose between Apollo and Elsavan. Any other system
            // must use the constructor that takes a Gds value.
            Gds currentGds;
            if (isApollo)
            {
                currentGds = Gds.Apollo;
            }
            else
            {
                currentGds = Gds.Elsavan;
            }
            // FormatTypeCode reads PhoneLine, so PhoneLine must be assigned before this call.
            TypeCode = FormatTypeCode(currentGds);
            FormatIndex();
            PhoneLineCommand = new RelayCommand(FirstLeftButtonDown);
        }

        /// <summary>
        /// Constructor of <see cref="Fenvato.Smartpoint.Controls.Pnr.ViewModels.PnrPhoneLineVM"/>
        /// </summary>
        public PnrPhoneLineVM(CurrentPnrScreenVM screen, BookingFilePhone phoneLine, Gds currentGds)
        {
            PhoneLine = phoneLine;
            Screen = screen;            
            TypeCode = FormatTypeCode(currentGds);            
            FormatIndex();
            PhoneLineCommand = new RelayCommand(FirstLeftButtonDown);
        }

        #endregion

        #region Functions

        /// <summary>
        /// Format the index to order the phone lines
        /// </summary>
        private void FormatIndex()
        {
            // Every number other than 1, including 0 and negative values, takes this branch. The
            // number is shown padded three places, and the first-line elements and separator line
            // are hidden.
            if (PhoneLine.Number != 1)
            {
                NoFirstSmartRunPadLeft = 3;
                NoFirstSmartRunBoundText = PhoneLine.Number.ToString(CultureInfo.InvariantCulture);
                FirstVisible = false;
                LineVisible = false;
                return;
            }

            // Line 1 is marked with "@" in place of its number. Its dot is hidden, and so is the
            // field that shows the numbered index.
            FirstSmartRunBoundText = "@";
            NoFirstVisible = false;
            DotVisible = false;
        }

        /// <summary>
        /// Format the type of phone.
        /// </summary>
        /// <returns>PhoneLine typeCode</returns>
        private string FormatTypeCode(Gds currentGds)
        {
            if (PhoneLine.TypeCode != null)
            {
                // The comparisons are exact and case-sensitive, so "h" falls through to the
                // general switch and only gets a suffix added.
                if (PhoneLine.TypeCode.Equals("H"))
                {
                    // Home ("H") is shown as "P/" on Apollo and as "MOB*" on every other system,
                    // including those outside Apollo and Elsavan.
                    return currentGds == Gds.Apollo ? string.Format(CultureInfo.InvariantCulture, "{0}{1}", "P", NonLocalizableResources.SIMBOL_SLASH) : string.Format(CultureInfo.InvariantCulture, "{0}{1}", "MOB", NonLocalizableResources.SIMBOL_ASTERISK);
                }

                if (PhoneLine.TypeCode.Equals("BH"))
                {
                    return currentGds == Gds.Apollo ? string.Format(CultureInfo.InvariantCulture, "{0}{1}", "BH", NonLocalizableResources.SIMBOL_SLASH) : string.Format(CultureInfo.InvariantCulture, "{0}{1}", "BUS", NonLocalizableResources.SIMBOL_ASTERISK);
                }

                // "BUS" is remapped only on Apollo, to "H*". On any other system it falls through
                // to the switch and is shown with the normal suffix, for example "BUS*" on
                // Elsavan.
                if (PhoneLine.TypeCode.Equals("BUS"))
                {
                    if (currentGds == Gds.Apollo)
                    {
                        return string.Format(CultureInfo.InvariantCulture, "{0}{1}", "H", NonLocalizableResources.SIMBOL_ASTERISK);
                    }
                }

                // Elsavan codes end in an asterisk and Apollo codes end in a slash. Any other
                // system gets the code with no suffix.
                switch (currentGds)
                {
                    case Gds.Elsavan:
                        return PhoneLine.TypeCode + NonLocalizableResources.SIMBOL_ASTERISK;
                    case Gds.Apollo:
                        return PhoneLine.TypeCode + NonLocalizableResources.SIMBOL_SLASH;
                    default:
                        return PhoneLine.TypeCode;
                }
            }

            // When there is no type code but a city code is present, only the asterisk symbol is
            // shown. When both are null, the result is empty.
            if (PhoneLine.CityCode != null)
            {
                return NonLocalizableResources.SIMBOL_ASTERISK;
            }

            return string.Empty;
        }

        /// <summary>
        /// Open the customer information screen.
        /// </summary>
        /// <param name="sender">Income with the Customer Information Tab</param>
        private void FirstLeftButtonDown(object sender)
        {
            // The setting chooses which customer information screen opens. The new screen opens on
            // the phone list tab.
            if (Smartpoint.Properties.Settings.Default.ShowNewCIScreen)
            {
                Helpers.CreateCustomerInformationWindow.CustomerInformationWindow(TravelData.Helpers.CustomerInformationTabs.Contacts, false, null);
            }
            else
            {
                Helpers.CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// Part of the property <see cref="PhoneLine" />
        /// </summary>
        private BookingFilePhone phoneLine;

        /// <summary>
        /// Property for the pad left of a line when the index number is different 
        /// </summary>
        private int noFirstSmartRunPadLeft;

        /// <summary>
        /// Property for the index number
        /// </summary>
        private string noFirstSmartRunBoundText;

        /// <summary>
        /// Used for the index number when is one
        /// </summary>
        private string firstSmartRunBoundText;

        /// <summary> 
        /// Part of the property <see cref="FirstVisible" />
        /// </summary>
        private bool firstVisible = true;

        /// <summary>
        /// Part of the property <see cref="LineVisible" />
        /// </summary>
        private bool lineVisible = true;

        /// <summary>
        /// Part of the property <see cref="NoFirstVisible" />
        /// </summary>
        private bool noFirstVisible = true;

        /// <summary>
        /// Part of the property <see cref="DotVisible" />
        /// </summary>
        private bool dotVisible = true;

        #endregion
    }
}
