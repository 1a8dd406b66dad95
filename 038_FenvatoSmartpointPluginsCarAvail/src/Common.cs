/*
 * Converts travel-data enum values into the short codes and upper-case captions used in
 * terminal-style car availability text, turns times and dates into compact terminal strings, and
 * gathers multi-page terminal responses into one list. Each conversion is its own switch lookup,
 * and values it does not list fall back to an empty or blank string. The two paging methods share
 * one loop. They copy lines from the current response until they reach a continuation marker, send
 * the follow-up command through the current connection, and use GetIndex to skip lines of the new
 * page that were already collected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpoint.Helpers;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;

namespace Fenvato.Smartpoint.Plugins.CarAvailability
{
    public static class Common
    {
        /// <summary>
        /// Always returns exactly two characters, padding one-letter headings with a trailing space
        /// so the code fits a fixed-width field; AnyDirection and any unlisted value give two
        /// spaces, not an empty string.
        /// </summary>
        internal static string ToCode(this CompassHeading compassHeading)
        {
            switch (compassHeading)
            {
                case CompassHeading.AnyDirection:
                    return "  ";
                case CompassHeading.North:
                    return "N ";
                case CompassHeading.Northeast:
                    return "NE";
                case CompassHeading.East:
                    return "E ";
                case CompassHeading.Southeast:
                    return "SE";
                case CompassHeading.South:
                    return "S ";
                case CompassHeading.Southwest:
                    return "SW";
                case CompassHeading.West:
                    return "W ";
                case CompassHeading.Northwest:
                    return "NW";
                default:
                    return "  ";
            }
        }

        /// <summary>
        /// Returns one or two letters, with suburban locations using their direction letter plus S
        /// (NorthSuburban gives NS); DefaultForCity and unlisted values give an empty string, so
        /// the result can be appended without a check.
        /// </summary>
        internal static string ToCode(this CarPickupLocation location)
        {
            switch (location)
            {
                case CarPickupLocation.DefaultForCity:
                    return string.Empty;
                case CarPickupLocation.AirportTerminal:
                    return "T";
                case CarPickupLocation.OffAirport:
                    return "O";
                case CarPickupLocation.City:
                    return "C";
                case CarPickupLocation.Port:
                    return "P";
                case CarPickupLocation.TrainStation:
                    return "X";
                case CarPickupLocation.NorthSuburban:
                    return "NS";
                case CarPickupLocation.EastSuburban:
                    return "ES";
                case CarPickupLocation.SouthSuburban:
                    return "SS";
                case CarPickupLocation.WestSuburban:
                    return "WS";
                case CarPickupLocation.Resort:
                    return "R";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same mapping as ToCode except that suburban locations shrink to their direction letter
        /// alone, so NorthSuburban gives N instead of NS and every non-empty result is a single
        /// character.
        /// </summary>
        internal static string LocationOneLetter(this CarPickupLocation location)
        {
            switch (location)
            {
                case CarPickupLocation.DefaultForCity:
                    return string.Empty;
                case CarPickupLocation.AirportTerminal:
                    return "T";
                case CarPickupLocation.OffAirport:
                    return "O";
                case CarPickupLocation.City:
                    return "C";
                case CarPickupLocation.Port:
                    return "P";
                case CarPickupLocation.TrainStation:
                    return "X";
                case CarPickupLocation.NorthSuburban:
                    return "N";
                case CarPickupLocation.EastSuburban:
                    return "E";
                case CarPickupLocation.SouthSuburban:
                    return "S";
                case CarPickupLocation.WestSuburban:
                    return "W";
                case CarPickupLocation.Resort:
                    return "R";
                default:
                    return string.Empty;
            }
        }

        internal static string ToCode(this DistanceUnit unit)
        {
            switch (unit)
            {
                case DistanceUnit.Unknown:
                    return "";
                case DistanceUnit.Miles:
                    return "MI";
                case DistanceUnit.Kilometers:
                    return "KM";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only AirportTerminal and OffAirport consult isPrimeLocation, and both map to the same
        /// pair of headings, so terminal and off-airport locations are grouped together; every
        /// other category ignores the flag.
        /// </summary>
        internal static string GetLocationCategoryDescription(this CarPickupLocation location, bool isPrimeLocation)
        {
            switch (location)
            {
                case CarPickupLocation.DefaultForCity:
                    return string.Empty;
                case CarPickupLocation.AirportTerminal:
                    return isPrimeLocation ? "AIRPORT MAIN LOCATIONS" : "AIRPORT SECONDARY LOCATIONS";
                case CarPickupLocation.OffAirport:
                    return isPrimeLocation ? "AIRPORT MAIN LOCATIONS" : "AIRPORT SECONDARY LOCATIONS";
                case CarPickupLocation.City:
                    return "CITY LOCATIONS";
                case CarPickupLocation.Port:
                    return "PORT LOCATIONS";
                case CarPickupLocation.TrainStation:
                    return "RAIL LOCATIONS";
                case CarPickupLocation.NorthSuburban:
                    return "NORTH SUBURBAN LOCATIONS";
                case CarPickupLocation.EastSuburban:
                    return "EAST SUBURBAN LOCATIONS";
                case CarPickupLocation.SouthSuburban:
                    return "SOUTH SUBURBAN LOCATIONS";
                case CarPickupLocation.WestSuburban:
                    return "WEST SUBURBAN LOCATIONS";
                case CarPickupLocation.Resort:
                    return "RESORT LOCATIONS";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unlike most converters here this is not an extension method, so it is called as
        /// Common.GetAllowedDropLocationDescription(value); Unknown and unlisted values give an
        /// empty string.
        /// </summary>
        internal static string GetAllowedDropLocationDescription(AllowedDropLocation allowedDropLocation)
        {
            switch (allowedDropLocation)
            {
                case AllowedDropLocation.Unknown:
                    return "";
                case AllowedDropLocation.ReturnToRentalLocation:
                    return "ONE-WAY RENTAL: NOT ALLOWED - RETURN TO PICKUP LOCATION ONLY";
                case AllowedDropLocation.CanBeDroppedOff:
                    return "ONE-WAY RENTAL: ALLOWED";
                case AllowedDropLocation.CanBeDroppedOffWithRestrictions:
                    return "ONE-WAY RENTAL: ALLOWED WITH RESTRICTIONS";
                case AllowedDropLocation.ReturnToSpecifiedLocationOnly:
                    return "ONE-WAY RENTAL: ALLOWED – RETURN TO SPECIFIED LOCATIONS ONLY";
                case AllowedDropLocation.ReturnToSameState:
                    return "ONE-WAY RENTAL: ALLOWED – RETURN TO SAME STATE ONLY";
                case AllowedDropLocation.ReturnToSameStateWithPossibleFee:
                    return "ONE-WAY RENTAL: ALLOWED – RETURN TO SAME STATE ONLY WITH FEE";
                case AllowedDropLocation.ReturnToSameCity:
                    return "ONE-WAY RENTAL: ALLOWED – RETURN TO SAME CITY ONLY";
                case AllowedDropLocation.ReturnToSameCityWithPossibleFee:
                    return "ONE-WAY RENTAL: ALLOWED – RETURN TO SAME CITY ONLY WITH FEE";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds a four-digit 24-hour time with no separator, e.g. 9:05 PM gives 2105.
        /// </summary>
        internal static string formatedTime(DateTime date)
        {
            return date.Hour.ToString("00") + date.Minute.ToString("00");
        }

        /// <summary>
        /// Uses only the Hours and Minutes components, so whole days are dropped: a span of 1 day 2
        /// hours 30 minutes gives 0230.
        /// </summary>
        internal static string formatedTime(TimeSpan date)
        {
            return date.Hours.ToString("00") + date.Minutes.ToString("00");
        }

        /// <summary>
        /// Two-digit day followed by the upper-case English month abbreviation, e.g. 5 March gives
        /// 05MAR; the fixed en-US culture keeps the month name the same whatever the machine
        /// culture is.
        /// </summary>
        internal static string formatedDate(DateTime date)
        {
            return date.Day.ToString("00") + date.ToString("MMM", new System.Globalization.CultureInfo("en-US")).ToUpper();
        }
        
        internal static string GetCarRateTypeDescription(this CarRateType rateType)
        {
            switch (rateType)
            {
                case CarRateType.NotSet:
                    return string.Empty;
                case CarRateType.Daily:
                    return "D - DAILY";
                case CarRateType.Weekend:
                    return "E - WEEKEND";
                case CarRateType.Weekly:
                    return "W - WEEKLY";
                case CarRateType.Monthly:
                    return "M - MONTHLY";
                case CarRateType.Hourly:
                    return "H - HOURLY";
                case CarRateType.Package:
                    return "P - PACKAGE";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Each code is the letter that starts the matching GetCarRateTypeDescription text, so the
        /// two switches need to be kept in step when a rate type is added.
        /// </summary>
        internal static string GetCarRateTypeCode(this CarRateType rateType)
        {
            switch (rateType)
            {
                case CarRateType.NotSet:
                    return string.Empty;
                case CarRateType.Daily:
                    return "D";
                case CarRateType.Weekend:
                    return "E";
                case CarRateType.Weekly:
                    return "W";
                case CarRateType.Monthly:
                    return "M";
                case CarRateType.Hourly:
                    return "H";
                case CarRateType.Package:
                    return "P";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Collects the lines of a response and of every page that follows it. A line containing
        /// CADMENU*PD and the middle dot is not copied but triggers a CADMENU*PD request, and the
        /// loop keeps reading new pages until one ends without the marker.
        /// </summary>
        internal static Collection<string> GetTerminalLinesCADMENU(ReadOnlyCollection<string> firstTerminalOuput)
        {
            var communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var terminalLines = new Collection<string>();
            var terminalOuput = firstTerminalOuput;
            int index = 0;
            while (terminalOuput.Count > index)
            {
                // Uses Contains rather than equality, so the marker is found even when other text
                // shares its line; that whole line is then left out of the result.
                if (terminalOuput[index].Contains("CADMENU*PD\u00b7"))
                {
                    terminalOuput = communicationFactory.SendTerminalCommand("CADMENU*PD");
                    // Resumes the new page after the lines it repeats from what was already
                    // collected, so overlapping lines are not added twice.
                    index = GetIndex(terminalLines, terminalOuput);
                }
                else
                {
                    terminalLines.Add(terminalOuput[index]);
                    index += 1;
                }
            }
            return terminalLines;
        }

        /// <summary>
        /// Same paging loop as GetTerminalLinesCADMENU, but here a page continues when a line is
        /// exactly )&gt; and the next page is requested with MD; a line with extra text or spaces
        /// around )&gt; is kept as ordinary output.
        /// </summary>
        internal static Collection<string> GetTerminalLines(ReadOnlyCollection<string> firstTerminalOuput)
        {
            var communicationFactory = App.UIHelper.CurrentTEControl.Connection.CommunicationFactory;
            var terminalLines = new Collection<string>();
            var terminalOuput = firstTerminalOuput;
            int index = 0;
            while (terminalOuput.Count > index)
            {
                if (terminalOuput[index] == ")>")
                {
                    terminalOuput = communicationFactory.SendTerminalCommand("MD");
                    index = GetIndex(terminalLines, terminalOuput);
                }
                else
                {
                    terminalLines.Add(terminalOuput[index]);
                    index += 1;
                }
            }
            return terminalLines;
        }

        /// <summary>
        /// Counts how many leading lines of the new page already appear, in order, among the
        /// collected lines, by walking the collected lines once and moving forward in the new page
        /// on each match. Example: collected A,B,C,D and new page C,D,E give 2, so reading resumes
        /// at E. An empty page gives 0, and a page whose lines were all collected gives its count;
        /// either way the caller's loop stops.
        /// </summary>
        internal static int GetIndex(Collection<string> terminalLines, ReadOnlyCollection<string> currentTerminalOutput)
        {
            int i = 0;
            for (int index = 0; index < terminalLines.Count; index++)
            {
                // The bound on i stops matching once the whole new page has been found, so the new
                // page is never indexed past its end.
                if (i < currentTerminalOutput.Count && terminalLines[index] == currentTerminalOutput[i])
                {
                    i++;
                }
                   
            }
            return i;
        }

    }
}
