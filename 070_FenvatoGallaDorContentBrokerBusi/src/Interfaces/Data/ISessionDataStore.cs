/*
 * Stores two kinds of value by string key: an RCH availability response and an IShopRequest.
 * Getters and setters come in pairs, so a value stored with SetRchResponse is read back with
 * GetRchResponse under the same key.
 */
using Fenvato.Rail.RCH;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data
{
  public interface ISessionDataStore
  {
    RailShopAPIResponseRailAvailRS GetRchResponse(string key);
    IShopRequest GetShopRequest(string key);

    void SetRchResponse(string key, RailShopAPIResponseRailAvailRS value);
    void SetShopRequest(string key, IShopRequest value);
  }
}
