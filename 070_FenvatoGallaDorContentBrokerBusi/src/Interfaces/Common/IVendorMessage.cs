/*
 * Gives the read-only name and value of a vendor message, with a reference and a language.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IVendorMessage
  {
    string Name { get; }
    string Value { get; }
    string Reference { get; }
    string Language { get; }
  }
}
