/*
 * Converts raw policy strings into typed values: a ranking status, a rank from 1 to 9, a level
 * check, and cabin codes to and from ClassOfService. Matching is exact and case-sensitive.
 * Unrecognised input maps to Neutral, 0, false or Unknown.
 */
using Fenvato.PolicyGateway.Models.Highlighting;
using Fenvato.TravelData;

namespace Fenvato.PolicyGateway.Helpers
{
    public static class ExtensionMethods
    {
        public static RankingStatus ParseToRankingStatus(this string value, string level)
        {
            RankingStatus status = RankingStatus.Neutral;

            if (!string.IsNullOrEmpty(value))
            {
                switch (value)
                {
                    case "Preferred": status = RankingStatus.Preferred; break;
                    case "Non-Preferred":
                    // Both spellings match. Under the Traveller level they give Neutral and
                    // otherwise NonPreferred, so "Non Preferred" with "Client" gives NonPreferred.
                    // level is read only on this path.
                    case "Non Preferred": status = level.Equals("Traveller") ? RankingStatus.Neutral : RankingStatus.NonPreferred; break;
                    default: status = RankingStatus.Neutral; break;
                }
            }

            return status;
        }

        public static int ParseToPolicyRank(this string value)
        {
            short rank = 0;

            if (!string.IsNullOrEmpty(value) && char.IsNumber(value, 0))
            {
                int intChecker = int.Parse(value);
                // Only 1 to 9 are accepted: "3" gives 3, while "0" and "12" both give 0.
                if (intChecker > 0 && intChecker <= 9)
                {
                    rank = (short)intChecker;
                }
            }

            return rank;
        }

        public static bool IsValidLevel(this string value)
        {
            return !string.IsNullOrEmpty(value) &&
                    (value.Equals("Client") ||
                     value.Equals("CALLANIX") ||
                     value.Equals("Traveller"));
        }

        public static ClassOfService ParseToClassOfService(this string value)
        {
            switch (value)
            {
                case "F": return ClassOfService.First;
                // J and C both mean business; ParseToSimpleCabinCode picks one of them back
                // depending on isApollo.
                case "J":
                case "C": return ClassOfService.Business;
                case "W": return ClassOfService.PremiumEconomy;
                case "Y": return ClassOfService.Economy;
                // A null code also falls through to Unknown.
                default: return ClassOfService.Unknown;
            }
        }

        public static string ParseToSimpleCabinCode(this ClassOfService value, bool isApollo)
        {
            switch (value)
            {
                case ClassOfService.First: return "F";
                // Business becomes C when isApollo is true and J otherwise, so an input of "J"
                // comes back as "C" for Apollo.
                case ClassOfService.Business: return isApollo ? "C" : "J";
                case ClassOfService.PremiumEconomy: return "W";
                case ClassOfService.Economy: return "Y";
                default: return string.Empty;
            }
        }
    }
}
