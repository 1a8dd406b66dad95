/*
 * Entity Framework entity for one access value of at most 20 characters that may belong to an
 * Activity, an ActivityAccessGroup, both or neither, since both foreign keys are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class AgentAccess : BaseEntityAggregate
    {
        #region Properties

        [DataMember]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(20)]
        public string Value { get; set; }

        #endregion

        #region NavigationKeys

        /// <summary>
        /// This links to the activity directly, apart from the group's own ActivityIdFky, so the
        /// two can differ unless callers keep them in step.
        /// </summary>
        [DataMember]
        public long? ActivityIdFky { get; set; }

        [DataMember]
        public long? ActivityAccessGroupIdFky { get; set; }

        #endregion

        #region NavigationProperties

        [ForeignKey("ActivityIdFky")]
        public virtual Activity Activity { get; set; }

        [ForeignKey("ActivityAccessGroupIdFky")]
        public virtual ActivityAccessGroup ActivityAccessGroup { get; set; }

        #endregion
    }
}
