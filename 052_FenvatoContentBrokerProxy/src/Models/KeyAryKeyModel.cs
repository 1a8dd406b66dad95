/*
 * One entry of KeyAryModel.Keys, holding segment and passenger references, the passenger type, an
 * id and a value.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class KeyAryKeyModel
    {
        public string AirSegmentReference { get; set; }
        public string PassengerReference { get; set; }
        public string PassengerType { get; set; }
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
