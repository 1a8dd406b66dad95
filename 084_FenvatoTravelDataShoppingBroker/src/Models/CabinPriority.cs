/*
 * Pairs a cabin description with an integer priority, both set by the constructor and settable
 * afterwards.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class CabinPriority
    {
        public CabinPriority(string description, int priority)
        {
            this.Description = description;
            this.Priority = priority;
        }

        public string Description { get; set; }
        public int Priority { get; set; }
    }
}
