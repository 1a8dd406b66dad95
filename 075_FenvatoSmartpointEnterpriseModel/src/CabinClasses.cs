/*
 * Holds a cabin class code and description, and the four collections of records that reference it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class CabinClasses : BaseEntity
    {
        /// <summary>
        /// Each of the four collections is created here, so a freshly constructed instance has
        /// empty sets and never null ones.
        /// </summary>
        public CabinClasses()
        {
            this.DefaultClasses = new HashSet<DefaultClasses>();
            this.DescriptionCabinClasses = new HashSet<DescriptionCabinClasses>();
            this.ExceptionClasses = new HashSet<ExceptionClasses>();
            this.Rules = new HashSet<Rules>();
        }
        #region Properties
        /// <summary>
        /// AllowEmptyStrings lets an empty code pass validation while null still fails.
        /// MaxLength(4) means a five-character code such as ABCDE is rejected.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string Code { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }
        #endregion

        #region Navigation properties
        public virtual ICollection<DefaultClasses> DefaultClasses { get; set; }
        public virtual ICollection<DescriptionCabinClasses> DescriptionCabinClasses { get; set; }
        public virtual ICollection<ExceptionClasses> ExceptionClasses { get; set; }
        public virtual ICollection<Rules> Rules { get; set; }
        #endregion
    }
}
