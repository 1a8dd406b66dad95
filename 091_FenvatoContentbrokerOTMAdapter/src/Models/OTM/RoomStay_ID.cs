namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/hospitality/v3")]
    [System.Xml.Serialization.XmlRootAttribute("RoomStayID", Namespace = "http://www.fenvato.com/schema/catalog/hospitality/v3", IsNullable = false)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Fenvato.Contentbroker.OTM.Adapter.Models.OTM.RoomStay))]
    public partial class RoomStay_ID
    {
        public Identifier Identifier { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
        public string id { get; set; }
    }
}
