using System;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel rate kept in the trip quote. Two trip quotes are equal when they are for the same
    /// hotel, dates and rate plan.
    /// </summary>
    public class TripQuote
    {
        public HotelInfo Hotel { get; set; }
        public RateInfo RateInfo { get; set; }
        public DateTime CheckinDate { get; set; }
        public DateTime CheckoutDate { get; set; }
        public string RatePlanType { get; set; }
        public string[] AdditionalDescriptions { get; set; }
        public string[] Descriptions { get; set; }
        public string CreditCardDescription { get; set; }
        public string Bed { get; set; }
        public string Meal { get; set; }
        public string View { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as TripQuote;
            return other != null
                && Equals(Hotel?.HotelIdentifier, other.Hotel?.HotelIdentifier)
                && CheckinDate == other.CheckinDate
                && CheckoutDate == other.CheckoutDate
                && RatePlanType == other.RatePlanType;
        }

        public override int GetHashCode()
        {
            return (Hotel?.HotelIdentifier?.GetHashCode() ?? 0) ^ CheckinDate.GetHashCode() ^ CheckoutDate.GetHashCode() ^ (RatePlanType?.GetHashCode() ?? 0);
        }
    }
}
