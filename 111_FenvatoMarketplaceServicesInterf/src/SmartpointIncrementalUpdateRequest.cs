using System;
using System.Runtime.Serialization;
using Fenvato.Marketplace.Services.Interface.Authentication;

namespace Fenvato.Marketplace.Services.Interface
{
    /// <summary>
    /// Request of the Smartpoint incremental update service: the product, its running version and
    /// the signed-on user and workstation.
    /// </summary>
    [DataContract]
    public class SmartpointIncrementalUpdateRequest
    {
        [DataMember]
        public SmartpointUserInfo SmartpointUserInfo { get; set; }

        [DataMember]
        public Version SmartpointCurrentVersion { get; set; }

        [DataMember]
        public Guid GallaDorductGuid { get; set; }

        /// <summary>
        /// The request as the service's relative address:
        /// product/version?signOn=..&amp;clientId=..&amp;pcc=..&amp;countryCode=..&amp;cityCode=..&amp;gds=..
        /// </summary>
        public string ToRequestString()
        {
            SmartpointUserInfo user = SmartpointUserInfo ?? new SmartpointUserInfo();
            return string.Format(
                "{0:D}/{1}?signOn={2}&clientId={3}&pcc={4}&countryCode={5}&cityCode={6}&gds={7}",
                GallaDorductGuid,
                SmartpointCurrentVersion,
                Escape(user.SignOn),
                Escape(user.ClientId),
                Escape(user.Pcc),
                Escape(user.CountryCode),
                Escape(user.CityCode),
                Escape(user.GdsName));
        }

        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }
    }
}
