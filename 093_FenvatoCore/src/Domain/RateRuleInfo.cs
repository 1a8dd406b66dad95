namespace Fenvato.Core.Domain
{
    /// <summary>
    /// One named section of a rate's rules.
    /// </summary>
    public class RateRuleInfo
    {
        public string Name { get; set; }
        public string Rules { get; set; }
        public string Total { get; set; }
    }
}
