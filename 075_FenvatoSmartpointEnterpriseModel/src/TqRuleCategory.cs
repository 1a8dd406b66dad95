using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqRuleCategory Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqRuleCategory : BaseEntity
    {
        #region Defaults

        /// <summary>
        /// Initializes a new instance of the <see cref="TqRuleCategory"/> class.
        /// </summary>
        public TqRuleCategory()
        {
            // Start with an empty list so template rules can be attached to a new category without
            // a null check. Each TqTemplateRules row points back here through TqRuleCategoryIdFky.
            // Code holds at most 3 characters. Deleted is nullable, so code that reads it must
            // treat null as its own state, separate from true or false.
            this.TemplateRules = new List<TqTemplateRules>();
        }

        #endregion

        #region Members
        /// <summary>
        /// Gets or sets the Number.
        /// </summary>
        /// <value>The Number.</value>
        [DataMember(Name = "Number")]
        public int? Number { get; set; }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        [DataMember(Name = "Name")]
        [MaxLength(500)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Code.
        /// </summary>
        /// <value>The Code.</value>
        [DataMember(Name = "Code")]
        [MaxLength(3)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the Deleted.
        /// </summary>
        /// <value>The Deleted.</value>
        [DataMember(Name = "Deleted")]
        public bool? Deleted { get; set; }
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
