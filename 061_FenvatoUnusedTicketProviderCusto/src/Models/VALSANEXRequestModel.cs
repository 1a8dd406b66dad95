using System.ComponentModel.DataAnnotations;
using Fenvato.UnusedTicketGateway.Models;
using Fenvato.UnusedTicketProvider.Custom.Properties;

namespace Fenvato.UnusedTicketProvider.Custom.Models
{
    /// <summary>
    /// Plain input for a VALSANEX lookup. CD and SP share names with RequestData members. Every
    /// field except FlagType is text, so page number and amount must already be strings.
    /// </summary>
    public class VALSANEXRequestModel
    {
        public string CD { get; set; }
        public string SP { get; set; }
        public string AgentID { get; set; }
        public string PNRLocator { get; set; }
        public string CustomerID { get; set; }
        public string TravelerName { get; set; }
        public string OBTID { get; set; }
        public string Carrier1 { get; set; }
        public string Carrier2 { get; set; }
        public string Carrier3 { get; set; }
        public string LineOfBusiness { get; set; }
        public string FinishScript { get; set; }
        public string Amount { get; set; }
        public string PageNumber { get; set; }
        public object FlagType { get; set; }
    }
}
