using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// A client file line of a group, per tenant (see GroupClientFileLineMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class GroupClientFileLine : BaseEntityAggregate
    {
    }
}
