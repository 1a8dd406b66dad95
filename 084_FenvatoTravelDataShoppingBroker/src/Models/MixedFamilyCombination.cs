/*
 * Mutable value struct that pairs a segment number with a booking code and a name.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{

    public struct MixedFamilyCombination {
        
        public int SegmentNumber;
        
        public string BookingCode;
        
        public string Name;
    }
}
