/*
 * Holds a fare range with a fixed markup amount and a markup percentage, and links many-to-many to
 * markup actions and tax markups.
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
    public class FareRanges : BaseEntityAggregate
    {
        /// <summary>
        /// Both collections start empty. ActionMarkupMngrs.FareRanges and TaxMarkups.FareRanges are
        /// their reverse sides.
        /// </summary>
        public FareRanges()
        {
            this.ActionMarkupMngrs = new HashSet<ActionMarkupMngrs>();
            this.TaxMarkups = new HashSet<TaxMarkups>();
        }

        #region Properties
        /// <summary>
        /// FareFrom and FareTo are doubles. This class does not check that FareFrom stays at or
        /// below FareTo, and it declares no inclusive or exclusive ends.
        /// </summary>
        [DataMember]
        public double FareFrom { get; set; }
        [DataMember]
        public double FareTo { get; set; }
        [DataMember]
        public double MarkupAmount { get; set; }
        [DataMember]
        public double MarkupPercent { get; set; }
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Description { get; set; }

        #endregion

        #region Navigation properties
        public virtual ICollection<ActionMarkupMngrs> ActionMarkupMngrs { get; set; }
        public virtual ICollection<TaxMarkups> TaxMarkups { get; set; }

        #endregion
    }
}
