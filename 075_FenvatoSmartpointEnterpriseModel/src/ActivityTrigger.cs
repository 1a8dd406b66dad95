/*
 * Persists an activity trigger: three text fields capped at 50 characters, an activity type capped
 * at 500, an EndAndRetrieve flag and an optional link to an Activity through the nullable
 * ActivityIdFky key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ActivityTrigger : BaseEntityAggregate
    {
        [DataMember][MaxLength(50)] public string Action { get; set; }
        [DataMember][MaxLength(50)] public string Command { get; set; }
        [DataMember][MaxLength(50)] public string Core { get; set; }
        [DataMember][MaxLength(500)] public string ActivityType { get; set; }
        [DataMember] public Nullable<long> ActivityIdFky { get; set; }
        /// <summary>
        /// This property is not a data member, so serialization carries ActivityIdFky but not the
        /// Activity itself.
        /// </summary>
        [ForeignKey("ActivityIdFky")] public virtual Activity Activity { get; set; }
        [DataMember] public bool EndAndRetrieve { get; set; }
    }
}
