/*
 * Route start marker: the base constructor applies ItineraryPointStyle first, then this replaces
 * it with StartPointStyle.
 */
using System.Windows;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls.Map
{
    public class RouteStartPushpin : RoutePointPushpin
    {
        public RouteStartPushpin(ItineraryPoint model)
            : base(model)
        {
            Style = ResourceDictionary["StartPointStyle"] as Style;
        }
    }
}
