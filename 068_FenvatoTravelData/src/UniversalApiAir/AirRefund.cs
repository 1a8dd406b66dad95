/*
 * Maps air refund quote and refund messages to XML. AirRefundQuoteReq names tickets by ticket or
 * TCR number, and AirRefundQuoteRsp returns AirRefundBundle and TCRRefundBundle entries.
 * AirRefundReq carries those same bundle types, so a quoted bundle can be placed in a refund
 * request unchanged. AirRefundRsp answers with ETR, TCR and failure entries. AirRefundModifiers
 * and the bundle classes are shared by quote and refund messages, so editing one changes both.
 * XmlSerializer handles every class, with Order fixing element sequence and common-schema elements
 * marked by their own namespace.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Fenvato.TravelData.UniversalApiAir
{
  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundQuoteReq : BaseReq
  {
    /// <summary>
    /// Ticket numbers are plain strings, each written as its own TicketNumber element in the common
    /// namespace. TCRNumber items use the air namespace. Either array may be null, which writes no
    /// elements.
    /// </summary>
    [XmlElement("TicketNumber", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 0)]
    public string[] TicketNumber { get; set; }
     
    [XmlElement("TCRNumber", Order = 1)]
    public string[] TCRNumber { get; set; }
     
    [XmlElement(Order = 2)]
    public AirRefundModifiers AirRefundModifiers { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundModifiers
  {
    /// <summary>
    /// RefundDate is a string, so the serializer passes it through as text without date parsing or
    /// formatting. A null value omits the attribute.
    /// </summary>
    [XmlAttribute]
    public string RefundDate { get; set; }
     
    [XmlAttribute]
    public string AccountCode { get; set; }
     
    [XmlAttribute]
    public string TicketDesignator { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundQuoteRsp : BaseRsp
  {
    [XmlElement("AirRefundBundle", Order = 0)]
    public AirRefundBundle[] AirRefundBundle { get; set; }
     
    [XmlElement("TCRRefundBundle", Order = 1)]
    public TCRRefundBundle[] TCRRefundBundle { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundBundle
  {
    [XmlElement(Order = 0)]
    public AirRefundInfo AirRefundInfo { get; set; }
     
    [XmlElement(Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 1)]
    public Name Name { get; set; }
     
    [XmlElement("TaxInfo", Order = 2)]
    public TaxInfo[] TaxInfo { get; set; }
     
    [XmlElement(Order = 3)]
    public WaiverCode WaiverCode { get; set; }
     
    [XmlAttribute]
    public string TicketNumber { get; set; }
     
    /// <summary>
    /// RefundType has no Specified companion, so it is always written. An unassigned value goes out
    /// as the enum member whose value is zero.
    /// </summary>
    [XmlAttribute]
    public AirRefundBundleRefundType RefundType { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundInfo
  {
    /// <summary>
    /// Amounts are kept as strings, so their number and currency text travels exactly as received.
    /// Callers have to parse these values before doing any arithmetic.
    /// </summary>
    [XmlAttribute]
    public string RefundAmount { get; set; }
     
    [XmlAttribute]
    public string RefundFee { get; set; }
     
    [XmlAttribute]
    public string ForfeitAmount { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class TCRRefundBundle
  {
    [XmlElement(Order = 0)]
    public AirRefundInfo AirRefundInfo { get; set; }
     
    [XmlElement(Order = 1)]
    public WaiverCode WaiverCode { get; set; }
     
    /// <summary>
    /// AirSegment, FeeInfo and HostToken repeat once per item with no wrapper element. HostToken
    /// alone is in the common namespace.
    /// </summary>
    [XmlElement("AirSegment", Order = 2)]
    public AirSegment[] AirSegment { get; set; }
     
    [XmlElement("FeeInfo", Order = 3)]
    public FeeInfo[] FeeInfo { get; set; }
     
    [XmlElement("HostToken", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 4)]
    public HostToken[] HostToken { get; set; }
     
    [XmlAttribute]
    public string TCRNumber { get; set; }
     
    [XmlAttribute]
    public TCRRefundBundleRefundType RefundType { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundReq : BaseReq
  {
    [XmlElement("AirRefundBundle", Order = 0)]
    public AirRefundBundle[] AirRefundBundle { get; set; }
     
    [XmlElement("TCRRefundBundle", Order = 1)]
    public TCRRefundBundle[] TCRRefundBundle { get; set; }
     
    [XmlElement(Order = 2)]
    public AirRefundModifiers AirRefundModifiers { get; set; }
     
    [XmlElement("Commission", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 3)]
    public Commission[] Commission { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class AirRefundRsp : BaseRsp
  {
    [XmlElement("ETR", Order = 0)]
    public ETR[] ETR { get; set; }
     
    [XmlElement("TCR", Order = 1)]
    public TCR[] TCR { get; set; }
     
    /// <summary>
    /// Each failure is a separate RefundFailureInfo element of the shared typeTicketFailureInfo
    /// type. Because ETR, TCR and failure entries are independent arrays, one response can hold any
    /// mix of them.
    /// </summary>
    [XmlElement("RefundFailureInfo", Order = 2)]
    public typeTicketFailureInfo[] RefundFailureInfo { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class TCR
  {
    /// <summary>
    /// FormOfPayment, Payment and BookingTraveler come from the common schema namespace.
    /// PassengerTicketNumber links a ticket number to a traveler only through the
    /// BookingTravelerRef string, which nothing here checks.
    /// </summary>
    [XmlElement("FormOfPayment", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 0)]
    public FormOfPayment[] FormOfPayment { get; set; }
     
    [XmlElement("Payment", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 1)]
    public Payment[] Payment { get; set; }
     
    [XmlElement("BookingTraveler", Namespace = "http://www.fenvato.com/schema/common_v8_0", Order = 2)]
    public BookingTraveler[] BookingTraveler { get; set; }
     
    [XmlElement("PassengerTicketNumber", Order = 3)]
    public PassengerTicketNumber[] PassengerTicketNumber { get; set; }
     
    [XmlAttribute]
    public string TCRNumber { get; set; }
     
    [XmlAttribute]
    public typeTCRStatus Status { get; set; }
     
    [XmlAttribute]
    public string ModifiedDate { get; set; }
     
    [XmlAttribute]
    public string ConfirmedDate { get; set; }
     
    /// <summary>
    /// BasePrice, Taxes and Fees are text like the refund amounts, so no totals are computed or
    /// validated here.
    /// </summary>
    [XmlAttribute]
    public string BasePrice { get; set; }
     
    [XmlAttribute]
    public string Taxes { get; set; }
     
    [XmlAttribute]
    public string Fees { get; set; }
     
    /// <summary>
    /// The four bool flags have no Specified companions. Each one is always written, and an
    /// attribute absent from the input reads as false.
    /// </summary>
    [XmlAttribute]
    public bool Refundable { get; set; }
     
    [XmlAttribute]
    public bool Exchangeable { get; set; }
     
    [XmlAttribute]
    public bool Voidable { get; set; }
     
    [XmlAttribute]
    public bool Modifiable { get; set; }
  }

  [System.Serializable()]
  [DesignerCategory("code")]
  [XmlType(AnonymousType = true, Namespace = "http://www.fenvato.com/schema/air_v11_0")]
  public class PassengerTicketNumber
  {
    [XmlAttribute]
    public string TicketNumber { get; set; }
     
    [XmlAttribute]
    public string BookingTravelerRef { get; set; }
  }
}
