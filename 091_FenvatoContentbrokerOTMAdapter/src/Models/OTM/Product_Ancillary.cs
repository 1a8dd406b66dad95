namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5")]
    [System.Xml.Serialization.XmlRootAttribute("ProductAncillary", Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    public partial class Product_Ancillary : Product
    {
        [System.Xml.Serialization.XmlElementAttribute("Ancillary", typeof(Ancillary))]
        [System.Xml.Serialization.XmlElementAttribute("AncillaryID", typeof(Ancillary_ID))]
        public Ancillary_ID[] Items { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("Segment", typeof(Segment))]
        [System.Xml.Serialization.XmlElementAttribute("SegmentDetail", typeof(Segment_Detail))]
        [System.Xml.Serialization.XmlElementAttribute("SegmentID", typeof(Segment_ID))]
        public Segment_ID[] Items1 { get; set; }

        [System.Xml.Serialization.XmlElementAttribute("SeatAvailability")]
        public SeatAvailability[] SeatAvailability { get; set; }

        [System.Xml.Serialization.XmlElementAttribute(Namespace = "http://www.opentravel.org/OTM/Common/v0")]
        public ExtensionPoint ExtensionPoint_Custom { get; set; }
    }
}
