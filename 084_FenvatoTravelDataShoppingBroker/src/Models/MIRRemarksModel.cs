/*
 * Carries one remark setting: a code, its length kept as text, an enabled flag and a keyword.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models
{
    public class MIRRemarksModel
    {
        public MIRRemarksModel() { }

        public string Code { get; set; }
        public string Length { get; set; }
        public bool Enabled { get; set; }
        public string Keyword { get; set; }
    }
}
