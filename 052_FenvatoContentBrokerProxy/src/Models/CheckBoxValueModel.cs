/*
 * Pairs a checkbox's bool state with a string value; nothing keeps the two in step.
 */
namespace Fenvato.ContentBrokerProxy.Models
{
    public class CheckBoxValueModel
    {
        public bool BoleanValue { get; set; }
        public string RealValue { get; set; }
    }
}
