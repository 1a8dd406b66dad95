/*
 * Names a status of up to 30 characters, which GbGroupEnquiry refers to through Status_Id. Its two
 * collections are the reverse sides for group and sub-group enquiries. They start empty in the
 * constructor and are not serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    [Obsolete("Group Booking functionality will dissapear. Class is marked as obsolete until it can be safely removed.")]
    public class GbStatus : BaseEntity
    {
        public GbStatus()
        {
            GroupEnquiries = new HashSet<GbGroupEnquiry>();
            SubGroupEnquiries = new HashSet<GbSubGroupEnquiry>();
        }
        

        [DataMember]
        [MaxLength(30)]
        public string Name { get; set; }

        public virtual ICollection<GbGroupEnquiry> GroupEnquiries { get; set; }

        public virtual ICollection<GbSubGroupEnquiry> SubGroupEnquiries { get; set; }

    }
}
