namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// The customer or delivery address of the reservation.
    /// </summary>
    public class PnrAddress
    {
        public string PersonName { get; set; }
        public string Street { get; set; }
        public string CityName { get; set; }
        public string StateName { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
    }
}
