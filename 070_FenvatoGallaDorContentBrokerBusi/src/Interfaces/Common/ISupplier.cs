/*
 * Identifies a supplier by the inherited Id and a read-only short name.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ISupplier : IResource
  {
    string ShortName { get; }
  }
}
