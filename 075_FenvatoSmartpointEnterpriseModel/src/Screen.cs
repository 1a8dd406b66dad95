using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the Screen Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class Screen : BaseEntity
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Screen()
        {
            // Created empty so a new Screen can have access rows added without a null check.
            // ClassName is unique across all screens, while ScreenName may repeat.
            ScreenAccess = new HashSet<ScreenAccess>();
        }

        /// <summary>
        ///  Page Name
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string ScreenName { get; set; }

        /// <summary>
        /// Class Name
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        [Required]
        [Index("IX_ClassName", 1, IsUnique = true)]
        public string ClassName { get; set; }

        /// <summary>
        /// Is Corporate Accounts
        /// </summary>
        [DataMember]
        public bool IsCorporateAccounts { get; set; }

        /// <summary>
        /// Is Activity Access
        /// </summary>
        [DataMember]
        public bool IsActivityAccess { get; set; }

        /// <summary>
        /// ICollection ScreenAccess
        /// </summary>
        public virtual ICollection<ScreenAccess> ScreenAccess { get; set; }
    }
}
