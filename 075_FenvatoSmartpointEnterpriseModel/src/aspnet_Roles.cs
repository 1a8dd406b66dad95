/*
 * Holds a role row keyed by RoleId. The role is tied to one application through ApplicationId and
 * its navigation property, and it carries the collection of users that hold the role.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;

    /// <summary>
    /// A role of an ASP.NET application; users join roles through aspnet_UsersInRoles.
    /// </summary>
    public class aspnet_Roles
    {
        public aspnet_Roles()
        {
            // Starts empty, so users can be added to a new role without a null check.
            this.aspnet_Users = new HashSet<aspnet_Users>();
        }

        [Key]
        [DataMember]
        public Guid RoleId { get; set; }

        [DataMember]
        public Guid ApplicationId { get; set; }

        [DataMember]
        public virtual aspnet_Applications aspnet_Applications { get; set; }

        [DataMember]
        public virtual ICollection<aspnet_Users> aspnet_Users { get; set; }
    }
}
