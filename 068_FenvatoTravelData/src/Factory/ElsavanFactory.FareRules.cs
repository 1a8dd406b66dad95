using System.Collections.ObjectModel;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory
{
    public abstract partial class ElsavanFactory
    {
        /// <summary>
        /// The tab stop character of the Elsavan terminal, the "·" its answers carry between
        /// fields (the same mark the end of a booking file is read with).
        /// </summary>
        public override string GetTabStopCharacter()
        {
            return "\u00B7";
        }

        /// <summary>
        /// Gets the fare rules of a tariff from an earlier fare display. The follow-up request
        /// names the tariff by its display line within the session, so the search is not needed
        /// again: all paragraphs are read.
        /// </summary>
        /// <param name="airTariff">The air tariff to read the fare rules from.</param>
        /// <param name="search">The search associated with the air tariff.</param>
        /// <returns>The collection of fare rules.</returns>
        public override ReadOnlyCollection<string> GetFareRules(AirTariff airTariff, AirfareSearch search)
        {
            return this.GetFareRules(airTariff, 0);
        }

        /// <summary>
        /// Gets the fare quote rules for the given terminal command, moving down through all pages
        /// and dropping lines repeated between pages.
        /// </summary>
        /// <param name="command">Fare quote rules command.</param>
        /// <returns>Fare quote rules returned by the host.</returns>
        public override ReadOnlyCollection<string> FareQuoteRules(string command)
        {
            return this.SendTerminalCommand(command, "MD", string.Empty, ")>", string.Empty, true);
        }
    }
}
