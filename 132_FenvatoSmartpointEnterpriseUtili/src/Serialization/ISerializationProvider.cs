/*
 * Converts TObject to and from object through delegate properties, and resolves or updates
 * per-tenant cache locations, kept apart by UAT mode.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    public interface ISerializationProvider<TObject>
    {
        Func<TObject, object> Serialize { get; }
        Func<object, TObject> Deserialize { get; }

        string GetCacheFullLocation(string tenantToken, bool uatMode);
        string GetLocalCacheFullLocation(string tenantToken, bool uatMode);

        void UpdateSerializationXml(string tenantToken, bool uatMode, DateTime modifiedDateTime);
    }
}
