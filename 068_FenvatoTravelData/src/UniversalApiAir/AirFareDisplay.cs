/*
 * Defines the XML shape of an air fare display request. AirFareDisplayReq extends BaseReq with
 * ordered child elements and route attributes, and FareType, IncludeAddlBookingCodeInfo and
 * FareBasis map some of those child elements. XmlSerializer drives all of it: Order fixes the
 * element sequence, and named array elements repeat with no wrapper. Members without their own
 * namespace stay in the air schema namespace.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Fenvato.TravelData.UniversalApiAir
{
  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirFareDisplayReq : BaseReq
  {
    /// <summary>
    /// Each array item becomes one FareType element directly under the request, and a null array
    /// writes none. The Order values 0 to 10 fix the element sequence when writing and are expected
    /// in that sequence when reading.
    /// </summary>
    [XmlElement("FareType", Order = 0)]
    public FareType[] FareType { get; set; }
     
    [XmlElement("PassengerType", Order = 1)]
    public typePassengerType[] PassengerType { get; set; }
     
    [XmlElement("BookingCode", Order = 2)]
    public BookingCode[] BookingCode { get; set; }
     
    [XmlElement(Order = 3)]
    public IncludeAddlBookingCodeInfo IncludeAddlBookingCodeInfo { get; set; }
     
    [XmlElement(Order = 4)]
    public FareBasis FareBasis { get; set; }
     
    /// <summary>
    /// Carrier, AccountCode and PointOfSale override the namespace, so these elements go out in the
    /// common schema namespace while their siblings stay in the air namespace.
    /// </summary>
    [XmlElement("Carrier", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 5)]
    public Carrier[] Carrier { get; set; }
     
    [XmlElement("AccountCode", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 6)]
    public AccountCode[] AccountCode { get; set; }
     
    [XmlElement(Order = 7)]
    public ContractCode ContractCode { get; set; }
     
    [XmlElement(Order = 8)]
    public AirFareDisplayModifiers AirFareDisplayModifiers { get; set; }
     
    [XmlElement("PointOfSale", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 9)]
    public PointOfSale[] PointOfSale { get; set; }
     
    [XmlElement(Order = 10)]
    public AirFareDisplayRuleKey AirFareDisplayRuleKey { get; set; }
     
    [XmlAttribute]
    public string Origin { get; set; }
     
    [XmlAttribute]
    public string Destination { get; set; }
     
    [XmlAttribute]
    public string ProviderCode { get; set; }
     
    [XmlAttribute]
    public typeMileOrRouteBasedFare IncludeMileRouteInformation { get; set; }

    /// <summary>
    /// XmlSerializer writes IncludeMileRouteInformation only when this is true, and sets it to true
    /// when the attribute is read. Leaving it false drops the attribute even if a value was
    /// assigned.
    /// </summary>
    [XmlIgnore]
    public bool IncludeMileRouteInformationSpecified { get; set; }
     
    [XmlAttribute]
    public bool UnSaleableFaresOnly { get; set; }

    /// <summary>
    /// Set this to true to send UnSaleableFaresOnly at all, including an explicit false. Otherwise
    /// the attribute is left out whatever its value.
    /// </summary>
    [XmlIgnore]
    public bool UnSaleableFaresOnlySpecified { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class FareType
  {
    [XmlAttribute]
    public string Code { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class IncludeAddlBookingCodeInfo
  {
    [XmlAttribute]
    public typeCarrierCode Type { get; set; }
     
    [XmlAttribute]
    public string SecondaryCarrier { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class FareBasis
  {
    [XmlAttribute]
    public string Code { get; set; }
     
    [XmlAttribute]
    public string SegmentRef { get; set; }
  }
}
