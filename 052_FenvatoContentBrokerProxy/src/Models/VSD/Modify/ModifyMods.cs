/*
 * XmlSerializer classes for a booking change. ModifyMods carries BookingRef and a list of
 * Operation; each Operation has Type, Direction and a list of Segment, given by type, origin,
 * destination and departure time. Every scalar value is written as an attribute.
 */
namespace Fenvato.ContentBrokerProxy.Models.VSD.Modify
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// This Segment is separate from VSD.Segment; XmlRoot applies only when a Segment is serialized
    /// on its own.
    /// </summary>
    [XmlRoot(ElementName = "Segment", Namespace = "SegmentModify")]
    public class Segment
    {
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "OriginLocationCode")]
        public string OriginLocationCode { get; set; }
        [XmlAttribute(AttributeName = "DestinationLocationCode")]
        public string DestinationLocationCode { get; set; }
        [XmlAttribute(AttributeName = "DepartureDateTime")]
        public string DepartureDateTime { get; set; }
    }

    [XmlRoot(ElementName = "Operation")]
    public class Operation
    {
        public Operation()
        {
            this.Segment = new List<Segment>();
        }

        /// <summary>
        /// XmlElement on a list writes each item as a repeated Segment element with no wrapper,
        /// placed in the SegmentModify namespace.
        /// </summary>
        [XmlElement(ElementName = "Segment", Namespace = "SegmentModify")]
        public List<Segment> Segment { get; set; }
        [XmlAttribute(AttributeName = "Type")]
        public string Type { get; set; }
        [XmlAttribute(AttributeName = "Direction")]
        public string Direction { get; set; }
    }

    [XmlRoot(ElementName = "ModifyMods")]
    public class ModifyMods
    {
        public ModifyMods()
        {
            this.Operation = new List<Operation>();
        }

        [XmlElement(ElementName = "Operation")]
        public List<Operation> Operation { get; set; }
        [XmlAttribute(AttributeName = "BookingRef")]
        public string BookingRef { get; set; }
    }
}
