using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqRuleFormat Enitity.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqRuleFormat : BaseEntity
    {
        #region Defaults

        /// <summary>
        /// Initializes a new instance of the <see cref="TqRuleFormat"/> class.
        /// </summary>
        public TqRuleFormat()
        {
            // Start with an empty list so a new format can be given template rules at once. Each
            // TqTemplateRules row points back here through TqRuleFormatIdFky. Unlike the rule
            // category, this class uses a non-nullable IsDeleted flag, and Name and Description
            // have no length limit.
            this.TemplateRules = new List<TqTemplateRules>();
        }

        #endregion

        #region Members
        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        /// <value>The Description.</value>
        [DataMember(Name = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the IsDeleted.
        /// </summary>
        /// <value>The IsDeleted.</value>
        [DataMember(Name = "IsDeleted")]
        public bool IsDeleted { get; set; }
        #endregion

        #region NavigationProperties
        /// <summary>
        /// Gets or sets the TemplateRules.
        /// </summary>
        /// <value>The TemplateRules.</value>
        public virtual ICollection<TqTemplateRules> TemplateRules { get; set; }
        #endregion
    }
}
