/*
 * Converts travel-data enum values, times and dates into the short uppercase text codes printed in
 * the hotel availability terminal lines. Each method is a standalone static lookup with no shared
 * state. Values a method does not list fall back to an empty string, a blank or the miles code,
 * depending on the method. The date and time helpers build fixed-width pieces, such as a two-digit
 * day followed by an English month abbreviation.
 */
using System;
using Fenvato.TravelData;
using System.Globalization;
using System.Windows;

namespace Fenvato.Smartpoint.Plugins.HotelAvailability
{
    public static class Common
    {

        /// <summary>
        /// Maps each of the eight headings to its one- or two-letter abbreviation. Any other
        /// heading value keeps the initial empty string, so callers get "" rather than an
        /// exception.
        /// </summary>
        public static string GetCompassPoint(CompassHeading heading)
        {
            string compassPoint = string.Empty;
            switch (heading)
            {
                case CompassHeading.North:
                    compassPoint = "N";
                    break;
                case CompassHeading.Northeast:
                    compassPoint = "NE";
                    break;
                case CompassHeading.East:
                    compassPoint = "E";
                    break;
                case CompassHeading.Southeast:
                    compassPoint = "SE";
                    break;
                case CompassHeading.South:
                    compassPoint = "S";
                    break;
                case CompassHeading.Southwest:
                    compassPoint = "SW";
                    break;
                case CompassHeading.West:
                    compassPoint = "W";
                    break;
                case CompassHeading.Northwest:
                    compassPoint = "NW";
                    break;
            }
            return compassPoint;
        }

        /// <summary>
        /// Returns "K" only for kilometers. Unknown, Miles and any unlisted value all give "M",
        /// which matches the initial assignment.
        /// </summary>
        public static string GetDistanceUnit(DistanceUnit distanceUnit)
        {
            string unit = "M";
            switch (distanceUnit)
            {
                case DistanceUnit.Kilometers:
                    unit = "K";
                    break;
                case DistanceUnit.Unknown:
                case DistanceUnit.Miles:
                default:
                    unit = "M";
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Two-letter counterpart of GetDistanceUnit: "KM" for kilometers, otherwise "ML",
        /// including for Unknown and any unlisted value.
        /// </summary>
        public static string GetFullDistanceUnit(DistanceUnit distanceUnit)
        {
            string unit = "ML";
            switch (distanceUnit)
            {
                case DistanceUnit.Kilometers:
                    unit = "KM";
                    break;
                case DistanceUnit.Unknown:
                case DistanceUnit.Miles:
                default:
                    unit = "ML";
                    break;
            }
            return unit;
        }

        /// <summary>
        /// Translates the card issuer into a two-letter code. Unknown and any issuer not listed
        /// return an empty string.
        /// </summary>
        internal static string GetCreditCardCode(CreditCardIssuer cardType)
        {
            string code = "";
            switch (cardType)
            {
                case CreditCardIssuer.AmericanExpress:
                    code = "AX";
                    break;
                case CreditCardIssuer.AirPlus:
                    code = "TP";
                    break;
                case CreditCardIssuer.DinersClub:
                    code = "DC";
                    break;
                case CreditCardIssuer.Discover:
                    code = "DS";
                    break;
                case CreditCardIssuer.Jcb:
                    code = "JC";
                    break;
                case CreditCardIssuer.MasterCard:
                    code = "MC";
                    break;
                case CreditCardIssuer.MasterCardAccessEuroCard:
                        code = "CA";
                        break;
                case CreditCardIssuer.VisaCard:
                    code = "VI";
                    break;
                case CreditCardIssuer.Unknown:
                    code = "";
                    break;
            }
            return code;
        }

        /// <summary>
        /// Builds an HHMM string from only the hour and minute components. For example, 9 h 5 min
        /// gives "0905". Days and seconds are dropped, so 1 day 2 h 30 min gives "0230".
        /// </summary>
        internal static string formatedTime(TimeSpan date)
        {
            int hours = date.Hours;             
            return hours.ToString("00") + date.Minutes.ToString("00");
        }

        internal static string formatedDate(DateTime date)
        {
            // The day is zero-padded and the month abbreviation comes from the en-US culture, so
            // it does not follow the user's locale. For example, 7 March gives "07" + "Mar"
            // upper-cased, which is "07MAR".
            string formatedDate = date.Day.ToString("00") + date.ToString("MMM", new CultureInfo("en-US")).ToUpper(); 
            return formatedDate;
        }


        /// <summary>
        /// Returns the uppercase text printed for a meal plan. Unknown and any plan not listed map
        /// to an empty string.
        /// </summary>
        internal static string GetMealPlanDescription(HotelMealPlan mealPlan)
        {
            string mealPlanDescription;
            switch (mealPlan)
            {
                case HotelMealPlan.Unknown:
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
            // The code is upper-cased before matching, so "k" and "K" both give "KING SIZE".
            // Anything other than K, Q, D or T returns an empty string, and a null bedType throws
            // at ToUpper.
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
        /// Returns one character so the column width stays fixed: "!" for Participant, "#" for
        /// EnhancedParticipant, and a space for NonParticipant or any other value.
        /// </summary>
        internal static string SetBestAvailableRateParticipant(BestAvailableRateParticipantType type)
        {
            string initialParticipant = string.Empty;

            switch (type)
            {
                case BestAvailableRateParticipantType.Participant:
                    initialParticipant = "!";
                    break;
                case BestAvailableRateParticipantType.EnhancedParticipant:
                    initialParticipant = "#";
                    break;
                case BestAvailableRateParticipantType.NonParticipant:
                default:
                    initialParticipant = " ";
                    break;
            } 

            return initialParticipant;
        }

    }
}
