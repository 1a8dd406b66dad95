/*
 * Describes a pseudo city code entry with a name, a code of at most four characters, a currency of
 * at most three, a country default flag, a required GDS link and an optional country. It is the
 * hub for booking details, vendor inclusion and preference lists, billing, marking configurations,
 * travel agent info, authorization details and rules. Its Rules collection pairs with
 * Rules.PseudoCityCodes, and under Entity Framework conventions the two collections form a
 * many-to-many relationship.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Model.NonHostContent;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class PseudoCityCodes : BaseEntityAggregate
    {
        /// <summary>
        /// Six of the eight collections start as empty sets, while MarkingConfigurations and
        /// TravelAgentInfos stay null on a new instance until they are assigned or loaded.
        /// </summary>
        public PseudoCityCodes()
        {
            BookingDetails = new HashSet<BookingDetails>();
            IncludedExcludedVendors = new HashSet<IncludedExcludedVendors>();
            LowCostBillings = new HashSet<LowCostBillings>();
            PreferenceVendors = new HashSet<PreferenceVendors>();
            Rules = new HashSet<Rules>();
            AuthorizationDetails = new HashSet<AuthorizationDetails>();
        }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(4)]
        public string Pcc { get; set; }
        [DataMember] public bool DefaultByCountry { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        [MaxLength(3)]
        public string Currency { get; set; }
        [DataMember] public long? Country_Id { get; set; }
        /// <summary>
        /// This key is non-nullable, so every entry needs a GDS row, while Country_Id may be null.
        /// </summary>
        [DataMember] public long GdsIdFKy { get; set; }
        [ForeignKey("GdsIdFKy")] public virtual GDS Gds { get; set; }
        [ForeignKey("Country_Id")] public virtual Countries Country { get; set; }

        public virtual ICollection<MarkingConfiguration> MarkingConfigurations { get; set; }
        public virtual ICollection<BookingDetails> BookingDetails { get; set; }
        public virtual ICollection<IncludedExcludedVendors> IncludedExcludedVendors { get; set; }
        public virtual ICollection<LowCostBillings> LowCostBillings { get; set; }
        public virtual ICollection<PreferenceVendors> PreferenceVendors { get; set; }
        public virtual ICollection<TravelAgentInfos> TravelAgentInfos { get; set; }
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<AuthorizationDetails> AuthorizationDetails { get; set; }
    }
}
