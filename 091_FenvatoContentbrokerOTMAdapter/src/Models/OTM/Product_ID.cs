namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProductID", Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Ancillary))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Hospitality))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Transport))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.Product_Vehicle))]
    public partial class Product_ID
    {
        public Identifier Identifier { get; set; }

        public SupplierLocator SupplierLocator { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "IDREF")]
        public string @ref { get; set; }
    }
}
