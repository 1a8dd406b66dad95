/*
 * Holds one travel agent's login, password, IATA number and identifier, tied to a PseudoCityCodes
 * row.
 */
using System;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using System.Runtime.Serialization;

namespace Fenvato.Smartpoint.Enterprise.Model
{
	[Serializable]
    [DataContract]
    public class TravelAgentInfos
    {
        [DataMember]
        [Key]
		public long Id { get; set; }

        [DataMember]
        public string AgentLogin { get; set; }

        [DataMember]
        public string AgentPassword { get; set; }
        
        [DataMember]
        public string AgentIATANumber { get; set; }

        [DataMember]
        public string AgentIdentificator { get; set; }
        
        /// <summary>
        /// This is a non-nullable long, so the PseudoCityCodes relationship is required, and the
        /// [ForeignKey] below names this exact property.
        /// </summary>
        [DataMember]
        public long PseudoCityCode_Id { get; set; }

        [ForeignKey("PseudoCityCode_Id")]
        public virtual PseudoCityCodes PseudoCityCode { get; set; }
    }
}
