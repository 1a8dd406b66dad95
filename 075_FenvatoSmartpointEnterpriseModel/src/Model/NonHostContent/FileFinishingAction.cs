/*
 * Lookup row naming an action by a code of at most 20 characters. The command entities refer to it
 * through FileFinishingActionIdFky.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Fenvato.Smartpoint.Enterprise.Model.Core;


namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class FileFinishingAction : BaseEntity
    {
        [DataMember]
        [MaxLength(20)]
        public string Code { get; set; }
    }
}
