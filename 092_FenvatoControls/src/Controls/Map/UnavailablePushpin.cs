using System;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Map
{
    /// <summary>
    /// Hotel pin shown in red for an unavailable hotel.
    /// </summary>
    public class UnavailablePushpin : CustomPushpinBase
    {
        /// <summary>
        /// Initializes a new instance of the unavailable pushpin. 
        /// </summary>
        /// <param name="model">The model.</param>
        public UnavailablePushpin(HotelInfoDisplayModel model) : base(model, new Uri("/Fenvato.Controls;component/Resources/Map/pin_red.png", UriKind.RelativeOrAbsolute))
        {
        }
    }
}
