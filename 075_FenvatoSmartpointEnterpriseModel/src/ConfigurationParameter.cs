/*
 * Persists one configurable field of an account activity: its label, input and value types, length
 * bounds, validation and mask settings, host commands and display flags. Each parameter belongs to
 * an AccountActivity, may sit under a parent parameter, and may refer to an external connection
 * parameter and to two session variables, one used for validation. Dropdown items, dropdown
 * associations and field links hang off it as child collections, and the InverseProperty
 * attributes tell Entity Framework which foreign key in each child type a collection follows. Two
 * list properties are kept out of both the database and data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ConfigurationParameter : BaseEntityAggregate
    {
        /// <summary>
        /// Three of the four collection navigations start as empty sets so children can be added to
        /// a new parameter before saving; ChildsDropdownAssociation is not created here.
        /// </summary>
        public ConfigurationParameter()
        {
            DropdownAssociation = new HashSet<DropdownAssociation>();
            DropdownSource = new HashSet<DropdownSource>();
            FieldLinks = new HashSet<FieldLink>();
        }

        [MaxLength(200)]
        [DataMember]
        public string LabelText { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string InputType { get; set; }

        [DataMember]
        public int? MinimumCharacters { get; set; }

        [DataMember]
        public int? MaximumCharacters { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string ValueType { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string MandatoryWhen { get; set; }

        [MaxLength(500)]
        [DataMember]
        public  string ElsavanHostCommand { get; set; }

        [MaxLength(500)]
        [DataMember]
        public  string ApolloHostCommand { get; set; }

        [DataMember]
        public int? LineNumber { get; set; }

        /// <summary>
        /// MaxLength(1) limits the indicator to a single character, as with SecondaryIndicator.
        /// </summary>
        [MaxLength(1)]
        [DataMember]
        public string MoveIndicator { get; set; }

        [DataMember]
        public bool? IsActive { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Description { get; set; }

        [MaxLength(200)]
        [DataMember]
        public string ControlName { get; set; }

        [DataMember]
        public bool? IsDirty { get; set; }

        [MaxLength(100)]
        [DataMember]
        public string SessionId { get; set; }

        [MaxLength(1)]
        [DataMember]
        public string SecondaryIndicator { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string Watermark { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string ControlMask { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string ControlType { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string RegularExpression { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string DefaultValue { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string CalculationFormula { get; set; }

        [DataMember]
        public bool? IsEnableValidationHostCommand { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string ParameterValue { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string DateFormat { get; set; }

        [MaxLength(50)]
        [DataMember]
        public string EmptyFieldAction { get; set; }

        [DataMember]
        public bool? IsMasked { get; set; }

        [DataMember]
        public bool? IsEditable { get; set; }

        /// <summary>
        /// Non-nullable, so it is 0 when not set.
        /// </summary>
        [DataMember]
        public int ColumnOrder { get; set; }

        [DataMember]
        public long? ConnectionParameterIdFky { get; set; }

        /// <summary>
        /// The only non-nullable foreign key here: every parameter must belong to an
        /// AccountActivity, while the other links may be null.
        /// </summary>
        [DataMember]
        public long AccountActivityIdFky { get; set; }

        [DataMember]
        public long? CorporateAccountSessionVariableIdFky { get; set; }

        /// <summary>
        /// Self-reference: a parameter whose ParentIdFky is null has no parent parameter.
        /// </summary>
        [DataMember]
        public long? ParentIdFky { get; set; }

        [DataMember]
        public bool IsVisible { get; set; }

        [DataMember]
        public bool IsReadOnly { get; set; }

        [DataMember]
        public long? CorporateAccountSessionVariableValidationIdFKy { get; set; }

        [DataMember]
        public bool UseGroupLabelfromWs { get; set; }

        [DataMember]
        public bool UseLabelfromService { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string CheckedValueCommand { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string GlobalValue { get; set; }

        [MaxLength(500)]
        [DataMember]
        public string UncheckedValueCommand { get; set; }

        /// <summary>
        /// This and CodeSnippetIdFky are plain id columns; no navigation property or ForeignKey
        /// attribute in this class ties them to another entity.
        /// </summary>
        [DataMember]
        public long? IdOutputParameter { get; set; }

        [DataMember]
        public long? CodeSnippetIdFky { get; set; }

        [ForeignKey("AccountActivityIdFky")]
        public virtual AccountActivity AccountActivity { get; set; }

        [ForeignKey("CorporateAccountSessionVariableIdFky")]
        public virtual CorporateAccountSessionVariable CorporateAccountSessionVariable { get; set; }

        [ForeignKey("ParentIdFky")]
        public virtual ConfigurationParameter ParentConfigurationParameter { get; set; }

        [ForeignKey("ConnectionParameterIdFky")]
        public virtual ExternalConnectionParameter ExternalConnectionParameter { get; set; }

        /// <summary>
        /// A second reference to CorporateAccountSessionVariable; the ForeignKey attribute keeps it
        /// on its own column, apart from CorporateAccountSessionVariableIdFky.
        /// </summary>
        [ForeignKey("CorporateAccountSessionVariableValidationIdFKy")]
        public virtual CorporateAccountSessionVariable CorporateAccountSessionVariableValidation { get; set; }

        /// <summary>
        /// DropdownAssociation refers to this type twice, so InverseProperty pairs each side: this
        /// collection holds rows whose ConfigurationParameterIdFky points here, and
        /// ChildsDropdownAssociation holds rows whose ParentConfigurationParameterIdFky points
        /// here.
        /// </summary>
        [InverseProperty("ConfigurationParameter")]
        public virtual ICollection<DropdownAssociation> DropdownAssociation { get; set; }

        [InverseProperty("ParentConfigurationParameter")]
        public virtual ICollection<DropdownAssociation> ChildsDropdownAssociation { get; set; }

        public virtual ICollection<DropdownSource> DropdownSource { get; set; }

        /// <summary>
        /// Rows where this parameter is the linked side of a FieldLink; rows where it is the parent
        /// side are not gathered on this class.
        /// </summary>
        [InverseProperty("LinkedConfigurationParameter")]
        public virtual ICollection<FieldLink> FieldLinks { get; set; }

        #region Virtual properties

        /// <summary>
        /// NotMapped and without DataMember, so these lists are neither stored nor sent through the
        /// data contract; they hold data in memory only for whoever fills them.
        /// </summary>
        [NotMapped]
    	public List<DropdownSource> ListItems { get; set; }

        [NotMapped]
        public List<DropdownAssociation> ListAssociations { get; set; }

        #endregion
    }
}
