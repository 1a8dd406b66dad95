namespace Fenvato.Smartpoint.Plugins.PNRViewer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using Fenvato.TravelData;
    using Fenvato.Smartpoint.Helpers;
    
    /// <summary>
    /// PNRSsrLine
    /// </summary>
    public partial class PNRSsrLine : Span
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
        /// Gets the BFSSr property.
        /// </summary>
        /// <value>The BFSSr property.</value>
        public BookingFileProgrammaticSsr BFSSrProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the segment property.
        /// </summary>
        /// <value>The segment property.</value>
        public AirSegment SegmentProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the start date and time.
        /// </summary>
        /// <value>The start date and time.</value>
        public String StartDateTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the passengers property.
        /// </summary>
        /// <value>The passengers property.</value>
        public ReadOnlyCollection<Person> PassengersProperty
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the number of passenger.
        /// </summary>
        /// <value>The number of passenger.</value>
        public int PassengerNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the number of passengers.
        /// </summary>
        /// <value>The number of passengers.</value>
        public int NumberOfPassengers
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the name of the passenger.
        /// </summary>
        /// <value>The name of the passenger.</value>
        public String PassengerName
        {
            get;
            private set;
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PNRSsrLine" /> class.
        /// </summary>
        /// <param name="screen">The screen.</param>
        /// <param name="BFSsr">The BFSSR.</param>
        /// <param name="isSameSegment">if set to <c>true</c> [is same segment].</param>
        public PNRSsrLine(CurrentPNRScreen screen, BookingFileProgrammaticSsr BFSsr, bool isSameSegment)
        {
            // The XAML named elements must exist before the links and spans below are set or
            // removed, so this call comes first.
            this.InitializeComponent();
            this.BFSSrProperty = BFSsr;
            this.Screen = screen;
            // Segment may be null; setStartDate then leaves StartDateTime null and the date run
            // shows nothing.
            this.SegmentProperty = this.BFSSrProperty.Segment;
            this.setStartDate();
            // PassengersProperty must be set before showNamePassenger, which reads it; a null
            // collection would throw there.
            this.PassengersProperty = this.BFSSrProperty.Passengers;
            // Exactly one of the two spans stays in the line: a line for the same segment as the
            // previous one shows passengers instead of repeating the date.
            this.showSegment(isSameSegment);
            this.showNamePassenger();

            // PassengerNumber is filled by showNamePassenger above, so the number link must be set
            // after it; with no passengers it shows 0.
            this.prefixLink.LinkText = "   P";
            this.numberLink.PadLeft = 2;
            this.numberLink.LinkText = this.PassengerNumber.ToString();
            
            // Set last so the bindings read the finished property values; the properties raise no
            // change notification.
            this.DataContext = this;
        }

        /// <summary>
        /// Sets the start date.
        /// </summary>
        private void setStartDate()
        {
            if (this.SegmentProperty != null)
            {
                this.StartDateTime = Common.formatedDate(this.SegmentProperty.StartDateTime);
            }
        }

        /// <summary>
        /// Shows the segment.
        /// </summary>
        /// <param name="isSameSegment">if set to <c>true</c> [is same segment].</param>
        private void showSegment(bool isSameSegment)
        {
            if (isSameSegment)
            {
                this.Inlines.Remove(this.spnSegment);
            }
            else
            {
                this.Inlines.Remove(this.spnPassengers);
            }
        }

        /// <summary>
        /// Shows the name passenger.
        /// </summary>
        private void showNamePassenger()
        {
            // Only the first passenger's number and name are shown; the count below still covers
            // all of them, so two passengers give a name plus 2.
            Person currentPax = this.PassengersProperty.FirstOrDefault();
            if (currentPax != null)
            {
                this.PassengerNumber = currentPax.PassengerNumber;
                this.PassengerName = currentPax.LastName + "/" + currentPax.FirstName;
            }
            this.NumberOfPassengers = this.PassengersProperty.Count;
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
            this.Event();
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the SmartViewpointLinkControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void SmartViewpointLinkControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Event();
        }

        /// <summary>
        /// Events this instance.
        /// </summary>
        private void Event()
        {
            BookingFileProgrammaticSsr currentLine = this.BFSSrProperty;
            // The dialog takes a zero-based position while the record number is one-based, so item
            // 3 is passed as 2.
            Object[] parameters = { currentLine.Number - 1 };

            try
            {
                // The viewer is redrawn only when the dialog reports a change; a cancelled dialog
                // leaves the display as it is.
                if (Common.ViewPointDialog("EditSSR", parameters))
                {
                    PNRViewer parentPlugin = (PNRViewer)this.Screen.ParentPlugin;
                    // Redrawing replaces this line, so nothing after this call should use this
                    // instance.
                    parentPlugin.RenderResults(null, this.Screen.ShowAll, true, false);
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing Hyperlink_PreviewMouseLeftButtonDown method");
                // Every handler rethrows after logging, so the caller decides how the failure is
                // shown; the catch order matters because the general Exception catch must stay
                // last.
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
                throw;
            }
        }

        #endregion
    }
}
