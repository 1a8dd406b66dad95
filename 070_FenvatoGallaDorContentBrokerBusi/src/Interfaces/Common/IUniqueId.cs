/*
 * Extends the inherited Id with the issuing Company, a type, an instance and an Id_Context string,
 * all settable.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IUniqueId : IResource
  {
    Company Company { get; set; }
    string Type { get; set; }
    string Instance { get; set; }
    string Id_Context { get; set; }
  }
}
