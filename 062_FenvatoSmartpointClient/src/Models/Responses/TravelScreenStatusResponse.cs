/*
 * Maps the TravelScreen_6 response for XmlSerializer: a TSStatus element holding a Status block of
 * flags and counts, and an HtlSellOpts block of stored hotel sell options, all kept as raw
 * strings.
 */
using System.Xml.Serialization;

namespace Fenvato.SmartpointClient.Models.Responses
{
    [XmlRoot(ElementName = "TravelScreen_6")]
    public class TravelScreenStatusResponse
    {
        [XmlElement(ElementName = "TSStatus")]
        public TravelScreenStatusRoot TravelScreenStatusRoot { get; set; }
    }

    [XmlRoot(ElementName = "TSStatus")]
    public class TravelScreenStatusRoot
    {
        /// <summary>
        /// The Status and HtlSellOpts element names come from these XmlElement attributes, not from
        /// the XmlRoot attributes on their classes.
        /// </summary>
        [XmlElement(ElementName = "Status")]
        public TravelScreenStatusDetails TravelScreenStatusDetails { get; set; }

        [XmlElement(ElementName = "HtlSellOpts")]
        public TravelScreenHotelSellOptions TravelScreenHotelSellOptions { get; set; }

    }

    [XmlRoot(ElementName = "Status")]
    public class TravelScreenStatusDetails
    {
        /// <summary>
        /// These properties carry no XmlElement attributes, so each maps to a child element named
        /// exactly like the property; renaming one silently stops it from being filled.
        /// </summary>
        public string TSStatusInd { get; set; }
        public string BAR { get; set; }
        public string PAR { get; set; }
        public string CRS { get; set; }
        public string PCC { get; set; }
        public string LockedInd { get; set; }
        public string AirAvailInd { get; set; }
        public string CarAvailInd { get; set; }
        public string HtlAvailInd { get; set; }
        public string AirSellInd { get; set; }
        public string CarSellInd { get; set; }
        public string HtlSellInd { get; set; }
        public string AirUniversalPtCnt { get; set; }
        public string AirPtPairCnt { get; set; }
        public string CarPtCnt { get; set; }
        public string HtlPtCnt { get; set; }
    }

    [XmlRoot(ElementName = "HtlSellOpts")]
    public class TravelScreenHotelSellOptions
    {
        /// <summary>
        /// Uses the same name-based mapping as the Status block; a child element absent from the
        /// XML leaves its property null.
        /// </summary>
        public string NegotiatedRate { get; set; }
        public string CDAcct { get; set; }
        public string CCV { get; set; }
        public string CCAcct { get; set; }
        public string ExpYear { get; set; }
        public string ExpMonth { get; set; }
        public string SpclInfo { get; set; }
        public string AirV { get; set; }
        public string AirFreqCustAcct { get; set; }
        public string HtlV { get; set; }
        public string HtlFreqCustAcct { get; set; }
    }

}
