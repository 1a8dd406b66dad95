/*
 * Describes one advertisement as an XML element for XmlSerializer: nearly every property carries
 * XmlAttribute, so it is written as an attribute of the element rather than as a child. Most
 * values are strings, so codes, rates and times pass through unparsed. Dates are typed DateTime
 * and use the serializer's rules for that type.
 */
using System;
using System.Xml.Serialization;

namespace Fenvato.TravelData.Advertisement
{
    public class AdInfo
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string LineId { get; set; }

        [XmlAttribute]
        public string Content { get; set; }

        [XmlAttribute]
        public string RequestType { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string VendorType { get; set; }

        [XmlAttribute]
        public string TransType { get; set; }

        [XmlAttribute]
        public DateTime PromoDate { get; set; }

        /// <summary>
        /// By XmlSerializer's naming convention, PromoDate is written only when PromoDateSpecified
        /// is true, and reading a PromoDate attribute sets the flag to true.
        /// </summary>
        [XmlAttribute]
        public bool PromoDateSpecified { get; set; }

        /// <summary>
        /// PromoMonth and PromoDay are strings here, unlike the enum-typed fields on
        /// AdDataInfoType, so moving values between the two types needs an explicit conversion.
        /// </summary>
        [XmlAttribute]
        public string PromoMonth { get; set; }

        [XmlAttribute]
        public string PromoDay { get; set; }

        [XmlAttribute]
        public string Vendor { get; set; }

        [XmlAttribute]
        public string ClassOfService { get; set; }

        [XmlAttribute]
        public string NoInParty { get; set; }

        [XmlAttribute]
        public string OrgCity { get; set; }

        [XmlAttribute]
        public string DesCity { get; set; }

        [XmlAttribute]
        public string AdSize { get; set; }

        [XmlAttribute]
        public string Position { get; set; }

        [XmlAttribute]
        public string CancelUrl { get; set; }

        [XmlAttribute]
        public string ClickUrl { get; set; }

        [XmlAttribute]
        public string BookUrl { get; set; }

        [XmlAttribute]
        public string ExtUrl { get; set; }

        [XmlAttribute]
        public string ParamStyle { get; set; }

        [XmlAttribute]
        public string NatAcct { get; set; }

        [XmlAttribute]
        public string MnaAcct { get; set; }

        [XmlAttribute]
        public string Rac { get; set; }

        [XmlAttribute]
        public string RateCode { get; set; }

        [XmlAttribute]
        public string FlightNumber { get; set; }

        [XmlAttribute]
        public string Airline { get; set; }

        [XmlAttribute]
        public string VehicleCode { get; set; }

        [XmlAttribute]
        public string PropertyCode { get; set; }

        [XmlAttribute]
        public string ChainCode { get; set; }

        /// <summary>
        /// StartDate and EndDate have no Specified companion, so they are always serialized; an
        /// unset date is written as DateTime.MinValue.
        /// </summary>
        [XmlAttribute]
        public DateTime StartDate { get; set; }

        [XmlAttribute]
        public DateTime EndDate { get; set; }

        [XmlAttribute]
        public string Origin { get; set; }

        [XmlAttribute]
        public string Destination { get; set; }

        [XmlAttribute]
        public string BookVendorTypeFlag { get; set; }

        [XmlAttribute]
        public string CarPickupTime { get; set; }

        /// <summary>
        /// CarDropTime, AdRcbCarrier, AdRcbButtonText and BannerClickUrl lack XmlAttribute, so
        /// XmlSerializer emits them as child elements, not attributes; adding the attribute would
        /// change the XML shape.
        /// </summary>
        public string CarDropTime { get; set; }

        public string AdRcbCarrier { get; set; }

        public string AdRcbButtonText { get; set; }

        public string BannerClickUrl { get; set; }

        [XmlAttribute]
        public string Rate { get; set; }

        [XmlAttribute]
        public string CurrencyCode { get; set; }

        [XmlAttribute]
        public string Status { get; set; }

        [XmlAttribute]
        public string RateCategory { get; set; }
    }
}
