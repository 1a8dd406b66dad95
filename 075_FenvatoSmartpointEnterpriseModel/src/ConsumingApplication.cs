/*
 * Records a consuming application with a description and a key; validation rejects null for
 * either, but AllowEmptyStrings lets empty strings pass.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ConsumingApplication : BaseEntity
    {
        public ConsumingApplication()
        {
        }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string ConsumingApplicationKey { get; set; }
    }
}
