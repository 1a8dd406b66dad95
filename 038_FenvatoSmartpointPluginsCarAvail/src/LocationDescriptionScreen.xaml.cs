using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;


namespace Fenvato.Smartpoint.Plugins.CarAvailability
{

    /// <summary>
    /// Interaction logic for LocationDescriptionScreen.xaml
    /// </summary>
    public partial class LocationDescriptionScreen : SmartParagraph
    {
        /// <summary>
        /// Last screen displayed
        /// </summary>
        SmartParagraph LastScreen;

        /// <summary>
        /// Initializes a new instance of the LocationDescriptionScreen class.
        /// </summary>
        /// <param name="segment">Segment object</param>
        /// <param name="lineNumber">Line number in the screen</param>
        /// <param name="previousScreen">Previous screen displayed</param>
        public LocationDescriptionScreen(CarRentalSegment segment, int lineNumber, SmartParagraph previousScreen)
        {
            this.InitializeComponent();
            this.Segment = segment;
            this.LineNumber = lineNumber;
            this.LastScreen = previousScreen;
            this.ProcessCommand();
        }

        /// <summary>
        /// Gets Segment
        /// </summary>
        public CarRentalSegment Segment { get; private set; }
        
        /// <summary>
        /// Gets CrypticCommand
        /// </summary>
        public string CrypticCommand { get; private set; }

        /// <summary>
        /// Gets or sets LineNumber
        /// </summary>
        private int LineNumber { get; set; }

        /// <summary>
        /// Send and process cryptic command
        /// </summary>
        private void ProcessCommand()
        {
            // The command is built from start date, vendor code, location code, one-letter
            // category and a two-digit location number, e.g. location number 3 becomes "03".
            string command = "CAD" + Common.formatedDate(this.Segment.StartDateTime) + this.Segment.Vendor.Code;
            command += this.Segment.Location.Code + Common.LocationOneLetter(Segment.LocationCategory) + this.Segment.LocationNumber.ToString("00");
            CrypticCommand = command;

            // send command
            try
            {
                CommunicationFactory communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
                ReadOnlyCollection<string> terminalLines = communicationFactory.SendTerminalCommand(command);
                Collection<string> programLines = Common.GetTerminalLinesCADMENU(terminalLines);

                // Counts response lines: lines 1 to 5 are copied as header text, line 0 and all
                // later lines are parsed as menu rows.
                int a = 0;
                foreach(string line in programLines)
                {
                    // Non-short-circuit & is harmless here since both operands are plain
                    // comparisons.
                    if (a > 0 & a <6)
                    {
                        this.HeaderSpan.Inlines.Add(new Run(line));
                        this.HeaderSpan.Inlines.Add(new LineBreak());
                    }
                    else
                    {
                        Match MyMatch = splitResponseLine(line);
                        if (MyMatch.Success == true)
                        {
                            int iTmp=0;
                            // Group 2 captures each item number in the row; the first capture is
                            // the left column item.
                            if (int.TryParse(MyMatch.Groups[2].Captures[0].Value, out iTmp)) // first row
                            {
                                LocationDescriptionLine oDescription = new LocationDescriptionLine(true, command, iTmp, MyMatch.Groups[3].Captures[0].Value, MyMatch.Groups[4].Captures[0].Value);
                                this.LinesSpan.Inlines.Add(oDescription);
                            }
                            // A second capture exists only when the row holds two menu items, and
                            // it gets its own line with a line break.
                            if ((MyMatch.Groups[2].Captures.Count == 2)  && (int.TryParse(MyMatch.Groups[2].Captures[1].Value, out iTmp))) // second row
                            {
                                LocationDescriptionLine oDescription = new LocationDescriptionLine(false, command, iTmp, MyMatch.Groups[3].Captures[1].Value, MyMatch.Groups[4].Captures[1].Value);
                                this.LinesSpan.Inlines.Add(oDescription);
                            }

                            
                        }
                        
                    }
                    a++;
                }
            }
            catch (DesktopUserNotSignedOnException)
            {
                Tracing.LogVerbose("User not sign-on on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (DesktopGeneralException)
            {
                Tracing.LogVerbose("DesktopGeneralException on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (DesktopKeyboardLockedException)
            {
                Tracing.LogVerbose("DesktopKeyboardLockedException on [" + this.ToString() + "] executing HotelIndexEntry method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopInvalidXmlOrVersionException)
            {
                Tracing.LogVerbose("DesktopInvalidXmlOrVersionException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Fenvato.TravelData.DesktopResponseNullException)
            {
                Tracing.LogVerbose("DesktopResponseNullException on [" + this.ToString() + "] executing ***** method");
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure shows the command as unsupported with the exception text
                // instead of propagating.
                ShowUnsupportedEntryMessage(ex, command);
            }
        }

        /// <summary>
        /// Devides one Line into 2 sets (on WWW)
        /// </summary>
        /// <param name="textLine">text line to evaluate</param>
        private Match splitResponseLine(string textLine)
        {
            //try with AH 06 BUDGET RENT A CAR SYS,   07 CAR RENTAL AT HOTEL,    08 DOLLAR RENT A CAR,     09 ENTERPRISE RENT-A-CAR,99 OTHER
            string pattern = @"(([0-9]{2})\s+([a-zA-Z]+)\s+(\D*)){1,2}";
            // The {1,2} repetition keeps one capture per item in groups 2 to 4, so a row yields
            // one or two menu items; lines without a two-digit number followed by a word do not
            // match.
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);

            Match m = r.Match(textLine);

            return m;
        }

        /// <summary>
        /// Shows the unsupported entry message.
        /// </summary>
        /// <param name="ex">The exception.</param>
        /// <param name="command">The command.</param>
        private void ShowUnsupportedEntryMessage(Exception ex, string command)
        {
            TEControl teControl = App.UIHelper.CurrentTEControl;
            string exceptionMessage = ex.Message;
            App.UIHelper.ShowUnsupportedMessage(teControl, command, exceptionMessage);
        }

        /// <summary>
        /// Handles the MouseLeftButtonDown event of the BackLink control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void BackLink_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Restores the availability screen passed in at construction and brings the button bar
            // back, undoing what the vendor click hid.
            App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, LastScreen, true);
            App.UIHelper.CurrentTEControl.ShowButtonBar();
        }
    }
}
