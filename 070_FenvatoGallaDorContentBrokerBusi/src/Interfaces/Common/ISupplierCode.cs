/*
 * Links a read-only code string to the Supplier it belongs to, on top of the inherited Id.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ISupplierCode : IResource
  {
    string Code { get; }
    Supplier Supplier { get; }
  }
}
