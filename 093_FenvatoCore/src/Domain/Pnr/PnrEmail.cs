namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// An e-mail line of the reservation.
    /// </summary>
    public class PnrEmail
    {
        public int Number { get; set; }
        public string Address { get; set; }
        public bool IsFromAddress { get; set; }
        public bool IsToAddress { get; set; }
    }
}
