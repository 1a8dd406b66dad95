/*
 * Base interface that the shown hub providers extend, exposing only their ProviderType.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces.Hub
{
    public interface IProvider
    {
        ProviderType ProviderType { get; }
    }
}
