/*
 * Eight on/off flags, one per button, all false until set; StepModel carries one instance in its
 * Buttons property.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class ButtonsModel
    {
        public bool Back { get; set; }
        public bool Cancel { get; set; }
        public bool Confirmation { get; set; }
        public bool Continue { get; set; }
        public bool Finish { get; set; }
        public bool PriceLock { get; set; }
        public bool Store { get; set; }
        public bool ValidatePrice { get; set; }
    }
}
