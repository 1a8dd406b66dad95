/*
 * Copies a trip quote into its display model field by field, converting the quote's rate, if it
 * has one, through the rate display factory.
 */
using System;
using System.Linq;
using Fenvato.Controls.Factories.Interfaces;
using Fenvato.Controls.Models;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Factories
{
    public class TripQuoteDisplayFactory : ITripQuoteDisplayFactory
    {
        private readonly IRateDisplayInfoFactory rateDisplayInfoFactory;
        public TripQuoteDisplayFactory(IRateDisplayInfoFactory rateDisplayInfoFactory)
        {
            this.rateDisplayInfoFactory = rateDisplayInfoFactory;
        }

        public TripQuoteDisplayModel CreateTripQuoteDisplayModel(TripQuote tripQuote)
        {
            Models.Interfaces.IRateInfoDisplayModel rateInfo = null;

            // The rate is converted as a one-element batch against a HotelInfo holding only an
            // empty amenities list, with null for the last argument. The first result is used, so
            // an empty conversion or a quote without a rate leaves RateInfo null.
            if (tripQuote.RateInfo != null)
            {
                rateInfo = rateDisplayInfoFactory.Convert(new[] { tripQuote.RateInfo }, new HotelInfo
                {
                    HotelAmenities = Enumerable.Empty<HotelAmenityInfo>().ToList()
                }, null).FirstOrDefault();
            }

            return new TripQuoteDisplayModel
            {
                Hotel = tripQuote.Hotel,
                CheckinDate = tripQuote.CheckinDate,
                CheckoutDate = tripQuote.CheckoutDate,
                RatePlanType = tripQuote.RatePlanType,
                AdditionalDescriptions = tripQuote.AdditionalDescriptions,
                CreditCardDescription = tripQuote.CreditCardDescription,
                Descriptions = tripQuote.Descriptions,
                Bed = tripQuote.Bed,
                Meal = tripQuote.Meal,
                View = tripQuote.View,
                RateInfo = rateInfo
            };
        }
    }
}
