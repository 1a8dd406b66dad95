/*
 * Gives the read-only code, content and type of a system message; IWarningMessage builds on it.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ISystemMessage
  {
    string Code { get; }
    string Content { get; }
    string Type { get; }
  }
}
