using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// TicketQueue storage option entity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqStorageOption : BaseEntity
    {
        #region Properties
        /// <summary>
        /// Option name
        /// </summary>
        [DataMember(Name = "Name")]
        [MaxLength(500)]
        public string Name { get; set; }

        /// <summary>
        /// Option description
        /// </summary>
        [DataMember(Name = "Description")]
        [MaxLength(500)]
        public string Description { get; set; }

        /// <summary>
        /// Option deleted flag
        /// </summary>
        [DataMember(Name = "Deleted")]
        public Nullable<bool> Deleted { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor of <see cref="TqStorageOption"/>
        /// </summary>
        public TqStorageOption()
        {
            // Start with an empty set of configurations. This collection is the inverse of
            // TqConfiguration.StorageOptionId, so a storage option that configurations still point
            // to cannot be removed by a plain delete without breaking that key.
            this.TqConfigurations = new HashSet<TqConfiguration>();
        }
        #endregion

        #region Navagation properties
        /// <summary>
        /// TqConfigurations navagation property
        /// </summary>
        public virtual ICollection<TqConfiguration> TqConfigurations { get; set; }
        #endregion
    }
}
