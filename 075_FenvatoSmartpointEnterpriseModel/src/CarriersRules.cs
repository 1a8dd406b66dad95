/*
 * Ties one vendor to one action shopping broker, with a single-character action and a flag.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class CarriersRules : BaseEntity
    {
        #region Properties
        /// <summary>
        /// At most one character long. An empty string passes validation, but null does not.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(1)]
        public string Action { get; set; }
        [DataMember]
        public bool Lcc { get; set; }
        /// <summary>
        /// Both keys are non-nullable longs, so every row must name a broker and a vendor. The
        /// ForeignKey attributes below bind each navigation property to these columns.
        /// </summary>
        [DataMember]
        public long ActionShoppingBroker_Id { get; set; }
        [DataMember]
        public long Vendor_Id { get; set; }

        #endregion
        #region Navigation properties
        [ForeignKey("ActionShoppingBroker_Id")]
        public virtual ActionShoppingBrokers ActionShoppingBroker { get; set; }

        [ForeignKey("Vendor_Id")]
        public virtual Vendors Vendor { get; set; }
        #endregion
    }
}
