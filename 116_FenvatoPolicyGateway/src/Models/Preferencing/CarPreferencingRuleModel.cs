/*
 * Car preferencing rule carrying a car availability search.
 */
using Fenvato.TravelData.Search;

namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class CarPreferencingRuleModel : BasePreferencingRuleModel
    {
        public CarAvailabilitySearch CarAvailabilitySearch { get; set; }
    }
}
