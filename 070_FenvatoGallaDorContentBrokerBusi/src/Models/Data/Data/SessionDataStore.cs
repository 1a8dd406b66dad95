/*
 * A key/value store for shop requests and raw RCH availability responses. Both kinds live in one
 * dictionary, kept apart by the prefixes "shoprequest-" and "shopresponse-", so the same key can
 * hold one of each. Instance lazily creates a shared store, and the public constructor also allows
 * separate stores.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Data;
using Fenvato.Rail.RCH;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Request;
using System.Collections.Generic;
using System.Linq;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Data.Data
{
    public class SessionDataStore : ISessionDataStore
    {
        private static SessionDataStore instance;
        private Dictionary<string, object> dictionaryItems;
        public SessionDataStore()
        {
            dictionaryItems = new Dictionary<string, object>();
        }
        public static SessionDataStore Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SessionDataStore();
                }
                return instance;
            }
        }

        public void SetShopRequest(string key, IShopRequest value)
        {
            // Dictionary.Add throws ArgumentException when the prefixed key already exists; this
            // class provides no way to overwrite or remove an entry.
            dictionaryItems.Add("shoprequest-" + key, value);
        }

        public IShopRequest GetShopRequest(string key)
        {
            // Keys are case-sensitive, and a null key maps to the same entry as an empty one,
            // because concatenation turns null into an empty string.
            string nkey = "shoprequest-" + key;
            IShopRequest shopRequest = null;
            if (dictionaryItems.ContainsKey(nkey))
            {
                shopRequest = (dictionaryItems[nkey] as IShopRequest);
            }
            else
            {
                // With no match, returns null.
                shopRequest = null;
            }
            return shopRequest;
        }

        public void SetRchResponse(string key, RailShopAPIResponseRailAvailRS value)
        {
            // Like SetShopRequest, storing the same key twice throws ArgumentException.
            dictionaryItems.Add("shopresponse-" + key, value);
        }

        public RailShopAPIResponseRailAvailRS GetRchResponse(string key)
        {
            string nkey = "shopresponse-" + key;
            RailShopAPIResponseRailAvailRS response = null;
            if (dictionaryItems.ContainsKey(nkey))
            {
                response = (dictionaryItems["shopresponse-" + key] as RailShopAPIResponseRailAvailRS);
            } else
            {
                // With no match, returns null.
                response = null;
            }
            return response;
        }
    }
}
