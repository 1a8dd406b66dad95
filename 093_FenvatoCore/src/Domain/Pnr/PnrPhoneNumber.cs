namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// A phone line of the reservation.
    /// </summary>
    public class PnrPhoneNumber
    {
        public int Number { get; set; }
        public string CityCode { get; set; }
        public string PhoneNumber { get; set; }
        public string TypeCode { get; set; }
    }
}
