namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    public partial class Ancillary : Ancillary_ID
    {
        public TextFormatted Text { get; set; }

        public Code GroupCode { get; set; }

        public Code SubGroupCode { get; set; }

        public Code VendorOptionCode { get; set; }

        public AncillaryDescription Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status1), Namespace = "http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail1), Namespace = "http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status), Namespace = "http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail), Namespace = "http://www.fenvato.com/schema/common/v3")]
        public object Item { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "positiveInteger")]
        public string quantity { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string quantityUnit { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool selectedByDefaultInd { get; set; }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool selectedByDefaultIndSpecified { get; set; }
    }
}
