/*
 * Maps a service to an endpoint string and an environment id, and can tie that endpoint to one
 * customer.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
    [Serializable]
    public class ServiceEndpoint : BaseEntity
    {
        /// <summary>
        /// An empty string passes validation, and only null is rejected.
        /// </summary>
        [DataMember]
        [Required(AllowEmptyStrings = true)]
        public string Endpoint { get; set; }

        [DataMember]
        public string EnvironmentId { get; set; }

        [DataMember]
        public long ServiceIdFky { get; set; }

        /// <summary>
        /// Nullable, so an endpoint may have no customer, while ServiceIdFky above is required.
        /// </summary>
        [DataMember]
        public long? CustomerIdFky { get; set; }        

        [ForeignKey("ServiceIdFky")]
        public virtual Service Service { get; set; }

        [ForeignKey("CustomerIdFky")]
        public virtual Customer Customer { get; set; }
    }
}
