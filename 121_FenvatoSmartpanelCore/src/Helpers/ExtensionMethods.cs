/*
 * Links the air segments of a booking to leg models in both directions, and translates between
 * single-letter cabin codes, the ClassOfService enum and short fare-type codes. Both matchers
 * return the first hit, or null when nothing matches, so callers must handle a missing result. The
 * cabin mappings are not exact inverses: J, AB and NO produced for Business, Premium and unmapped
 * values do not map back and give Unknown in ToClassOfServiceApollo.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fenvato.Smartpanel.Enumerations;
using Fenvato.Smartpanel.Interfaces.Models.Air;
using Fenvato.TravelData;

namespace Fenvato.Smartpanel.Core.Helpers
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// A leg matches only when origin code, destination code and the full departure date and
        /// time are all equal. The first match in sequence order wins.
        /// </summary>
        public static IAirLegModel GetEquivalentLegViewModel(this AirSegment airSegment, IEnumerable<IAirLegModel> legs)
        {
            return legs.Where(leg =>
                                    leg.From.Equals(airSegment.Origin.Code) &&
                                    leg.To.Equals(airSegment.Destination.Code) &&
                                    leg.DepartureDate.Equals(airSegment.StartDateTime)).FirstOrDefault();
        }

        /// <summary>
        /// Looser than the match above: only the calendar date of departure is compared. Booking
        /// class and flight number are compared only when the leg has them. The flight number
        /// compared is carrier code followed by number, e.g. carrier AB with number 123 gives
        /// AB123.
        /// </summary>
        public static AirSegment GetEquivalentAirSegment(this IAirLegModel leg, ReadOnlyCollection<AirSegment> airSegmentPnr)
        {
            return airSegmentPnr.Select(airSeg => new { airSeg, flightNumber = $"{airSeg.Carrier.Code}{airSeg.FlightNumber}" })
                                .Where(a => a.airSeg.Origin.Code.Equals(leg.From) &&
                                            a.airSeg.Destination.Code.Equals(leg.To) &&
                                            a.airSeg.StartDateTime.Date.Equals(leg.DepartureDate.Date) &&
                                            (string.IsNullOrEmpty(leg.BookingClass) ||
                                            a.airSeg.BookingClass.Equals(leg.BookingClass)) &&
                                            (string.IsNullOrEmpty(leg.FlightNumber) ||
                                            leg.FlightNumber.Equals(a.flightNumber)))
                                .Select(a => a.airSeg)
                                .FirstOrDefault();
        }

        /// <summary>
        /// Only the six upper-case letters below are recognised. Anything else, including lower
        /// case or null, yields Unknown.
        /// </summary>
        public static ClassOfService ToClassOfServiceApollo(this string classOfService)
        {
            var cabinCode = ClassOfService.Unknown;
            switch (classOfService)
            {
                case "Y":
                    cabinCode = ClassOfService.Economy;
                    break;
                case "W":
                    cabinCode = ClassOfService.PremiumEconomy;
                    break;
                case "C":
                    cabinCode = ClassOfService.Business;
                    break;
                case "F":
                    cabinCode = ClassOfService.First;
                    break;
                case "P":
                    cabinCode = ClassOfService.PremiumFirst;
                    break;
                case "U":
                    cabinCode = ClassOfService.Upper;
                    break;
            }
            return cabinCode;
        }

        /// <summary>
        /// Business depends on the host flag, e.g. (Business, true) gives C and (Business, false)
        /// gives J. Any value without a case, such as Unknown, gives NO.
        /// </summary>
        public static string ParseToSimpleCabinCode(this ClassOfService value, bool isApollo)
        {
            switch (value)
            {
                case ClassOfService.First:
                    return "F";

                case ClassOfService.Business:
                    return isApollo ? "C" : "J";

                case ClassOfService.PremiumEconomy:
                    return "W";

                case ClassOfService.Economy:
                    return "Y";

                case ClassOfService.PremiumFirst:
                    return "P";

                case ClassOfService.Premium:
                    return "AB";

                case ClassOfService.Upper:
                    return "U";

                default:
                    return "NO";
            }
        }

        /// <summary>
        /// Any value other than the four listed falls back to ALL.
        /// </summary>
        public static string ParseToFareTypeCode(this FareType value)
        {
            switch (value)
            {
                case FareType.NetOnly:
                    return "NET";

                case FareType.PublishedOnly:
                    return "PUB";

                case FareType.PrivateOnly:
                    return "PF";

                case FareType.PublishedAndPrivate:
                    return "PPN";

                default:
                    return "ALL";
            }
        }
    }
}
