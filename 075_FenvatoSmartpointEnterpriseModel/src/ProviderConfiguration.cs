/*
 * Holds one provider's settings: an enable flag, three enum choices, credentials, three generic
 * parameters, an endpoint and a name.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ProviderConfiguration : BaseEntityAggregate
    {
        #region Properties
        /// <summary>
        /// A plain bool, so a record saved without setting it reads as disabled.
        /// </summary>
        [DataMember]
        public bool IsEnable { get; set; }
        [DataMember]
        public eProviderType Type { get; set; }
        [DataMember]
        public eProviderNameType ProviderType { get; set; }
        [DataMember]
        public eProviderDisplayOptions DisplayOption { get; set; }
        [DataMember]
        public string User { get; set; }
        [DataMember]
        public string Password { get; set; }
        /// <summary>
        /// No attribute limits or requires any of these strings, so each may be null or of any
        /// length. This class gives the three parameters no fixed meaning.
        /// </summary>
        [DataMember]
        public string Parameter1 { get; set; }
        [DataMember]
        public string Parameter2 { get; set; }
        [DataMember]
        public string Parameter3 { get; set; }
        [DataMember]
        public string Endpoint { get; set; }
        [DataMember]
        public string ProviderName { get; set; }
        #endregion
    }
}
