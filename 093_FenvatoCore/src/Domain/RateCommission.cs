namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Whether a rate pays commission, and how much. Null means the provider did not say.
    /// </summary>
    public class RateCommission
    {
        public bool? IsCommissionable { get; set; }
        public decimal? Percent { get; set; }
    }
}
