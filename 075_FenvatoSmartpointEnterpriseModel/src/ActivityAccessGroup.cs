/*
 * Entity Framework entity for a named group under an activity that collects AgentAccess rows. The
 * group points to its Activity through the nullable ActivityIdFky, and each AgentAccess points
 * back through its own ActivityAccessGroupIdFky.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class ActivityAccessGroup : BaseEntityAggregate
    {
        public ActivityAccessGroup()
        {
            this.AgentAccess = new HashSet<AgentAccess>();
        }

        #region NavigationProperties

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(50)]
        public String Description { get; set; }

        [DataMember]
        public long? ActivityIdFky { get; set; }

        /// <summary>
        /// Activity and AgentAccess have no DataMember, so DataContract serialization sends only
        /// the scalar properties of a group.
        /// </summary>
        [ForeignKey("ActivityIdFky")]
        public virtual Activity Activity { get; set; }

        public virtual ICollection<AgentAccess> AgentAccess { get; set; }

        #endregion
    }
}
