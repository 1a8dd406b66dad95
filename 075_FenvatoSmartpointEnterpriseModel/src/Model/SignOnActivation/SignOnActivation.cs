/*
 * Records an Enabled flag for a SignOn under the GDS, ProductKey and FeatureKey strings. None of
 * these properties carries [DataMember], so the data contract includes none of them.
 */
using System;

using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model.Model.SignOnActivation
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class SignOnActivation : BaseEntityAggregate
    {
        public string GDS { get; set; }
        public string SignOn { get; set; }
        public bool Enabled { get; set; }
        public string ProductKey { get; set; }
        public string FeatureKey { get; set; }
    }
}
