/*
 * Holds a required description and seven yes/no query options, and links to rules, carrier rules
 * and account codes. All seven flags are plain bools, so a flag that was never set reads as false
 * rather than unknown.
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
    public class ActionShoppingBrokers : BaseEntityAggregate
    {
        #region Properties

        [DataMember]
        [Required]
        public string Description { get; set; }

        [DataMember]
        public bool UseForeignPcc { get; set; }

        [DataMember]
        public bool QueryPrivateFares { get; set; }

        [DataMember]
        public bool QueryTourPtc { get; set; }

        [DataMember]
        public bool QueryLcc { get; set; }

        [DataMember]
        public bool QueryNetFares { get; set; }

        [DataMember]
        public bool QueryPublishedFares { get; set; }

        [DataMember]
        public bool QueryOriginalRequest { get; set; }

        #endregion

        #region Navigation Properties
        /// <summary>
        /// None of these has DataMember, so data contract serialization sends only the description
        /// and flags. CarriersRules points back through its ActionShoppingBroker_Id key, and
        /// AccountCodes holds the reverse collection.
        /// </summary>
        public virtual ICollection<Rules> Rules { get; set; }
        public virtual ICollection<CarriersRules> CarriersRules { get; set; }
        public virtual ICollection<AccountCodes> AccountCodes { get; set; }


        #endregion

        /// <summary>
        /// All three collections start empty rather than null, so they can be filled straight away.
        /// </summary>
        public ActionShoppingBrokers()
        {
            this.Rules = new HashSet<Rules>();
            this.CarriersRules = new HashSet<CarriersRules>();
            this.AccountCodes = new HashSet<AccountCodes>();
        }
    }
}
