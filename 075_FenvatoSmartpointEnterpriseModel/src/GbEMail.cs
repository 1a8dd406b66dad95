/*
 * Stores mail-sending settings as a contract-serialized aggregate entity: sender, recipients,
 * host, credentials, SSL flag and port. Every string is length-limited for storage and validation.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbEMail : BaseEntityAggregate
    {
        [DataMember]
        [MaxLength(50)]
        public string MailFrom { get; set; }
        
        [DataMember]
        [MaxLength(300)]
        public string MailTo { get; set; }
        
        [DataMember]
        [MaxLength(300)]
        public string Copy { get; set; }
        
        [DataMember]
        [MaxLength(50)]
        public string Host { get; set; }
        
        [DataMember]
        [MaxLength(50)]
        public string UserName { get; set; }
        
        /// <summary>
        /// DataType.Password only tells UI templates to render a masked input.
        /// </summary>
        [DataMember]
        [DataType(DataType.Password)]
        [MaxLength(50)]
        public string Password { get; set; }
        
        [DataMember]
        public bool? SSL { get; set; }
        
        /// <summary>
        /// Port is text of up to 50 characters, so code that connects must parse it into a number.
        /// </summary>
        [DataMember]
        [MaxLength(50)]
        public string Port { get; set; }
        
        [DataMember]
        [MaxLength(50)]
        public String NotifyPerson { get; set; }
        
        /// <summary>
        /// Notify has no DataMember, so it is left out when the entity goes through the data
        /// contract serializer.
        /// </summary>
        public bool? Notify { get; set; }
    }
}
