/*
 * Route end marker: keeps the base pin's data, location and tooltip but swaps its style for
 * EndPointStyle.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Map
{
    public class RouteEndPushpin : RoutePointPushpin
    {
        public RouteEndPushpin(ItineraryPoint model)
            : base(model)
        {
            Style = RoutePointPushpin.ResourceDictionary["EndPointStyle"] as System.Windows.Style;
        }
    }
}
