/*
 * Renders one phone entry of the displayed booking as an inline WPF Span, with a type prefix and
 * either a "FONE" link or a numbered one. The constructor computes TypeCode, then trims the span's
 * inlines to the link form that fits the phone's Number, and finally sets itself as DataContext
 * for the XAML bindings. Both link handlers route to Event, which opens the desktop customer
 * dialog at the phone viewpoint and, on a true result, asks the owning PNRViewer to re-render.
 * Desktop exceptions are logged and rethrown.
 */
using System;
using System.Windows.Documents;
using Fenvato.TravelData;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PNRPhoneLine : Span
    {
        /// <summary>
        /// Unlike the other properties this setter is public, so the screen can be swapped after
        /// construction; Event reads it at click time to find the viewer to re-render.
        /// </summary>
        public CurrentPNRScreen Screen { get; set; }

        public BookingFilePhone PhoneLine { get; private set; }

        public String TypeCode { get; private set; }

        public PNRPhoneLine(CurrentPNRScreen screen, BookingFilePhone phoneLine)
        {
            this.InitializeComponent();
            this.PhoneLine = phoneLine;
            this.Screen = screen;
            this.TypeCode = this.FormatTypeCode();
            // The removals in FormatIndex are permanent, so the link form is fixed for this line;
            // a phone renumbered to or from 1 needs a new PNRPhoneLine.
            this.FormatIndex();

            this.DataContext = this;
        }

        /// <summary>
        /// Phone 1 keeps the "FONE" link, and later phones show their number with a dot; the unused
        /// inlines are removed from the span.
        /// </summary>
        private void FormatIndex()
        {
            // Set the link number
            if (this.PhoneLine.Number != 1)
            {
                NoFirst.PadLeft = 3;
                NoFirst.LinkText = this.PhoneLine.Number.ToString();
                this.Inlines.Remove(First);
                this.Inlines.Remove(srLine);
            }
            else
            {
                First.LinkText = "FONE";
                this.Inlines.Remove(NoFirst);
                this.Inlines.Remove(Dot);
            }
        }

        /// <summary>
        /// Type A shows as "T*" and R as "H*", and any other code is shown with "*" added; with no
        /// type, a city code gives "*" alone, and neither gives an empty string.
        /// </summary>
        private String FormatTypeCode()
        {
            if (this.PhoneLine.TypeCode != null)
            {
                // string.Equals here is ordinal and case-sensitive, so a lower-case "a" misses
                // this branch and shows as "a*".
                if (this.PhoneLine.TypeCode.Equals("A"))
                {
                    return "T*";
                }
                else if (this.PhoneLine.TypeCode.Equals("R"))
                {
                    return "H*";
                }
                else
                {
                    // Any other code, including an empty non-null one, gets "*" appended: "B"
                    // gives "B*", and "" gives "*".
                    return this.PhoneLine.TypeCode + "*";
                }
            }
            else if (this.PhoneLine.CityCode != null)
            {
                return "*";
            }
            else
            {
                return "";
            }
        }

        void Event()
        {
            // The phone number is passed unshifted, as for passengers, unlike the zero-based
            // reminder and SSR indexes.
            object[] args = new Object[] { Common.PHONE_VIEWPOINT, this.PhoneLine.Number };

            try
            {
                if (Common.ViewPointDialog("CustDlg", args) == true)
                {
                    // A parent plugin that is not a PNRViewer throws InvalidCastException here,
                    // which the last catch logs as an error and rethrows.
                    PNRViewer viewer = (PNRViewer)this.Screen.ParentPlugin;
                    viewer.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing foneLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing foneLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing foneLink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (TravelData.DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception exc)
            {
                Tracing.LogError(exc, exc.ToString());
                throw;
            }
        }

        private void NoFirst_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both link forms share Event, so whichever inline survives FormatIndex opens the same
            // dialog.
            Event();
        }

        private void First_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Event();
        }
    }
}
