/*
 * Entity Framework entity for a billing record that ties two locators to a provider and a pseudo
 * city code and groups its LowCostBookings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class LowCostBillings : BaseEntityAggregate
    {

        public LowCostBillings()
        {
            this.LowCostBookings = new HashSet<LowCostBookings>();
        }

        /// <summary>
        /// AllowEmptyStrings true lets an empty locator pass validation, while null still fails.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public String ElsavanLocator { get; set; }

        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public String ProviderLocator { get; set; }

        /// <summary>
        /// Non-nullable keys make Provider and PseudoCityCode required relationships by Entity
        /// Framework convention, so every billing row needs both ids set.
        /// </summary>
        [DataMember]
        public Int64 ProviderIdFky { get; set; }

        [DataMember]
        public Int64 PseudoCityCode_Id { get; set; }

        [ForeignKey("ProviderIdFky")]
        public virtual Provider Provider { get; set; }

        [ForeignKey("PseudoCityCode_Id")]
        public virtual PseudoCityCodes PseudoCityCode { get; set; }

        public virtual ICollection<LowCostBookings> LowCostBookings { get; set; }
    }
}
