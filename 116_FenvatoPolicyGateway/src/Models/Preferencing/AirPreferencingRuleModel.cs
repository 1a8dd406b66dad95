/*
 * Air preferencing rule carrying a low-cost fare search and an untyped search action object.
 */
using Fenvato.TravelData.Search;

namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class AirPreferencingRuleModel : BasePreferencingRuleModel
    {
        public LowCostFareSearch LowCostFareSearch { get; set; }
        public object SearchAction { get; set; }
    }
}
