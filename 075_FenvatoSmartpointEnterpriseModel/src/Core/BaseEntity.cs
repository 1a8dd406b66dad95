/*
 * Root abstract entity that gives each derived model a long Id, marked as both database key and
 * data member.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model.Core
{
    [Serializable]
    [DataContract]
    public abstract class BaseEntity : IBaseEntity
    {
        [DataMember, Key]
        public long Id { get; set; }
    }
}
