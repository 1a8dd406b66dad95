using System;
using Fenvato.Controls.Models;

namespace Fenvato.Controls.Controls.Map
{
    /// <summary>
    /// Hotel pin shown in blue for the selected hotel.
    /// </summary>
    public class SelectedPushpin : CustomPushpinBase
    {
        /// <summary>
        /// Initializes a new instance of the selected pushpin. 
        /// </summary>
        /// <param name="model">The model.</param>
        public SelectedPushpin(HotelInfoDisplayModel model) : base(model, new Uri("/Fenvato.Controls;component/Resources/Map/pin_blue.png", UriKind.RelativeOrAbsolute))
        {
        }
    }
}
