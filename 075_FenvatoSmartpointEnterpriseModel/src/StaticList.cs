using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Platform static list data
    /// </summary>
    [DataContract]
    [Serializable()]
    public class StaticList : BaseEntityAggregate
    {
        /// <summary>
        /// Entity Name
        /// </summary>
        [DataMember]
        [MaxLength(100)]
        public string Name { get; set; }

        /// <summary>
        ///  Entity description
        /// </summary>
        [DataMember]
        [MaxLength(500)]
        public string Description { get; set; }

    }
}
