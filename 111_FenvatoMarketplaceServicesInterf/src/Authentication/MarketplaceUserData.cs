using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Services.Interface.Authentication
{
    /// <summary>
    /// What the authentication service answers for a marketplace user: the login, the person and
    /// the organisation, and the token the other services take.
    /// </summary>
    [DataContract]
    public class MarketplaceUserData
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public MarketplaceUserInfo MarketplaceUserInfo { get; set; }

        [DataMember]
        public string EMailAddress { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        [DataMember]
        public string MasterCustomerNumber { get; set; }

        [DataMember]
        public int OrganizationId { get; set; }

        [DataMember]
        public string OrganizationName { get; set; }

        [DataMember]
        public string ServicesToken { get; set; }
    }
}
