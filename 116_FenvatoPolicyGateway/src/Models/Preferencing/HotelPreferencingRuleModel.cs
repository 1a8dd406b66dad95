/*
 * Hotel preferencing rule carrying a hotel search under its availability property.
 */
using Fenvato.TravelData.Search;

namespace Fenvato.PolicyGateway.Models.Preferencing
{
    public class HotelPreferencingRuleModel : BasePreferencingRuleModel
    {
        public HotelSearch HotelAvailabilitySearch { get; set; }
    }
}
