/*
 * Builds terminal commands that delete or rewrite entries in a booking, using Elsavan syntax when
 * that is the current reservation system and Apollo syntax otherwise. Deletion starts at
 * GetRemoveRemarksCommand. It first looks up the entry's line number through the booking file
 * service, then hands the command to the prefix dispatcher for the active system. Each branch
 * builds its command from a line number read from the booking, from a passenger number, or from a
 * fixed string. Editing either returns a single change command or, for entry types it cannot
 * change in place, sends the deletion to the terminal itself and returns the new entry for the
 * caller to send.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices
{
    /// <summary>
    /// Turns a host entry taken from the booking into the terminal command that deletes or rewrites
    /// it, using Apollo syntax or Elsavan syntax depending on the current reservation system.
    /// </summary>
    public class PnrEditionService : IPnrEditionService
    {
        private readonly ApolloPnrCommandReader apolloPnrCommandReader;
        private IBookingFileService bookingFileService;
        private ElsavanPnrCommandReader elsavanPnrCommandReader;
        private ITraveldataService traveldataService;
        public PnrEditionService(ITraveldataService traveldataService, IBookingFileService bookingFileService)
        {
            this.traveldataService = traveldataService;
            this.bookingFileService = bookingFileService;
            // Both readers are created once per service, and only the Apollo one needs the travel
            // data service. Each is passed to its own system's dispatcher as the IPnrReaderService
            // that finds the booking line for a remark.
            this.elsavanPnrCommandReader = new ElsavanPnrCommandReader();
            this.apolloPnrCommandReader = new ApolloPnrCommandReader(traveldataService);
        }

     
        public string GetRemoveRemarksCommand(string hostCommand, BookingFile bookingFile)
        {
            // Looks the raw command up as a pattern among the booking's entries. The result maps
            // keys used as line numbers to entry texts, and it may be null, in which case no line
            // number is known.
            var matchedFiles = this.bookingFileService.GetEntriesFromPattern(hostCommand);
            // Stays null unless an entry with exactly this text is found. Only the e-mail-to and
            // service information deletions use it, and both fall back to a default form when it
            // is null.
            int? commandLineNumberInPnr = null;
            if (matchedFiles != null)
            {
                // Before the exact comparison, ¤, *27 and *5F in the command are rewritten as @,
                // an apostrophe and an underscore. For example, a command "MT:A*5FB" matches an
                // entry whose text is "MT:A_B".
                var hostCommandCorrectFormat = hostCommand.Replace("¤", "@").Replace("*27", "'").Replace("*5F", "_");
                if (matchedFiles.ContainsValue(hostCommandCorrectFormat))
                {
                    // When several entries hold the same text, the first key in the map's
                    // enumeration order is used.
                    commandLineNumberInPnr = matchedFiles.Where(x => x.Value.Equals(hostCommandCorrectFormat)).Select(y => y.Key).FirstOrDefault();
                }
            }

            // Any reservation system other than Elsavan is handled with Apollo syntax.
            if (this.traveldataService.CurrentGds == Gds.Elsavan)
            {
                return this.GetElsavanDeleteEntry(hostCommand, bookingFile, this.elsavanPnrCommandReader, commandLineNumberInPnr);
            }

            return this.GetApolloDeleteEntry(hostCommand, bookingFile, this.apolloPnrCommandReader, commandLineNumberInPnr);
        }

        /// <summary>
        /// Same as GetEditCommand, applied to the booking file the booking file service currently
        /// holds. lineNumber is 0 when the caller gives none.
        /// </summary>
        public string EditCommandInCurrentBookingFile(string oldCommand,
            string newCommand, int lineNumber = 0)
        {
            return GetEditCommand(oldCommand, newCommand, this.bookingFileService.CurrentBookingFile, lineNumber);
        }

        /// <summary>
        /// Returns the command the caller should send to turn oldCommand into newCommand. The
        /// branch is chosen by the prefix of oldCommand, while the Elsavan in-place edits take
        /// their prefix from newCommand.
        /// </summary>
        public string GetEditCommand(string oldCommand, string newCommand, BookingFile booking, int lineNumber = 0)
        {
            if (this.traveldataService.CurrentGds == Gds.Apollo)
            {
                if (oldCommand.StartsWith("T-", StringComparison.InvariantCultureIgnoreCase)
                    || oldCommand.StartsWith("¤:5", StringComparison.InvariantCultureIgnoreCase)
                    || oldCommand.StartsWith("MT:", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Example: lineNumber 3 and newCommand "T-ABC" give "C:3T-ABC"; with the
                    // default lineNumber 0 the result is "C:0T-ABC".
                    return $"C:{lineNumber}{newCommand}";
                }

                // Sender e-mail edits carry no line number: newCommand "MF:X" gives "C:MF:X".
                if (oldCommand.StartsWith("MF:", StringComparison.InvariantCultureIgnoreCase))
                    return $"C:{newCommand}";

                if (oldCommand.StartsWith("RMU", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Strips the text up to and including the first colon of newCommand, and
                    // Replace removes every occurrence of it, not just the leading one. Example:
                    // lineNumber 2 and "RMU:TEXT" give "RMC:2:TEXT".
                    var replaceString = newCommand.Split(':').First() + ":";
                    return $"RMC:{lineNumber}:{newCommand.Replace(replaceString, string.Empty)}";
                }

                //We try to delete the remark and create again
                var fullEd = GetRemoveRemarksCommand(oldCommand, booking);
                // The deletion goes to the terminal here, before the caller sends the returned
                // newCommand, so the old entry is removed before the new one is created. An
                // unknown prefix makes GetRemoveRemarksCommand throw NotImplementedException
                // before anything is sent.
                this.traveldataService.SendTerminalCommand(fullEd);

                return newCommand;
            }
            else
            {
                if (oldCommand.StartsWith("NP.", StringComparison.InvariantCultureIgnoreCase)
                    || oldCommand.StartsWith("DI.", StringComparison.InvariantCultureIgnoreCase)
                    || oldCommand.StartsWith("RI.", StringComparison.InvariantCultureIgnoreCase)
                    || oldCommand.StartsWith("MT.", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The prefix is newCommand up to and including its first dot. Example:
                    // lineNumber 4 and "RI.S1*HELLO" give prefix "RI.", fixCommand reduces the
                    // text to "HELLO", and the result is "RI.4@HELLO".
                    string prefix = newCommand.Split('.').First() + ".";
                    //We want this build "RI.@"
                    //But the command to send is edit is "RI.<number>@<invoice command>
                    return $"{prefix}{lineNumber}@{fixCommand(newCommand, prefix)}";
                }

                // Example: "MF.X" gives "MF.@X"; Replace drops every "MF." in newCommand.
                if (oldCommand.StartsWith("MF.", StringComparison.InvariantCultureIgnoreCase))
                    return "MF.@" + newCommand.Replace("MF.", String.Empty);

                //We try to delete the remark and create again
                var fullEd = GetRemoveRemarksCommand(oldCommand, booking);
                // As in the Apollo branch, the deletion is sent at once and only newCommand is
                // returned for the caller to send.
                this.traveldataService.SendTerminalCommand(fullEd);
                return newCommand;
            }
        }

        /// <summary>
        /// Picks the Apollo deletion by the start of hostCommand, compared case-insensitively.
        /// "RMU" and "RMA" both lead to the itinerary remark deletion, and only the "MT:" and "¤:3"
        /// branches use the line number found earlier. Any other prefix throws
        /// NotImplementedException naming the command.
        /// </summary>
        private string GetApolloDeleteEntry(string hostCommand, BookingFile bookingFile, IPnrReaderService reader,int? commandLineNumberInPnr)
        {
            if (hostCommand.StartsWith("T-", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveInvoiceRemarks(hostCommand, bookingFile, reader);
            }
            else if (hostCommand.StartsWith("¤:5", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveNotepadRemarks(hostCommand, bookingFile, reader);
            }
            else if (hostCommand.StartsWith("RMU", StringComparison.InvariantCultureIgnoreCase) || hostCommand.StartsWith("RMA", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveItineraryRemarks(hostCommand, bookingFile, reader);
            }
            else if (hostCommand.StartsWith("F-", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveFormOfPayment();
            }
            else if (hostCommand.StartsWith("MP*", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveFrequentFlyerNumber(hostCommand);
            }
            else if (hostCommand.StartsWith("W-", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveCustomerAddressCommand();
            }
            else if (hostCommand.StartsWith("D-", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveDeliveryAddress();
            }
            else if (hostCommand.StartsWith("T:", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveTicketIssued();
            }
            else if (hostCommand.StartsWith("R:", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveReceived();
            }
            else if (hostCommand.StartsWith("P:", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemovePhone();
            }
            else if (hostCommand.StartsWith("MT:", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveEmailTo(commandLineNumberInPnr);
            }
            else if (hostCommand.StartsWith("MF:", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveEmailFrom();
            }
            else if (hostCommand.StartsWith("¤:3", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetRemoveServInfo(commandLineNumberInPnr);
            }
            else
            {
                throw new NotImplementedException(string.Format("Entry type deletion not implemented for {0}", hostCommand));
            }
        }

        /// <summary>
        /// This is the Elsavan version of the same dispatch. The prefixes are checked in this
        /// order, and "MT." and "MF." come after "M.", but "M." cannot match them because of the
        /// dot.
        /// </summary>
        private string GetElsavanDeleteEntry(string hostCommand, BookingFile bookingFile, IPnrReaderService reader, int? commandLineNumberInPnr)
        {
            if (hostCommand.StartsWith("DI.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveInvoiceRemarks(hostCommand, bookingFile, reader);
            }

            if (hostCommand.StartsWith("NP.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveNotepadRemarks(hostCommand, bookingFile, reader);
            }

            if (hostCommand.StartsWith("RI.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveItineraryRemarks(hostCommand, bookingFile, reader);
            }

            if (hostCommand.StartsWith("F.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveFormOfPayment();
            }

            if (hostCommand.StartsWith("M.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveFrequentFlyerNumber(hostCommand);
            }

            if (hostCommand.StartsWith("W.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveCustomerAddressCommand();
            }

            if (hostCommand.StartsWith("D.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveDeliveryAddress();
            }

            if (hostCommand.StartsWith("T.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveTicketIssued();
            }

            if (hostCommand.StartsWith("R.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveReceived();
            }

            if (hostCommand.StartsWith("P.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemovePhone();
            }

            if (hostCommand.StartsWith("MT.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveEmailTo(commandLineNumberInPnr);
            }

            if (hostCommand.StartsWith("MF.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveEmailFrom();
            }

            if (hostCommand.StartsWith("SI.", StringComparison.InvariantCultureIgnoreCase))
            {
                return this.GetRemoveServInfo(commandLineNumberInPnr);
            }

            // Unknown Elsavan prefixes throw in the same way as in the Apollo dispatcher.
            throw new NotImplementedException(string.Format("Entry type deletion not implemented for {0}", hostCommand));
        }

        /// <summary>
        /// Removes text made of S, one or two digits and *, then every occurrence of prefix. The
        /// check needs a dot right before such text, but once it passes, the Replace drops every
        /// such piece anywhere in the string. Example: "NP.S12*NOTE" with prefix "NP." becomes
        /// "NP.NOTE" and then "NOTE".
        /// </summary>
        private string fixCommand(string newCommand, string prefix)
        {

            if (Regex.IsMatch(newCommand, @"\.S\d{1,2}\*"))
            {
                newCommand = Regex.Replace(newCommand, @"S\d{1,2}\*", "");
            }


            return newCommand.Replace(prefix, string.Empty);
        }

        /// <summary>
        /// Finds the booking line for the remark through the reader and builds the deletion from
        /// its key, formatted with the invariant culture. Example: key 2 gives "DI.2@" on Elsavan
        /// and "C:2T-" on Apollo. When the first entry read has a null value, an empty string is
        /// returned.
        /// </summary>
        private string GetRemoveInvoiceRemarks(string hostCommand, BookingFile booking, IPnrReaderService reader)
        {
            string removeHostCommand = string.Empty;
            var entry = reader.ReadPnrCommandFromPattern(hostCommand, booking).FirstOrDefault();

            if (entry.Value != null)
            {
                removeHostCommand = entry.Key.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (this.traveldataService.CurrentGds == Gds.Elsavan)
                {
                    removeHostCommand = "DI." + removeHostCommand + "@";
                }
                else
                {
                    removeHostCommand = "C:" + removeHostCommand + "T-";
                }
            }

            return removeHostCommand;
        }

        /// <summary>
        /// Works like the invoice remark deletion but also treats an empty value as not found.
        /// Example: key 5 gives "NP.5@" or "C:5¤:5".
        /// </summary>
        private string GetRemoveNotepadRemarks(string hostCommand, BookingFile booking, IPnrReaderService reader)
        {
            string removeHostCommand = string.Empty;
            var entry = reader.ReadPnrCommandFromPattern(hostCommand, booking).FirstOrDefault();

            if (!string.IsNullOrEmpty(entry.Value))
            {
                removeHostCommand = entry.Key.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (this.traveldataService.CurrentGds == Gds.Elsavan)
                {
                    removeHostCommand = "NP." + removeHostCommand + "@";
                }
                else
                {
                    removeHostCommand = "C:" + removeHostCommand + "¤:5";
                }
            }

            return removeHostCommand;
        }

        /// <summary>
        /// Example: key 5 gives "RI.5@" on Elsavan or "RMC:5" on Apollo; an entry without text
        /// gives an empty string.
        /// </summary>
        private string GetRemoveItineraryRemarks(string hostCommand, BookingFile booking, IPnrReaderService reader)
        {
            string removeHostCommand = string.Empty;
            var entry = reader.ReadPnrCommandFromPattern(hostCommand, booking).FirstOrDefault();

            if (!string.IsNullOrEmpty(entry.Value))
            {
                removeHostCommand = entry.Key.ToString(System.Globalization.CultureInfo.InvariantCulture);

                if (this.traveldataService.CurrentGds == Gds.Elsavan)
                {
                    removeHostCommand = "RI." + removeHostCommand + "@";
                }
                else
                {
                    removeHostCommand = "RMC:" + removeHostCommand;
                }
            }

            return removeHostCommand;
        }

        private string GetRemoveFormOfPayment()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "F.@" : "C:F-";
        }

        /// <summary>
        /// The pattern reads a single-digit passenger number from an "M." command ending in @.
        /// Example: "M.P2@" gives "M.P2@" on Elsavan and "C:P2MP*" on Apollo. "M.@", "M.P12@" and
        /// any command without the "M." form yield no number and fall back to passenger 1.
        /// </summary>
        private string GetRemoveFrequentFlyerNumber(string hostCommand)
        {
            const string regex = "M\\.(P(?<PAXNUMBER>\\d))?@";
            Match match = new Regex(regex).Match(hostCommand);
            string removeHostCommand = string.Empty;

            if (!string.IsNullOrEmpty(match.Groups["PAXNUMBER"].Value))
            {
                removeHostCommand = match.Groups["PAXNUMBER"].Value;
            }

            if (this.traveldataService.CurrentGds == Gds.Elsavan)
            {
                return string.IsNullOrEmpty(removeHostCommand) ? "M.P1@" : "M.P" + removeHostCommand + "@";
            }
            else
            {
                return string.IsNullOrEmpty(removeHostCommand) ? "C:P1MP*" : "C:P" + removeHostCommand + "MP*";
            }
        }

        private string GetRemoveCustomerAddressCommand()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "W.@" : "C:W-";
        }

        private string GetRemoveDeliveryAddress()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "D.@" : "C:D-";
        }

        private string GetRemoveTicketIssued()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "T.@" : "C:1T:";
        }

        private string GetRemoveReceived()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "R.@" : "C:R:";
        }

        private string GetRemovePhone()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "P.@" : "C:1P:";
        }

        /// <summary>
        /// Example: line number 4 gives "MT.4@" on Elsavan or "C:4MT:" on Apollo.
        /// </summary>
        private string GetRemoveEmailTo(int? commandLineNumberInPnr)
        {
            if (commandLineNumberInPnr.HasValue)
            {
                // When a line number is known, only that e-mail line is removed. Without one,
                // Elsavan removes with no number and Apollo targets line 1.
                return this.traveldataService.CurrentGds == Gds.Elsavan ? string.Format("MT.{0}@", commandLineNumberInPnr) : string.Format("C:{0}MT:", commandLineNumberInPnr);
            }

            return this.traveldataService.CurrentGds == Gds.Elsavan ? "MT.@" : "C:1MT:";
        }

        private string GetRemoveEmailFrom()
        {
            return this.traveldataService.CurrentGds == Gds.Elsavan ? "MF.@" : "C:MF:";
        }

        /// <summary>
        /// Example: line number 4 gives "SI.4@" on Elsavan or "C:4¤:3" on Apollo.
        /// </summary>
        private string GetRemoveServInfo(int? commandLineNumberInPnr)
        {
            if (commandLineNumberInPnr.HasValue)
            {
                // The Apollo form with a line number has the same shape as the default form.
                return this.traveldataService.CurrentGds == Gds.Elsavan ? string.Format("SI.{0}@", commandLineNumberInPnr) : string.Format("C:{0}¤:3", commandLineNumberInPnr);
            }

            return this.traveldataService.CurrentGds == Gds.Elsavan ? "SI.@" : "C:1¤:3";
        }
    }
}
