/*
 * How a vendor ranks under policy; Neutral is the zero default.
 */
namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public enum RankingStatus
    {
        Neutral = 0,
        Preferred = 1,
        NonPreferred = 2
    }
}
