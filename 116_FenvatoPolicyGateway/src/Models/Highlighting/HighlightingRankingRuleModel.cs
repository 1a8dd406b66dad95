/*
 * Ranking rule for a vendor at a level. Status defaults to Neutral and Rank to 0, the value
 * ParseToPolicyRank gives for missing or out-of-range input, while Level stays null.
 */
namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public class HighlightingRankingRuleModel : BaseHighlightingRuleModel
    {
        public RankingStatus Status { get; set; }
        public string VendorCode { get; set; }
        public string Level { get; set; }
        public int Rank { get; set; }

        public HighlightingRankingRuleModel()
        {
            VendorCode = string.Empty;
            Rank = 0;
        }
    }
}
