using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqTemplate Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqTemplate : BaseEntityAggregate
    {
        #region Defaults

        /// <summary>
        /// Initializes a new instance of the <see cref="TqTemplate"/> class.
        /// </summary>
        public TqTemplate()
        {
            // Start with an empty list so rules can be added to a new template without a null
            // check. Each rule also points to a rule category and a rule format, and all three
            // foreign keys are non-nullable longs. So every rule added here needs an existing
            // category and format before it is saved. Components and Logo have no length limit,
            // while LogoAlignment fits 30 characters. LastModified and ModifiedBy are not
            // nullable, so they hold DateTime.MinValue and 0 until the caller sets them.
            this.TqTemplateRules = new List<TqTemplateRules>();
        }

        #endregion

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
        /// Gets or sets the MarkingID.
        /// </summary>
        /// <value>The MarkingID.</value>
        [DataMember(Name = "MarkingID")]
        [MaxLength(500)]
        public string MarkingID { get; set; }

        /// <summary>
        /// Gets or sets the Subject.
        /// </summary>
        /// <value>The Subject.</value>
        [DataMember(Name = "Subject")]
        [MaxLength(500)]
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the TimeFormat.
        /// </summary>
        /// <value>The TimeFormat.</value>
        [DataMember(Name = "TimeFormat")]
        [MaxLength(50)]
        public string TimeFormat { get; set; }

        /// <summary>
        /// Gets or sets the CurrencyFormat.
        /// </summary>
        /// <value>The CurrencyFormat.</value>
        [DataMember(Name = "CurrencyFormat")]
        [MaxLength(50)]
        public string CurrencyFormat { get; set; }

        /// <summary>
        /// Gets or sets the Language.
        /// </summary>
        /// <value>The Language.</value>
        [DataMember(Name = "Language")]
        [MaxLength(50)]
        public string Language { get; set; }

        /// <summary>
        /// Gets or sets the Components.
        /// </summary>
        /// <value>The Components.</value>
        [DataMember(Name = "Components")]
        public string Components { get; set; }

        /// <summary>
        /// Gets or sets the Logo.
        /// </summary>
        /// <value>The Logo.</value>
        [DataMember(Name = "Logo")]
        public string Logo { get; set; }

        /// <summary>
        /// Gets or sets the LogoAlignment.
        /// </summary>
        /// <value>The LogoAlignment.</value>
        [DataMember(Name = "LogoAlignment")]
        [MaxLength(30)]
        public string LogoAlignment { get; set; }

        /// <summary>
        /// Gets or sets the IsDefault.
        /// </summary>
        /// <value>The IsDefault.</value>
        [DataMember(Name = "IsDefault")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets the Enabled.
        /// </summary>
        /// <value>The Enabled.</value>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the Deleted.
        /// </summary>
        /// <value>The Deleted.</value>
        [DataMember(Name = "Deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets the LastModified.
        /// </summary>
        /// <value>The LastModified.</value>
        [DataMember(Name = "LastModified")]
        [DefaultValue("getdate()")]
        public DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or sets the ModifiedBy.
        /// </summary>
        /// <value>The ModifiedBy.</value>
        [DataMember(Name = "ModifiedBy")]
        public long ModifiedBy { get; set; }
        #endregion Members

        #region NavigationProperties
        /// <summary>
        /// Gets or sets the TqTemplateRules.
        /// </summary>
        /// <value>The TqTemplateRules.</value>
        public virtual ICollection<TqTemplateRules> TqTemplateRules { get; set; }
        #endregion
    }
}
