/*
 * Holds a hotel description's keyword index, visited keywords grouped by string key, the
 * description currently shown, and whether it is shown.
 */
using System.Collections.Generic;

namespace Fenvato.Controls.Models.Interfaces
{
    public interface IHotelDescriptionDisplayModel
    {
        List<DescriptionKeywordDisplayModel> KeywordIndex { get; set; }

        Dictionary<string, List<string>> VisitedKeywords { get; set; }

        bool DescriptionIsShown { get; set; }

        string CurrentDescription { get; set; }
    }
}
