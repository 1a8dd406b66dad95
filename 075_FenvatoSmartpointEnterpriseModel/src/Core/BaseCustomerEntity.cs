/*
 * Abstract entity that ties each row to a customer through a serialized foreign key.
 */
using System;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    [Serializable]
    [DataContract]
    public abstract class BaseCustomerEntity : BaseEntity
    {
        [DataMember] public long CustomerIdFky { get; set; }
    }
}
