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
    public partial class Products
    {
        [System.Xml.Serialization.XmlElementAttribute("Product", typeof(Product))]
        [System.Xml.Serialization.XmlElementAttribute("ProductAncillary", typeof(Product_Ancillary))]
        [System.Xml.Serialization.XmlElementAttribute("ProductHospitality", typeof(Product_Hospitality))]
        [System.Xml.Serialization.XmlElementAttribute("ProductID", typeof(Product_ID))]
        [System.Xml.Serialization.XmlElementAttribute("ProductTransport", typeof(Product_Transport))]
        [System.Xml.Serialization.XmlElementAttribute("ProductVehicle", typeof(Product_Vehicle))]
        public Product_ID[] Items { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint { get; set; }
    }
}
