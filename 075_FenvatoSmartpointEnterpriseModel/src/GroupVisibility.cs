using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// A visibility group of a tenant (see GroupVisibilityMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class GroupVisibility : BaseEntityAggregate
    {
    }
}
