/*
 * Request models for commercial card calls: shopping cards for a route, start date and passenger
 * birth date; booking a chosen shop result; and retrieving cards either by card reference and
 * birth date or by name and birth date. BookCardsRequest pairs a BasedOnCard, which holds a type
 * and a reference, with a SelectedShopResult built from response-model types such as CardVendor
 * and CardFareDetails. CardsRequest carries one BookCardsDetailsModel together with a tenant
 * identifier. The classes hold no logic, and dates are plain strings, so their formats are fixed
 * by whichever code fills them.
 */
using System.Collections.Generic;
using Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.ResponseModels;

namespace Fenvato.Smartpoint.Enterprise.LocalModels.CommercialCardsModels.RequestModels
{
    public class BasedOnCard
    {
        public CardType CardType { get; set; }
        public string ReferenceNumber { get; set; }

    }

    /// <summary>
    /// Gives derived models a numeric Id; only BookCardsDetailsModel inherits it here.
    /// </summary>
    public class BaseEntityModel
    {
        public long Id { get; set; }
    }

    public class BookCardsDetailsModel : BaseEntityModel
    {
        public string VendorLocator { get; set; }
        /// <summary>
        /// Unlike BasedOnCard and SelectedShopResult, which use the CardType class, the card type
        /// here is a plain string.
        /// </summary>
        public string CardType { get; set; }
        public string CardNumber { get; set; }
        public string CardHolderFirstName { get; set; }
        public string CardHolderLastName { get; set; }
        /// <summary>
        /// Birth date and purchase date are kept as strings, and nothing in this class checks their
        /// format.
        /// </summary>
        public string CardHolderLastDateOfBirth { get; set; }
        public string PurchaseDate { get; set; }
    }

    public class BookCardsRequest : BaseRequest
    {
        public BasedOnCard BasedOnCard { get; set; }
        public SelectedShopResult SelectedShopResult { get; set; }

    }

    public class CardsRequest : BaseRequest
    {
        public string TenantIdentifier { get; set; }
        public BookCardsDetailsModel Cards { get; set; }

    }

    /// <summary>
    /// Carries the same VendorCode, Version and Lang fields as SearchCriteriaCommercialCardsModel,
    /// plus a Category field.
    /// </summary>
    public class RailRestServiceRequest
    {
        public string Category { get; set; }
        public string VendorCode { get; set; }
        public string Version { get; set; }
        public string Lang { get; set; }
    }

    public class RetrieveCardDetailsRequest : BaseRequest
    {
        public string CardReferenceNumber { get; set; }
        public string DateOfBirth { get; set; }
    }
    public class RequestShopCommercialCardsDomainModel : BaseRequest
    {
        public string PrimaryLangID { get; set; }
        public string Origin { get; set; }
        public string Destination { get; set; }
        public string ValidFrom { get; set; }
        public string PassengerBirthDate { get; set; }
        /// <summary>
        /// Has the same string-to-string shape as SelectedShopResult.DiscountCards, and Cards sits
        /// alongside it as a typed list.
        /// </summary>
        public Dictionary<string, string> DiscountCards { get; set; }
        public List<Card> Cards { get; set; }
    }

    public class RetrieveCardsRequest : BaseRequest
    {
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string DateOfBirth { get; set; }
    }
    public class SearchCriteriaCommercialCardsModel
    {
        public string VendorCode { get; set; }
        public string Version { get; set; }
        public string Lang { get; set; }
    }

    public class SelectedShopResult
    {
        public CardVendor Vendor { get; set; }
        public CardOrigin Origin { get; set; }
        public CardDestination Destination { get; set; }
        public string ValidFrom { get; set; }
        public string ExpirationDate { get; set; }
        public string Equipment { get; set; }
        public string ClassCode { get; set; }
        public CardType Type { get; set; }
        public string ReferenceNumber { get; set; }
        public string PaymentType { get; set; }
        public CardFareDetails FareDetails { get; set; }
        public PassengerDetails PassengerDetails { get; set; }
        public CardMetada Metadata { get; set; }
        public Dictionary<string, string> DiscountCards { get; set; }

    }
}
