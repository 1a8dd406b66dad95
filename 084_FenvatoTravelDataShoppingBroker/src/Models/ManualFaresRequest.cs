/*
 * Wraps a ManualFare and a Version string in a BaseRequest.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class ManualFaresRequest : BaseRequest
    {
        public ManualFare ManualFare { get; set; }
        public string Version { get; set; }
    }
}
