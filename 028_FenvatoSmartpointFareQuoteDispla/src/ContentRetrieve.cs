/*
 * Sends a terminal entry through the session factory, collects the full response lines, and trims
 * marker lines so that only the last two lines containing RULES:> or FOP:> remain.
 * GetAllLinesFromResponse sends the command, then passes the first output to the private
 * GetAllLines for collection and trimming.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Plugins.FareQuoteDisplay.Model;
using Fenvato.Smartpoint.Plugins.FareQuoteDisplay.ViewModel;
using Fenvato.Smartpoint.CommonLibrary.Helpers;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.FareQuoteDisplay.Module.Std
{
    public class ContentRetrieve : BaseFareQuoteDisplay
    {
        /// <summary>
        /// Left empty, so no buttons are added to the branded fare screen.
        /// </summary>
        public override void AddButtonsInBrandedFares(FareQuoteBrandedFareScreenViewModel viewModelBase)
        {
        }

        public override FareQuoteBrandedFareScreenViewModel GetFareQuoteBrandedFareScreenViewModel(List<string> terminalLines, string terminalCommand)
        {
            return new FareQuoteBrandedFareScreenViewModel(terminalLines, terminalCommand);
        }

        public override ReadOnlyCollection<string> GetAllLinesFromResponse(SessionedCommunicationFactory factory, string terminalEntry)
        {
            var firstTerminalOuput = factory.SendTerminalCommand(terminalEntry);
            return GetAllLines(firstTerminalOuput, factory);
        }

        private ReadOnlyCollection<string> GetAllLines(ReadOnlyCollection<string> firstTerminalOuput, CommunicationFactory factory)
        {
            var allLines = TerminalLinesHelper.GetTerminalLines(factory, firstTerminalOuput, true);

            var indexOfRulesProdict = new List<int>();
            var currentIndex = 0;
            foreach (string line in allLines)
            {
                // Matching ignores case, and a line holding both markers is recorded only once.
                if (line.IndexOf("RULES:>", System.StringComparison.InvariantCultureIgnoreCase) != -1 ||
                    line.IndexOf("FOP:>", System.StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    indexOfRulesProdict.Add(currentIndex);
                }
                currentIndex++;
            }

            if (indexOfRulesProdict.Count > 2)
            {
                // Descending order keeps the remaining indices valid while removing. Skipping the
                // first two keeps the last two markers: indices 3, 10, 20 and 30 remove 10, then
                // 3.
                indexOfRulesProdict.Reverse();
                for (var i = 2; i < indexOfRulesProdict.Count; i++)
                {
                    allLines.RemoveAt(indexOfRulesProdict[i]);
                }
            }
            return new ReadOnlyCollection<string>(allLines);
        }
    }
}
