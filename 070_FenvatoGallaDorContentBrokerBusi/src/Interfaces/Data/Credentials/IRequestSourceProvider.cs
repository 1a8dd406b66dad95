/*
 * Returns the IRequestSource to use for a given supplier code.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Credentials
{
  public interface IRequestSourceProvider
  {
    IRequestSource GetSource(string supplierCode);
  }
}
