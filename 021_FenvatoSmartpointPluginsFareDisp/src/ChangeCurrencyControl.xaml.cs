using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows;
using System.Text.RegularExpressions;
using Fenvato.Smartpoint.Common;
using Fenvato.TravelData.Search;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.FareDisplay
{
    /// <summary>
    /// User Control that allows the user to change the currency code to an acceptable
    ///  currency code and display the fare in the desired currency
    /// </summary>
    public partial class ChangeCurrencyControl : UserControl
    {
        /// <summary>
        /// Plugin Instance 
        /// </summary>
        public HostPlugin ParentPlugin { get; set; }
        /// <summary>
        /// Criteria containing valid currency code to be changed
        /// </summary>
        public AirfareSearch SearchCriteria { get; set; }
        /// <summary>
        /// Constructor for ChangeCurrencyControl
        /// </summary>
        public ChangeCurrencyControl(AirfareSearch searchCriteria)
        {
            InitializeComponent();
          
            // Set the Height and Width of the usercontrol to that of the container in xaml
            // so that adding the borders, etc. does not change the UI size
            this.Width = this.GridContainer.Width;
            this.Height = this.GridContainer.Height;

            // The search is held by reference, so setting its currency later also changes the
            // object the caller passed in.
            this.SearchCriteria = searchCriteria;
            // Binding expressions in the XAML resolve against this control's own properties.
            this.DataContext = this;  
        }
       
        /// <summary>
        /// Change currency handler for Prime Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changeButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A valid code is exactly three characters after trimming and has no digit
                // anywhere; for " usd " the trimmed length is 3, and the trimmed text is what
                // gets stored.
                if (currencyText.Text.Trim().Length == 3 && 
                        !Regex.IsMatch(currencyText.Text, @"\d+", RegexOptions.IgnoreCase))
                {
                    // Clear the terminal before showing the spinner, so the old fare screen is not
                    // visible while the new search runs.
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, new FlowDocument(), true);
                    // Show Spinner / progress bar
                    App.UIHelper.CurrentTEControl.GetParentWindow().ShowSpinner();
                    // Indicate status with progress text
                    App.UIHelper.CurrentTEControl.GetParentWindow().
                                ShowStatusText(TranslationManager.Instance.Translate("PROCESSING_PLUGIN").ToString());

                    // The trimmed text is passed, so surrounding spaces do not reach the
                    // Currency value.
                    SearchCriteria.Currency = new Currency(currencyText.Text.Trim());
                    // The currency window is hidden before the new screen is built, so it does not
                    // stay over the results.
                    CurrencyLine.CurrencyWindow.Hide();
                    FareDisplayScreen viewer = new FareDisplayScreen(ParentPlugin, SearchCriteria);
                    
                    App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, viewer, true);
                }
                else
                {
                    // An invalid entry is cleared and focus returned so the agent can retype at
                    // once.
                    currencyText.Text = String.Empty;
                    currencyText.Focus();
                    MessageBox.Show(TranslationManager.Instance.Translate("CURRENCY_CODE_MESSAGE").ToString(),
                                "SmartPoint", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Helpers.Tracing.
                    LogVerbose("User not signed-on in [" + this.ToString() + "] in TerminalPreSend event handler");
                // Host session errors are logged and rethrown for the host to handle; only other
                // exceptions are shown to the user here.
                throw;
            }
            catch (DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing TerminalPreSend  method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing TerminalPreSend  method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure shows the message and puts the window back to ready, since
                // no fare screen will replace the spinner.
                App.UIHelper.ShowMessageDialog(ex.Message);
                App.UIHelper.CurrentTEControl.GetParentWindow().ShowReady();
            }
        }
    }
}
