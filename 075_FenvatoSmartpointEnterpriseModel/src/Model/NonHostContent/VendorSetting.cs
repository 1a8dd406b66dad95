/*
 * Entity holding a vendor setting's description, exposed as a data member for data-contract
 * serialization.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorSetting : BaseEntity
    {
        [DataMember]
        public String Description { get; set; }
    }
}
