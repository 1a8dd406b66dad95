// Types of the OTM catalog model that the adapters and the other model classes use and no
// other model file defines. Written from their callers: only the members they use.
namespace Fenvato.Contentbroker.OTM.Adapter.Models.OTM
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Address
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Address1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Address_Detail
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Address_Detail1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AirPreference : AirPreference_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AirPrice_Detail))]
    public partial class AirPrice
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.fenvato.com/schema/catalog/air/v5")]
    public partial class AirPrice_Detail : AirPrice
    {
        /// <summary>
        /// XmlAttribute puts requestedPTC on the price element itself rather than in a child, and a
        /// null string is left out of the output.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string requestedPTC { get; set; }
        /// <summary>
        /// quantity is kept as text, so nothing here checks that it parses as a number.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string quantity { get; set; }
        /// <summary>
        /// ptc is a separate attribute next to requestedPTC; the serializer does not link the two.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ptc { get; set; }
        /// <summary>
        /// Amount is written as a child element named after the property, with Amount1 supplying
        /// its content; null leaves the element out.
        /// </summary>
        public Amount1 Amount { get; set; }
        /// <summary>
        /// XmlElement on an array makes each entry a repeated FareInfoAirSubGrp element directly
        /// under the price, with no wrapping array element; a null array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FareInfoAirSubGrp")]
        public FareInfoAir_Detail[] FareInfoAirSubGrp { get; set; }
        /// <summary>
        /// Extra child content rides in ExtensionPoint.Any; null leaves the element out.
        /// </summary>
        public ExtensionPoint ExtensionPoint_Summary { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AirlineCodeWithContext
    {
        /// <summary>
        /// airlineName and codeContext are attributes, while Value is the element's text, so one
        /// element carries the code as text and its context in attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string airlineName { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string codeContext { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AirlineSpecificCriteria
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AirportOrCity
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Amount
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AncillaryDescription
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Ancillary_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ApplicationLevel
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BookingClassPref
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Code
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Company_Name
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ConnectionModifier
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Currency
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Currency1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CurrencyAmount
    {
        /// <summary>
        /// code and minorUnit are attributes around a decimal text value; minorUnit stays a string
        /// and is not applied to Value here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string minorUnit { get; set; }
        /// <summary>
        /// XmlText on a decimal means the element text must parse as an xsd decimal when read,
        /// otherwise deserialization throws.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CurrencyAmount1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CustomerLoyalty1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DateOrDateWindows
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DiscountCode
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EmailUse
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ErrorWarning
    {
        /// <summary>
        /// StatusCode and Message have no XML attributes, so each becomes a child element named
        /// after the property; as an int, StatusCode is always written, as 0 when unset.
        /// </summary>
        public int StatusCode { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Each pair becomes a repeated NameValuePair child carrying id and name attributes and a
        /// text value.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NameValuePair")]
        public NameValuePair[] NameValuePair { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ErrorWarning1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ErrorWarning_Detail
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ErrorWarning_Detail1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ExtensionPoint
    {
        /// <summary>
        /// XmlAnyElement collects every child element that no other member maps, and since
        /// ExtensionPoint has no other members, all of its children land here; on write they go
        /// back out unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FareInfoAir_Detail
    {
        /// <summary>
        /// origin and destination are plain string attributes; no format is enforced here.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string origin { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string destination { get; set; }
        /// <summary>
        /// Bool attributes with no Specified flag are always written, so an unset netFareInd or
        /// promotionalFareInd appears as false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool netFareInd { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool promotionalFareInd { get; set; }
        /// <summary>
        /// The string attributes from fareBasisCode through fareTariffCode are each omitted when
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareBasisCode { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareCategoryCode { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareFamily { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string key { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareRuleCode { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareTypeCode { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fareTariffCode { get; set; }
        /// <summary>
        /// effectiveDate has no DataType, so it is written as a full xsd dateTime with its time of
        /// day, unlike SearchCriteriaSegment.departureDate; it is always written, and an unset
        /// value gives DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime effectiveDate { get; set; }
        /// <summary>
        /// FilingAirline nests an AirlineCodeWithContext: the code as text and its context in
        /// attributes.
        /// </summary>
        public AirlineCodeWithContext FilingAirline { get; set; }
        /// <summary>
        /// The rule text sits three levels down, under TextParagraph, then FormattedText, then
        /// Value.
        /// </summary>
        public FareRuleDescription_Detail FareRuleDescriptionSubGrp { get; set; }
        public ExtensionPoint ExtensionPoint_Summary { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Fees2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FlightOnTimePerformance
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FlightSpecificCriteria
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_AgencyAccount
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_AgencyAccount1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_AgencyAccount2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_BSP
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_BSP1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_BSP2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_BankAccount
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_BankAccount2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Cash
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_DirectBill
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_DirectBill2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_ID1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_ID2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_LoyaltyRedemption
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_LoyaltyRedemption2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_MiscChargeOrder
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_MiscChargeOrder2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_PaymentCard
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_PaymentCard2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Ticket
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Ticket1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Ticket2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Voucher
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FormOfPayment_Voucher2 : FormOfPayment2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Identifier
    {
        /// <summary>
        /// The identifier is the element's text alone; no attributes are mapped.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Identifier1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IntendedLoad
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class IntermediateStop
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NameValuePair1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NextStep
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NextSteps1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    public partial class Offers : Offers_ID
    {
        /// <summary>
        /// Two XmlElement attributes on one array let it hold Offer and OfferID entries mixed, in
        /// document order. On read, the element name picks the type. On write, the runtime type
        /// picks the name. Offer must be assignable to Offer_ID for this mapping to build.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Offer", typeof(Offer))]
        [System.Xml.Serialization.XmlElementAttribute("OfferID", typeof(Offer_ID))]
        public Offer_ID[] Items { get; set; }
        /// <summary>
        /// Items1 mixes the two ReferenceList subtypes in the same way, under the element names
        /// ReferenceListSegment and ReferenceListTraveler.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ReferenceListSegment", typeof(ReferenceList_Segment))]
        [System.Xml.Serialization.XmlElementAttribute("ReferenceListTraveler", typeof(ReferenceList_Traveler))]
        public ReferenceList[] Items1 { get; set; }
        /// <summary>
        /// Result carries the error entries of the reply.
        /// </summary>
        public Result Result { get; set; }
        /// <summary>
        /// The element name follows the property name, so this extension is ExtensionPoint_Summary,
        /// while the query below uses ExtensionPoint.
        /// </summary>
        public ExtensionPoint ExtensionPoint_Summary { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.fenvato.com/schema/catalog/v5", IsNullable = false)]
    public partial class OffersSearchQuery
    {
        /// <summary>
        /// Each array entry becomes one PassengerCriteria element in array order, with no wrapper
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PassengerCriteria")]
        public PassengerCriteria[] PassengerCriteria { get; set; }
        /// <summary>
        /// A single element whose text is the pseudo-city value.
        /// </summary>
        public PseudoCityInfo PseudoCityInfo { get; set; }
        /// <summary>
        /// One SearchCriteriaSegment element for each entry, written in array order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SearchCriteriaSegment")]
        public SearchCriteriaSegment[] SearchCriteriaSegment { get; set; }
        /// <summary>
        /// Element names come from the properties, so these are written as SearchModifiersAirSubGrp
        /// and PricingModifiersAirSubGrp, not under their type names.
        /// </summary>
        public SearchModifiersAir SearchModifiersAirSubGrp { get; set; }
        public PricingModifiersAir PricingModifiersAirSubGrp { get; set; }
        public ExtensionPoint ExtensionPoint { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Offers_Detail : Offers
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PassengerCriteria
    {
        /// <summary>
        /// age and number are kept as strings with no numeric check, and Value is the element text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string age { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string number { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentCard1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentCard2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentCardType
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentCard_Detail2
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PaymentMethodType
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Person
    {
        /// <summary>
        /// id is written as an attribute of the Person element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        /// <summary>
        /// Item is typed object but mapped only to TravelType under the element name TravelType;
        /// any other type in it makes serialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TravelType", typeof(TravelType))]
        public object Item { get; set; }
        public PersonName PersonName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PersonName
    {
        /// <summary>
        /// Given and Surname are child elements named after the properties, and null ones are
        /// omitted.
        /// </summary>
        public string Given { get; set; }
        public string Surname { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Privacy
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Privacy1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProfileType
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Profile_UniversalProfile : Profile
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Promotion
    {
        /// <summary>
        /// code, providerCode and supplierCode are three separate optional attributes, each omitted
        /// when null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string providerCode { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string supplierCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PromotionalCode
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ProviderLocator
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RateHostIndicator
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReferenceList_Segment : ReferenceList
    {
        /// <summary>
        /// Items is object[] but maps only Segment elements; an entry of any other type makes
        /// serialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Segment", typeof(Segment))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ReferenceList_Traveler : ReferenceList
    {
        /// <summary>
        /// The same rule holds here for Person: only Person entries can be serialized.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Person", typeof(Person))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Remark1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Result
    {
        /// <summary>
        /// Every Error child is read as an ErrorWarning; no other element type is mapped into
        /// Items.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Error", typeof(ErrorWarning))]
        public object[] Items { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Result1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SearchCriteriaSegment
    {
        /// <summary>
        /// DataType date writes only the date part and drops the time of day, which travels
        /// separately in departureTime.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "date")]
        public System.DateTime departureDate { get; set; }
        /// <summary>
        /// DataType time writes only the time of day and drops the date part; as a value type it is
        /// always written, so an unset time goes out as midnight.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "time")]
        public System.DateTime departureTime { get; set; }
        /// <summary>
        /// From and To share the FromTo type and differ only in their element names.
        /// </summary>
        public FromTo From { get; set; }
        public FromTo To { get; set; }
        /// <summary>
        /// Element name GeneralSearchModifiersAirSubGrp comes from the property, not the type.
        /// </summary>
        public GeneralSearchModifiersAir_Detail GeneralSearchModifiersAirSubGrp { get; set; }
        public ExtensionPoint ExtensionPoint { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Seating_Air : Seating
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Seating_Rail : Seating
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ServicesOffered
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SignatureOnFile
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SpecialEquipment
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SpecialEquipment1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SpecifiedAirline
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Status_Fenvato
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Status_Fenvato1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Status_Provider
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Status_Provider1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SupplierLocator
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Telephone
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Telephone1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Telephone_Detail
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Telephone_Detail1
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextFormatted
    {
        /// <summary>
        /// Only the element text is mapped.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextParagraph
    {
        /// <summary>
        /// Each entry is a repeated FormattedText child, read back in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("FormattedText")]
        public TextFormatted[] FormattedText { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TextTitleAndDescription
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ThreeDomainSecurity
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TicketFulfillmentPreference
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TimeRange
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Transport
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TravelOrganization
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TravelOrganization_AgentMembers
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TravelOrganization_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VehicleDateLocation
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VehicleMakeModel
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VehicleRentalFacility_PolicyText : VehicleRentalFacility
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VehicleRentalPolicy_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class VehicleTravelCriteria
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Vehicle_ID
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReferenceList_Segment))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReferenceList_Traveler))]
    public partial class ReferenceList
    {
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NextStepMethods
    {
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class NameValuePair
    {
        /// <summary>
        /// id and name are attributes and Value is the element text.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id { get; set; }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Amount1
    {
        /// <summary>
        /// Base and Total are both CurrencyAmount elements: code and minorUnit attributes around a
        /// decimal text.
        /// </summary>
        public CurrencyAmount Base { get; set; }
        public CurrencyAmount Total { get; set; }
        /// <summary>
        /// The property is named Item but is written under the element name Taxes because of the
        /// XmlElement name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Taxes")]
        public Taxes1 Item { get; set; }
        public ExtensionPoint ExtensionPoint { get; set; }
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Taxes1
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string code { get; set; }
        /// <summary>
        /// totalTaxes is a decimal attribute whose output depends on the flag below.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal totalTaxes { get; set; }
        /// <summary>
        /// XmlSerializer's Specified pattern applies here: totalTaxes is written only while this
        /// flag is true, and reading sets it true when the attribute is present. Setting totalTaxes
        /// to 12.50 with the flag left false writes no totalTaxes attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalTaxesSpecified { get; set; }
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class FareRuleDescription_Detail
    {
        /// <summary>
        /// Each paragraph is a repeated TextParagraph child with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TextParagraph")]
        public TextParagraph[] TextParagraph { get; set; }
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class PseudoCityInfo
    {
        /// <summary>
        /// The pseudo-city value is the element text.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class TravelType
    {
        /// <summary>
        /// passengerTypeCode is written as an attribute of the TravelType element and omitted when
        /// null.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string passengerTypeCode { get; set; }
    }
}
