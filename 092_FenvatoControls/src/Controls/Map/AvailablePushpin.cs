using System;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Map
{
    /// <summary>
    /// Hotel pin shown in green for an available hotel.
    /// </summary>
    public class AvailablePushpin : CustomPushpinBase
    {
        /// <summary>
        /// Initializes a new instance of the available pushpin. 
        /// </summary>
        /// <param name="model">The model.</param>
        public AvailablePushpin(HotelInfoDisplayModel model) : base(model, new Uri("/Fenvato.Controls;component/Resources/Map/pin_green.png", UriKind.RelativeOrAbsolute))
        {
        }
    }
}
