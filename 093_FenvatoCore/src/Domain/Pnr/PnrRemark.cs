namespace Fenvato.Core.Domain.Pnr
{
    /// <summary>
    /// A remark line of the reservation.
    /// </summary>
    public class PnrRemark
    {
        public int Number { get; set; }
        public string Category { get; set; }
        public string Text { get; set; }
    }
}
