using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqTemplateRules Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqTemplateRules : BaseEntity
    {
        #region Members
        /// <summary>
        /// Gets or sets the Include.
        /// </summary>
        /// <value>The Include.</value>
        [DataMember(Name = "Include")]
        public bool Include { get; set; }

        /// <summary>
        /// Gets or sets the TqTemplateIdFky.
        /// </summary>
        /// <value>The TqTemplateIdFky.</value>
        [DataMember(Name = "TqTemplateIdFky")]
        public long TqTemplateIdFky { get; set; }

        /// <summary>
        /// Gets or sets the TqRuleCategoryIdFky.
        /// </summary>
        /// <value>The TqRuleCategoryIdFky.</value>
        [DataMember(Name = "TqRuleCategoryIdFky")]
        public long TqRuleCategoryIdFky { get; set; }

        /// <summary>
        /// Gets or sets the TqRuleFormatIdFky.
        /// </summary>
        /// <value>The TqRuleFormatIdFky.</value>
        [DataMember(Name = "TqRuleFormatIdFky")]
        public long TqRuleFormatIdFky { get; set; }
        #endregion Members

        #region Navigation Properties

        /// <summary>
        /// Gets or sets the TqTemplate.
        /// </summary>
        /// <value>The TqTemplate.</value>
        [ForeignKey("TqTemplateIdFky")]
        public virtual TqTemplate TqTemplate { get; set; }

        /// <summary>
        /// Gets or sets the TqRuleCategory.
        /// </summary>
        /// <value>The TqRuleCategory.</value>
        [ForeignKey("TqRuleCategoryIdFky")]
        public virtual TqRuleCategory TqRuleCategory { get; set; }

        /// <summary>
        /// Gets or sets the TqRuleFormat.
        /// </summary>
        /// <value>The TqRuleFormat.</value>
        [ForeignKey("TqRuleFormatIdFky")]
        public virtual TqRuleFormat TqRuleFormat { get; set; }
        #endregion Navigation Properties
    }
}
