/*
 * Stores an application trigger with an identifier of at most 50 characters, a description of at
 * most 500, and an IsStatic flag that may be null.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ApplicationTrigger : BaseEntityAggregate
    {
        [DataMember][MaxLength(50)] public string TriggerIdentifier { get; set; }
        [DataMember] public Nullable<bool> IsStatic { get; set; }
        [DataMember][MaxLength(500)] public string Description { get; set; }

    }
}
