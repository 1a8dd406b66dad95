/*
 * Declares a price as a float amount, a currency string and a separate negative flag.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface IPrice
  {
    float Amount { get; set; }
    string Currency { get; set; }
    bool NegativeIndicator { get; set; }
  }
}
