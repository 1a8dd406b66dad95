/*
 * Extends base credentials with a pseudo city code and agent sign-on, which only the parameterless
 * constructor sets to empty strings.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Request;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Request
{
    public class RCSCredentials : BaseCredentials, IRCSCredentials
    {
        public RCSCredentials()
        {
            PseudoCityCode = string.Empty;
            AgentSignOn = string.Empty;
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one of this class, so
        /// PseudoCityCode and AgentSignOn stay null, though the base fields still default to empty.
        /// </summary>
        public RCSCredentials(string userName, string password, string endpoint) 
            : base(userName, password, endpoint)
        {
        }

        /// <summary>
        /// Pseudo city code and sign-on are stored as given, so null arguments stay null here,
        /// unlike blank base arguments.
        /// </summary>
        public RCSCredentials(string userName, string password, string endpoint, string pseudoCityCode, string agentSignOn) 
            : base(userName, password, endpoint)
        {
            PseudoCityCode = pseudoCityCode;
            AgentSignOn = agentSignOn;
        }

        public string PseudoCityCode { get; set; }
        
        public string AgentSignOn { get; set; }
    }
}
