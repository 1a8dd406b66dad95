/*
 * Holds a phone number split into location type, country access code, area or city code, number
 * and extension.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
  public interface ITelephoneInfo
  {
    string PhoneLocationType { get; set; }
    string CountryAccessCode { get; set; }
    string AreaCityCode { get; set; }
    string PhoneNumber { get; set; }
    string Extension { get; set; }
    /// <summary>
    /// Lets callers ask whether the record carries values before using it.
    /// </summary>
    bool HasValues();
  }
}
