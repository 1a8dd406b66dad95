/*
 * Reads the ticketing line from the "*T" terminal response and returns it under key 1 as "T:" plus
 * the text after "TKTG-", with "*27" and "*5F" decoded. A booking without a ticket issue returns
 * an empty dictionary before any command is sent.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.TravelData;

namespace Fenvato.GallaDor.Framework.PnrServices.ApolloRemarkMatching
{
    internal class TicketRemarkMatcher : RemarkMatcherBase
    {
        public TicketRemarkMatcher(ITraveldataService traveldataService)
        {
            TraveldataService = traveldataService;
        }

        private ITraveldataService TraveldataService { get; set; }

        public const string MarkingText = @"^T:.*";

        /// <summary>
        /// Static, so every instance shares one cached ticket issue and its response. A call with a
        /// different ticket issue sends "*T" again and replaces the cache.
        /// </summary>
        private static KeyValuePair<BookingFileTicketIssue, IEnumerable<string>> cachedTauLine;

        public override Dictionary<int, string> GetMatchingRemarks(string expectedPattern, BookingFile bookingFile)
        {
            Dictionary<int, string> matchingRemarks = new Dictionary<int, string>();

            if (bookingFile.TicketIssue == null) return matchingRemarks;

            IEnumerable<string> response;
            if (cachedTauLine.Key != null && cachedTauLine.Key.Equals(bookingFile.TicketIssue))
            {
                response = cachedTauLine.Value;
            }
            else
            {
                response = this.TraveldataService.SendTerminalCommand("*T");
                cachedTauLine = new KeyValuePair<BookingFileTicketIssue,IEnumerable<string>>(bookingFile.TicketIssue, response);
            }

            // Only the first line starting with "TKTG-" is used; with no such line the dictionary
            // stays empty.
            string ticketLine = response.FirstOrDefault(l => l.StartsWith("TKTG-"));
            if (ticketLine != null)
            {
                string value = $"T:{ticketLine.Replace("TKTG-", string.Empty)}";
                matchingRemarks.Add(1, value.Replace("*27", "'")
                    .Replace("*5F", "_"));
            }

            return matchingRemarks;
        }
    }
}
