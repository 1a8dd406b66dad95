namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request
{
  /// <summary>
  /// Credentials of the rail content service.
  /// </summary>
  public interface IRCSCredentials : IBaseCredentials
  {
  }
}
