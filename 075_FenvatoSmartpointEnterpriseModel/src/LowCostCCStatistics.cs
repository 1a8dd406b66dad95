/*
 * Stores one credit-card check result per provider booking reference: the reference, a validated
 * flag and the issue date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]

    public class LowCostCCStatistics : BaseEntityAggregate
    {
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string CCProviderBookRef { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        [DataMember]
        public bool CCValidated { get; set; }
        [DataMember]
        public DateTime CCDateOfIssue { get; set; }
    }

}
