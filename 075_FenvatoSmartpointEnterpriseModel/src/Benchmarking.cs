/*
 * Persists a benchmarking setting as a database entity: an automatic flag and an optional link to
 * a CorporateAccount, of which only the scalar columns are data members.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;


namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]

    public class Benchmarking : BaseEntityAggregate, IBaseNullableFlow
    {

        [DataMember]
        public bool ApplyAutomatic { get; set; }

        [DataMember]
        public long? CorporateAccountIdFky { get; set; }


        /// <summary>
        /// The key is nullable, so a row may exist with no account.
        /// </summary>
        [ForeignKey("CorporateAccountIdFky")]
        public virtual CorporateAccount CorporateAccount { get; set; }

    }
}
