/*
 * Stores a blocking entry made of a command of up to 80 characters, a pattern of up to 10 and a
 * message of up to 200; validation rejects all three when they are null or empty.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [Serializable]
    [DataContract]
    public class HostEntryBlocker : BaseEntityAggregate
    {
        [DataMember][Required][MaxLength(80)] public string Command { get; set; }
        [DataMember][Required][MaxLength(10)] public string Pattern { get; set; }
        [DataMember][Required][MaxLength(200)] public string Message { get; set; }

    }
}
