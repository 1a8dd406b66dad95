/*
 * One traveler linked to a prepaid account; PrePayModel holds a list of these, and the loyalty
 * card number is unsigned.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class RelatedTraveler
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Prefix { get; set; }

        public uint LoyaltyCardNumber { get; set; }

        public string Relation { get; set; }
    }
}
