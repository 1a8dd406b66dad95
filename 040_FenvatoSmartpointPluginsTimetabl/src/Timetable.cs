/*
 * Intercepts terminal entries of the forms TT, TTL plus one to three digits and TTB plus one to
 * three digits, and turns each into a timetable request sent to the host. TT builds its request
 * from the previous air availability search, TTL from an availability line fetched through the
 * GetAirAvailabilitySegments plugin command, and TTB from an air segment of the current booking
 * file. The handler clears and marks the entry handled, a builder method returns the request or an
 * empty string after showing a message, and only a non-empty request is sent, with the response
 * lines shown in a TimetableScreen.
 */
using System;
namespace Fenvato.Smartpoint.Plugins.Timetable
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;

    /// <summary>
    /// The timetable plugin.
    /// </summary>
    [SmartPointPluginAttribute(Developer = "Alex Rivera", Company = "Fenvato", Description = "Timetable", Version = "1.0", Build = "1")]    
    public class Timetable : HostPlugin
    {
        /// <summary>
        /// The execute.
        /// </summary>
        public override void Execute()
        {
            // Routes each TerminalPreSend event the host raises through the handler below, which
            // can swallow the typed entry before it goes out.
            App.HostContainer.TerminalCommunication.TerminalPreSend += this.TerminalCommunication_TerminalPreSend;
        }

        /// <summary>
        /// The terminal communication_ terminal pre send.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            // Stays empty unless one of the three branches builds a request, and that emptiness is
            // what later decides whether anything is sent.
            string timetableCommand = string.Empty;
            var terminalSend = e.TerminalEntry;
            if (terminalSend.StartsWith("TTL"))
            {
                string patron = "^((TTL)([0-9]{1,3}))$";
                Regex rg = new Regex(patron, RegexOptions.IgnoreCase);
                Match mt = rg.Match(terminalSend);

                if (mt.Success)
                {
                    // The entry is cleared and marked handled before the request is built, so it
                    // is swallowed even when the builder fails and returns an empty string.
                    e.TerminalEntry = string.Empty;
                    e.Handled = true;
                    int segmentNumber = int.Parse(mt.Groups[3].Captures[0].Value);
                    timetableCommand = this.GetTTLcommand(App.UIHelper.CurrentTEControl, segmentNumber);
                }
            }

            // Exact match only, so "TTL5" or "TTB5" never reach this branch.
            if (terminalSend.Equals("TT"))
            {
                e.TerminalEntry = string.Empty;
                e.Handled = true;
                timetableCommand = this.GetTTCommand(App.UIHelper.CurrentTEControl);
            }

            if (terminalSend.StartsWith("TTB"))
            {
                string patron = "^((TTB)([0-9]{1,3}))$";
                Regex rg = new Regex(patron, RegexOptions.IgnoreCase);
                Match mt = rg.Match(terminalSend);

                if (mt.Success)
                {
                    e.TerminalEntry = string.Empty;
                    e.Handled = true;
                    timetableCommand = this.GetTTBCommand(int.Parse(mt.Groups[3].Captures[0].Value));
                }
            }

            // An empty request means no pattern matched or the builder already reported a problem,
            // so no screen is shown.
            if (timetableCommand != string.Empty)
            {
                List<string> terminalLines = this.GetTerminalLines(timetableCommand);
                var dialog = new TimetableScreen(terminalLines);
                App.UIHelper.SetTerminalContent(e.TEControl, dialog, true);
            }
        }

        /// <summary>
        /// The get current booking file.
        /// </summary>
        /// <returns>
        /// A <see cref="BookingFile"/> object
        /// </returns>
        private BookingFile getCurrentBookingFile()
        {
            // The factory is cast to ElsavanFactory to reach RetrieveCurrentBookingFile, which the
            // base factory type does not expose here.
            var factory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory as ElsavanFactory;

            return factory.RetrieveCurrentBookingFile();
        }

        /// <summary>
        /// The get ttl command.
        /// </summary>
        /// <param name="terminal">
        /// The terminal.
        /// </param>
        /// <param name="segmentNumber">
        /// The segment number.
        /// </param>
        /// <returns>
        /// The get ttl command.
        /// </returns>
        private string GetTTLcommand(TEControl terminal, int segmentNumber)
        {
            string command = string.Empty;
            // The plugin command takes a collection of line numbers, so the single requested
            // number is wrapped in one.
            var selectionNumbers = new Collection<int> { segmentNumber };
            var airSegmentSelection = new Collection<AirSegment>();
            var result = new Dictionary<string, object>();
            var parameters = new Dictionary<string, object> { { "Terminal", terminal }, { "SegmentNumbers", selectionNumbers } };

            try
            {
                result = App.HostContainer.InvokePluginCommand("GetAirAvailabilitySegments", parameters, this);
                // A missing "Segments" key or a value of another type throws and ends in the catch
                // below, leaving the request empty.
                airSegmentSelection = (Collection<AirSegment>)result["Segments"];

                if (airSegmentSelection.Count > 0 && airSegmentSelection[0] != null)
                {
                    // Builds carrier, flight number, slash, date and upper-cased origin and
                    // destination; for example carrier XX, flight 123, 5 March, lhr to jfk gives
                    // "TTXX123/05MARLHRJFK".
                    command = "TT" + airSegmentSelection[0].Carrier.Code
                                   + airSegmentSelection[0].FlightNumber + "/"
                                   + this.getDate(airSegmentSelection[0].StartDateTime)
                                   + airSegmentSelection[0].Origin.Code.ToUpper()
                                   + airSegmentSelection[0].Destination.Code.ToUpper();
                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal("LINE NUMBER DOES NOT EXIST", terminal, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure of the plugin call or of reading the segment is shown as a dialog,
                // and the empty request stops the screen from opening.
                App.UIHelper.ShowMessageDialog(ex.Message);
            }

            return command;
        }

        /// <summary>
        /// The get ttb command.
        /// </summary>
        /// <param name="airSegmentNumber">
        /// The air segment number.
        /// </param>
        /// <returns>
        /// The get ttb command.
        /// </returns>
        private string GetTTBCommand(int airSegmentNumber)
        {
            string command = string.Empty;
            AirSegment selectedAirSegment;
            BookingFile bookingFile = this.getCurrentBookingFile();

            // Null comes back when the booking file has no segment with that number, or more than
            // one, so both cases lead to the message below.
            selectedAirSegment = this.GetAirSegmentBySegmentNumber(airSegmentNumber, bookingFile);

            if (selectedAirSegment != null)
            {
                command = "TT" + selectedAirSegment.Carrier.Code
                              + selectedAirSegment.FlightNumber + "/"
                              + this.getDate(selectedAirSegment.StartDateTime)
                              + selectedAirSegment.Origin.Code.ToUpper()
                              + selectedAirSegment.Destination.Code.ToUpper();
            }
            else
            {
                App.UIHelper.ShowMessageInTerminal("ONLY VALID FROM BOOKING FILE AIR SEGMENT", App.UIHelper.CurrentTEControl, true);
            }

            return command;
        }

        /// <summary>
        /// The get air segment by segment number.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <param name="bookingFile">
        /// The booking file.
        /// </param>
        /// <returns>
        /// TThe get air segment by segment number.
        /// </returns>
        private AirSegment GetAirSegmentBySegmentNumber(int position, BookingFile bookingFile)
        {
            try
            {
                // Single throws on zero or several matches, and reading AirSegments throws when
                // there is no booking file; the catch turns each of these into null.
                return bookingFile.AirSegments.Where(p => p.SegmentNumber == position).Single();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The get tt command.
        /// </summary>
        /// <param name="terminal">
        /// The terminal.
        /// </param>
        /// <returns>
        /// The get tt command.
        /// </returns>
        private string GetTTCommand(TEControl terminal)
        {
            string command = string.Empty;
            Fenvato.TravelData.Search.AirAvailabilitySearch previousSearch;
            var result = new Dictionary<string, object>();
            var parameters = new Dictionary<string, object> { { "Terminal", terminal } };

            try
            {
                result = App.HostContainer.InvokePluginCommand("GetPreviousSearchAir", parameters, this);
                // The value is read under the key "PreviosSearch" exactly as written, so the key
                // must match what the answering plugin puts in its result.
                previousSearch = (Fenvato.TravelData.Search.AirAvailabilitySearch)result["PreviosSearch"];

                if (previousSearch != null)
                {
                    // Unlike TTL and TTB, this form has no carrier, flight or slash, and the codes
                    // are not upper-cased; 5 March from LHR to JFK gives "TT05MARLHRJFK".
                    command = "TT" + this.getDate(previousSearch.DepartureDate)
                                   + previousSearch.Origin.Code
                                   + previousSearch.Destination.Code;
                }
                else
                {
                    App.UIHelper.ShowMessageInTerminal("PREVIOUS AIR AVILABILITY DOES NOT EXIST", terminal, true);
                }
            }
            catch (Exception ex)
            {
                App.UIHelper.ShowMessageDialog(ex.Message);
            }

            return command;
        }

        /// <summary>
        /// The get date.
        /// </summary>
        /// <param name="date">
        /// The date.
        /// </param>
        /// <returns>
        ///  The get date.
        /// </returns>
        private string getDate(DateTime date)
        {
            // Two-digit day plus the English month abbreviation, upper-cased, so the result does
            // not depend on the machine's culture; 5 March becomes "05MAR".
            var dateString = date.Day.ToString("00") + date.ToString("MMM", CultureInfo.GetCultureInfo("en-US"));
            return dateString.ToUpper();
        }

        /// <summary>
        /// The Get Terminal Lines.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <returns>
        /// The Get Terminal Lines.
        /// </returns>
        private List<string> GetTerminalLines(string command)
        {
            var terminal = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            // The request goes out through the current terminal's communication factory, not
            // through the pre-send event, so this handler is not re-entered.
            var terminalLines = terminal
                .SendTerminalCommand(command, "MD", string.Empty, ")>", string.Empty, true);

            var terminalLinesList = terminalLines.ToList();
            // Only one trailing line is dropped, and only when it is a lone ">" once whitespace is
            // trimmed, so an empty response is returned unchanged.
            if (terminalLinesList.Count > 0 && terminalLinesList[terminalLinesList.Count - 1].Trim() == ">")
            {
                terminalLinesList.RemoveAt(terminalLinesList.Count - 1);
            }

            return terminalLinesList;
        }

        /// <summary>
        /// The get index.
        /// </summary>
        /// <param name="terminalLines">
        /// The terminal lines.
        /// </param>
        /// <param name="currentTerminalOutput">
        /// The current terminal line output.
        /// </param>
        /// <returns>
        /// The get index.
        /// </returns>
        public int GetIndex(
            Collection<string> terminalLines,
            System.Collections.ObjectModel.ReadOnlyCollection<string> currentTerminalOutput)
        {
            int currentOutputIndex = 0;
            // Walks terminalLines once while matching currentTerminalOutput in order, stopping
            // early once every output line has been matched.
            for (int i = 0; i < terminalLines.Count && currentOutputIndex < currentTerminalOutput.Count; i++)
            {
                // Matching is greedy and exact, so lines of terminalLines that don't match are
                // skipped; with terminalLines [a, b, c] and output [a, c], a matches at 0, b is
                // skipped and c matches at 2.
                if (terminalLines[i] == currentTerminalOutput[currentOutputIndex])
                {
                    currentOutputIndex++;
                }
            }

            // The result is how many leading output lines were found in order, 2 in that example,
            // and 0 when either list is empty.
            return currentOutputIndex;
        }
    }
}
