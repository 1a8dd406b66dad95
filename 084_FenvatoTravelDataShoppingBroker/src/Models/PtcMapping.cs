/*
 * Pairs an Original code with a Requested one as public fields.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class PtcMapping
    {
        public string Original;

        public string Requested;
    }
}
