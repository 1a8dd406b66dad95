using Fenvato.Core.Services.Statistic.Interfaces;

namespace Fenvato.Core.Services.Statistic.Models
{
    /// <summary>
    /// Hold my current statistic information 
    /// </summary>
    public class StatisticSessionInfo : IStatisticSessionInfo
    {
        /// <summary>
        /// Plain data holder that carries the session details sent with usage statistics; every
        /// property is a free-form string with no validation here.
        /// </summary>
        public string AgencyNumber { get; set; }
        public string AgencyId { get; set; }

        /// <summary>
        /// Agency Size based on a predefined set of boundaries
        /// </summary>
        public string AgencySize { get; set; }

        /// <summary>
        /// Display name of the agency, kept alongside the number and id above so a statistic record
        /// can be read without a lookup.
        /// </summary>
        public string AgencyName { get; set; }
        /// <summary>
        /// Session Id from the GDS host
        /// </summary>
        public string SessionId { get; set; }

        /// <summary>
        /// App Release type = ["int-release", "uat-release", etc...]
        /// </summary>
        public string ReleaseType { get; set; }

        /// <summary>
        /// App Release version
        /// </summary>
        public string ReleaseVersion { get; set; }

        /// <summary>
        /// The name from the signon credentials in the agent profile
        /// </summary>
        public string AgentName { get; set; }

        /// <summary>
        /// The usename from the signon credentials in the agent profile
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The environment i.e. = ["Production", "UAT", etc...]
        /// </summary>
        public string Environment { get; set; }

        /// <summary>
        /// SignOn identifier
        /// </summary>
        public string SignOnIdentifier { get; set; }

        /// <summary>
        /// The current booking pcc 
        /// </summary>
        public string CurrentPcc { get; set; }

        /// <summary>
        /// The agent's PCC Code
        /// </summary>
        public string AgentPcc { get; set; }

        /// <summary>
        /// The agency client Id
        /// </summary>
        public string AgentClientId { get; set; }

        /// <summary>
        /// Users Duty Code. e.g. "*SU*", "*M*", "*O*", etc...
        /// </summary>
        public string AgentDutyCode { get; set; }

        /// <summary>
        /// The users city code
        /// </summary>
        public string AgentCityCode { get; set; }

        /// <summary>
        /// The Gds Host. e.g "1G", "1V", etc...
        /// </summary>
        public string GdsHost { get; set; }

        /// <summary>
        /// Version of the Smartpoint; 
        /// </summary>
        public string SmartpointVersion { get; set; }

        /// <summary>
        /// Statistic is Send from Online or Smartpoint
        /// </summary>
        public string StartedFrom { get; set; }

        /// <summary>
        /// Terminal ID
        /// </summary>
        public string TerminalId { get; set; }
    }
}
