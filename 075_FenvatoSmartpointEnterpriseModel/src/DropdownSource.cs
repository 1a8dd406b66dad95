/*
 * Stores one text/value item of a dropdown list owned by a ConfigurationParameter.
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
    public class DropdownSource : BaseEntityAggregate
    {
        [MaxLength(100)]
        [DataMember]
        public string DropdownText { get; set; }

        [MaxLength(100)]
        [DataMember]
        public string DropdownValue { get; set; }

        [DataMember]
        public bool? IsDirty { get; set; }

        /// <summary>
        /// A required key: each item belongs to one parameter, and
        /// ConfigurationParameter.DropdownSource is its inverse collection, paired by convention
        /// because this is the only navigation to that type here.
        /// </summary>
        [DataMember]
        public long ConfigurationParameterIdFky { get; set; }

        [MaxLength(100)]
        [DataMember]
        public string SessionId { get; set; }

        [ForeignKey("ConfigurationParameterIdFky")]
        public virtual ConfigurationParameter ConfigurationParameter { get; set; }
    }
}
