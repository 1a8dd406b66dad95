using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The provider's reference for fetching the next page of results.
    /// </summary>
    public class NextResultReferenceInfo : INextResultReferenceInfo
    {
        public string ProviderCode { get; set; }
        public string Value { get; set; }
    }
}
