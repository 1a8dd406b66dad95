/*
 * Credentials that add a pseudo city code and an agent sign-on to BaseCredentials, through three
 * constructor forms.
 */
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.ContentBroker.Models.Rail;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public class RCSCredentials : BaseCredentials, IRCSCredentials
    {
        public RCSCredentials()
        {
            PseudoCityCode = string.Empty;
            AgentSignOn = string.Empty;
        }

        /// <summary>
        /// Leaves PseudoCityCode and AgentSignOn null, while the parameterless constructor sets
        /// both to empty strings.
        /// </summary>
        public RCSCredentials(string userName, string password, string endpoint) :
            base(userName, password, endpoint)
        { }

        public RCSCredentials(string userName, string password, string endpoint, string pseudoCityCode, string agentSignOn) :
            base(userName, password, endpoint)
        {
            this.PseudoCityCode = pseudoCityCode;
            this.AgentSignOn = agentSignOn;
        }

        public string PseudoCityCode { get; set; }
        public string AgentSignOn { get; set; }
    }
}
