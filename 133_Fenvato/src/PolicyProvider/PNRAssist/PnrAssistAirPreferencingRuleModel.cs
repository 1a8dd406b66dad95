/*
 * Adds search context to the base air preferencing rule model: the airfare search and its
 * criteria, a list of document entry formats, and the modifiers used as one string.
 */
using System.Collections.Generic;
using Fenvato.PolicyGateway.Models.Preferencing;
using Fenvato.TravelData.Search;
using Fenvato.Smartpoint.Enterprise.Model;

namespace Fenvato.PolicyProvider.PNRAssist
{
    public class PnrAssistAirPreferencingRuleModel : AirPreferencingRuleModel
    {
        public AirfareSearch AirfareSearch { get; set; }

        public AirfareSearchCriteria AirfareSearchCriteria { get; set; }

        public List<DocumentEntryFormat> DocumentEntries { get; set; }

        public string ModifiersUsed { get; set; }
    }
}
