/*
 * Defines the parts of a rail card offer: vendor, origin, destination, card type and class code,
 * each a code with a description or class text. It also defines fare details with amount,
 * currency, fulfilment type and reduction level, and a metadata holder of four string blobs.
 * CardsDetailResponse groups the descriptive parts with validity dates and a reference number.
 */
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Response;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response
{
    public class CardDestination
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class CardFareDetails
    {
        public string FareRules { get; set; }
        /// <summary>
        /// TotalAmount is a decimal read together with CurrencyCode, since nothing here fixes the
        /// currency.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public string CurrencyCode { get; set; }
        public string FulfilmentTypeCode { get; set; }
        public int ReductionLevel { get; set; }
        public string PassengerTypeCode { get; set; }
        public bool CardRenewal { get; set; }
    }

    public class CardMetada
    {
        public string JourneyData { get; set; }
        public string PriceInfoData { get; set; }
        public string OfferData { get; set; }
        public string SessionInfos { get; set; }
    }

    public class CardOrigin
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Shares the ICardsDetailResponse interface with ShopCardsResponse, which adds fare details
    /// and metadata but not the base response lists this class lacks.
    /// </summary>
    public class CardsDetailResponse :  ICardsDetailResponse
    {
        public CardVendor Vendor { get; set; }
        
        public CardOrigin Origin { get; set; }

        public CardDestination Destination { get; set; }
        
        /// <summary>
        /// ValidFrom and ExpirationDate stay strings, so no date format is enforced or parsed here.
        /// </summary>
        public string ValidFrom { get; set; }
        
        public string ExpirationDate { get; set; }
        
        public string Equipment { get; set; }        
        
        public CardType Type { get; set; }      
        
        public string ReferenceNumber { get; set; }

        public string CompanyShortName { get; set; }

        //Class property is reserved work in C#
        public ClassCode ClassCode { get; set; }
    }

    public class CardType : ICardType
    {
        public string Code { get; set; }
        public string Description { get; set; }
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

}
