namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/hospitality/v3")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/hospitality/v3", IsNullable = false)]
    public partial class RoomStay : RoomStay_ID
    {
        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
        public NextSteps NextSteps { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
        public Result Result { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint { get; set; }
    }
}
