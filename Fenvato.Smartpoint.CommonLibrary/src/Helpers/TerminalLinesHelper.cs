using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.CommonLibrary.Helpers
{
    /// <summary>
    /// Gathers every page of a paged host reply into one list of lines.
    /// </summary>
    public static class TerminalLinesHelper
    {
        /// <summary>
        /// The line the host ends a page with when more pages follow.
        /// </summary>
        private const string MoreIndicator = ")>";

        /// <summary>
        /// The entry that asks the host for the next page.
        /// </summary>
        private const string MoveDown = "MD";

        /// <summary>
        /// Returns the lines of <paramref name="firstTerminalOutput"/> and of every page after it:
        /// a line that is exactly ")&gt;" is not kept, and "MD" is sent through
        /// <paramref name="factory"/> for the next page. With
        /// <paramref name="skipRepeatedLines"/>, the leading lines of a new page that repeat lines
        /// already gathered (such as a header the host shows again) are skipped.
        /// </summary>
        public static List<string> GetTerminalLines(CommunicationFactory factory, ReadOnlyCollection<string> firstTerminalOutput, bool skipRepeatedLines)
        {
            var lines = new List<string>();
            ReadOnlyCollection<string> page = firstTerminalOutput;
            int index = 0;
            while (page != null && index < page.Count)
            {
                if (page[index] == MoreIndicator)
                {
                    page = factory.SendTerminalCommand(MoveDown);
                    index = skipRepeatedLines ? GetRepeatedLineCount(lines, page) : 0;
                }
                else
                {
                    lines.Add(page[index]);
                    index++;
                }
            }

            return lines;
        }

        /// <summary>
        /// How many leading lines of <paramref name="page"/> are found, in order, among the lines
        /// gathered so far.
        /// </summary>
        private static int GetRepeatedLineCount(List<string> lines, ReadOnlyCollection<string> page)
        {
            int count = 0;
            foreach (string line in lines)
            {
                if (count < page.Count && line == page[count])
                {
                    count++;
                }
            }

            return count;
        }
    }
}
