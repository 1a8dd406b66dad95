/*
 * Looks up single locations by supplier code, RCH code or IATA code, or searches them by name.
 */
using System.Collections.Generic;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations
{
  public interface ILocationResolver
  {
    ILocation FindBySupplierCode(string code, string supplierCode);
    ILocation FindByRCHCode(string code);
    ILocation FindByIATA(string iata);
    /// <summary>
    /// When omitted, supplier defaults to null and limit defaults to 0.
    /// </summary>
    IEnumerable<ILocation> FindAll(
      string name,
      Common.ISupplier supplier = null,
      int limit = 0);
  }
}
