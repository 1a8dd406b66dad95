/*
 * Maps one ticket record whose JSON keys are camelCase. It holds the ticket number, any
 * conjunction ticket numbers, the rerouting type and reason, the original issue details and
 * payment form, a check inhibitor type and the coupon references.
 */
using Newtonsoft.Json;

namespace Fenvato.Hcp.ApiClientEnhanced.Models
{
    public class HcpApiTicket
    {
        [JsonProperty(PropertyName = "conjunctionTicketNbr")]
        public HcpApiConjunctionTicketNbr[] ConjunctionTicketNbr { get; set; }

        [JsonProperty(PropertyName = "ticketNumber")]
        public string TicketNumber { get; set; }

        [JsonProperty(PropertyName = "reroutingType")]
        public string ReroutingType { get; set; }

        [JsonProperty(PropertyName = "reasonForReroute")]
        public string ReasonForReroute { get; set; }

        [JsonProperty(PropertyName = "originalTicketNumber")]
        public string OriginalTicketNumber { get; set; }

        [JsonProperty(PropertyName = "originalIssuePlace")]
        public string OriginalIssuePlace { get; set; }

        [JsonProperty(PropertyName = "originalIssueDate")]
        public string OriginalIssueDate { get; set; }

        [JsonProperty(PropertyName = "originalIssueIATA")]
        public string OriginalIssueIata { get; set; }

        [JsonProperty(PropertyName = "originalPaymentForm")]
        public string OriginalPaymentForm { get; set; }

        [JsonProperty(PropertyName = "checkInhibitorType")]
        public string CheckInhibitorType { get; set; }

        /// <summary>
        /// Coupon references come as a plain string array. An absent key leaves it null rather than
        /// empty, so loops over it need a null check.
        /// </summary>
        [JsonProperty(PropertyName = "couponRPHs")]
        public string[] CouponRphs { get; set; }
    }
}
