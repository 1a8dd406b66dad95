/*
 * Adds to a system message the Supplier it concerns, flags for supplier-specific or third-party
 * origin, and a context string.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IWarningMessage : ISystemMessage
  {
    bool IsSupplierSpecific { get; }
    Supplier Supplier { get; }
    bool WasRaisedByThirdParty { get; }
    string Context { get; }
  }
}
