/*
 * Holds one informational message for a manual fare, with its number, type, language and text, all
 * kept as strings.
 */
namespace Fenvato.TravelData.ShoppingBroker.Models 
{
    public class ManualFaresInfoMessage
    {
        public string MessageNumber { get; set; }

        public string AppicationNumber { get; set; }

        public string MessageType { get; set; }

        public string Language { get; set; }

        public string Text { get; set; }
    }
}
