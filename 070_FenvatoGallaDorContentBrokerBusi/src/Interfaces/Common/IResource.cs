/*
 * Declares a settable string Id, the identity that many other contracts here inherit.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IResource
  {
    string Id { get; set; }
  }
}
