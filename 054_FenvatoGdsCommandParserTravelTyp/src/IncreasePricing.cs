/*
 * Holds a fare increase as unparsed strings: a percent and an amount.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class IncreasePricing
    {
        public string IncreasePercent { get; set; }
        public string IncreaseAmount { get; set; }
    }
}
