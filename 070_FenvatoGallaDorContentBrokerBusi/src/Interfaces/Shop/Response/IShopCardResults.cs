using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Shop.Response;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Response
{
  /// <summary>
  /// Interface IShopCardResults
  /// </summary>
  public interface IShopCardResults
  {
    /// <summary>
    /// Gets or sets the shop results.
    /// </summary>
    /// <value>The shop results.</value>
    List<ShopCardsResponse> ShopResults { get; set; }
  }
}
