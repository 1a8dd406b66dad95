namespace Fenvato.Core.Domain
{
    /// <summary>
    /// The signed-on agent and agency, as read from the host.
    /// </summary>
    public class AgencyInfo
    {
        public string AgencyCurrency { get; set; }
        public string AgencyNumber { get; set; }
        public string AgentCityCode { get; set; }
        public string AgentCountryCode { get; set; }
        public string AgentPcc { get; set; }
        public string CurrentPcc { get; set; }
    }
}
