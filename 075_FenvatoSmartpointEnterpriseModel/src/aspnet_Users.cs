/*
 * Maps a user row keyed by UserId, holding an application id, name fields, a mobile alias, an
 * anonymity flag and a last-activity time. Virtual navigations reach the related application,
 * membership and profile rows. The two collections hold personalization entries and roles.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.Collections.Generic;
    
    using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

    public class aspnet_Users
    {
        /// <summary>
        /// Starts both collections as empty HashSets, so they are never null on a new user.
        /// </summary>
        public aspnet_Users()
        {
            this.aspnet_PersonalizationPerUser = new HashSet<aspnet_PersonalizationPerUser>();
            this.aspnet_Roles = new HashSet<aspnet_Roles>();
        }

        [DataMember]
        public Guid ApplicationId { get; set; }

        [Key]
        [DataMember]
        public Guid UserId { get; set; }

        /// <summary>
        /// Required and StringLength(256) apply to both name fields; for example, a 257-character
        /// name fails validation.
        /// </summary>
        [Required]
        [StringLength(256)]
        [DataMember]
        public string UserName { get; set; }

        [Required]
        [StringLength(256)]
        [DataMember]
        public string LoweredUserName { get; set; }

        [StringLength(16)]
        [DataMember]
        public string MobileAlias { get; set; }

        [DataMember]
        public bool IsAnonymous { get; set; }

        [DataMember]
        public System.DateTime LastActivityDate { get; set; }

        [DataMember]
        public virtual aspnet_Applications aspnet_Applications { get; set; }

        [DataMember]
        public virtual aspnet_Membership aspnet_Membership { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_PersonalizationPerUser> aspnet_PersonalizationPerUser { get; set; }

        [DataMember]
        public virtual aspnet_Profile aspnet_Profile { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Roles> aspnet_Roles { get; set; }
    }

}
