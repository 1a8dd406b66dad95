/*
 * Properties shared by serialized data: a license key, an optional modified time and a UAT flag.
 */
using System;

namespace Fenvato.Smartpoint.Enterprise.Utilities.Serialization
{
    public interface ISerializationData
    {
        string LicenseKey { get; set; }
        DateTime? ModifiedDate { get; set; }
        bool UatMode { get; set; }
    }
}
