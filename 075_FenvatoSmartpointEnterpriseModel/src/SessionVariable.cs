/*
 * Defines a named, typed session variable that a tenant-level aggregate entity can hold. Name and
 * Description are required and capped at 500 characters, and Type is required and capped at 50.
 * RowOrder is optional and nullable. A variable links to many corporate-account session variable
 * entries. That collection is not a DataMember, so it stays out of the data contract.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the SessionVariable Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class SessionVariable : BaseEntityAggregate
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SessionVariable()
        {
            // Creating the set here means a new variable can take corporate-account links right
            // away, before it is saved, without a null check on the collection.
            CorporateAccountSessionVariable = new HashSet<CorporateAccountSessionVariable>();
        }

        /// <summary>
        /// Entity Name
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(500)]
        public string Name { get; set; }

        /// <summary>
        ///  Entity description
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(500)]
        public string Description { get; set; }

        /// <summary>
        ///  Entity Type
        /// </summary>
        [DataMember]
        [Required]
        [MaxLength(50)]
        public string Type { get; set; }

        /// <summary>
        /// rowOrder
        /// </summary>
        [DataMember]
        public int? RowOrder { get; set; }

        /// <summary>
        /// Collection corporateAccountSessionVariable
        /// </summary>
        public virtual ICollection<CorporateAccountSessionVariable> CorporateAccountSessionVariable { get; set; }
    }
}
