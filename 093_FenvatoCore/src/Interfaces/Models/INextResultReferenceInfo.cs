/*
 * Reference used to request further search results, pairing a provider code with a value.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Models
{
    public interface INextResultReferenceInfo
    {
        string ProviderCode { get; set; }

        string Value { get; set; }
    }
}
