using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    /// <summary>
    /// Abstract entity that scopes a row to a role, with its own key Id.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class BaseRoleEntity : BaseEntity
    {
        [DataMember, Key]
        public long Id { get; set; }

        /// <summary>
        /// RoleId is column 1 of the unique index IX_ScreenPerRole; any property given the same
        /// index name joins it as a composite key, otherwise each RoleId may appear only once.
        /// </summary>
        [DataMember, Index("IX_ScreenPerRole", 1, IsUnique = true)]
        public long RoleId { get; set; }
    }
}
