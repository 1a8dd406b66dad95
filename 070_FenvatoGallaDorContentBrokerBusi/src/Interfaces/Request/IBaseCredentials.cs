/*
 * Holds the endpoint, user name, password and target EnvironmentType shared by credential types
 * such as IGWSCredentials.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request
{
  public interface IBaseCredentials
  {
    string EndPoint { get; set; }
    string Password { get; set; }
    string UserName { get; set; }
    EnvironmentType TargetEnvironment { get; set; }
  }
}
