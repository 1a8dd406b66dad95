/*
 * Builds the view models behind the lines of a displayed booking record: frequent-flyer
 * memberships, miscellaneous entries, notepad remarks, other supplementary information, review
 * reminders, seat assignments and special service requests. Each constructor takes one booking
 * item, keeps it in a property, derives the display strings and padding values from it, and flips
 * off the visibility flags its line layout does not use. All flags start true, and their setters
 * raise property-change notifications for the bound view. Every class except the seat line wires a
 * RelayCommand that either opens an editing window or sends a host entry through the current
 * terminal control. Inside each constructor the item property must be assigned before the
 * formatting helpers run, because they read it.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Properties;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using Fenvato.TravelData.Helpers;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using System.Windows.Input;
using Fenvato.MvvmHelper.ViewModels;
using Fenvato.MvvmHelper;

namespace Fenvato.Smartpoint.Controls.Pnr.ViewModels
{
    /// <summary>
    /// Frequent-flyer line for one card of one passenger. The first card of a passenger shows the
    /// passenger data and the first-line layout, and further cards of the same passenger show the
    /// multiple-line layout.
    /// </summary>
    public class PnrMembershipLineVM : SimpleViewModelBase
    {
        /// <summary>
        /// Every layout flag starts true, and AssembleData turns off the flags the line does not
        /// use.
        /// </summary>
        private bool spnPasengerDataVisible = true;
        private bool spnFirstLineVisible = true;
        private bool spnMultipleLineVisible = true;
        private bool spnCrossAccrualVisible = true;
        private Person passenger;
        private string crossAccrualList;

        /// <summary>
        /// The assignments run in dependency order: Passenger before FormatName, and FlyerCard
        /// before AirlineCode and AssembleData, because each reads the value set just before it.
        /// </summary>
        public PnrMembershipLineVM(CurrentPnrScreenVM screen, Person passenger, FrequentFlyer flyerCard, bool isSamePassenger, int index)
        {
            Passenger = passenger;
            Screen = screen;
            PassengerName = FormatName();
            FlyerCard = flyerCard;
            // AirlineCode carries a trailing SIMBOL_SPAN and is used as the multiple-line link
            // text, while the first-line link uses the bare airline code.
            AirlineCode = FlyerCard.Airline.Code + NonLocalizableResources.SIMBOL_SPAN;
            Index = index;
            AssembleData(isSamePassenger);
            // Fixed paddings: 4 to the right of the first-line link and 28 to the left of the
            // multiple-line link, so later cards of the same passenger indent under the first one.
            FirstAirLineLinkSmartRunPadRight = 4;
            FirstAirLineLinkSmartRunBoundText = FlyerCard.Airline.Code;
            MultipleAirLineLinkSmartRunPadLeft = 28;
            MultipleAirLineLinkSmartRunBoundText = AirlineCode;

            MembershipLineCommand = new RelayCommand(MultipleAirLineLeftButtonDown);
        }


        #region Memberships properties

        public Person Passenger
        {
            get
            {
                return passenger;
            }
            set
            {
                passenger = value;
                OnPropertyChanged("Passenger");
            }
        }

        public CurrentPnrScreenVM Screen { get; set; }

        public string PassengerName { get; set; }
         
        public string AirlineCode { get; set; }

        public string CrossAccrualList
        {
            get
            {
                return crossAccrualList;
            }
            set
            {
                crossAccrualList = value;
                OnPropertyChanged("CrossAccrualList");
            }
        }

        public FrequentFlyer FlyerCard { get; set; }

        public int Index { get; set; }

        public int FirstAirLineLinkSmartRunPadRight { get; set; }

        public String FirstAirLineLinkSmartRunBoundText { get; set; }

        public int MultipleAirLineLinkSmartRunPadLeft { get; set; }

        public String MultipleAirLineLinkSmartRunBoundText { get; set; }

        public bool SpnPasengerDataVisible
        {
            get
            {
                return spnPasengerDataVisible;
            }
            set
            {
                spnPasengerDataVisible = value;
                OnPropertyChanged("SpnPasengerDataVisible");
            }
        }

        public bool SpnFirstLineVisible
        {
            get
            {
                return spnFirstLineVisible;
            }
            set
            {
                spnFirstLineVisible = value;
                OnPropertyChanged("SpnFirstLineVisible");
            }
        }

        public bool SpnMultipleLineVisible
        {
            get
            {
                return spnMultipleLineVisible;
            }
            set
            {
                spnMultipleLineVisible = value;
                OnPropertyChanged("SpnMultipleLineVisible");
            }
        }

        public bool SpnCrossAccrualVisible
        {
            get
            {
                return spnCrossAccrualVisible;
            }
            set
            {
                spnCrossAccrualVisible = value;
                OnPropertyChanged("SpnCrossAccrualVisible");
            }
        }

        /// <summary>
        /// Builds the "NM/" passenger reference shown at the start of the line. The number is
        /// padded to two characters when either the first line or the passenger data is visible;
        /// otherwise three spaces hold the column. For passenger 3 the result is "NM/ 3" followed
        /// by SIMBOL_SPAN, and for a repeated passenger it is "NM/" followed by three spaces.
        /// </summary>
        public string FrequentTravelerPassengerNumber
        {
            get
            {
                String theString = "NM";
                // AssembleData sets both flags false together for a repeated passenger and leaves
                // both true otherwise, so the output follows isSamePassenger unless a setter
                // changes a flag afterwards.
                if (SpnFirstLineVisible == true)
                {
                    theString = theString + "/" + Passenger.PassengerNumber.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2) + NonLocalizableResources.SIMBOL_SPAN;
                }
                else
                {
                    if (SpnPasengerDataVisible == true)
                    {
                        theString = theString + "/" + Passenger.PassengerNumber.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(2) + NonLocalizableResources.SIMBOL_SPAN;
                    }
                    else
                    {
                        theString = theString + "/" + string.Empty.PadLeft(3);
                    }
                }

                return theString;
            }
        }

        /// <summary>
        /// Composes the frequent-flyer entry text: "FQTV-", airline code, action code,
        /// SIMBOL_SPACES, the accrual key, card number, SIMBOL_SLASH and the short passenger name.
        /// </summary>
        public String FlyerCardPassenger
        {
            get
            {
                // The accrual key is the first cross-accrual vendor code when the list has any
                // entries, otherwise the card's own airline code. For airline "AA", no cross
                // accrual and number "123", the key part reads "AA123".
                String activeKey = FlyerCard.CrossAccrual != null && FlyerCard.CrossAccrual.Count > 0 ?
                    FlyerCard.CrossAccrual.FirstOrDefault().Code : FlyerCard.Airline.Code;

                return "FQTV-" + (FlyerCard.Airline != null ? FlyerCard.Airline.Code : string.Empty) + FlyerCard.ActionCode + NonLocalizableResources.SIMBOL_SPACES +
                        activeKey + FlyerCard.Number + NonLocalizableResources.SIMBOL_SLASH + PassengerName;
            }
        }

        public ICommand MembershipLineCommand { get; set; }

        #endregion
        #region Private methods

        /// <summary>
        /// Shortens the name for the fixed-width line. A last name over 9 characters is cut to its
        /// first 8, so a 9-letter surname stays whole while a 10-letter one becomes 8 letters. A
        /// first name over 8 characters is cut to its first 7. The two parts are joined by
        /// SIMBOL_SPACES.
        /// </summary>
        private string FormatName()
        {
            string passengerName = string.Empty;
            if (Passenger.LastName.Length > 9)
            {
                passengerName += Passenger.LastName.Substring(0, 8);
            }
            else
            {
                passengerName += Passenger.LastName;
            }
            if (Passenger.FirstName.Length > 8)
            {
                passengerName = passengerName + NonLocalizableResources.SIMBOL_SPACES + Passenger.FirstName.Substring(0, 7);
            }
            else
            {
                passengerName = passengerName + NonLocalizableResources.SIMBOL_SPACES + Passenger.FirstName;
            }

            return passengerName;
        }

        /// <summary>
        /// Sets the layout flags and collects the cross-accrual codes. It must run after FlyerCard
        /// is assigned.
        /// </summary>
        private void AssembleData(bool isSamePassenger)
        {
            if (isSamePassenger == true)
            {
                SpnPasengerDataVisible = false;
                SpnFirstLineVisible = false;
            }
            else
            {
                SpnMultipleLineVisible = false;
            }
            if (FlyerCard.CrossAccrual != null)
            {
                // CrossAccrualList starts null, and string concatenation treats null as empty, so
                // the first pass yields the first code plus SIMBOL_SPAN. For codes "BA" and "IB"
                // the result is "BA" + SIMBOL_SPAN + "IB" + SIMBOL_SPAN.
                foreach (AirVendor accrual in FlyerCard.CrossAccrual)
                {
                    CrossAccrualList = CrossAccrualList + accrual.Code + NonLocalizableResources.SIMBOL_SPAN;
                }
            }
            else
            {
                SpnCrossAccrualVisible = false;
            }
        }

        /// <summary>
        /// Opens customer information. The ShowNewCIScreen setting chooses between the newer
        /// window, opened on its Loyalty tab, and the older customer information display.
        /// </summary>
        private void MultipleAirLineLeftButtonDown(object sender)
        {
            if (Properties.Settings.Default.ShowNewCIScreen)
            {
                Smartpoint.Helpers.CreateCustomerInformationWindow.CustomerInformationWindow(CustomerInformationTabs.Loyalty, false, null);
            }
            else
            {
                Smartpoint.Helpers.CreateCustomerInformationWindow.ShowCustomerInformation();
            }
        }
        #endregion
    }

    /// <summary>
    /// Miscellaneous line whose link, when clicked, is sent to the host and whose response is shown
    /// in the terminal.
    /// </summary>
    public class PnrMiscellaneousVM : SimpleViewModelBase
    {
        public PnrMiscellaneousVM(string miscellaneousLine, string miscellaneousText)
        {
            Link = miscellaneousLine;
            Text = miscellaneousText;

            MiscellaneousCommand = new RelayCommand(MiscellaneousLinkLeftButtonDown);
        }

        public string Link { get; private set; }
        public string Text { get; private set; }

        public System.Windows.Input.ICommand MiscellaneousCommand { get; set; }

        /// <summary>
        /// Sends the command and gathers every response line into a Span, one LineBreak after each
        /// line. Paging is handled here: when a line equals the continue-feedback marker, an empty
        /// command fetches the next page, the response collection is replaced and scanning restarts
        /// at index 0. Lines equal to the end-of-concatenation tag are skipped. The loop ends once
        /// the index reaches the end of the latest page.
        /// </summary>
        private Span GetSpan(string command)
        {
            var span = new Span();

            try
            {
                ReadOnlyCollection<string> displayedResponses;
                CommunicationFactory communicator = UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;

                displayedResponses = communicator.SendTerminalCommand(command);

                int index = 0;
                while (displayedResponses.Count > index)
                {
                    if (displayedResponses[index] == Constants.FEEDBACK_ACTION_LINE_TO_CONTINUE)
                    {
                        displayedResponses = communicator.SendTerminalCommand(string.Empty);
                        index = 0;
                        continue;
                    }
                    else if (displayedResponses[index] == Constants.FEEDBACK_ENDOFCONCATENATIONTAG)
                    {
                        index++;
                    }
                    else
                    {
                        // Only ordinary response text reaches the span, so neither marker ever
                        // appears on screen.
                        span.Inlines.Add(displayedResponses[index]);
                        span.Inlines.Add(new LineBreak());
                        index++;
                    }
                }
                return span;
            }
            catch (DesktopUserNotSignedOnException)
            {
                // A sign-on failure is logged and rethrown so that the caller can react to it. The
                // message is formatted with this instance as its argument.
                Smartpoint.Helpers.Tracing.LogVerbose(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Miscellaneous Line view model - " + NonLocalizableResources.ExceptionMessageOverrider, this));
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure is logged, and the span built so far is returned, which may be
                // empty or partial.
                Smartpoint.Helpers.Tracing.LogVerbose("Miscellaneous Line view model - " + ex.ToString());
                return span;
            }
        }

        /// <summary>
        /// Strips the leading '&gt;' characters and trailing '·' characters from the link before
        /// sending it. The response span is wrapped in a SmartParagraph and handed to the current
        /// terminal control.
        /// </summary>
        private void MiscellaneousLinkLeftButtonDown(object sender)
        {
            Paragraph paragraph = new SmartParagraph();
            paragraph.Inlines.Add(GetSpan(Link.TrimStart(new char[] { '>' }).TrimEnd(new char[] { '·' })));
            UIHelper.Instance.SetTerminalContent(UIHelper.Instance.CurrentTEControl, paragraph, true);
        }
    }

    /// <summary>
    /// Notepad remark line. The first remark (Number 1) uses the first-line layout, and later
    /// remarks show their number with a dot instead.
    /// </summary>
    public class PnrNotepadLineVM : SimpleViewModelBase
    {
        private BookingFileRemark notepadLine;
        private string text;
        private string linkText;
        private int noFirstSmartRunPadLeft;
        private string noFirstSmartRunBoundText;
        private string firstSmartRunBoundText;
        private Span spanLinkContainer;
        private bool firstVisible = true;
        private bool lineVisible = true;
        /// <summary>
        /// Typed as object but only assigned bool values in this class.
        /// </summary>
        private object noFirstVisible = true;
        private object dotVisible = true;

        /// <summary>
        /// A null remark makes the constructor return at once. In that case SpanLinkContainer, the
        /// formatted strings and NotePadCommand all stay null.
        /// </summary>
        public PnrNotepadLineVM(CurrentPnrScreenVM screen, BookingFileRemark notepadLine)
        {
            if(notepadLine == null)
            {
                return;
            }

            // The container must exist before GetLink adds the highlighted text to it, and
            // NotepadLine must be set before the Format methods read it.
            SpanLinkContainer = new Span();
            NotepadLine = notepadLine;
            Screen = screen;
            Category = FormatCategory();
            CreationDateTime = FormatDateTime();
            FormatIndex();
            GetLink();
            AgentInitials = notepadLine.AgentInitials;

            NotePadCommand = new RelayCommand(FirstLeftButtonDown);
        }

        #region Pnr Notepad Line properties

        public BookingFileRemark NotepadLine
        {
            get
            {
                return notepadLine;
            }
            private set
            {
                notepadLine = value;
                OnPropertyChanged("NotepadLine");
            }
        }
        public string Category { get; private set; }

        public string Text
        {
            get
            {
                return text;
            }
            private set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        public string LinkText
        {
            get
            {
                return linkText;
            }
            private set
            {
                linkText = value;
                OnPropertyChanged("LinkText");
            }
        }

        public CurrentPnrScreenVM Screen { get; private set; }

        public string CreationDateTime { get; private set; }

        public string AgentInitials { get; private set; }

        public int NoFirstSmartRunPadLeft
        {
            get
            {
                return noFirstSmartRunPadLeft;
            }
            set
            {
                noFirstSmartRunPadLeft = value;
                OnPropertyChanged("NoFirstSmartRunPadLeft");
            }
        }

        public string NoFirstSmartRunBoundText
        {
            get
            {
                return noFirstSmartRunBoundText;
            }
            set
            {
                noFirstSmartRunBoundText = value;
                OnPropertyChanged("NoFirstSmartRunBoundText");
            }
        }

        public bool LineVisible
        {
            get
            {
                return lineVisible;
            }
            set
            {
                lineVisible = value;
                OnPropertyChanged("LineVisible");
            }
        }

        public bool FirstVisible
        {
            get
            {
                return firstVisible;
            }
            set
            {
                firstVisible = value;
                OnPropertyChanged("FirstVisible");
            }
        }

        public string FirstSmartRunBoundText
        {
            get
            {
                return firstSmartRunBoundText;
            }
            set
            {
                firstSmartRunBoundText = value;
                OnPropertyChanged("FirstSmartRunBoundText");
            }
        }

        public object NoFirstVisible
        {
            get
            {
                return noFirstVisible;
            }
            set
            {
                noFirstVisible = value;
                OnPropertyChanged("NoFirstVisible");
            }
        }

        public object DotVisible
        {
            get
            {
                return dotVisible;
            }
            set
            {
                dotVisible = value;
                OnPropertyChanged("DotVisible");
            }
        }

        public Span SpanLinkContainer
        {
            get
            {
                return spanLinkContainer;
            }
            set
            {
                spanLinkContainer = value;
                OnPropertyChanged("SpanLinkContainer");
            }
        }

        /// <summary>
        /// Derived from FirstVisible, which FormatIndex fixes in the constructor. These getters
        /// raise no change notification of their own. For remark 4 the values are pad 3, text "4"
        /// and separator SIMBOL_SPAN; for remark 1 they are pad 0, SIMBOL_SPACES and SIMBOL_SPACES.
        /// </summary>
        public int SmartRunPadLeft
        {
            get
            {
                return FirstVisible ? 0 : NoFirstSmartRunPadLeft;
            }
        }

        public string SmartRunBoundText
        {
            get
            {
                return FirstVisible ? FirstSmartRunBoundText : NoFirstSmartRunBoundText;
            }
        }

        public string Separator
        {
            get
            {
                return FirstVisible ? NonLocalizableResources.SIMBOL_SPACES : NonLocalizableResources.SIMBOL_SPAN;
            }
        }

        public ICommand NotePadCommand { get; set; }

        #endregion
        #region Private methods

        /// <summary>
        /// DateTime.MinValue marks a remark without a creation time and yields an empty string.
        /// Otherwise the result is SIMBOL_EQUALS, date, SIMBOL_EQUALS, HHMM time and SIMBOL_SPAN.
        /// </summary>
        private string FormatDateTime()
        {
            if (NotepadLine.CreationDateTime != DateTime.MinValue)
            {
                return NonLocalizableResources.SIMBOL_EQUALS + Common.FormatedDate(NotepadLine.CreationDateTime) + NonLocalizableResources.SIMBOL_EQUALS +
                        NotepadLine.CreationDateTime.ToHHMMFormatString() + NonLocalizableResources.SIMBOL_SPAN;
            }
            else return string.Empty;
        }

        /// <summary>
        /// A null category yields an empty string. Otherwise the category is followed by
        /// SIMBOL_SPACES on Apollo and by SIMBOL_SPAN on other systems, as read from the current
        /// terminal control.
        /// </summary>
        private string FormatCategory()
        {
            if (NotepadLine.Category != null)
            {
                String toCheck = NonLocalizableResources.SIMBOL_SPAN;
                if (Helpers.UI.UIHelper.Instance.CurrentTEControl.Gds == TravelData.Gds.Apollo)
                {
                    toCheck = NonLocalizableResources.SIMBOL_SPACES;
                }
                return NotepadLine.Category + toCheck;
            }
            else return string.Empty;
        }

        /// <summary>
        /// Number 1 hides the number and the dot and shows SIMBOL_SPACES as the first-line text.
        /// Any other number is shown padded by 3, and the first-line and line elements are hidden.
        /// </summary>
        private void FormatIndex()
        {
            if (NotepadLine.Number != 1)
            {
                NoFirstSmartRunPadLeft = 3;
                NoFirstSmartRunBoundText = NotepadLine.Number.ToString(System.Globalization.CultureInfo.InvariantCulture);
                FirstVisible = false;
                LineVisible = false;
            }
            else
            {
                FirstSmartRunBoundText = NonLocalizableResources.SIMBOL_SPACES;
                NoFirstVisible = false;
                DotVisible = false;
            }
        }

        /// <summary>
        /// Null or empty text leaves the link container empty. Otherwise the text becomes one
        /// highlighted span whose clickable parts send host entries.
        /// </summary>
        private void GetLink()
        {
            if (!String.IsNullOrEmpty(NotepadLine.Text))
            {
                string replacedText = NotepadLine.Text;

                // On Apollo connections every '@' is replaced with '¤' before display. This check
                // reads the connection's GDS, whereas FormatCategory reads the control's.
                if (UIHelper.Instance.CurrentTEControl.Connection.ConnectionType.Gds == TravelData.Gds.Apollo)
                {
                    replacedText = replacedText.Replace('@', '¤');
                }

                // Line-feed feedback characters are turned into the tab stop character so that the
                // remark stays on one displayed line.
                replacedText = replacedText.Replace(Constants.FEEDBACK_LINEFEEDCHARACTER, CoreHelper.Instance.TabStopCharacter);
                var coloredSpan = new SmartSpanHighlight();
                // FindResource throws when the style key is not found among the application
                // resources.
                coloredSpan.LinkStyle = (Style)System.Windows.Application.Current.FindResource("NotepadlineColoredHyperlink");
                coloredSpan.Text = replacedText;
                // The span passes the clicked entry as the command parameter, and
                // CrypticEntryClicked sends it unchanged.
                coloredSpan.Command = new RelayCommand(x => CrypticEntryClicked(x));
                SpanLinkContainer.Inlines.Add(coloredSpan);
            }
        }

        /// <summary>
        /// A parameter that is not a string arrives as null through the "as" cast.
        /// </summary>
        private void CrypticEntryClicked(object command)
        {
            CoreHelper.Instance.SendHostCommand(command as string, Helpers.UI.UIHelper.Instance.CurrentTEControl, false);
        }

        private void HyperlinkLeftButtonDown(object sender, RoutedEventArgs e)
        {
            CoreHelper.Instance.SendHostCommand(LinkText, Helpers.UI.UIHelper.Instance.CurrentTEControl, false);
        }

        /// <summary>
        /// Opens the booking file remarks window on its notepad section.
        /// </summary>
        private void FirstLeftButtonDown(object sender)
        {
            Smartpoint.Helpers.CreateBookingFileRemarkWindow.BookingFileRemarksWindow(BookingFileRemarks.NOTEPAD);
        }
        #endregion
    }

    /// <summary>
    /// Other supplementary information line, numbered with a padding of 3 and opening the special
    /// service window for its item when clicked.
    /// </summary>
    public class PnrOsiLineVM : SimpleViewModelBase
    {
        private string osiMessage;

        /// <summary>
        /// OsiProperty must be set before FillData and the number text read it.
        /// </summary>
        public PnrOsiLineVM(CurrentPnrScreenVM screen, BookingFileOtherSupplementaryInformation osiItem)
        {
            OsiProperty = osiItem;
            Screen = screen;
            FillData();
            NumberLinkSmartRunPadLeft = 3;
            NumberLinkSmartRunBoundText = OsiProperty.Number.ToString(System.Globalization.CultureInfo.InvariantCulture);

            OsiCommand = new RelayCommand(OSILeftButtonDown);
        }

        #region PnrOsiLineVM properties

        public CurrentPnrScreenVM Screen { get; private set; }

        public BookingFileOtherSupplementaryInformation OsiProperty { get; private set; }

        public string OsiMessage
        {
            get
            {
                return osiMessage;
            }
            private set
            {
                osiMessage = value;
                OnPropertyChanged("OsiMessage");
            }
        }

        public int NumberLinkSmartRunPadLeft { get; set; }

        public String NumberLinkSmartRunBoundText { get; set; }

        public ICommand OsiCommand { get; set; }

        #endregion
        #region Private methods

        /// <summary>
        /// A null message is stored as an empty string, so the bound text is never null.
        /// </summary>
        private void FillData()
        {
            string osiMessage = OsiProperty.Message;
            OsiMessage = string.IsNullOrEmpty(osiMessage) ? string.Empty : osiMessage;
        }

        /// <summary>
        /// Opens the special service window in new-OSI mode with this item passed as its OSI
        /// argument.
        /// </summary>
        private void OSILeftButtonDown(object sender)
        {
            Smartpoint.Helpers.CreateSpecialServiceWindow.SpecialServiceWindow(TypeOfSpecialServiceModalWindowActions.NewOtherSupplementaryInformation, null, null, OsiProperty, null, null);
        }
        #endregion
    }

    /// <summary>
    /// Review reminder line. Number 1 shows the booking-file tab text, and later reminders show
    /// their number and a dot.
    /// </summary>
    public class PnrReviewLineVM : SimpleViewModelBase
    {
        private string data;
        private int noFirstSmartRunPadLeft;
        private string noFirstSmartRunBoundText;
        private string firstSmartRunBoundText;
        private bool firstVisible = true;
        private bool dashVisible = true;
        private bool noFirstVisible = true;
        private bool dotVisible = true;

        /// <summary>
        /// FormatIndex and FillData both read ReminderProperty, so it is assigned first.
        /// </summary>
        public PnrReviewLineVM(CurrentPnrScreenVM screen, BookingFileReminder reminder)
        {
            ReminderProperty = reminder;
            Screen = screen;
            FormatIndex();
            FillData();


            ReviewLineCommand = new RelayCommand(FirstLeftButtonDown);
        }

        #region Pnr Review Line properties

        public CurrentPnrScreenVM Screen { get; private set; }

        public BookingFileReminder ReminderProperty { get; private set; }

        public string Data
        {
            get
            {
                return data;
            }
            private set
            {
                data = value;
                OnPropertyChanged("Data");
            }
        }

        public int NoFirstSmartRunPadLeft
        {
            get
            {
                return noFirstSmartRunPadLeft;
            }
            set
            {
                noFirstSmartRunPadLeft = value;
                OnPropertyChanged("NoFirstSmartRunPadLeft");
            }
        }

        public string NoFirstSmartRunBoundText
        {
            get
            {
                return noFirstSmartRunBoundText;
            }
            set
            {
                noFirstSmartRunBoundText = value;
                OnPropertyChanged("NoFirstSmartRunBoundText");
            }
        }

        public string FirstSmartRunBoundText
        {
            get
            {
                return firstSmartRunBoundText;
            }
            set
            {
                firstSmartRunBoundText = value;
                OnPropertyChanged("FirstSmartRunBoundText");
            }
        }

        public bool FirstVisible
        {
            get
            {
                return firstVisible;
            }
            set
            {
                firstVisible = value;
                OnPropertyChanged("FirstVisible");
            }
        }

        public bool DashVisible
        {
            get
            {
                return dashVisible;
            }
            set
            {
                dashVisible = value;
                OnPropertyChanged("DashVisible");
            }
        }

        public bool NoFirstVisible
        {
            get
            {
                return noFirstVisible;
            }
            set
            {
                noFirstVisible = value;
                OnPropertyChanged("NoFirstVisible");
            }
        }

        public bool DotVisible
        {
            get
            {
                return dotVisible;
            }
            set
            {
                dotVisible = value;
                OnPropertyChanged("DotVisible");
            }
        }

        public ICommand ReviewLineCommand { get; set; }

        #endregion
        #region Private methods

        /// <summary>
        /// Builds the reminder text from optional parts. These are the PCC, the action date and
        /// time, "TAT" with the queue number, and the queue category behind SIMBOL_ASTERISK; each
        /// part except the TAT one ends in SIMBOL_SLASH.
        /// </summary>
        private void FillData()
        {
            string firstPart = string.Empty;
            string secondPart = string.Empty;

            if (!string.IsNullOrEmpty(ReminderProperty.Pcc))
            {
                firstPart = firstPart + ReminderProperty.Pcc + Smartpoint.Properties.NonLocalizableResources.SIMBOL_SLASH;
            }

            // DateTime.MinValue marks a missing action time, and both the date and the time part
            // are then left out.
            if (ReminderProperty.ActionDateTime != DateTime.MinValue)
            {
                firstPart = firstPart + Common.FormatedDate(ReminderProperty.ActionDateTime) + Smartpoint.Properties.NonLocalizableResources.SIMBOL_SLASH;
                firstPart = firstPart + ReminderProperty.ActionDateTime.ToHHMMFormatString() + Smartpoint.Properties.NonLocalizableResources.SIMBOL_SLASH;
            }

            if (!String.IsNullOrEmpty(ReminderProperty.QueueNumber.ToString(System.Globalization.CultureInfo.InvariantCulture)))
            {
                // No separator follows the TAT part, so a category attaches directly to the queue
                // number. For queue 5 and category "A" this gives "TAT5" + SIMBOL_ASTERISK + "A" +
                // SIMBOL_SLASH.
                firstPart = firstPart + "TAT" + ReminderProperty.QueueNumber;
            }

            if (!string.IsNullOrEmpty(ReminderProperty.QueueCategory))
            {
                firstPart = firstPart + Smartpoint.Properties.NonLocalizableResources.SIMBOL_ASTERISK + ReminderProperty.QueueCategory + Smartpoint.Properties.NonLocalizableResources.SIMBOL_SLASH;
            }

            // TrimEnd removes trailing '/' characters left by the last part added. The remark's
            // separator is joined after this trim, so it is kept.
            Data = firstPart.TrimEnd('/');

            // For PCC "ABC", no action time, queue 5, no category and remark "CALL", Data becomes
            // "ABC" + SIMBOL_SLASH + "TAT5" + SIMBOL_SLASH + "CALL".
            if (!string.IsNullOrEmpty(ReminderProperty.Remark))
            {
                secondPart = secondPart + NonLocalizableResources.SIMBOL_SLASH + ReminderProperty.Remark;
            }
            Data = Data + secondPart;
        }

        /// <summary>
        /// Number 1 shows TAB_BOOKING_FILE and hides the number and the dot. Any other number is
        /// shown padded by 3, and the first-line text and the dash are hidden.
        /// </summary>
        private void FormatIndex()
        {
            if (ReminderProperty.Number != 1)
            {
                NoFirstSmartRunPadLeft = 3;
                NoFirstSmartRunBoundText = ReminderProperty.Number.ToString(System.Globalization.CultureInfo.InvariantCulture);
                FirstVisible = false;
                DashVisible = false;
            }
            else
            {
                FirstSmartRunBoundText = Smartpoint.Properties.NonLocalizableResources.TAB_BOOKING_FILE;
                NoFirstVisible = false;
                DotVisible = false;
            }
        }

        /// <summary>
        /// Opens the booking file remarks window on its reminder section.
        /// </summary>
        private void FirstLeftButtonDown(object sender)
        {
            Smartpoint.Helpers.CreateBookingFileRemarkWindow.BookingFileRemarksWindow(BookingFileRemarks.REMINDER);
        }
        #endregion
    }

    /// <summary>
    /// Seat assignment line. Either the segment details or the seat passenger details are shown,
    /// depending on whether the seat shares its segment with the line before it.
    /// </summary>
    public class PnrSeatLineVM : SimpleViewModelBase
    {
        private bool spanSegmentVisible = true;
        private bool spanSeatPassengerVisible = true;

        /// <summary>
        /// The segment is read from the seat and dereferenced for its date and type. The passenger
        /// is optional, and NamePassenger stays null when it is absent.
        /// </summary>
        public PnrSeatLineVM(SeatAllocation seat, bool isSameSegment = false)
        {
            SeatProperty = seat;
            AirSegmentProperty = SeatProperty.Segment;
            if (SeatProperty.Passenger != null)
            {
                PassengerProperty = SeatProperty.Passenger;
                NamePassenger = PassengerProperty.ToString();
            }
            StartDate = Common.FormatedDate(AirSegmentProperty.StartDateTime);
            IsNonSmoking = ShowIsNonSmoking(SeatProperty.NonSmoking);
            WhichDataShow(isSameSegment);
            // SegmentType is upper-cased with the invariant culture so that display does not
            // depend on the machine locale.
            SegmentType = AirSegmentProperty.SegmentType.ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        }

        public SeatAllocation SeatProperty { get; private set; }

        /// <summary>
        /// Formats row and seat code through ZERO_STRING. A row of zero or below becomes empty, and
        /// a null seat code becomes empty. Row 12 with code "C" passes "12" and "C".
        /// </summary>
        public string SeatNumber
        {
            get
            {
                if (SeatProperty != null)
                {
                    return string.Format(NonLocalizableResources.ZERO_STRING,
                    (SeatProperty.RowNumber > 0 ? SeatProperty.RowNumber.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty),
                   (SeatProperty.SeatCode ?? string.Empty));
                }
                else return string.Empty;
            }
        }

        public AirSegment AirSegmentProperty { get; private set; }

        public Person PassengerProperty { get; private set; }

        public string StartDate { get; private set; }

        public string NamePassenger { get; private set; }

        public string IsNonSmoking { get; private set; }

        public string SegmentType { get; private set; }

        public bool SpanSegmentVisible
        {
            get
            {
                return spanSegmentVisible;
            }
            set
            {
                spanSegmentVisible = value;
                OnPropertyChanged("SpanSegmentVisible");
            }
        }

        public bool SpanSeatPassengerVisible
        {
            get
            {
                return spanSeatPassengerVisible;
            }
            set
            {
                spanSeatPassengerVisible = value;
                OnPropertyChanged("SpanSeatPassengerVisible");
            }
        }

        #region private methods

        /// <summary>
        /// A new segment (isSameSegment false) hides the passenger span, and a repeated segment
        /// hides the segment span. Exactly one of the two stays visible.
        /// </summary>
        private void WhichDataShow(bool isSameSegment)
        {

            if (!isSameSegment)
            {
                SpanSeatPassengerVisible = false;
            }
            else
            {
                SpanSegmentVisible = false;
            }
        }

        /// <summary>
        /// Non-smoking seats are marked SIMBOL_S, and all other seats are marked SIMBOL_SLASH.
        /// </summary>
        private string ShowIsNonSmoking(bool isNonSmoking)
        {
            if (isNonSmoking)
            {
                return NonLocalizableResources.SIMBOL_S;
            }
            else return NonLocalizableResources.SIMBOL_SLASH;
        }
        #endregion
    }

    /// <summary>
    /// Programmatic special service request line, showing either its segment or its passengers and
    /// opening the special service window when clicked.
    /// </summary>
    public class PnrSsrLineVM : SimpleViewModelBase
    {
        private string startDateTime;
        private int passengerNumber;
        private int numberOfPassengers;
        private string passengerName;
        private bool spanSegmentVisible = true;
        private bool spanPassengersVisible = true;

        /// <summary>
        /// The order matters here. The segment and passengers are copied before the helpers read
        /// them, and NumberLinkSmartRunBoundText is built only after ShowNamePassenger has set
        /// PassengerNumber; set earlier, it would read 0.
        /// </summary>
        public PnrSsrLineVM(CurrentPnrScreenVM screen, BookingFileProgrammaticSsr bfsSr, bool isSameSegment)
        {
            BfsSrProperty = bfsSr;
            Screen = screen;
            SegmentProperty = BfsSrProperty.Segment;
            // A null segment leaves StartDateTime null.
            SetStartDate();
            PassengersProperty = BfsSrProperty.Passengers;
            // A repeated segment hides the segment span, and a new segment hides the passengers
            // span.
            ShowSegment(isSameSegment);
            ShowNamePassenger();
            PrefixLinkSmartRunBoundText = NonLocalizableResources.SIMBOL_SPACES;
            NumberLinkSmartRunPadLeft = 2;

            NumberLinkSmartRunBoundText = PassengerNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
            SsrLineCommand = new RelayCommand(PnrSsrLineLeftButtonDown);
        }

        #region PnrSsrLineVM properties

        public CurrentPnrScreenVM Screen { get; private set; }
        public BookingFileProgrammaticSsr BfsSrProperty { get; private set; }

        public AirSegment SegmentProperty { get; private set; }

        public string StartDateTime
        {
            get
            {
                return startDateTime;
            }
            private set
            {
                startDateTime = value;
                OnPropertyChanged("StartDateTime");
            }
        }

        public ReadOnlyCollection<Person> PassengersProperty { get; private set; }

        public int PassengerNumber
        {
            get
            {
                return passengerNumber;
            }
            private set
            {
                passengerNumber = value;
                OnPropertyChanged("PassengerNumber");
            }
        }

        public int NumberOfPassengers
        {
            get
            {
                return numberOfPassengers;
            }
            private set
            {
                numberOfPassengers = value;
                OnPropertyChanged("NumberOfPassengers");
            }
        }

        public string PassengerName
        {
            get
            {
                return passengerName;
            }
            private set
            {
                passengerName = value;
                OnPropertyChanged("PassengerName");
            }
        }

        public String PrefixLinkSmartRunBoundText { get; set; }

        public int NumberLinkSmartRunPadLeft { get; set; }

        public String NumberLinkSmartRunBoundText { get; set; }

        public bool SpanSegmentVisible
        {
            get
            {
                return spanSegmentVisible;
            }
            set
            {
                spanSegmentVisible = value;
                OnPropertyChanged("SpanSegmentVisible");
            }
        }

        public bool SpanPassengersVisible
        {
            get
            {
                return spanPassengersVisible;
            }
            set
            {
                spanPassengersVisible = value;
                OnPropertyChanged("SpanPassengersVisible");
            }
        }

        public ICommand SsrLineCommand { get; set; }

        #endregion
        #region private methods

        private void SetStartDate()
        {
            if (SegmentProperty != null)
            {
                StartDateTime = Common.FormatedDate(SegmentProperty.StartDateTime);
            }
        }

        private void ShowSegment(bool isSameSegment)
        {
            if (isSameSegment)
            {
                SpanSegmentVisible = false;
            }
            else
            {
                SpanPassengersVisible = false;
            }
        }

        /// <summary>
        /// Only the first passenger supplies the number and name, while NumberOfPassengers counts
        /// them all. A null collection leaves all three at their defaults; an empty one sets the
        /// count to 0 and leaves the number at 0, which then shows as "0".
        /// </summary>
        private void ShowNamePassenger()
        {
            if (PassengersProperty != null)
            {
                Person person = PassengersProperty.FirstOrDefault();
                if (person != null)
                {
                    PassengerNumber = person.PassengerNumber;
                    // The name is built from the full last and first names, unlike the shortened
                    // membership line, and is followed by SIMBOL_SPAN.
                    PassengerName = person.LastName + NonLocalizableResources.SIMBOL_SPACES + person.FirstName + NonLocalizableResources.SIMBOL_SPAN;
                }
                NumberOfPassengers = PassengersProperty.Count;
            }
        }

        /// <summary>
        /// Opens the special service window in new-SSR mode with this request, its passengers and
        /// its segment.
        /// </summary>
        private void PnrSsrLineLeftButtonDown(object sender)
        {
            Smartpoint.Helpers.CreateSpecialServiceWindow.SpecialServiceWindow(TypeOfSpecialServiceModalWindowActions.NewSsrElement, BfsSrProperty, null, null, PassengersProperty, SegmentProperty);
        }

        #endregion
    }

}
