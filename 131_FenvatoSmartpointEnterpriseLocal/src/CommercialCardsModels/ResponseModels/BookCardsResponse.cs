/*
 * Shapes for commercial card responses: shop results, booked cards, retrieved card lists and card
 * details, plus a flat rail card record. The types nest rather than act: a shop, book or retrieve
 * response holds small code-and-description objects for vendor, origin, destination, class and
 * card type. ShopCardsResponse also carries fare details and metadata. Most dates, times and many
 * amounts are plain strings, so no type here parses or checks them. Some responses inherit
 * BaseResponse, while BookCardsResponse only holds one as a property. Collections and nested
 * objects stay null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels
{
    /// <summary>
    /// Holds BaseResponse as a property instead of deriving from it, unlike the retrieve and shop
    /// responses, so status fields are read through BaseResponse here.
    /// </summary>
    public class BookCardsResponse
    {
        public BookResults BookResults { get; set; } 
        public BaseResponse BaseResponse { get; set; } 
    }

    /// <summary>
    /// DepartureDateTime, ArrivalDateTime and the other time values are strings that nothing here
    /// parses; Ticketing and FareConditions are null unless assigned.
    /// </summary>
    public class BookResults
    {
        public string BookingStatus { get; set; }
        public string CardReferenceNumber { get; set; }
        public string ReceiptNumber { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public CardFareDetails CardFareDetails { get; set; }
        public PassengerDetails PassengerDetails { get; set; }
        public string DepartureDateTime { get; set; }
        public string ArrivalDateTime { get; set; }
        public string EquipmentDescription { get; set; }
        public string UniqueID { get; set; }
        public string CompanyNameCode { get; set; }
        public string MarketingCompanyShortName { get; set; }
        public string OperatingCompanyShortName { get; set; }
        public string ClassCodeCode { get; set; }
        public List<TicketingResponse> Ticketing { get; set; }
        public string PaymentType { get; set; }
        public string PseudoCityCode { get; set; }
        public List<FareConditions> FareConditions { get; set; }
        public string CardName { get; set; }
        public string VendorLocator { get; set; }
    }
    /// <summary>
    /// Minimal card type and reference pair; RetrieveCardsResponse.CardList is an array of these.
    /// </summary>
    public class Card
    {
        public CardType Type { get; set; }
        public string ReferenceNumber { get; set; }
    }
    public class CardDestination
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
    /// <summary>
    /// TotalAmount is a decimal, unlike the string amounts in RailCommercialCard; ReductionLevel
    /// reads 0 when never set, and a null CardRenewal differs from false.
    /// </summary>
    public class CardFareDetails
    {
        public string FareRules { get; set; }
        public decimal TotalAmount { get; set; }
        public string CurrencyCode { get; set; }
        public string FulfilmentTypeCode { get; set; }
        public int ReductionLevel { get; set; }
        public string PassengerTypeCode { get; set; }
        public bool? CardRenewal { get; set; }
    }
    /// <summary>
    /// Name kept as spelled; its four strings reach callers through ShopCardsResponse.Metadata.
    /// </summary>
    public class CardMetada
    {
        public string JourneyData { get; set; }
        public string PriceInfoData { get; set; }
        public string OfferData { get; set; }
        public string SessionInfos { get; set; }
    }
    /// <summary>
    /// Same fields as ShopCardsResponse except FareDetails and Metadata, and it does not derive
    /// from BaseResponse; RetrieveCardDetailsResponse wraps it.
    /// </summary>
    public class CardsDetailResponse
    {
        public CardVendor Vendor { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public string Equipment { get; set; }
        public CardType Type { get; set; }
        public string ReferenceNumber { get; set; }
        public string CompanyShortName { get; set; }
        public ClassCode ClassCode { get; set; }
    }
    /// <summary>
    /// CardOrigin, CardDestination and CardVendor share the Code and Description shape but are
    /// separate types, so a value of one must be copied field by field into another.
    /// </summary>
    public class CardOrigin
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
    public class CardsResponse
    {
        /// <summary>
        /// The fully qualified name selects the RequestModels type, not the Reporting.Models class
        /// with the same short name.
        /// </summary>
        public List<Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.RequestModels.BookCardsDetailsModel> Cards { get; set; }
    }
    public class CardVendor
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }
    public class ClassCode
    {
        public string Code { get; set; }
        public string Class { get; set; }
    }
    /// <summary>
    /// BaseResponse members appear once for the whole shop and again on each ShopCardsResponse,
    /// because that class also derives from BaseResponse.
    /// </summary>
    public class CommercialCardsShopResponseDomainModel : BaseResponse
    {
        public List<ShopCardsResponse> ShopResults { get; set; }
    }
    /// <summary>
    /// Every field is a string, including EffectiveDate, ExpireDate and Quantity, so no date or
    /// number check happens in this type.
    /// </summary>
    public class DiscountCode
    {
        public string Code { get; set; }
        public string CodeContext { get; set; }
        public string Description { get; set; }
        public string ModifyStatus { get; set; }
        public string Operation { get; set; }
        public string Reference { get; set; }
        public string URI { get; set; }
        public string EffectiveDate { get; set; }
        public string ExpireDate { get; set; }
        public string Quantity { get; set; }
    }
    public class FareConditions
    {
        public string Value { get; set; }
    }
    /// <summary>
    /// Marked Serializable; amounts such as Total, FeesAmount and RefundedAmount are strings, and
    /// AdditionalInfo holds a raw XML element.
    /// </summary>
    [Serializable]
    public class RailCommercialCard
    {
        public string NameOnCard { get; set; }
        public string FirstNameOnCard { get; set; }
        public string CardHolderType { get; set; }
        public string CardHolderDateOfBirth { get; set; }
        public string CardHolderEmail { get; set; }
        public string CardTypeCode { get; set; }
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        public string FromZone { get; set; }
        public string FromZoneCode { get; set; }
        public string ToZone { get; set; }
        public string ToZoneCode { get; set; }
        public string ValidFrom { get; set; }
        public string ValidTo { get; set; }
        public string Description { get; set; }
        public string ApplicableTo { get; set; }
        public string VendorBookingID { get; set; }
        public string CardStatus { get; set; }
        public string VendorCode { get; set; }
        public string OperatingCode { get; set; }
        public string Marketingcode { get; set; }
        public string BookingCode { get; set; }
        public string TrafficType { get; set; }
        public string FormOfPayment { get; set; }
        public string FulfilmentType { get; set; }
        public string TicketNumber { get; set; }
        public string TicketAgencyNumber { get; set; }
        public string Total { get; set; }
        public string CurrencyCode { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceTicketAgencyNumber { get; set; }
        public string VendorPCC { get; set; }
        public string FeesAmount { get; set; }
        public string RefundedAmount { get; set; }
        public string AddressLine { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string Telephone { get; set; }
        public string CountryCode { get; set; }
        public string CorporateCardReferenceNumber { get; set; }
        public string DiscountCardReferenceNumber { get; set; }
        public System.Xml.XmlElement AdditionalInfo { get; set; }
    }
    public class RetrieveCardDetailsResponse : BaseResponse
    {
        public CardsDetailResponse CardDetails { get; set; }         
        public PassengerDetails PassengerDetails { get; set; }
    }
    public class RetrieveCardsResponse : BaseResponse
    {
        /// <summary>
        /// Array stays null, not empty, when no cards have been assigned.
        /// </summary>
        public Card[] CardList { get; set; }         
    }
    public class ShopCardsResponse : BaseResponse
    {
        public CardVendor Vendor { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public string Equipment { get; set; }
        public ClassCode ClassCode { get; set; }
        public string CompanyShortName { get; set; }
        public CardType Type { get; set; }
        public CardFareDetails FareDetails { get; set; }
        public CardMetada Metadata { get; set; }
        public string ReferenceNumber { get; set; }
    }
    public class TicketingResponse
    {
        public string TicketNumber { get; set; }
        public string TicketingSequenceNumber { get; set; }
        public string FareRefNumber { get; set; }
        public string TrafficType { get; set; }
    }
    /// <summary>
    /// Code and description pair shared by Card, CardsDetailResponse and ShopCardsResponse.
    /// </summary>
    public class CardType
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }   
    /// <summary>
    /// CardsAry is a list of object, so its element shape is fixed only by whoever fills it; a null
    /// IsEligible differs from false.
    /// </summary>
    public class CorporateCard
    {
        public List<object> CardsAry { get; set; }
        public bool Checked { get; set; }
        public string IssuerCode { get; set; }
        public bool CardNumberRequired { get; set; }
        public List<string> PtcAllowed { get; set; }
        public string DiscountCode { get; set; }
        public string DiscountName { get; set; }
        public bool EligibleForPurchasingCard { get; set; }
        public string DiscountFamily { get; set; }
        public bool? IsEligible { get; set; }
    }
}
