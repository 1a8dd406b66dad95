using System;
using Fenvato.TravelData;
using System.Globalization;
using System.Windows;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public static class Common
    {

        /// <summary>
        /// Any heading outside the eight listed gives an empty string.
        /// </summary>
        public static string GetCompassPoint(CompassHeading heading)
        {
            string compassPoint = string.Empty;
            switch (heading)
            {
                case CompassHeading.N:
                    compassPoint = "N";
                    break;
                case CompassHeading.NE:
                    compassPoint = "NE";
                    break;
                case CompassHeading.E:
                    compassPoint = "E";
                    break;
                case CompassHeading.SE:
                    compassPoint = "SE";
                    break;
                case CompassHeading.S:
                    compassPoint = "S";
                    break;
                case CompassHeading.SW:
                    compassPoint = "SW";
                    break;
                case CompassHeading.W:
                    compassPoint = "W";
                    break;
                case CompassHeading.NW:
                    compassPoint = "NW";
                    break;
            }
            return compassPoint;
        }

        /// <summary>
        /// Undefined and unknown units fall back to miles, "M".
        /// </summary>
        public static string GetDistanceUnit(DistanceUnit distanceUnit)
        {
            string unit = "M";
            switch (distanceUnit)
            {
                case DistanceUnit.Kilometers:
                    unit = "K";
                    break;
                case DistanceUnit.Undefined:
                case DistanceUnit.Miles:
                default:
                    unit = "M";
                    break;
            }
            return unit;
        }

        /// <summary>
        /// This is the two-letter form of GetDistanceUnit with the same miles fallback.
        /// </summary>
        public static string GetFullDistanceUnit(DistanceUnit distanceUnit)
        {
            string unit = "ML";
            switch (distanceUnit)
            {
                case DistanceUnit.Kilometers:
                    unit = "KM";
                    break;
                case DistanceUnit.Undefined:
                case DistanceUnit.Miles:
                default:
                    unit = "ML";
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Undefined and any unlisted issuer give an empty code. MasterCard1 maps to "CA", not
        /// "MC".
        /// </summary>
        internal static string GetCreditCardCode(CreditCardIssuer cardType)
        {
            string code = "";
            switch (cardType)
            {
                case CreditCardIssuer.AmericanExpress:
                    code = "AX";
                    break;
                case CreditCardIssuer.TravelPlan:
                    code = "TP";
                    break;
                case CreditCardIssuer.DinersClub:
                    code = "DC";
                    break;
                case CreditCardIssuer.Discover:
                    code = "DS";
                    break;
                case CreditCardIssuer.JCB:
                    code = "JC";
                    break;
                case CreditCardIssuer.MasterCard:
                    code = "MC";
                    break;
                case CreditCardIssuer.MasterCard1:
                        code = "CA";
                        break;
                case CreditCardIssuer.Visa:
                    code = "VI";
                    break;
                case CreditCardIssuer.Undefined:
                    code = "";
                    break;
            }
            return code;
        }

        /// <summary>
        /// Only hours and minutes are used, so days are dropped, as in 1.02:05 giving "0205". A
        /// negative span gives minus signs in both parts.
        /// </summary>
        internal static string formatedTime(TimeSpan date)
        {
            int hours = date.Hours;             
            return hours.ToString("00") + date.Minutes.ToString("00");
        }

        /// <summary>
        /// The month name uses the en-US culture so the result does not depend on the machine
        /// locale. For example 5 March gives "05MAR".
        /// </summary>
        internal static string formatedDate(DateTime date)
        {
            string formatedDate = date.Day.ToString("00") + date.ToString("MMM", new CultureInfo("en-US")).ToUpper(); 
            return formatedDate;
        }


        internal static string GetMealPlanDescription(HotelMealPlan mealPlan)
        {
            string mealPlanDescription;
            switch (mealPlan)
            {
                case HotelMealPlan.Undefined:
                    mealPlanDescription = string.Empty;
                    break;
                case HotelMealPlan.AllInclusive:
                    mealPlanDescription = "ALL INCLUSIVE";
                    break;
                case HotelMealPlan.American:
                    mealPlanDescription = "AMERICAN";
                    break;
                case HotelMealPlan.BedAndBreakfast:
                    mealPlanDescription = "BED AND BREACKFAST";
                    break;
                case HotelMealPlan.BuffetBreakfast:
                    mealPlanDescription = "BUFFET BREAKFAST";
                    break;
                case HotelMealPlan.CaribbeanBreakfast:
                    mealPlanDescription = "CARIBBEAN BREAKFAST";
                    break;
                case HotelMealPlan.ContinentalPlan:
                    mealPlanDescription = "CONTINNENTAL PLAN";
                    break;
                case HotelMealPlan.EnglishBreakfast:
                    mealPlanDescription = "ENGLISH BREAKFAST";
                    break;
                case HotelMealPlan.EuropeanPlan:
                    mealPlanDescription = "EUROPEAN PLAN";
                    break;
                case HotelMealPlan.FamilyPlan:
                    mealPlanDescription = "FAMILY PLAN";
                    break;
                case HotelMealPlan.FullBoard:
                    mealPlanDescription = "FULL BOARD";
                    break;
                case HotelMealPlan.FullBreakfast:
                    mealPlanDescription = "FULL BREAKFAST";
                    break;
                case HotelMealPlan.HalfBoard:
                    mealPlanDescription = "HALF BOARD";
                    break;
                default:
                    mealPlanDescription = string.Empty;
                    break;
            }
            return mealPlanDescription;
        }

        internal static string GetBedTypeDescription(string bedType)
        {
            string description;
            // ToUpper throws on a null bed type. Codes other than K, Q, D and T give an empty
            // description.
            switch (bedType.ToUpper())
            {
                case "K":
                    description = "KING SIZE";
                    break;
                case "Q":
                    description = "QUEEN SIZE";
                    break;
                case "D":
                    description = "DOUBLE";
                    break;
                case "T":
                    description = "TWIN";
                    break;
                default:
                    description = "";
                    break;

            }

            return description;
        }

        /// <summary>
        /// Ignored and unknown types return a single space rather than an empty string, which keeps
        /// the indicator column one character wide.
        /// </summary>
        internal static string SetBestAvailableRateParticipant(BestAvailableRateParticipantType type)
        {
            string initialParticipant = string.Empty;

            switch (type)
            {
                case BestAvailableRateParticipantType.InProperty:
                    initialParticipant = "!";
                    break;
                case BestAvailableRateParticipantType.Web:
                    initialParticipant = "#";
                    break;
                case BestAvailableRateParticipantType.Ignored:
                default:
                    initialParticipant = " ";
                    break;
            } 

            return initialParticipant;
        }

    }
}
