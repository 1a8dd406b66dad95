namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Transport))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Vehicle))]
    public partial class Product : Product_ID
    {
        public Company_Name Vendor { get; set; }

        public string Description { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.fenvato.com/schema/common/v3")]
        public NextSteps NextSteps { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status1), Namespace = "http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail1), Namespace = "http://www.fenvato.com/schema/common/v2")]
        [System.Xml.Serialization.XmlElementAttribute("Status", typeof(Status), Namespace = "http://www.fenvato.com/schema/common/v3")]
        [System.Xml.Serialization.XmlElementAttribute("StatusDetail", typeof(Status_Detail), Namespace = "http://www.fenvato.com/schema/common/v3")]
        public object Item { get; set; }

        public AssociatedProducts AssociatedProducts { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Summary { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] systemOfRecord { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string quantityAvailable { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "integer")]
        public string quantityRequested { get; set; }
    }
}
