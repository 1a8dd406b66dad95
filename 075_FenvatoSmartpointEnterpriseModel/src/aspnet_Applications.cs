/*
 * Holds an application row keyed by ApplicationId, together with the memberships, paths, roles and
 * users that belong to it. The constructor starts every collection empty, so a new instance never
 * exposes a null collection unless a setter later assigns one. The DataMember attributes mark the
 * key and all four collections for data-contract serialization.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// An application of the ASP.NET membership tables; users, roles, paths and memberships belong to one.
    /// </summary>
    public class aspnet_Applications
    {
        public aspnet_Applications()
        {
            // A HashSet ignores an item it already holds by equality, so adding the same related
            // row twice leaves the collection unchanged.
            this.aspnet_Membership = new HashSet<aspnet_Membership>();
            this.aspnet_Paths = new HashSet<aspnet_Paths>();
            this.aspnet_Roles = new HashSet<aspnet_Roles>();
            this.aspnet_Users = new HashSet<aspnet_Users>();
        }

        [Key]
        [DataMember]
        public Guid ApplicationId { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Membership> aspnet_Membership { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Paths> aspnet_Paths { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Roles> aspnet_Roles { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Users> aspnet_Users { get; set; }
    }
}
