/*
 * Holds one ordering criterion: a short Order value plus a key text and a description that must be
 * non-null but may be empty under validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class OrderCriterias : BaseEntityAggregate
    {
        [DataMember] public short Order { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string KeyText { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

    }
}
