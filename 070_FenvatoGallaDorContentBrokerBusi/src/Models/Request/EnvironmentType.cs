/*
 * Lists the target environments; Unknown comes first, so it is the default value 0 of the enum.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request
{
  public enum EnvironmentType
  {
    Unknown,
    QA,
    PreProduction,
    Production
  }
}
