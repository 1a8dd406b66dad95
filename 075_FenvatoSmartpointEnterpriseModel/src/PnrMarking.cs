/*
 * Holds one marking text. Plain Required rejects null, empty and whitespace-only values, and
 * MaxLength caps the text at 500 characters, the same length as ActionMarkupMngrs.PnrMarkingID.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class PnrMarking: BaseEntityAggregate
    {
        public PnrMarking() { }
        #region Properties
        [DataMember]
        [Required]
        [MaxLength(500)]
        public string Marking { get; set; }
        #endregion
    }
}
