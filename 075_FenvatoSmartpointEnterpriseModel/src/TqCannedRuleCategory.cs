using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqCannedRuleCategory Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqCannedRuleCategory : BaseEntityAggregate
    {
        #region Members
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember(Name = "Name")]
        [MaxLength(500)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        [DataMember(Name = "Description")]
        [MaxLength(500)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Deleted.
        /// </summary>
        /// <value>The Deleted.</value>
        [DataMember(Name = "Deleted")]
        public bool? Deleted { get; set; }
        #endregion Members
    }
}
