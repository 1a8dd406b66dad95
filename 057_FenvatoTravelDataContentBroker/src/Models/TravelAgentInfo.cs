/*
 * Reads the agent login, password, IATA number and identifier from named children of the passed
 * element, using the shared extension helpers.
 */
using System.Xml.Linq;

namespace Fenvato.TravelData.ContentBroker.Models
{
    using Fenvato.Smartpoint.Enterprise.Helpers;
    public class TravelAgentInfo
    {
        public TravelAgentInfo(XElement xmlTravelAgentInfo)
        {
            // The XML names carry an Agent prefix that the properties drop. For example,
            // AgentLogin fills Login.
            this.Login = xmlTravelAgentInfo.GetStringValueFromElement("AgentLogin");
            this.Password = xmlTravelAgentInfo.GetStringValueFromElement("AgentPassword");
            this.IataNumber = xmlTravelAgentInfo.GetStringValueFromElement("AgentIataNumber");
            this.Identifier = xmlTravelAgentInfo.GetStringValueFromElement("AgentIdentifier");
        }

        public string Login { get; set; }

        public string Password { get; set; }

        public string IataNumber { get; set; }

        public string Identifier { get; set; }
    }
}
