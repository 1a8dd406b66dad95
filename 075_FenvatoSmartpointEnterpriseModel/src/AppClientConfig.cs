/*
 * Holds one client configuration entry: an integer Key, a deployment path of up to 100 characters,
 * a value of up to 8000 and a description of up to 4000.
 */
namespace Fenvato.Smartpoint.Enterprise.Model
{
    using Fenvato.Smartpoint.Enterprise.Model.Core;
    using System;
    using System.Runtime.Serialization;
    using System.ComponentModel.DataAnnotations;

    [DataContract]
    [Serializable]
    public class AppClientConfig : BaseEntityAggregate
    {
        [DataMember]
        public int Key { get; set; }

        [DataMember]
        [MaxLength(100)]
        public string DeploymentPath { get; set; }

        [DataMember]
        [MaxLength(8000)]
        public string Value { get; set; }

        [DataMember]
        [MaxLength(4000)]
        public string Description { get; set; }
    }
}
