using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// A group of account activities of a tenant (see AccountActivityGroupMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class AccountActivityGroup : BaseEntityAggregate
    {
    }
}
