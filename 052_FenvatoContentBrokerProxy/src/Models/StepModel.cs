/*
 * One step of a flow: ids, a step type string and its button flags. The STEP_ constants name the
 * step types and belong to the class, not to instances.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class StepModel
    {
        public int Id { get; set; }
        public int ComponentId { get; set; }
        public string Type { get; set; }
        public ButtonsModel Buttons { get; set; }
        public const string STEP_PASSENGER = "PASSENGER";
        public const string STEP_CONTACT = "CONTACT";
        public const string STEP_FINAL_PRICE = "FINAL_PRICE";
        public const string STEP_PRICE_VALIDATION = "PRICE_VALIDATION";
        public const string STEP_CONFIRMATION = "CONFIRMATION";
    };
}
