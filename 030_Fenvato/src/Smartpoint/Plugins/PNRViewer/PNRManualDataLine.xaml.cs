/*
 * Renders one manual SSR entry of the booking shown on a CurrentPNRScreen as an inline WPF Span,
 * with a numbered link that opens the desktop SSR editor. The constructor keeps the screen and the
 * SSR, builds the SSRCode text and sets the link, then makes itself the DataContext so the XAML
 * bindings read its properties. A click passes the SSR's zero-based index to
 * Common.ViewPointDialog and, when that returns true, has the owning PNRViewer re-render with the
 * screen's current ShowAll setting. Desktop errors are logged and rethrown to the caller.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;


namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PNRManualDataLine : Span
    {
        public CurrentPNRScreen Screen { get; private set; }

        public BookingFileManualSsr ManualDataProperty { get; private set; }

        public String SSRCode { get; private set; }

        /// <summary>
        /// The shown number comes from index, while the dialog is opened by the SSR's own Number.
        /// </summary>
        public PNRManualDataLine(CurrentPNRScreen screen, BookingFileManualSsr manualProperty, int index)
        {
            this.InitializeComponent();

            this.ManualDataProperty = manualProperty;
            this.Screen = screen;
            // Builds the display code as "SSR" followed by the code and the vendor code, for
            // example "SSR" + "WCHR" + "YY".
            this.SSRCode = "SSR" + ManualDataProperty.Code + ManualDataProperty.VendorCode;
            numberLink.PadLeft = 3;
            numberLink.LinkText = index.ToString();

            // Set only after all properties are assigned, since these auto-properties raise no
            // change notice and the bindings read their values once the data context is set.
            this.DataContext = this; 
        }

        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The EditSSR dialog takes a zero-based SSR index.
            object[] parameters = new Object[] { this.ManualDataProperty.Number -1 };

            try
            {
                // The view is refreshed only when the dialog reports a change.
                if (Common.ViewPointDialog(Common.EDIT_SSR, parameters) == true)
                {
                    // The cast assumes the screen's parent plugin is a PNRViewer; any other plugin
                    // throws InvalidCastException, which the final catch logs as an error and
                    // rethrows.
                    PNRViewer viewer = (PNRViewer)this.Screen.ParentPlugin;
                    viewer.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                // A bare throw keeps the original stack trace; these desktop exceptions are logged
                // only at verbose level, unlike the error-level log for all others.
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (Exception exc)
            {
                Tracing.LogError(exc, exc.ToString());
                throw;
            }
        }
    }
}
