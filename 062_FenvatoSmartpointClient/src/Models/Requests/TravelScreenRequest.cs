/*
 * Models the TravelScreen_6 request for XmlSerializer: a TSStatusMods block holding a GetStatus
 * string and an optional GetHtlSellOpts block.
 */
using System.Xml.Serialization;

namespace Fenvato.SmartpointClient.Models.Requests
{
    [XmlRoot(ElementName = "TravelScreen_6")]
    public class TravelScreenRequest
    {
        [XmlElement(ElementName = "TSStatusMods")]
        public TravelScreenStatusMods TravelScreenStatusMods { get; set; }
    }

    [XmlRoot(ElementName = "TSStatusMods")]
    public class TravelScreenStatusMods
    {
        [XmlElement(ElementName = "GetStatus")]
        public string GetStatus { get; set; }
        [XmlElement(ElementName = "GetHtlSellOpts")]
        public TravelScreenGetHotelSellOptions TravelScreenGetHotelSellOptions { get; set; }
    }

    [XmlRoot(ElementName = "GetHtlSellOpts")]
    public class TravelScreenGetHotelSellOptions
    {
        /// <summary>
        /// The C# names differ from the XML names here, so the XmlElement attributes alone decide
        /// the element names Pt, HtlV and HtlPropNum; renaming the properties leaves the XML
        /// unchanged.
        /// </summary>
        [XmlElement(ElementName = "Pt")]
        public string LocationCode { get; set; }
        [XmlElement(ElementName = "HtlV")]
        public string VendorCode { get; set; }
        [XmlElement(ElementName = "HtlPropNum")]
        public string PropertyId { get; set; }
    }
}
