/*
 * Builds one frequent-flyer line of the PNR display as a WPF Span for one passenger and one card.
 * The constructor fills the bound properties, then AssembleData removes the XAML sub-spans that
 * don't apply: either the passenger data and first line, or the multiple-line layout, plus the
 * cross-accrual span when the card has no cross-accrual vendors. DataContext is set last so the
 * bindings read the finished values, since the properties raise no change notifications. Clicking
 * the multiple-line link opens a dialog, and when the dialog returns true the parent plugin
 * re-renders the PNR.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Animations;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Interaction logic for PNRMembershipLine.xaml
    /// </summary>
    public partial class PNRMembershipLine : Span
    {
        #region Properties.-
        public Person Passenger { get; set; }
        public CurrentPNRScreen Screen { get; set; }
        public string PassengerName { get; set; }
        public string AirlineCode { get; set; }
        public string CrossAccrualList { get; set; }
        public FrequentFlyer FlyerCard { get; set; }
        public int Index { get; set; }
        #endregion

        #region Constructor.-
        /// <summary>
        /// A true isSamePassenger keeps only spnMultipleLine; false keeps the passenger data and
        /// first line instead. The index is passed on to the dialog when the link is clicked.
        /// </summary>
        public PNRMembershipLine(CurrentPNRScreen screen, Person passenger, FrequentFlyer flyerCard, bool isSamePassenger, int index)
        {
            InitializeComponent();
            this.Passenger = passenger;
            this.Screen = screen;
            // Passenger must be assigned on the line above, because FormatName reads it.
            this.PassengerName = FormatName();
            this.FlyerCard = flyerCard;
            // Two trailing spaces separate the code from what follows in the multiple-line link
            // text; the first-line link uses the bare code with PadRight instead.
            this.AirlineCode = this.FlyerCard.Airline.Code +"  ";
            this.Index = index;
            // Runs after FlyerCard is set because it reads CrossAccrual, and before DataContext so
            // CrossAccrualList is complete when the bindings evaluate.
            AssembleData(isSamePassenger);
            this.FirstAirLineLink.PadRight = 4;
            this.FirstAirLineLink.LinkText = this.FlyerCard.Airline.Code;
            this.MultipleAirLineLink.PadLeft = 28;
            this.MultipleAirLineLink.LinkText = this.AirlineCode;
            DataContext = this;
        }
        #endregion

        #region Private Methods.-

        /// <summary>
        /// Build the Person Name in the format: Surname/Name to match 20 length
        /// </summary>
        /// <returns></returns>
        private string FormatName()
        {
            string name = "";
            // A surname longer than 9 characters is cut to 8, while one of exactly 9 is kept
            // whole. An 11-letter surname yields its first 8 letters, so the whole name is at most
            // 18 characters.
            if (this.Passenger.LastName.Length > 9) { name += this.Passenger.LastName.Substring(0, 8); }
            else { name += this.Passenger.LastName; }
            // The same rule applies to the first name, with limits 8 and 7 and a slash in front:
            // SMITH and ALEXANDRA give SMITH/ALEXAND.
            if (this.Passenger.FirstName.Length > 8) { name += ("/" + this.Passenger.FirstName.Substring(0, 7)); }
            else { name += ("/" + this.Passenger.FirstName); }
            return name;
        }

        /// <summary>
        /// Adds the progrmas, if they exist, to the output document
        /// </summary>
        private void AssembleData(bool isSamePassenger)
        {
            //Formats for same or different Frequent Flyer Cards for same passenger
            if (isSamePassenger)
            {
                // For the same passenger, the passenger data and first line are dropped, leaving
                // the multiple-line layout.
                this.Inlines.Remove(this.spnPasengerData);
                this.spnFrequentCardsDaTa.Inlines.Remove(this.spnFirstLine);
            }
            else
            {
                this.spnFrequentCardsDaTa.Inlines.Remove(this.spnMultipleLine);
            }
            //Aggregate clossaccrual
            if (this.FlyerCard.CrossAccrual != null)
            {
                foreach (AirVendor av in this.FlyerCard.CrossAccrual)
                {
                    // CrossAccrualList starts null, and concatenating to null in C# yields just
                    // the string, so vendor codes X1 and Y2 give "X1  Y2  ".
                    this.CrossAccrualList += (av.Code + "  ");
                }
            }
            else
            {
                // With no cross-accrual data, its span is removed so nothing is printed for it.
                this.spnFrequentCardsDaTa.Inlines.Remove(this.spnCrossAccrual);
            }         
        }
        #endregion

        #region Events.-

        private void MultipleAirLineLink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The dialog receives the constant 1 and this line's Index.
            Object[] parameters = {1, Index};

            try
            {
                if (Common.ViewPointDialog("CustDlg", parameters))
                {
                    // Only a true result from the dialog triggers the full re-render through the
                    // screen's plugin, which passes the screen's current ShowAll value.
                    PNRViewer ppp = (PNRViewer)this.Screen.ParentPlugin;
                    ppp.RenderResults(null, Screen.ShowAll, true, false);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Each known desktop exception is logged at verbose level and rethrown with a bare
                // throw, which keeps its stack trace. Any other exception is logged as an error
                // with its full text and also rethrown.
                Helpers.Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing MultipleAirLineLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Helpers.Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing MultipleAirLineLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Helpers.Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing MultipleAirLineLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Helpers.Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing MultipleAirLineLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Helpers.Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing MultipleAirLineLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception ex)
            {
                Helpers.Tracing.LogError(ex, ex.ToString());
                throw;
            }
        }
        #endregion
    }
}
