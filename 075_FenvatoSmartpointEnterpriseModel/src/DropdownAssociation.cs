/*
 * Records one association between a parent and a child ConfigurationParameter and an optional
 * DropdownSource item, together with a Value and an Operator string.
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
    public class DropdownAssociation : BaseEntityAggregate
    {

        [DataMember]
        public bool? IsDirty { get; set; }

        /// <summary>
        /// Unlike the other strings here, Value declares no MaxLength, so this model applies no
        /// length limit to it.
        /// </summary>
        [DataMember]
        public string Value { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string Operator { get; set; }

        [DataMember]
        public Nullable<long> ConfigurationParameterIdFky { get; set; }

        [DataMember]
        public Nullable<long> DropdownSourceIdFky { get; set; }

        [MaxLength(100)]
        [DataMember]
        public string SessionId { get; set; }

        /// <summary>
        /// Non-nullable, so every row needs a parent parameter, while ConfigurationParameterIdFky
        /// and DropdownSourceIdFky may be null; these parent-side rows are what
        /// ConfigurationParameter.ChildsDropdownAssociation lists.
        /// </summary>
        [DataMember]
        public long ParentConfigurationParameterIdFky { get; set; }

        [ForeignKey("ConfigurationParameterIdFky")]
        public virtual ConfigurationParameter ConfigurationParameter { get; set; }

        [ForeignKey("ParentConfigurationParameterIdFky")]
        public virtual ConfigurationParameter ParentConfigurationParameter { get; set; }

        [ForeignKey("DropdownSourceIdFky")]
        public virtual DropdownSource DropdownSource { get; set; }
    }
}
