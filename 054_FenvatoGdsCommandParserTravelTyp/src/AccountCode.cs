/*
 * Plain holder for one account code, with its rule id, carrier code, Pcc and a code-only flag.
 */
namespace Fenvato.GdsCommandParser.TravelTypes
{
    public class AccountCode
    {
        public string AccountCd { get; set; }
        public bool IsAccountCdOnly { get; set; }
        public string RuleId { get; set; }
        public string CarrierCode { get; set; }
        public string Pcc { get; set; }
    }
}
