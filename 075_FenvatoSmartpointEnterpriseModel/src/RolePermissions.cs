/*
 * Pairs a role name with a permission id.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{    
    [Serializable]
    [DataContract]
    public class RolePermissions
    {
        #region Properties
        /// <summary>
        /// Unlike the other entities here, this class has no base class. Its key is the pair
        /// RoleName then PermissionId, so a role can hold many permissions but each pair occurs at
        /// most once.
        /// </summary>
        [DataMember]
        [Key]
        [Column(Order = 0)]
        [MaxLength(128)]
        public string RoleName { get; set; }

        [DataMember]
        [Key]
        [Column(Order = 1)]
        [MaxLength(322)]
        public string PermissionId { get; set; }
        #endregion
    }
}
