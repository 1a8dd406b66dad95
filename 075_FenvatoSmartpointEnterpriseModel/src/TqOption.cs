using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqOption Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqOption : BaseEntity
    {
        #region Members
        /// <summary>
        /// Gets or sets the OptionGroupId.
        /// </summary>
        /// <value>The OptionGroupId.</value>
        [DataMember(Name = "OptionGroupId")]
        public long OptionGroupId { get; set; }

        /// <summary>
        /// Gets or sets the XMLData.
        /// </summary>
        /// <value>The XMLData.</value>
        [DataMember(Name = "XmlData")]
        [Required(AllowEmptyStrings = false)]
        public string XmlData { get; set; }

        /// <summary>
        /// Gets or sets the BinaryData.
        /// </summary>
        /// <value>The BinaryData.</value>
        [DataMember(Name = "BinaryData")]
        public byte[] BinaryData { get; set; }

        /// <summary>
        /// Gets or sets the FirstSegDepartureDate.
        /// </summary>
        /// <value>The FirstSegDepartureDate.</value>
        [DataMember(Name = "FirstSegDepartureDate")]
        [Required]
        public DateTime? FirstSegDepartureDate { get; set; }

        /// <summary>
        /// Gets or sets the CreatedDate.
        /// </summary>
        /// <value>The CreatedDate.</value>
        [DataMember(Name = "CreatedDate")]
        [Required]
        [DefaultValue("getdate()")]
        public DateTime? CreatedDate { get; set; }
        #endregion Members

        #region Navigation Properties

        /// <summary>
        /// Gets or sets the TqOptionGroup.
        /// </summary>
        /// <value>The TqOptionGroup.</value>
        [ForeignKey("OptionGroupId")]
        public TqOptionGroup TqOptionGroup { get; set; }

        #endregion Navigation Properties
    }
}
