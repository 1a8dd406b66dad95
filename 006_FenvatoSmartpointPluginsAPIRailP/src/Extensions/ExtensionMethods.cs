/*
 * Works out which itinerary segments, and which remarks tied to rail segments, a terminal entry
 * refers to. SegmentsAffected turns the entry into numbers and keeps the segments whose numbers
 * match. AreRailRemarksAffected first finds the command prefix and the numbers after it. It then
 * collects, for each OtherSegment, the numbers of the remarks linked to that segment for the NP/C,
 * DI or RI commands. It returns true at the first requested number found among them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Plugins.APIRailPNRManager.Helpers;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.APIRailPNRManager.Extensions
{
    internal static class ExtensionMethods
    {
        internal static List<Segment> SegmentsAffected(this List<Segment> segments, string entry)
        {
            var segmentsAffected = new List<Segment>();
            var listNumbers = ElsavanNumberService.ConvertElsavanFormatIntoListOfNumbers(entry);

            // When the entry cannot be converted, the result is an empty list rather than null.
            if (listNumbers == null) return segmentsAffected;

            segmentsAffected =
                segments.Where(railSegment => listNumbers.Count(n => n.ToString().Equals(railSegment.SegmentNumber.ToString())) > 0).ToList();
            return segmentsAffected;
        }

        internal static bool AreRailRemarksAffected(this List<OtherSegment> segments, BookingFile currentBf, string entry, bool isElsavan, List<string> remarksStartsToProtect)
        {
            var areAnyRemarksAffected = false;

            var cmdStart = GetCommandStart(entry, isElsavan);

            // For example, Elsavan entry "NP.1-3" gives cmdStart "NP". Removing it leaves ".1-3",
            // and trimming the '.' passes "1-3" to the parser.
            var listNumbers = ElsavanNumberService.GetNumbersFromExpression(entry.Replace(cmdStart, string.Empty).TrimStart(isElsavan ? '.' : ':'));
            var railHelper = new RailHelper();
            var customEntriesHelper = new CustomEntriesHelper();
            var isTrainline = RailHelper.Instance.IsTrainlineBooking(currentBf);

            // OfType also skips null entries in the list.
            foreach (OtherSegment segment in segments.OfType<OtherSegment>())
            {
                var segKey = railHelper.GetSegmentKey(segment);

                var remarksIncluded = new List<int>();

                // Any other prefix leaves remarksIncluded empty, so that segment can never match.
                switch (cmdStart)
                {
                    case "NP":
                    case "C":
                        // Elsavan entries look at Mir remarks, and other entries look at Notepad
                        // remarks.
                        var list = !isElsavan
                            ? customEntriesHelper.GetRemarksWithStartAndEnding(currentBf, segKey, CustomEntriesHelper.RemarkType.Notepad)
                            : customEntriesHelper.GetRemarksWithStartAndEnding(currentBf, segKey, CustomEntriesHelper.RemarkType.Mir);
                        // Outside Trainline bookings, only remarks starting with FRSTART, FREND or
                        // a protected prefix count. Because those checks sit inside Any, an empty
                        // protect list drops every remark.
                        list = isTrainline ? list :
                                list.Where(x => remarksStartsToProtect.Any(y => x.Text.StartsWith("FRSTART") || x.Text.StartsWith("FREND") || x.Text.StartsWith(y, StringComparison.InvariantCultureIgnoreCase))).ToList();
                        remarksIncluded = list.Select(x => x.Number).ToList();
                        break;
                    case "DI":
                        var dList = customEntriesHelper.GetRemarksWithStartAndEnding(currentBf, segKey, CustomEntriesHelper.RemarkType.Mandatory);
                        dList = isTrainline ?
                            dList :
                            dList.Where(x => remarksStartsToProtect.Any(y => x.Text.StartsWith("FRSTART") || x.Text.StartsWith("FREND") || x.Text.StartsWith(y, StringComparison.InvariantCultureIgnoreCase))).ToList();

                        remarksIncluded = dList.Select(x => x.Number).ToList();
                        break;
                    case "RI":
                        // RI remarks are linked either by segment number or by text containing the
                        // segment key.
                        var remarksListToWitch = currentBf.ItineraryRemarks.Where(x => x.SegmentNumber == segment.SegmentNumber || x.Text.Contains(segKey));
                        remarksListToWitch = isTrainline ?
                            remarksListToWitch.ToList() :
                            remarksListToWitch.Where(x => remarksStartsToProtect.Any(y => x.Text.StartsWith("FRSTART") || x.Text.StartsWith("FREND") || x.Text.StartsWith(y, StringComparison.InvariantCultureIgnoreCase))).ToList();
                        
                        remarksIncluded = remarksListToWitch.Select(x => x.Number).ToList();
                        break;
                }

                // If the entry yields no numbers (null), no segment counts as affected.
                if (listNumbers != null && listNumbers.Any(x => remarksIncluded.Contains(x)))
                {
                    areAnyRemarksAffected = true;
                    break;
                }
            }

            return areAnyRemarksAffected;
        }

        /// <summary>
        /// Returns the text before the first '.' for Elsavan or ':' otherwise, such as "DI" from
        /// "DI:2". A blank entry gives an empty string, and an entry without the separator is
        /// returned whole.
        /// </summary>
        private static string GetCommandStart(string entry, bool isElsavan)
        {
            var spliiter = isElsavan ? '.' : ':';
            var cmdStart = string.Empty;
            if (!string.IsNullOrWhiteSpace(entry))
            {
                cmdStart = entry.Split(spliiter).First();
            }

            return cmdStart;
        }
    }
}
