/*
 * Renders one OSI entry as a numbered link followed by its message, wrapped into 55-character
 * chunks. Continuation lines are appended to the span and indented by nine spaces. Clicking the
 * entry opens the EditOSI dialog for that entry. When the dialog returns true, the parent plugin
 * re-renders the PNR view with the screen's current ShowAll setting. Unlike the client-file line,
 * every exception from the click is logged and rethrown, with none shown in a dialog.
 */
namespace Fenvato.Smartpoint.Plugins.PNRViewer
{   
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Documents;
    using Fenvato.TravelData;
    using Fenvato.Smartpoint.Helpers;

    /// <summary>
    /// PNROSILine
    /// </summary>
    public partial class PNROSILine : Span
    {
        #region Properties

        /// <summary>
        /// Gets the screen.
        /// </summary>
        /// <value>The screen.</value>
        public CurrentPNRScreen Screen
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the OSI property.
        /// </summary>
        /// <value>The OSI property.</value>
        public BookingFileOtherSupplementaryInformation OSIProperty
        {
            get; 
            private set;
        }

        /// <summary>
        /// Gets the OSI message.
        /// </summary>
        /// <value>The OSI message.</value>
        public String OSIMessage
        {
            get;
            private set;
        }
        #endregion
        #region Controls/Inits

        /// <summary>
        /// Initializes a new instance of the <see cref="PNROSILine" /> class.
        /// </summary>
        /// <param name="screen">The screen.</param>
        /// <param name="osiItem">The osi item.</param>
        public PNROSILine(CurrentPNRScreen screen, BookingFileOtherSupplementaryInformation osiItem)
        {
            this.InitializeComponent();
            this.OSIProperty = osiItem;
            this.Screen = screen;
            // OSIProperty must already be set. FillData appends continuation lines after the
            // inlines defined in markup.
            this.FillData();
            // The number link is left-padded to a width of 3.
            this.numberlink.PadLeft = 3;
            this.numberlink.LinkText = OSIProperty.Number.ToString();
            // Set last, so that the markup's binding picks up the already-computed OSIMessage.
            this.DataContext = this;
        }

        /// <summary>
        /// Fills the data.
        /// </summary>
        private void FillData()
        {
            string fullMessage = "";

            fullMessage = this.OSIProperty.Message;

            // A null message would throw here. For a 130-character message, OSIMessage takes
            // characters 0–54. The loop then adds 55 more on an indented line, followed by the
            // final 20.
            if (fullMessage.Length <= 55)
            {
                this.OSIMessage = fullMessage;
            }
            else
            {
                this.OSIMessage = fullMessage.Substring(0, 55);
                fullMessage = fullMessage.Substring(55);

                // A message of exactly 110 characters leaves 55 characters here, which are added
                // through the else branch in one pass.
                while (fullMessage.Length > 0)
                {
                    // Each chunk is preceded by a LineBreak, so continuation text never shares a
                    // line with the bound first chunk.
                    this.Inlines.Add(new LineBreak());

                    if (fullMessage.Length > 55)
                    {
                        // The nine spaces line continuation text up under the message column, not
                        // under the number.
                        this.Inlines.Add("         " + fullMessage.Substring(0, 55));
                        fullMessage = fullMessage.Substring(55);
                    }
                    else
                    {
                        this.Inlines.Add("         " + fullMessage);
                        break;
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the Hyperlink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void Hyperlink_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BookingFileOtherSupplementaryInformation currentLine = this.OSIProperty;
            // The dialog receives the entry's number minus one, so OSI 3 is sent as 2.
            Object[] parameters = { currentLine.Number - 1 };
            
            try
            {
                if (Common.ViewPointDialog("EditOSI", parameters))
                {
                    // If ParentPlugin is not a PNRViewer, this cast throws InvalidCastException,
                    // which the last catch logs and rethrows.
                    PNRViewer parentPlugin = (PNRViewer)this.Screen.ParentPlugin;
                    parentPlugin.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                throw;
            }
            catch (DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Handle general exceptions
                Tracing.LogError(ex, ex.ToString());
                // Rethrown after logging, so the error propagates out of the mouse event, unlike
                // the dialog-and-swallow path in the client-file line.
                throw;
            }
        }

        #endregion
    }
}
