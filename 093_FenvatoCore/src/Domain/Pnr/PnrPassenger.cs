namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// A passenger name of the reservation.
    /// </summary>
    public class PnrPassenger
    {
        public string Prefix { get; set; }
        public string FirstName { get; set; }
        public string FirstNameAndPrefix { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
    }
}
