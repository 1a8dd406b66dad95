/*
 * Lookup row holding only a description text. It has no [MaxLength], so no length cap is set here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorAction : BaseEntity
    {
        [DataMember]
        public string Description { get; set; }
    }
}
