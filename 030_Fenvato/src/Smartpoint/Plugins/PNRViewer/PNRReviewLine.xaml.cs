/*
 * Renders one booking-file reminder as an inline Span. The constructor stores the reminder and
 * screen first, because both formatting steps read them. FormatIndex then keeps only the link that
 * suits the reminder's number. FillData builds the header text in Data and appends the remark as
 * wrapped inline text. DataContext is set last, so bindings read the finished values. Clicking
 * either link opens the remarks dialog on the review viewpoint. If the dialog returns true, the
 * parent viewer re-renders.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using Fenvato.TravelData;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    public partial class PNRReviewLine : Span
    {
        public PNRReviewLine(CurrentPNRScreen screen, BookingFileReminder reminder)
        {
            InitializeComponent();

            this.ReminderProperty = reminder;
            this.Screen = screen;
            FormatIndex();
            FillData();
            
            this.DataContext = this;
        }

        public CurrentPNRScreen Screen { get; private set; }

        public BookingFileReminder ReminderProperty { get; private set; }

        public string Data { get; private set; }

        private void FillData()
        {
            string lin1 = "";  // line one
            string lin2 = "";  // line two

            // pcc entry date entry time queue number

            // PCC
            if (!String.IsNullOrEmpty(ReminderProperty.Pcc))
            {
                // The parts are joined with a trailing slash each time, and a single TrimEnd
                // removes the last one. For example, a PCC of ABC1, 7 Jan 09:05, queue 12 and
                // category C give "ABC1/07JAN/0905/Q12*C".
                lin1 = lin1 + ReminderProperty.Pcc + "/";
            }

            // Date and Time
            if (ReminderProperty.ActionDateTime != DateTime.MinValue)
            {
                lin1 += Common.formatedDate(ReminderProperty.ActionDateTime) + "/";
                lin1 += Common.formatedTime(ReminderProperty.ActionDateTime) + "/";
            }

            // Queue number
            if (ReminderProperty.QueueNumber.ToString() != "")
            {
                // No slash follows the queue number, so a category attaches directly as "Q12*C".
                // This check only skips Q when the number's text is empty.
                lin1 = lin1 + "Q" + ReminderProperty.QueueNumber;
            }

            // Cateogry
            if (!String.IsNullOrEmpty(ReminderProperty.QueueCategory))
            {
                lin1 = lin1 + "*" + ReminderProperty.QueueCategory + "/";
            }

            // Remove slash at the end
            Data = lin1.TrimEnd('/');

            // Text data
            if (!String.IsNullOrEmpty(ReminderProperty.Remark))
            {
                lin2 = lin2 + "   " + ReminderProperty.Remark;
            }

            // The first remark line fills the space left in a 61-character width after lin1. A
            // header longer than 61 characters makes the Substring length negative, which throws
            // ArgumentOutOfRangeException.
            if (lin2.Length <= (61 - lin1.Length))
            {
                Inlines.Add(lin2);
            }
            else
            {
                Inlines.Add(lin2.Substring(0, 61 - lin1.Length));
                lin2 = lin2.Substring(61 - lin1.Length);
                // Worked example: lin1 is 22 characters and lin2 is 100. The first inline takes 39
                // characters, leaving 61. Since 61 is at most 62, it is added as one indented line
                // and the loop ends. A remainder of exactly 62 is also kept on one line.
                while (lin2.Length > 0)
                {
                    Inlines.Add(new LineBreak());
                    if (lin2.Length > 62)
                    {
                        // Continuation lines are indented by five spaces and hold 61 remark
                        // characters each.
                        Inlines.Add("     " + lin2.Substring(0, 61));
                        lin2 = lin2.Substring(61);
                    }
                    else
                    {
                        Inlines.Add("     " + lin2);
                        break;
                    }
                }
            }
        }

        private void FormatIndex()
        {
            // Set the link number
            if (ReminderProperty.Number != 1)
            {
                NoFirst.PadLeft = 3;
                NoFirst.LinkText = ReminderProperty.Number.ToString();
                Inlines.Remove(First);
                Inlines.Remove(Dash);
            }
            else
            {
                First.LinkText = "RBKG";
                Inlines.Remove(NoFirst);
                Inlines.Remove(Dot);
            }
        }

        private void First_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both click handlers share Event, because FormatIndex leaves only one of the two
            // links in place.
            Event();
        }

        private void NoFirst_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Event();
        }

        void Event()
        {
            // The array has three slots, but only the first two are set, so the third is passed as
            // null.
            object[] args = new object[3];
            args[0] = 5;                      // 5 - Review viewpoint
            // The reminder number is one-based and the dialog receives a zero-based index, so
            // reminder 3 is sent as 2.
            args[1] = ReminderProperty.Number - 1;

            try
            {
                if (Common.ViewPointDialog("RemarksDlg", args) == true)
                {
                    // ParentPlugin must be a PNRViewer, or the cast throws. RenderResults keeps
                    // the screen's current ShowAll setting.
                    PNRViewer viewer = (PNRViewer)this.Screen.ParentPlugin;
                    viewer.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (TravelData.DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (TravelData.DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing First_PreviewMouseLeftButtonDown method");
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
    }
}
