/*
 * Holds a vendor code, a description, a supplier code and a required non-host type, and lists the
 * seven kinds of records that reference a vendor.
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
    public class Vendors : BaseEntity
    {

        /// <summary>
        /// All seven collections are created here. Each is an empty set on a new instance and can
        /// be added to without a null check.
        /// </summary>
        public Vendors()
        {
            this.CarriersRules = new HashSet<CarriersRules>();
            this.ExceptionClasses = new HashSet<ExceptionClasses>();
            this.IncludedExcludedVendors = new HashSet<IncludedExcludedVendors>();
            this.PreferenceVendors = new HashSet<PreferenceVendors>();
            this.Rules = new HashSet<Rules>();
            this.ConfiguredVendors = new HashSet<ConfiguredVendors>();
            this.VendorSupported = new HashSet<VendorSupported>();
        }
        #region Properties
        /// <summary>
        /// Capped at 4 characters, which matches the 4-character Vendor text kept in
        /// LogMarkupTransactions.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string Code { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(100)]
        public string Description { get; set; }
        /// <summary>
        /// Non-nullable, so every vendor must reference a NonHostType row.
        /// </summary>
        [DataMember]
        public long NonHostTypeIdFky { get; set; }
        /// <summary>
        /// Has no attributes, so it may be null and has no declared length limit.
        /// </summary>
        [DataMember]
        public string SupplierCode { get; set; }
        #endregion

        #region Navigation Properties
        [ForeignKey("NonHostTypeIdFky")]
        public virtual NonHostType NonHostType { get; set; }
        /// <summary>
        /// None of the navigation members has DataMember, so data contract serialization leaves
        /// them out. CarriersRules.Vendor_Id is the key behind the CarriersRules set.
        /// </summary>
        public virtual ICollection<CarriersRules> CarriersRules { get; set; }
        public virtual ICollection<ExceptionClasses> ExceptionClasses { get; set; }
        public virtual ICollection<IncludedExcludedVendors> IncludedExcludedVendors { get; set; }
        public virtual ICollection<PreferenceVendors> PreferenceVendors { get; set; }
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<ConfiguredVendors> ConfiguredVendors { get; set; }
        public virtual ICollection<VendorSupported> VendorSupported { get; set; }
        #endregion
    }
}
