/*
 * Describes one client activity record as a data contract: the time in UTC and local form, the
 * action and its result, user identity and token, several version strings and the operating
 * system, whether it ran as administrator, and free-text detail.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.Marketplace.Common
{
    /// <summary>
    /// Every property is marked as a data member, so DataContractSerializer includes all fourteen
    /// under their property names.
    /// </summary>
    [DataContract]
    public class MPClientActivityItem
    {
        [DataMember()]
        public System.DateTime UTCTime { get; set; }

        [DataMember()]
        public System.DateTime LocalTime { get; set; }

        [DataMember()]
        public string Guid { get; set; }

        [DataMember()]
        public MPClientActions Action { get; set; }

        [DataMember()]
        public MPClientActionResults ActionResult { get; set; }

        [DataMember()]
        public string UserId { get; set; }

        [DataMember()]
        public string UserToken { get; set; }

        [DataMember()]
        public string Pcc { get; set; }

        [DataMember()]
        public string MarketplaceClientVersion { get; set; }

        [DataMember()]
        public string SmartpointVersion { get; set; }

        [DataMember()]
        public string ElsavanDesktopVersion { get; set; }

        [DataMember()]
        public string OS { get; set; }

        [DataMember()]
        public bool AsAdministrator { get; set; }

        [DataMember()]
        public string AditionalDescription { get; set; }

    }
}
