using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Main Preference Vendors Enitity
    /// </summary>
    [Serializable]
    [DataContract]
    public class PreferenceVendors
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember(Name = "Id")]
        [Key]
        public Int64 Id { get; set; }

        /// <summary>
        /// Gets or sets the Enabled.
        /// </summary>
        /// <value>The Enabled.</value>
        [DataMember(Name = "Enabled")]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the EffectiveOnStart.
        /// </summary>
        /// <value>The EffectiveOnStart.</value>
        [DataMember(Name = "EffectiveOnStart")]
        public DateTime EffectiveOnStart { get; set; }

        /// <summary>
        /// Gets or sets the EffectiveOnEnd.
        /// </summary>
        /// <value>The EffectiveOnEnd.</value>
        [DataMember(Name = "EffectiveOnEnd")]
        public DateTime EffectiveOnEnd { get; set; }

        /// <summary>
        /// Gets or sets the IsLowCostCarrier.
        /// </summary>
        /// <value>The IsLowCostCarrier.</value>
        [DataMember(Name = "IsLowCostCarrier")]
        public bool IsLowCostCarrier { get; set; }

        /// <summary>
        /// Gets or sets the Vendor_Id.
        /// </summary>
        /// <value>The Vendor_Id.</value>
        [DataMember(Name = "Vendor_Id")]
        public Int64 Vendor_Id { get; set; }

        /// <summary>
        /// Gets or sets the OriginZone_Id.
        /// </summary>
        /// <value>The OriginZone_Id.</value>
        [DataMember(Name = "OriginZone_Id")]
        public Int64 OriginZone_Id { get; set; }

        /// <summary>
        /// Gets or sets the DestinationZone_Id.
        /// </summary>
        /// <value>The DestinationZone_Id.</value>
        [DataMember(Name = "DestinationZone_Id")]
        public Int64 DestinationZone_Id { get; set; }

        /// <summary>
        /// Gets or sets the PseudoCityCode_Id.
        /// </summary>
        /// <value>The PseudoCityCode_Id.</value>
        [DataMember(Name = "PseudoCityCode_Id")]
        public Int64? PseudoCityCode_Id { get; set; }

        /// <summary>
        /// Gets or sets the PseudoCityCode.
        /// </summary>
        /// <value>The PseudoCityCode.</value>
        [ForeignKey("PseudoCityCode_Id")]
        public virtual PseudoCityCodes PseudoCityCode { get; set; }

        /// <summary>
        /// Gets or sets the Vendor.
        /// </summary>
        /// <value>The Vendor.</value>
        [ForeignKey("Vendor_Id")]
        public virtual Vendors Vendor { get; set; }

        /// <summary>
        /// Gets or sets the OriginZone.
        /// </summary>
        /// <value>The OriginZone.</value>
        [ForeignKey("OriginZone_Id")]
        public virtual Zones OriginZone { get; set; }

        /// <summary>
        /// Gets or sets the DestinationZone.
        /// </summary>
        /// <value>The DestinationZone.</value>
        [ForeignKey("DestinationZone_Id")]
        public virtual Zones DestinationZone { get; set; }
    }
}
