/*
 * Passenger number, type code, and an Age that may be null.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class Person
    {
        public int PassengerNumber { get; set; }
        public string PassengerTypeCode { get; set; }
        public byte? Age { get; set; }
    }
}
