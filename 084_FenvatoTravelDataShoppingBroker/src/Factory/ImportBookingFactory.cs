using Newtonsoft.Json;
using System.Net.Http;
using Fenvato.TravelData.ShoppingBroker.Enums;
using Fenvato.TravelData.ShoppingBroker.Models.Rail;
using GallaDor.Environment;

namespace Fenvato.TravelData.ShoppingBroker.Factory
{
    /// <summary>
    /// Specialized class for Import Booking methods
    /// </summary>
    public class ImportBookingFactory : BaseFactory
    {
        #region Public Methods

        
        #endregion
    }
}
