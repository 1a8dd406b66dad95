/*
 * Holds a markup amount and a markup percentage for one tax, linked many-to-many to fare ranges.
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

    public class TaxMarkups : BaseEntityAggregate
    {
        /// <summary>
        /// FareRanges starts empty. FareRanges.TaxMarkups is its reverse side.
        /// </summary>
        public TaxMarkups()
        {
            this.FareRanges = new HashSet<FareRanges>();
        }
        #region Properties
        [DataMember]
        public double MarkupAmount { get; set; }
        [DataMember]
        public double MarkupPercent { get; set; }
        /// <summary>
        /// Non-nullable, so each tax markup must reference a tax. The ForeignKey attribute binds
        /// the Tax navigation below to it.
        /// </summary>
        [DataMember]
        public long Tax_Id { get; set; }

        #endregion
        #region Navigation Properties
        [ForeignKey("Tax_Id")]
        public virtual Taxes Tax { get; set; }
        public virtual ICollection<FareRanges> FareRanges { get; set; }
        #endregion
    }
}
