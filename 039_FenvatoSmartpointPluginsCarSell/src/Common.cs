/*
 * Builds short upper-case text codes for dates, times, weekdays and car pickup location
 * categories. Month and day names always come from en-US, whatever the current culture, and each
 * method is independent and keeps no state.
 */
using System;
using System.Globalization;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.CarSell
{
    public static class Common
    {
        /// <summary>
        /// Gives a two-digit day followed by the English month abbreviation in capitals: the 5th of
        /// March gives "05MAR".
        /// </summary>
        internal static string formatedDate(DateTime date)
        {
            return (date.Day.ToString("00") + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper());
        }

        /// <summary>
        /// Uses the 24-hour clock with no separator, so 9:07 PM gives "2107".
        /// </summary>
        internal static string formatedTime(DateTime date)
        {
            int hours = date.Hour;
            return (hours.ToString("00") + date.Minute.ToString("00"));
        }

        internal static string formatedDay(DateTime date)
        {
            // Takes the first two letters of the English weekday abbreviation, in capitals:
            // Tuesday gives "TU" and Thursday gives "TH".
            return date.ToString("ddd", new System.Globalization.CultureInfo("en-US")).ToUpper().Substring(0, 2);
        }

        /// <summary>
        /// Despite the name, the four suburban values map to two letters (NS, ES, SS, WS).
        /// DefaultForCity and any value not listed give an empty string.
        /// </summary>
        internal static string GetLocationCategoryOneLetter(Fenvato.TravelData.CarPickupLocation PickupLocation)
        {
            string categoryLetter;
            switch (PickupLocation)
            {
                case Fenvato.TravelData.CarPickupLocation.DefaultForCity:
                    {
                        categoryLetter = string.Empty;
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.AirportTerminal:
                    {
                        categoryLetter = "T";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.OffAirport:
                    {
                        categoryLetter = "O";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.City:
                    {
                        categoryLetter = "C";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.Port:
                    {
                        categoryLetter = "P";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.TrainStation:
                    {
                        categoryLetter = "X";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.NorthSuburban:
                    {
                        categoryLetter = "NS";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.EastSuburban:
                    {
                        categoryLetter = "ES";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.SouthSuburban:
                    {
                        categoryLetter = "SS";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.WestSuburban:
                    {
                        categoryLetter = "WS";
                        break;
                    }
                case Fenvato.TravelData.CarPickupLocation.Resort:
                    {
                        categoryLetter = "R";
                        break;
                    }
                default:
                    {
                        categoryLetter = string.Empty;
                        break;
                    }
            }
            return categoryLetter;
        }

    }


}
