/*
 * Carries three strings that XmlSerializer writes as attributes, not child elements, of the
 * enclosing element.
 */
namespace Fenvato.TravelData.SharedServices.Common
{
    public class SessionWorkflowId
    {
        [System.Xml.Serialization.XmlAttribute]
        public string Connection { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string WorkArea { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string WorkflowId { get; set; }
    }
}
