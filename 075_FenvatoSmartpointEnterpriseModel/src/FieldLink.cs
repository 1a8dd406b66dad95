/*
 * Links two ConfigurationParameter rows, a parent and a linked one, with an optional configuration
 * string of up to 100 characters.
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
    public class FieldLink : BaseEntityAggregate
    {
        [DataMember]
        public Nullable<long> ParentConfigurationParameterIdFky { get; set; }

        [DataMember]
        public Nullable<long> LinkedConfigurationParameterIdFky { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string ExtraConfiguration { get; set; }

        [ForeignKey("ParentConfigurationParameterIdFky")]
        public virtual ConfigurationParameter ParentConfigurationParameter { get; set; }

        /// <summary>
        /// ConfigurationParameter.FieldLinks names this property as its inverse, so a parameter's
        /// FieldLinks are the rows where it is the linked side; the parent side has no collection
        /// on that class.
        /// </summary>
        [ForeignKey("LinkedConfigurationParameterIdFky")]
        public virtual ConfigurationParameter LinkedConfigurationParameter { get; set; }
    }
}
