/*
 * Turns the text lines of a queue display into queue items with PNR counts.
 * ParseListQueuesResponse reads one queue: it takes the PCC and queue number from a single header
 * line, then adds up the counts from the matching count lines through AddCategoryToQueue. When a
 * category code is given, that step also records one category for the queue.
 * ParseListQueueCountResponse reads a screen that lists many queues: each line with a queue number
 * starts a new item, and the lines after it add to that item's total. Both methods return null
 * when they get fewer than three lines.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Factory.Garrino
{
    internal static class QueueHelper
    {
        internal static QueueItem ParseListQueuesResponse(System.Collections.ObjectModel.ReadOnlyCollection<string> terminalLines, string Pcc, string queueNumber, string categoryCode)
        {
            if (terminalLines.Count() < 3)
            {
                return null;
            }

            int pnrCount = 0;
            bool isCategorySpecified = !string.IsNullOrEmpty(categoryCode);
            QueueItem queueItem = new QueueItem();


            string pccRegex = "(^Q(?<QNum>[\\d\\s]{3})(?<Info>[\\w\\s]{14})(?<Pcc>[\\w\\s]{4})(?<Last>.*)|^\\s+(?<Pcc>[\\w\\s]{4})\\s+(?<Last>(CAT NT ASGND)))$";
            var pccLines = terminalLines
                .Where(line => Regex.IsMatch(line, pccRegex))
                .Select(line => Regex.Match(line, pccRegex));

            // SingleOrDefault throws if more than one line matches the header pattern. If no line
            // matches, Pcc stays empty and Number keeps its default.
            Match matchPccLine = pccLines.SingleOrDefault();
            queueItem.Pcc = "";

            if (matchPccLine != null)
            {
                queueItem.Pcc = matchPccLine.GetGroupContent("Pcc", true);
                // Only the "Q" header form captures QNum. The indented "CAT NT ASGND" form falls
                // back to parsing the queueNumber argument, and int.Parse throws if that argument
                // is not numeric.
                queueItem.Number = matchPccLine.Groups["QNum"].Success ? matchPccLine.GetGroupContentAsInt("QNum") : int.Parse(queueNumber);
                if (isCategorySpecified && matchPccLine.Groups["Last"].Success && matchPccLine.GetGroupContent("Last", true) == "CAT NT ASGND")
                {
                    // Passing isEmptyQueue as true with a null match adds zero and sets catNo to
                    // categoryCode, so the category is always recorded, with the running count at
                    // that point.
                    pnrCount = AddCategoryToQueue(categoryCode, isCategorySpecified, pnrCount, queueItem, true, null);
                }
            }


            //find PNR counts - should appear in all users, that are part of categorized queues 
            string pnrCountRegex = "(?<Empty>(EMPTY))|(?<First>\\s+([0-9]{1,2}(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC))?\\s?(C\\s{1,2}(?<CategoryNum>[0-9]{1,2}))?\\s(?<DateRange>D[0-9]{1})?\\s+)(?<PnrCount>[0-9]+).{0,6}$";

            // Every line that matches adds to the running total. An EMPTY line adds zero, but with
            // a category given it still replaces Categories.
            foreach (Match matchPnrCountLine in terminalLines
            .Where(line => Regex.IsMatch(line, pnrCountRegex))
            .Select(line => Regex.Match(line, pnrCountRegex)))
            {
                bool isEmptyQueue = matchPnrCountLine.Groups["Empty"].Success;
                pnrCount = AddCategoryToQueue(categoryCode, isCategorySpecified, pnrCount, queueItem, isEmptyQueue, matchPnrCountLine);
            }

            // Both totals get the same summed value.
            queueItem.TotalPnrCount = pnrCount;
            queueItem.QueuePnrCount = pnrCount;

            return queueItem;
        }

        /// <summary>
        /// Returns the updated running total. With no category code, every line's count is added.
        /// With a code, only lines whose CategoryNum equals it are added, and Categories is
        /// replaced each time, so the last match wins. For example, with code "2" and lines
        /// counting 5 and 3 in category 2, the result is 8 and Categories holds {Code "2", PnrCount
        /// 8}. A line with no CategoryNum yields "" and is skipped.
        /// </summary>
        private static int AddCategoryToQueue(string categoryCode, bool isCategorySpecified, int pnrCount, QueueItem queueItem, bool isEmptyQueue, Match match)
        {
            QueueCategory queueCategory = new QueueCategory();
            int pnrCountToAdd = 0;
            string catNo = categoryCode;
            if (!isEmptyQueue)
            {
                pnrCountToAdd = int.Parse(match.Groups["PnrCount"].Value);
                catNo = match.Groups["CategoryNum"].Value;
            }


            //if no category specified return pnr counts per all categories 
            if (!isCategorySpecified)
            {
                pnrCount += pnrCountToAdd;
            }
            else if (categoryCode == catNo)
            {
                // if category specified return only pnr count for this category 
                pnrCount += pnrCountToAdd;
                queueCategory.PnrCount = pnrCount;
                queueCategory.Code = catNo;
                List<QueueCategory> listOfItems = new List<QueueCategory>() { queueCategory };
                queueItem.Categories = listOfItems.AsReadOnly();
            }

            return pnrCount;
        }

        internal static QueueListResponse ParseListQueueCountResponse(System.Collections.ObjectModel.ReadOnlyCollection<string> terminalLines)
        {
            if (terminalLines.Count() < 3)
            {
                return null;
            }

            string queueLineRegex = "(\\s+)?(?<QueueNo>[0-9]+)?\\s+(?<AdditionalText>[\\w]+)?\\s+(C\\s+(?<CatCode>[0-9]+)?\\s+(?<CatName>[A-Z]+)?\\s+)?(?<DateRange>D[0-9]+)?\\s+(?<PnrCount>[0-9]+)\\s+(?<ItemCounts>\\d+)";
            string pccLineRegex = "^\\s{0,3}(?<PCC>[A-Z0-9]{2,4})\\s+PREF";

            // The PCC comes from the one line that matches the PREF pattern. If more than one line
            // matches, SingleOrDefault throws.
            Match matchPccLine = terminalLines.Where(line => Regex.IsMatch(line, pccLineRegex))
                    .Select(line => Regex.Match(line, pccLineRegex)).SingleOrDefault();
            string pcc = matchPccLine.GetGroupContent("PCC");

            QueueItem currentQueueItem = null;
            List<QueueItem> terminalQueues = new List<QueueItem>();
            int pnrTotalCount = 0;
            // A line with a queue number closes the previous item and starts a new total. Lines
            // without one add to the current item. For example, "5 … 10 12" followed by "… 3 4"
            // gives queue 5 a count of 13. Lines that come before any numbered line add to a total
            // that is then reset.
            foreach (Match matchQueueLine in terminalLines
            .Where(line => Regex.IsMatch(line, queueLineRegex))
            .Select(line => Regex.Match(line, queueLineRegex)))
            {
                if (!string.IsNullOrEmpty(matchQueueLine.GetGroupContent("QueueNo")))
                {
                    if (currentQueueItem != null)
                    {
                        currentQueueItem.QueuePnrCount = pnrTotalCount;
                        currentQueueItem.TotalPnrCount = pnrTotalCount;
                        terminalQueues.Add(currentQueueItem);
                    }
                    currentQueueItem = new QueueItem
                    {
                        Pcc = pcc,
                        Number = int.Parse(matchQueueLine.GetGroupContent("QueueNo"))
                    };
                    pnrTotalCount = 0; // reset count of PNR
                    pnrTotalCount += int.Parse(matchQueueLine.GetGroupContent("PnrCount"));
                }
                else
                {
                    pnrTotalCount += int.Parse(matchQueueLine.GetGroupContent("PnrCount"));
                }
            }
            // The loop stores an item only when the next numbered line appears, so the last queue
            // has to be added here.
            if (currentQueueItem != null)
            {
                currentQueueItem.QueuePnrCount = pnrTotalCount;
                currentQueueItem.TotalPnrCount = pnrTotalCount;
                terminalQueues.Add(currentQueueItem);
            }
            // build queue list response
            QueueListResponse result = new QueueListResponse();
            result.Items = terminalQueues.AsReadOnly();

            return result;
        }
    }
}
