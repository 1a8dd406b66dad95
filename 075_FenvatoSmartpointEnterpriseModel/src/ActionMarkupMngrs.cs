/*
 * Holds the settings of a markup action: a required description, a fare type, and three text
 * filters on fare basis, tour code and account code. Each filter is a condition plus a text of at
 * most 50 characters, and a PNR marking reference of up to 500 characters follows them. It links
 * many-to-many to rules and fare ranges.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums.SsSfNhc;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{    
    [Serializable]
    [DataContract]
    public class ActionMarkupMngrs : BaseEntityAggregate
    {
        #region Properties
        [DataMember]
        [Required]
        public string Description { get; set; }
        [DataMember]
        public eFareTypes FareType { get; set; }        

        /// <summary>
        /// Each condition only has meaning together with the text after it; this class does not
        /// check that a text is present when a condition is set.
        /// </summary>
        [DataMember]
        public eFilterTextConditions FareBasisCondition { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string FareBasisText { get; set; }

        [DataMember]
        public eFilterTextConditions TourCodeCondition { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string TourCodeText { get; set; }

        [DataMember]
        public eFilterTextConditions AccountCodeCondition { get; set; }
        [DataMember]
        [MaxLength(50)]
        public string AccountCodeText { get; set; }

        [DataMember]
        [MaxLength(500)]
        public string PnrMarkingID { get; set; }
        #endregion

        public ActionMarkupMngrs()
        {
            // Both collections are created up front so callers can add to them without a null
            // check. FareRanges.ActionMarkupMngrs is the other side of the second one.
            this.Rules = new HashSet<Rules>();
            this.FareRanges = new HashSet<FareRanges>();
        }
        #region Navigation properties
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<FareRanges> FareRanges { get; set; }
        #endregion
    }
}
