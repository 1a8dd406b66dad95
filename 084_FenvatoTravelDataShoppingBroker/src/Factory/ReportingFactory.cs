using Newtonsoft.Json;
using Fenvato.TravelData.ShoppingBroker.Enums;
using GallaDor.Environment;

namespace Fenvato.TravelData.ShoppingBroker.Factory
{
    /// <summary>
    /// Specialized class for Reporting Service methods
    /// </summary>
    public class ReportingFactory : BaseFactory
    {
        #region Public Methods

        #endregion
    }
}
