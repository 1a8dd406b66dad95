using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System.Collections.Generic;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// Represents the Service Model
    /// </summary>
    [DataContract]
    [Serializable()]
    public class Service : BaseEntity
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public Service()
        {
            // Created empty so a new Service can collect log and endpoint rows before it is saved.
            ActivityLog = new HashSet<ActivityLog>();
            // Endpoint holds a single address string, while this collection holds further
            // ServiceEndpoint rows.
            EndPoints = new HashSet<ServiceEndpoint>();
        }

        /// <summary>
        /// Represents the name of the service 
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Represents the endpoint o the service
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [DataMember]
        public string Endpoint { get; set; }

        /// <summary>
        /// Nullable, so a service can exist without a product.
        /// </summary>
        [DataMember]
        public long? ProductIdFky { get; set; }

        /// <summary>
        /// Marked DataMember, so a loaded Product is serialized along with the service.
        /// </summary>
        [DataMember]
        [ForeignKey("ProductIdFky")]
        public virtual Product Product { get; set; }
        /// <summary>
        /// ICollection svcLog
        /// </summary>
        public virtual ICollection<ActivityLog> ActivityLog { get; set; }

        /// <summary>
        /// ICollection EndPoints
        /// </summary>
        public virtual ICollection<ServiceEndpoint> EndPoints { get; set; }


    }
}
