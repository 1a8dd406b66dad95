using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    /// <summary>
    /// An item of a control's source list, per tenant (see ControlSourceItemMap).
    /// </summary>
    [Serializable]
    [DataContract]
    public class ControlSourceItem : BaseEntityAggregate
    {
    }
}
