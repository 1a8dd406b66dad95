using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Collections.ObjectModel;

namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    /// <summary>
    /// Speacializes in property wrapper around a <see cref="BookingFileRemark"/>.  This class wraps a notepad remark and allows
    /// it to be displayed in a customized UI.
    /// </summary>
    public partial class PNRNotePadLine : Span
    {
        #region constructors

        /// <summary>
        /// This constructor creates an instance of the <see cref="PNRNotePadLine"/> class specified by a notepad remark.
        /// </summary>
        /// <param name="notepadLine">
        /// The notepad remark used to instantiate the PNRNotePadLine class.
        /// </param>
        public PNRNotePadLine(CurrentPNRScreen screen, BookingFileRemark notepadLine)
        {
            InitializeComponent();

            NotepadLine = notepadLine;
            Screen = screen;
            Category = FormatCategory();
            CreationDateTime = FormatDateTime();

        // These two run after InitializeComponent, because they change the named inlines it
        // creates.
        FormatIndex();
        GetLink();
            
            DataContext = this;

        }

        #endregion

        #region Private Methods

        private string FormatDateTime()
        {
            
            // MinValue counts as no creation time, which gives an empty string. A set time is
            // shown with a trailing "Z".
            if (NotepadLine.CreationDateTime != System.DateTime.MinValue)
                return " " + Common.formatedDate(System.Convert.ToDateTime(NotepadLine.CreationDateTime)) + " " + Common.formatedTime(System.Convert.ToDateTime(NotepadLine.CreationDateTime)) + "Z";

            return "";

        }
        
        private string FormatCategory()
        {
            if (NotepadLine.Category != null)
                return NotepadLine.Category.ToString() + "*";
            return "";
        }

        private void FormatIndex()
        {
            // Only remark number 1 gets the "NOTE" link; the others show their number, padded to
            // three places, and a dot. The unused inlines are removed so that exactly one link is
            // left.
            if (NotepadLine.Number != 1)
            {
                NoFirst.PadLeft = 3;
                NoFirst.LinkText = NotepadLine.Number.ToString();
                Inlines.Remove(First);
                Inlines.Remove(srLine);
            }
            else
            {
                First.LinkText = "NOTE";
                Inlines.Remove(NoFirst);
                Inlines.Remove(Dot);
            }
            
        }


        private void GetLink()
        {
            string link = "";
            string text = NotepadLine.Text;
            bool more = false;

            if (!string.IsNullOrEmpty(NotepadLine.Text) && NotepadLine.Text.IndexOf(">") != -1)
            {
                // The link starts at the first '>' and runs up to the first '~' after it, without
                // either mark. "See >*R~ more" gives the command "*R" and the text "See >".
                link = NotepadLine.Text.Substring(NotepadLine.Text.IndexOf(">"));

                // A '>' with no '~' after it leaves LinkText null and the whole remark shown as
                // plain text.
                if (link.IndexOf("~") != -1)
                {
                    more = true;
                    link = link.Substring(1, link.IndexOf("~") - 1);
                    
                    // The shown text keeps the '>' but drops the command and everything after it.
                    text = NotepadLine.Text.Substring(0, NotepadLine.Text.IndexOf(">")+1);
                }
            }

            if (more)
            {
                this.LinkText = link;
            }

            Text = text;
            this.link.LinkText = this.LinkText;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Handler that is called when a user clicks the command hyperlink of the remark in the UI.  This handler sends
        /// the command held in the LinkText property to the terminal and displays its results.
        /// </summary>
        /// <param name="sender">
        /// The Event Publisher.  In this case the hyperlink.
        /// </param>
        /// <param name="e">
        /// Event arguments that describe what state the mouse is in.  In this case we are specifically 'looking' for a Left
        /// mouse press on the hyperlink.
        /// </param>
        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Span sp = new Span();
            try
            {
                ReadOnlyCollection<string> response;
                CommunicationFactory _comFact = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;

                response = _comFact.SendTerminalCommand(this.LinkText);

                int i = 0;

                while (response.Count > i)
                {
                    // A ")>" line marks a paged reply, so "MD" is sent and reading starts over on
                    // the new page. A reply that always ends in ")>" keeps this loop running.
                    if (response[i] == ")>")
                    {
                        response = _comFact.SendTerminalCommand("MD");
                        i = 0;
                        continue;
                    }
                    // A bare ">" prompt line is skipped rather than shown.
                    if (response[i] == ">")
                    {
                        i = i + 1;
                        continue;
                    }

                    sp.Inlines.Add(response[i]);
                    sp.Inlines.Add(new LineBreak());
                    i = i + 1;
                }

                // The reply replaces the terminal content in the current terminal window.
                SmartParagraph xdoc = new SmartParagraph();
                xdoc.Inlines.Add(sp);
                App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, xdoc, true);
            }
            catch (DesktopUserNotSignedOnException)
            {
                // Terminal-state exceptions are logged and passed on to the caller. Any other
                // error is shown in a dialog and swallowed here, unlike in Event, which rethrows
                // all of them.
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing RenderResults method");
                throw; // RETHROW EXCEPTION                
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing RenderResults method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing RenderResults method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing RenderResults method");
                throw; // RETHROW EXCEPTION
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                App.UIHelper.ShowMessageDialog(ex.ToString());
            }
        }

        /// <summary>
        /// Handler that is called when the 'NOTE' link is clicked in the UI.  This code calls the Remark dialog in the
        /// Viewpoint dll to allow the user to edit the notepad item.  Once OK is pressed, the results are refreshed.
        /// </summary>
        /// <param name="sender">
        /// The Object Publishing the event.  In this case the 'NOTE' link.
        /// </param>
        /// <param name="e">
        /// Event Arguments containing the current mouse state.  In this case we are looking for any left mouse events
        /// sent to the 'NOTE' link.
        /// </param>
        private void First_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Event();
        }

        private void NoFirst_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            Event();
        }

        private void Event()
        {
            object[] paramlist = new object[3];

            // The arguments for the remarks dialog are 2, the remark number and the segment
            // number, in that order.
            paramlist[0] = 2;
            paramlist[1] = NotepadLine.Number;
            paramlist[2] = NotepadLine.SegmentNumber;

            try
            {


                // The view is rendered again only when the dialog returns true, so cancelling
                // changes nothing.
                if (Common.ViewPointDialog("RemarksDlg", paramlist))
                {
                    // The cast fails with InvalidCastException if the screen's parent plugin is
                    // not a PNRViewer; the last catch logs and rethrows it.
                    PNRViewer Viewer = (PNRViewer)Screen.ParentPlugin;
                    Viewer.RenderResults(null, Screen.ShowAll, true, false);
                }

            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing NOTE_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing NOTE_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION                
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing NOTE_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing NOTE_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing NOTE_PreviewMouseLeftButtonDown method");
                throw; // RETHROW EXCEPTION
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.ToString());
                throw; // RETHROW EXCEPTION
            }
        }

        #endregion

        #region Public Instance Properties

        /// <summary>
        /// This property wraps the notepad remark back so we can access it in the UI using WPF databinding.
        /// </summary>
        public BookingFileRemark NotepadLine { get; private set; }

        public string Category { get; private set; }
        public string Text {get; private set;}

        public string LinkText { get; private set; }

        public CurrentPNRScreen Screen { get; private set; }

        public string CreationDateTime { get; private set; }

        #endregion Instance Properties
    }
}
