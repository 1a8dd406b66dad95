/*
 * Extra flight details kept as strings; VSD Segment creates one of these in its constructor.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class AdditionalInformation
    {
        public string Aircraft { get; set; }
        public string OperatedBy { get; set; }
        public string BaggeAllowance { get; set; }
        public string Stepovers { get; set; }
    }
}
