/*
 * Holds a tax code and description and lists the tax markups that reference it.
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

    public class Taxes : BaseEntity
    {
        public Taxes()
        {
            // Created here so a new tax starts with an empty set of markups.
            this.TaxMarkups = new HashSet<TaxMarkups>();
        }
        #region Properties
        /// <summary>
        /// Neither string has a MaxLength, so no length limit is declared. Empty values pass
        /// validation, but null fails.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Code { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }
        #endregion
        #region Navigation Properties
        public virtual ICollection<TaxMarkups> TaxMarkups { get; set; }

        #endregion
    }
}
