/*
 * Extends the common location and resource contracts with an address, a nullable city flag, a
 * state code and a collection of suppliers.
 */
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data.Locations
{
  /// <summary>
  /// The base names are qualified because this interface shares the name ILocation with the common
  /// one.
  /// </summary>
  public interface ILocation : Common.ILocation, Common.IResource
  {
    string Address { get; }
    bool? IsCity { get; }
    string StateCode { get; }
    ICollection<Supplier> Suppliers { get; }
  }
}
