using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface.Authentication
{
    /// <summary>
    /// The host user signed on in Smartpoint: sign-on, agency (PCC), workstation client id, place
    /// and the GDS of the connection.
    /// </summary>
    [DataContract]
    public class SmartpointUserInfo
    {
        [DataMember]
        public string SignOn { get; set; }

        [DataMember]
        public string ClientId { get; set; }

        [DataMember]
        public string Pcc { get; set; }

        [DataMember]
        public string CountryCode { get; set; }

        [DataMember]
        public string CityCode { get; set; }

        [DataMember]
        public string GdsName { get; set; }
    }
}
