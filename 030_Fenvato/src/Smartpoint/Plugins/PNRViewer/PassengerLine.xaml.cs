/*
 * Shows a passenger name as a clickable link. A click opens the custom dialog on the names
 * viewpoint for this passenger. If the dialog returns true, the parent viewer re-renders the PNR
 * with the screen's current ShowAll setting. Failures are logged and rethrown, as in the other
 * line types.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;


namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PassengerLine : Span
    {
        public int NumberPassenger { get; set; }

        public String NamePassenger { get; set; }

        public CurrentPNRScreen Screen { get; set; }

        public PassengerLine(CurrentPNRScreen screen,String namePassenger, int numberPassenger)
        {
            this.InitializeComponent();

            this.NumberPassenger = numberPassenger;
            this.NamePassenger = namePassenger;
            // LinkText is copied here only once. Setting NamePassenger later does not change the
            // link text.
            this.PassengerLink.LinkText = this.NamePassenger;
            this.Screen = screen;

            this.DataContext = this;
        }

        private void Passengers_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // NumberPassenger is passed unchanged, with no one-based to zero-based shift like the
            // one the review line applies.
            object[] parameters = new Object[] { Common.NAMES_VIEWPOINT, this.NumberPassenger };

            try
            {
                if (Common.ViewPointDialog(Common.CUSTOM_DIALOG,parameters) == true)
                {
                    // ParentPlugin must be a PNRViewer, or the cast throws. That exception is then
                    // logged by the general catch below and rethrown.
                    PNRViewer viewer = (PNRViewer)this.Screen.ParentPlugin;
                    viewer.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Passengers_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing Passengers_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing Passengers_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing Passengers_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing Passengers_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception exc)
            {
                Tracing.LogError(exc, exc.ToString());
                throw exc;
            }
        }
    }
}
