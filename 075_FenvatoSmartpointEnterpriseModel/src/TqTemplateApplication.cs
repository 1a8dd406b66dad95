using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqTemplateApplication Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqTemplateApplication : BaseEntityAggregate
    {
        #region Members
        /// <summary>
        /// Gets or sets the AutoDetectTemplate.
        /// </summary>
        /// <value>The AutoDetetTemplate.</value>
        [DataMember(Name = "AutoDetectTemplate")]
        public bool AutoDetectTemplate { get; set; }

        /// <summary>
        /// Gets or sets the ElsavanMarkingElement.
        /// </summary>
        /// <value>The ElsavanMarkingElement.</value>
        [DataMember(Name = "ElsavanMarkingElement")]
        [MaxLength(500)]
        public string ElsavanMarkingElement { get; set; }

        /// <summary>
        /// Gets or sets the ElsavanMarkingText.
        /// </summary>
        /// <value>The ElsavanMarkingText.</value>
        [DataMember(Name = "ElsavanMarkingText")]
        [MaxLength(500)]
        public string ElsavanMarkingText { get; set; }

        /// <summary>
        /// Gets or sets the ApolloMarkingElement.
        /// </summary>
        /// <value>The ApolloMarkingElement.</value>
        [DataMember(Name = "ApolloMarkingElement")]
        public string ApolloMarkingElement { get; set; }

        /// <summary>
        /// Gets or sets the ApolloMarkingText.
        /// </summary>
        /// <value>The ApolloMarkingText.</value>
        [DataMember(Name = "ApolloMarkingText")]
        [MaxLength(500)]
        public string ApolloMarkingText { get; set; }

        /// <summary>
        /// Gets or sets the UseDefaultWhenAutoNotAplicable.
        /// </summary>
        /// <value>The UseDefaultWhenAutoNotAplicable.</value>
        [DataMember(Name = "UseDefaultWhenAutoNotAplicable")]
        public bool UseDefaultWhenAutoNotAplicable { get; set; }

        /// <summary>
        /// Gets or sets the AllowAgentsOverrideAuto.
        /// </summary>
        /// <value>The AllowAgentsOverrideAuto.</value>
        [DataMember(Name = "AllowAgentsOverrideAuto")]
        public bool AllowAgentsOverrideAuto { get; set; }

        /// <summary>
        /// Gets or sets the DisplayLastDateToPurchase.
        /// </summary>
        /// <value>The DisplayLastDateToPurchase.</value>
        [DataMember(Name = "DisplayLastDateToPurchase")]
        public bool DisplayLastDateToPurchase { get; set; }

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
    }
}
