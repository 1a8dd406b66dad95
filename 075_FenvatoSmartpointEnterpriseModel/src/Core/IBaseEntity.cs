/*
 * Contract that gives every entity a long identifier.
 */
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    public interface IBaseEntity
    {
        [DataMember]
        long Id { get; set; }
    }
}
