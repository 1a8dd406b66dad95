/*
 * Declares lookups on rate codes: two filters over a code list and a category-name lookup.
 */
using System.Collections.Generic;

namespace Fenvato.Core.Domain
{
    public interface IOtherRatesService
    {
        List<string> GetNegotiatedCodesOnlyList(IList<string> codes);

        List<string> GetOtherRateCodesList(IList<string> codes);

        string GetRateCategoryName(string categoryCode);
    }
}
