/*
 * Contract for any type that exposes a read-only text Description.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    public interface IDescriptible
    {
        string Description { get; }
    }
}
