namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// A frequent flyer card held by a passenger of the reservation.
    /// </summary>
    public class FrequentFlyerCard
    {
        public string AirlineCode { get; set; }
        public string VendorType { get; set; }
        public string CardNumber { get; set; }
        public int PassendgerNumber { get; set; }
        public string PassengerFirstName { get; set; }
        public string PassengerLastName { get; set; }
    }
}
