/*
 * Aggregate entity holding a user and password pair; both properties are data members, so
 * data-contract serialization carries them.
 */
using Fenvato.Smartpoint.Enterprise.Model.Core;
using System;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.NonHostContent
{
    [Serializable]
    [DataContract]
    public class VendorReport : BaseEntityAggregate
    {
        [DataMember]
        public String User { get; set; }
        [DataMember]
        public String Password { get; set; }
    }
}
