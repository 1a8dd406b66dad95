using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the Screen Access Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class ScreenAccess : BaseRoleEntity
    {
        /// <summary>
        /// Access Type
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string AccessType { get; set; }

        /// <summary>
        /// Activities ids 
        /// </summary>
        [DataMember]
        public string ActivitiesIDs { get; set; }

        /// <summary>
        /// Foreign key Screen ID
        /// </summary>
        [DataMember]
        [Index("IX_ScreenPerRole", 2, IsUnique = true)]
        public long ScreenID { get; set; }

        /// <summary>
        /// CorporateAccounts , Wildcard for all user can modified or GroupsId, User can have visibility
        /// </summary>
        [DataMember]
        public string CorporateIDs { get; set; }

        /// <summary>
        /// Foreign key Screen ID
        /// </summary>
        [ForeignKey("ScreenID")]
        public virtual Screen Screen { get; set; }

        /// <summary>
        /// RoleId is not declared here, so it must come from BaseRoleEntity. IX_ScreenPerRole lists
        /// ScreenID as column 2, and the pair is unique only if a column 1 carries the same index
        /// name.
        /// </summary>
        [ForeignKey("RoleId")]
        public virtual Role Role { get; set; }

    }
}
