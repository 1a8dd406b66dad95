using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main ListItem Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class ListItem : BaseEntityAggregate
    {
        #region Members
        /// <summary>
        /// Gets or sets the AccountInformation.
        /// </summary>
        /// <value>The AccountInformation.</value>
        [DataMember(Name = "AccountInformation")]
        [MaxLength(500)]
        public string AccountInformation { get; set; }

        /// <summary>
        /// Gets or sets the CorporateAccountInformation.
        /// </summary>
        /// <value>The CorporateAccountInformation.</value>
        public virtual ICollection<CorporateAccountInformation> CorporateAccountInformation { get; set; }
        #endregion
    }
}
