/*
 * Entity Framework entity for a group-booking user, with a user name of up to 50 characters, a
 * password field of up to 30 characters and a nullable Deleted flag that can be true, false or
 * null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    [DataContract]
    [Serializable]
    public class GbUsers : BaseEntity
    {
        [DataMember]
        [MaxLength(50)]
        public string UserName { get; set; }
        
        [DataMember]
        [MaxLength(30)]
        public string Password { get; set; }
        
        [DataMember]
        public bool? Deleted { get; set; }
    }
}
