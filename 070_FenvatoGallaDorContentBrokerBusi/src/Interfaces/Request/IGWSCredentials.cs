/*
 * Adds a profile name to the base endpoint and login credentials.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request
{
  public interface IGWSCredentials : IBaseCredentials
  {
    string Profile { get; set; }
  }
}
