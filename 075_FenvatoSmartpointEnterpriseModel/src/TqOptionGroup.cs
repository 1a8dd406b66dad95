using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.ComponentModel;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main TqOptionGroup Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class TqOptionGroup : BaseEntityAggregate
    {
        #region Defaults

        /// <summary>
        /// Initializes a new instance of the <see cref="TqOptionGroup"/> class.
        /// </summary>
        public TqOptionGroup()
        {
            // Start with an empty set so options can be added to a new group at once. Pcc and Son
            // must be non-empty and fit 4 and 9 characters. RecLoc fits 6 and RefNum fits 10.
            // CreatedDate is Required, so the caller must set it before the group is saved. Each
            // TqOption points back to its group through OptionGroupId.
            this.TqOptions = new HashSet<TqOption>();
        }

        #endregion

        #region Members
        /// <summary>
        /// Gets or sets the RefNum.
        /// </summary>
        /// <value>The RefNum.</value>
        [DataMember(Name = "RefNum")]
        [MaxLength(10)]
        public string RefNum { get; set; }

        /// <summary>
        /// Gets or sets the RefNumDescription.
        /// </summary>
        /// <value>The RefNumDescription.</value>
        [DataMember(Name = "RefNumDescription")]
        [MaxLength(500)]
        public string RefNumDescription { get; set; }

        /// <summary>
        /// Gets or sets the Firstname.
        /// </summary>
        /// <value>The Firstname.</value>
        [DataMember(Name = "Firstname")]
        [MaxLength(500)]
        public string Firstname { get; set; }

        /// <summary>
        /// Gets or sets the Lastname.
        /// </summary>
        /// <value>The Lastname.</value>
        [DataMember(Name = "Lastname")]
        [MaxLength(500)]
        public string Lastname { get; set; }

        /// <summary>
        /// Gets or sets the EmailToAddress.
        /// </summary>
        /// <value>The EmailToAddress.</value>
        [DataMember(Name = "EmailToAddress")]
        [MaxLength(500)]
        public string EmailToAddress { get; set; }

        /// <summary>
        /// Gets or sets the CcEmailToAddress.
        /// </summary>
        /// <value>The CcEmailToAddress.</value>
        [DataMember(Name = "CcEmailToAddress")]
        [MaxLength(500)]
        public string CcEmailToAddress { get; set; }

        /// <summary>
        /// Gets or sets the BccEmailToAddress.
        /// </summary>
        /// <value>The BccEmailToAddress.</value>
        [DataMember(Name = "BccEmailToAddress")]
        [MaxLength(500)]
        public string BccEmailToAddress { get; set; }

        /// <summary>
        /// Gets or sets the PCC.
        /// </summary>
        /// <value>The PCC.</value>
        [DataMember(Name = "Pcc")]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(4)]
        public string Pcc { get; set; }

        /// <summary>
        /// Gets or sets the SON.
        /// </summary>
        /// <value>The SON.</value>
        [DataMember(Name = "Son")]
        [Required(AllowEmptyStrings = false)]
        [MaxLength(9)]
        public string Son { get; set; }

        /// <summary>
        /// Gets or sets the RecLoc.
        /// </summary>
        /// <value>The RecLoc.</value>
        [DataMember(Name = "RecLoc")]
        [MaxLength(6)]
        public string RecLoc { get; set; }

        /// <summary>
        /// Gets or sets the BAR.
        /// </summary>
        /// <value>The BAR.</value>
        [DataMember(Name = "Bar")]
        [MaxLength(500)]
        public string Bar { get; set; }

        /// <summary>
        /// Gets or sets the PAR.
        /// </summary>
        /// <value>The PAR.</value>
        [DataMember(Name = "Par")]
        [MaxLength(500)]
        public string Par { get; set; }

        /// <summary>
        /// Gets or sets the CreatedDate.
        /// </summary>
        /// <value>The CreatedDate.</value>
        [DataMember(Name = "CreatedDate")]
        [Required]
        [DefaultValue("getdate()")]
        public DateTime? CreatedDate { get; set; }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Gets or sets the TqOptions.
        /// </summary>
        /// <value>The TqOptions.</value>
        public virtual ICollection<TqOption> TqOptions { get; set; }
        #endregion Navigation Properties
    }
}
