/*
 * Models low-cost airline bookings as entities: booking headers, passenger rows and a flat
 * per-segment summary record. LowCostBookings owns collections of segments, billings and
 * passengers, and the passenger class keeps a collection of bookings in return, so each side can
 * reach the other. Amounts are stored as given; nothing here computes a total from base fare and
 * tax. Only [DataMember] properties cross data-contract serialization, so the child collections do
 * not travel with a booking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{

    [DataContract]
    [Serializable]
    public class LowCostBookingPaxes : BaseEntityAggregate
    {
        /// <summary>
        /// Starts with an empty set so bookings can be added before saving.
        /// </summary>
        public LowCostBookingPaxes()
        {
            this.LowCostBookings = new HashSet<LowCostBookings>();
        }

        /// <summary>
        /// Required with empty strings allowed: null fails validation but an empty string passes,
        /// and the column is not nullable.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string Ptc { get; set; }

        [DataMember]
        public Int32 Number { get; set; }

        [DataMember]
        public decimal BaseFareAmt { get; set; }

        [DataMember]
        public decimal TaxAmt { get; set; }

        [DataMember]
        public decimal TotalAmt { get; set; }

        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string FirstName { get; set; }

        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string LastName { get; set; }

        [MaxLength(150)]
        [DataMember]
        public string Mail { get; set; }

        [DataMember]
        public DateTime? DateOfBirth { get; set; }

        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string Currency { get; set; }

        public virtual ICollection<LowCostBookings> LowCostBookings { get; set; }
    }


    [Serializable]
    [DataContract]
    public class LowCostBookings : BaseEntityAggregate
    {
        /// <summary>
        /// All three child sets start empty so children can be attached to a new booking without
        /// null checks.
        /// </summary>
        public LowCostBookings()
        {
            this.LowCostSegments = new HashSet<LowCostSegments>();
            this.LowCostBillings = new HashSet<LowCostBillings>();
            this.LowCostBookingPaxes = new HashSet<LowCostBookingPaxes>();
        }

        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string VendorLocator { get; set; }

        [DataMember]
        public decimal TotalBaseFareAmt { get; set; }

        [DataMember]
        public decimal TotalTaxAmt { get; set; }

        [DataMember]
        public decimal TotalAmount { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so it holds DateTime.MinValue if never set.
        /// </summary>
        [DataMember]
        public DateTime DateOfIssue { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// The on-hold date is kept as text rather than a DateTime, and is required like the other
        /// flagged strings.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string OnHoldDateString { get; set; }

        [MaxLength(30)]
        [DataMember]
        public string FulfillmentType { get; set; }

        [MaxLength(30)]
        [DataMember]
        public string PaymentType { get; set; }

        public virtual ICollection<LowCostSegments> LowCostSegments { get; set; }
        public virtual ICollection<LowCostBillings> LowCostBillings { get; set; }
        public virtual ICollection<LowCostBookingPaxes> LowCostBookingPaxes { get; set; }
    }



    /// <summary>
    /// A flat row with no navigation properties, holding locators, totals, route and counts in one
    /// record. Amounts, dates and NumPax are nullable, and ProviderLocator is the only required
    /// string, though it may be empty.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LowCostBookingsBySegmentAndBillingSet : BaseEntityAggregate
    {
        [MaxLength(255)]
        [DataMember]
        public string VendorLocator { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string ElsavanLocator { get; set; }
        [Required(AllowEmptyStrings = true)]
        [MaxLength(255)]
        [DataMember]
        public string ProviderLocator { get; set; }
        [DataMember]
        public decimal? TotalBaseFareAmount { get; set; }
        [DataMember]
        public decimal? TotalTaxAmt { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string AirVendor { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string StartPoint { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string EndPoint { get; set; }
        [DataMember]
        public int? NumPax { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public DateTime? DateOfIssue { get; set; }
        [MaxLength(255)]
        [DataMember]
        public string PCC { get; set; }
    }
}
