/*
 * Exposes a read-only name for metadata attached to a logging component.
 */
namespace Fenvato.Smartpoint.Logging
{
    public interface IMetadata
    {
        string Name { get; }
    }
}
