/*
 * Describes one passenger on a manual fare, keyed by numeric id, passenger number and name-number
 * pair, with the type code and age kept as strings.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class ManualFaresPassenger
    {
        public int PassengerId { get; set; }

        public string Name { get; set; }

        public string PassengerTypeCode { get; set; }

        public int PassengerNumber { get; set; }

        public int FirstNameNumber { get; set; }

        public int LastNameNumber { get; set; }

        public string Age { get; set; }

        public string SpecificPassengerTypeCode { get; set; }

    }
}
