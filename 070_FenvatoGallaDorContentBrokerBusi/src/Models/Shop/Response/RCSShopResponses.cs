/*
 * Defines shop results for rail cards and for journeys. ShopCardResults wraps a list of card
 * offers, each with vendor, route, validity, class, fare details and metadata. ShopResponse is a
 * resource holding fares, journeys, offers and passengers, with typed warning and error
 * collections. Two of its methods, for an outward journey, collect the return journeys and fares
 * from the round-trip offers that contain that journey.
 */
using System.Collections.Generic;
using System.Linq;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Response;
using Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Shop.Response;
using ClassCode = Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Response.ClassCode;

namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Shop.Response
{
    public class ShopCardResults : BaseResponse, IShopCardResults
    {
        /// <summary>
        /// ShopResults is not initialised, so it is null until a caller fills it.
        /// </summary>
        public List<ShopCardsResponse> ShopResults { get; set; }
    } 

    public class ShopCardsResponse : BaseResponse , ICardsDetailResponse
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

    public class ShopResponse
        : Resource, IShopResponse
    {
        /// <summary>
        /// Every collection starts empty, so the Has flags read false and the lookups return
        /// nothing until data is assigned.
        /// </summary>
        public ShopResponse(string id)
            : base(id)
        {
            Fares = new List<Fare>();
            Journeys = new List<Journey>();
            Offers = new List<Offer>();
            Passengers = new List<Passenger>();
            Warnings = new List<WarningMessage>();
            Errors = new List<ErrorMessage>();
        }

        public ShopResponse() : this(string.Empty)
        {
        }

        public IEnumerable<Fare> Fares { get; set; }
        /// <summary>
        /// Each flag is true only for a non-null collection with at least one entry.
        /// </summary>
        public bool HasWarnings => Warnings != null && Warnings.Any();
        public bool HasErrors => Errors != null && Errors.Any();
        public IEnumerable<Journey> Journeys { get; set; }
        public IEnumerable<Offer> Offers { get; set; }
        public IEnumerable<Passenger> Passengers { get; set; }
        /// <summary>
        /// These explicit IBaseResponse lists are separate auto-properties left null. Code that
        /// sees the object as IBaseResponse does not see the typed Warnings and Errors collections
        /// below.
        /// </summary>
        List<string> IBaseResponse.Errors { get; set; }
        List<string> IBaseResponse.Warnings { get; set; }

        public IEnumerable<WarningMessage> Warnings { get; set; }

        public string Status { get; set; }

        public IEnumerable<ErrorMessage> Errors { get; set; }

        public TripType SearchType { get; set; }

        /// <summary>
        /// Rejects a non-outward journey, then flattens the fares of every matching return journey
        /// and removes duplicates by equality.
        /// </summary>
        public virtual IEnumerable<Fare> GetReturnFaresForOutwardJourney(Journey journey)
        {
            if (journey.Direction != Direction.Outward)
                throw new System.ArgumentOutOfRangeException("Journey is not an outward journey");
            return GetReturnJourneysForOutwardJourney(journey).SelectMany(j => j.Fares).Distinct();
        }

        public virtual IEnumerable<Journey> GetReturnJourneysForOutwardJourney(Journey journey)
        {
            if (journey.Direction != Direction.Outward)
                throw new System.ArgumentOutOfRangeException("Journey is not an outward journey");

            // Keeps round-trip offers whose outward journeys contain the given one, then merges
            // their return journeys without repeats. For outward J1, offer A with returns R1,R2
            // and offer B with returns R2,R3 give R1,R2,R3, and a one-way offer adds nothing.
            return (from o in Offers
                    where o.TripType == TripType.RoundTrip
                    select (o as IRoundTripOffer)
                    into rt
                    where rt.OutwardsJourneys.Contains(journey)
                    select rt.ReturnJourneys).SelectMany(rj => rj).Distinct();
        }
    }
}
