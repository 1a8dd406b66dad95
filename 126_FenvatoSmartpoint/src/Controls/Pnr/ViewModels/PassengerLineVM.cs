using Fenvato.MvvmHelper;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.Smartpoint.Helpers;
using System.Windows.Input;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Class Passenger Model
    /// </summary>
    public class PassengerLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Passenger Model Constructor
        /// </summary>
        /// <param name="screen">Current Pnr screen</param>
        /// <param name="namePassenger">Passenger's name</param>
        /// <param name="numberPassenger">Passenger's number</param>
        public PassengerLineVM(CurrentPnrScreenVM screen, string namePassenger, int numberPassenger)
        {
            // The number and name are stored before the slash check so the displayed link text
            // always comes from the same value that was tested.
            NumberPassenger = numberPassenger;
            NamePassenger = namePassenger;
            // A name starting with the slash symbol is matched without regard to case. A null or
            // empty name skips the check, and the padding keeps its default.
            if (!string.IsNullOrEmpty(namePassenger) && namePassenger.StartsWith(NonLocalizableResources.SIMBOL_SLASH, System.StringComparison.OrdinalIgnoreCase))
            {
                // Zero right padding stops a gap from appearing before the leading slash. For any
                // other name, the padding stays at the int default, which is also zero unless the
                // view sets it elsewhere.
                PassengerLinkPadRight = 0;
            }
            // The link shows the raw passenger name exactly as passed in, with no trimming or
            // formatting.
            PassengerLinkBoundText = NamePassenger;
            ShowWindowCommand = new RelayCommand(PassengerLineInfoWindow);
            
            Screen = screen;
        }
        #region Bound Data Attributes
        #region Text
        /// <summary>
        /// PassengerLinkPadRight attribute
        /// </summary>
        public int PassengerLinkPadRight { get; set; }

        /// <summary>
        /// PassengerLinkBoundText attribute
        /// </summary>
        public string PassengerLinkBoundText { get; set; }
        #endregion
        #endregion

        #region Properties Area

        /// <summary>
        /// Get or set the passenger's number
        /// </summary>
        public int NumberPassenger { get; set; }

        /// <summary>
        /// Get or set the passenger's name
        /// </summary>
        public string NamePassenger { get; set; }

        /// <summary>
        /// Current Pnr screen region
        /// </summary>
        public CurrentPnrScreenVM Screen { get; set; }
        #endregion

        #region ICommand Properties

        /// <summary>
        /// Gets or sets the command that shows the customer info
        /// </summary>
        public ICommand ShowWindowCommand { get; set; }
        #endregion

        /// <summary>
        /// Activate the button link to show the customer info
        /// </summary>
        /// <param name="e">object</param>
        private void PassengerLineInfoWindow(object e)
        {
            // The setting chooses between the tabbed customer information window and the older
            // single screen. Only the tabbed window can open directly on the Passengers tab.
            if (Settings.Default.ShowNewCIScreen)
            {
                // The false argument is passed through to the window helper unchanged; this method
                // gives it no meaning of its own.
                CreateCustomerInformationWindow.CustomerInformationWindow(CustomerInformationTabs.Name, false);
            }
            else
            {
                CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }
    }
}
