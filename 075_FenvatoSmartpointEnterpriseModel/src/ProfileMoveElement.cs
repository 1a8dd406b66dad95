/*
 * Holds a PNR element text for one host value and one corporate account.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using Fenvato.Smartpoint.Enterprise.Utilities;
using Fenvato.Smartpoint.Enterprise.Utilities.Enums;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class ProfileMoveElement : BaseEntityAggregate, IBaseFlow
    {
        #region Properties
        /// <summary>
        /// The three columns share one unique index, in the order PNRElement, Host,
        /// CorporateAccountIdFky. The same element may appear for another host or account, but the
        /// database refuses a second row with all three equal.
        /// </summary>
        [DataMember]
        [Index("IX_PNRElementPerHostPerCA", 1, IsUnique = true)]
        [MaxLength(500)]
        public string PNRElement { get; set; }
        [DataMember]
        [Index("IX_PNRElementPerHostPerCA", 2, IsUnique = true)]
        public int Host { get; set; }
        /// <summary>
        /// Non-nullable, so each element belongs to exactly one corporate account.
        /// </summary>
        [DataMember]
        [Index("IX_PNRElementPerHostPerCA", 3, IsUnique = true)]
        public long CorporateAccountIdFky { get; set; }
        #endregion

        #region Navigation properties

        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }
        #endregion
    }
}
