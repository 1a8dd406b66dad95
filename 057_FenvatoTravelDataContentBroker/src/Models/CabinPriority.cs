/*
 * Pairs a cabin description with an integer priority, both required by the only constructor.
 */
namespace Fenvato.TravelData.ContentBroker.Models
{
    public class CabinPriority
    {
        public string Description { get; set; }
        public int Priority { get; set; }

        public CabinPriority(string description, int priority)
        {
            this.Description = description;
            this.Priority = priority;
        }
    }
}
