/*
 * Pairs a Character string with a Mapping string for a GDS, given here as a plain int rather than
 * a foreign key to the GDS entity.
 */
using System;
using System.Runtime.Serialization;
using Fenvato.Smartpoint.Enterprise.Model.Core;

namespace Fenvato.Smartpoint.Enterprise.Model
{
    [DataContract]
	[Serializable]
    public class EmailFieldsMapping : BaseEntityAggregate
    {
        [DataMember]
        public string Character { get; set; }

        [DataMember]
        public string Mapping { get; set; }

        [DataMember]
        public int Gds { get; set; }
    }
}
