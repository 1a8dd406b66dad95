/*
 * Builds the XML request trees for hotel availability, room availability, rules, description and
 * segment booking, and parses the matching XML replies into HotelResponse, HotelProperty,
 * HotelRoom, HotelRules and description lists. The request builders start from
 * GeneralHelper.CreateRootNode and pack most inputs into fixed-width text fields such as F and HX,
 * where slot order and padding decide meaning, so each Append must keep its position. Most parsers
 * first check for a DIR_ERROR root or an ERR element, then pick fields apart with regular
 * expressions and XPath. ParseHotelRoomAvailabilityResponse fills a HotelProperty room by room
 * through ParseHotelExtraCharges and ParseSingleHotelRoom, and only afterwards runs
 * ParseHotelStructure, whose TA step rewrites pricing entries that the SCC case created. The
 * keywords built by the property-based ParseHotelDescriptionResponse carry the codes 00, 04, 05
 * and 06 that the keyword-based request and parser overloads take back as input.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// The Hotel Helper class
    /// </summary>
    internal static class HotelHelper
    {
        /// <summary>
        /// Message that ParseHotelAvailabilityResponse puts in ErrorMessages when the reply has no
        /// F field and REF nodes exist but no places were built from them.
        /// </summary>
        private const string ErrorMessageForInvalidReferencePoint = "INVALID REFERENCE POINT";

        /// <summary>
        /// Splits the availability reply's F field into a three-letter currency, two seven-digit
        /// dates and a one-letter distance unit, anchored at both ends so any extra character fails
        /// the match. For example "EUR12345671234568A" gives currency EUR, the two date texts and
        /// unit A. It is static and compiled, so one instance serves every call.
        /// </summary>
        private static readonly Regex ReferencePointRegex =
            new Regex(
                "^(?<Currency>[A-Z]{3})(?<CheckInDate>[0-9]{7})(?<CheckOutDate>[0-9]{7})(?<DistanceUnit>(A|B))$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Splits the RD field into a two-character state, a three-character country and the rest
        /// as the reference point; spaces are allowed so blank state or country slots still match.
        /// For "CAUS PIER" the raw groups are "CA", "US " and "PIER", and only RefPoint is used.
        /// </summary>
        private static readonly Regex RoomDisplayRegex =
            new Regex(
                "^(?<State>[A-Z ]{2})(?<Country>[A-Z ]{3})(?<RefPoint>[A-Z0-9 ]*)$",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Creates the hotel availability request.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="isMoreAvailability">if set to <c>true</c> [is more availability].</param>
        /// <returns>The xmlNode with availability request</returns>
        internal static XmlNode CreateHotelAvailabilityRequest(HotelSearch hotelSearch, bool isMoreAvailability = false)
        {
            // Optional elements below are added only when their search input is set, in a fixed
            // order that ends with DRR and CRR. Zero counts, empty collections and null or empty
            // strings leave an element out rather than sending it blank. F and the constant SRC
            // are the only children always present, and isMoreAvailability changes one character
            // of F only.
            var requestNode = GeneralHelper.CreateRootNode("HLQ");

            // F - Hotel Information
            requestNode.AddNode("F", GenerateHotelInformation(hotelSearch, isMoreAvailability));

            // NP is sent only for a positive adult count; zero or a negative count omits it.
            if (hotelSearch.NumberOfAdults > 0)
            {
                var numberOfOccupants = hotelSearch.NumberOfAdults.ToString();

                requestNode.AddNode("NP", numberOfOccupants);
            }

            // NCH - Number of Children Visiting
            if (hotelSearch.NumberOfChildren > 0)
            {
                requestNode.AddNode("NCH", hotelSearch.NumberOfChildren);
            }

            // SRC is always sent with this constant value, whatever the search holds.
            requestNode.AddNode("SRC", "SPX670");

            // VA - Vendor Qualifier
            if (hotelSearch.Chains.Count > 0)
            {
                var vendorNode = requestNode.AddNode("VA");

                foreach (var vendor in hotelSearch.Chains)
                {
                    // VA holds one V child per requested chain; each code is right-padded to three
                    // characters, so "AB" goes out as "AB ".
                    vendorNode.AddNode("V", vendor.Code.PadRight(3));
                }
            }

            // TOC - Total Number of Occupants
            if (hotelSearch.TotalOccupants > 0)
            {
                requestNode.AddNode("TOC", hotelSearch.TotalOccupants);
            }

            // AMA - Amenity (Facility) Qualifier
            if (hotelSearch.GarrinoAmenities.Count > 0)
            {
                var amenityNode = requestNode.AddNode("AMA");

                foreach (var amenity in hotelSearch.GarrinoAmenities)
                {
                    // Each amenity becomes its wire code through ToCode, one AM child each under
                    // the single AMA element.
                    amenityNode.AddNode("AM", amenity.ToCode());
                }
            }

            // PTA - Property Qualifier
            if (hotelSearch.RateCategories.Count > 0)
            {
                var propertyRateCategory = requestNode.AddNode("PTA");

                foreach (var ptc in hotelSearch.GarrinoRateCategories)
                {
                    propertyRateCategory.AddNode("PT", ptc.ToCode());
                }
            }

            //PTC - Property Type Code
            if (hotelSearch.GarrinoPropertyTypes.Count > 0)
            {
                // PRTA groups the property type codes, one PTC child per requested type.
                var propertyType = requestNode.AddNode("PRTA");

                foreach (var ptc in hotelSearch.GarrinoPropertyTypes)
                {
                    propertyType.AddNode("PTC", ptc.ToCode());
                }
            }

            // DD - Distance & Direction
            if (hotelSearch.DistanceSearch != null)
            {
                // DD text is the minimum distance followed by the compass abbreviation, so
                // distance 5 heading Northeast gives "5NE". A heading that
                // ConvertToCompassDirection does not list adds nothing, leaving just "5".
                var textForDistanceAndDirection =
                    hotelSearch.DistanceSearch.MinimumDistance + ConvertToCompassDirection(hotelSearch.DistanceSearch.Heading);

                requestNode.AddNode("DD", textForDistanceAndDirection);
            }

            // BA - Bed Qualifier
            if (!string.IsNullOrEmpty(hotelSearch.RoomAndBedTypeCode))
            {
                // The node returned by AddNode is used as the parent, so the bed code ends up
                // nested as BA > B.
                requestNode.AddNode("BA").AddNode("B", hotelSearch.RoomAndBedTypeCode);
            }

            // CD - Corporate Discount Code
            if (!string.IsNullOrEmpty(hotelSearch.CorporateDiscountNumber))
            {
                requestNode.AddNode("CD", hotelSearch.CorporateDiscountNumber);
            }


            // RP
            if (hotelSearch.MultiLevelRateAccessCodes.Count > 0)
            {
                // Each rate access code becomes its own RP element directly under the root, with
                // no grouping element; duplicates are sent as given.
                foreach (var multiLevelRateAccessCode in hotelSearch.MultiLevelRateAccessCodes)
                {
                    requestNode.AddNode("RP", multiLevelRateAccessCode);
                }
            }

            // PCA - Property Code Identifier
            if (hotelSearch.PropertyIdentifiers.Count > 0)
            {
                // Property identifiers are sent as given, one PC child each under PCA.
                var propertyCodeNode = requestNode.AddNode("PCA");

                foreach (var propertyIdentifier in hotelSearch.PropertyIdentifiers)
                {
                    propertyCodeNode.AddNode("PC", propertyIdentifier);
                }
            }
            // HR
            if (hotelSearch.HotelNames.Count > 0 || !string.IsNullOrEmpty(hotelSearch.HotelAddress.Street) || !string.IsNullOrEmpty(hotelSearch.HotelAddress.PostalCode) || !string.IsNullOrEmpty(hotelSearch.ReferencePoint))
            {
                // HR is created when at least one of hotel names, street, postal code or reference
                // point is present, and then only the children for present values are added.
                // HotelAddress is dereferenced without a null check, so the search must carry an
                // address object.
                var hotelRequestNode = requestNode.AddNode("HR");

                foreach (var hotelName in hotelSearch.HotelNames)
                {
                    hotelRequestNode.AddNode("PN", hotelName);
                }

                if (!string.IsNullOrEmpty(hotelSearch.HotelAddress.Street))
                {
                    // AD joins street, country code, city and state with single spaces in that
                    // order, a missing part leaving an empty slot: street "1 MAIN ST", country
                    // "US", no city and state "NY" give "1 MAIN ST US  NY".
                    hotelRequestNode.AddNode("AD", $"{hotelSearch.HotelAddress.Street} {hotelSearch.HotelAddress.CountryCode} {hotelSearch.HotelAddress.City} {hotelSearch.HotelAddress.State}");
                }

                if (!string.IsNullOrEmpty(hotelSearch.HotelAddress.PostalCode))
                {
                    hotelRequestNode.AddNode("PZ", hotelSearch.HotelAddress.PostalCode);
                }

                if (!string.IsNullOrEmpty(hotelSearch.ReferencePoint))
                {
                    // Null state and country become empty strings so the comparisons and padding
                    // below cannot hit null.
                    var state = hotelSearch.HotelAddress.State ?? string.Empty;
                    var countryCode = hotelSearch.HotelAddress.CountryCode ?? string.Empty;

                    // Without a country the reference point fills the six-character city slot and
                    // the landmark is one space; with a country the city slot is blank and the
                    // reference point goes in the landmark slot.
                    var city = countryCode == string.Empty ? hotelSearch.ReferencePoint : string.Empty;
                    var landmark = countryCode != string.Empty ? hotelSearch.ReferencePoint : " ";

                    // Layout is an optional two-character state, an optional three-character
                    // country, a six-character city, then the landmark. State "CA", no country and
                    // reference "SFO" give "CA" + "SFO   " + " " = "CASFO    "; country "US", no
                    // state and reference "PARK" give "US " + six spaces + "PARK".
                    hotelRequestNode.AddNode("R", $"{(!string.IsNullOrWhiteSpace(state) ? state.PadRight(2) : string.Empty)}{(!string.IsNullOrWhiteSpace(countryCode) ? countryCode.PadRight(3) : string.Empty)}{city.PadRight(6)}{landmark}");
                }
            }

            // PD - Price Qualifier
            if (hotelSearch.MaximumRateAmount > 0 && hotelSearch.MaximumRateAmount < int.MaxValue)
            {
                // MAX is sent only for a positive amount strictly below int.MaxValue, so
                // int.MaxValue itself is never transmitted.
                requestNode.AddNode("PD").AddNode("MAX", hotelSearch.MaximumRateAmount);
            }

            // FG - Frequent Guest Identifiers
            if (hotelSearch.FrequentGuestIdentifiers.Count > 0)
            {
                // Each frequent guest identifier is its own FG element, the vendor code directly
                // followed by the guest number with no separator, so vendor "AB" and number
                // "12345" give "AB12345".
                var frequentGuestNode = hotelSearch.FrequentGuestIdentifiers;

                foreach (var frequentGuest in frequentGuestNode)
                {
                    requestNode.AddNode("FG", $"{frequentGuest.Vendor.Code}{frequentGuest.GuestNumber}");
                }
            }

            // DRR - DiscoverAAA Award Ratings (limited hotels supported)
            if (hotelSearch.AaaMinimumRating != 0 || hotelSearch.AaaMaximumRating != 0)
            {
                // Each rating fills one slot and a zero becomes a space, so minimum 3 without
                // maximum gives "3 " and maximum 4 without minimum gives " 4". The element is left
                // out when both are zero, and nothing pads or truncates a rating with more digits.
                requestNode.AddNode("DRR", $"{(hotelSearch.AaaMinimumRating == 0 ? " " : hotelSearch.AaaMinimumRating.ToString())}{(hotelSearch.AaaMaximumRating == 0 ? " " : hotelSearch.AaaMaximumRating.ToString())}");
            }

            // CRR
            if (hotelSearch.NtmMinimumRating != 0 || hotelSearch.NtmMaximumRating != 0)
            {
                // Same one-slot-per-rating layout as DRR, built from the other rating pair.
                requestNode.AddNode("CRR", $"{(hotelSearch.NtmMinimumRating == 0 ? " " : hotelSearch.NtmMinimumRating.ToString())}{(hotelSearch.NtmMaximumRating == 0 ? " " : hotelSearch.NtmMaximumRating.ToString())}");
            }

            return requestNode;
        }

        /// <summary>
        /// Generates the hotel information string.
        /// </summary>
        /// <param name="hotelSearch">search category</param>
        /// <param name="isMoreAvailability">if set to <c>true</c> [is more availability].</param>
        /// <returns>
        /// hotel information string
        /// </returns>
        private static string GenerateHotelInformation(HotelSearch hotelSearch, bool isMoreAvailability)
        {
            // F is a run of single-character flags and fixed-width codes appended in a set order,
            // so the position of each Append is what identifies it and inserting or dropping one
            // shifts every later field. Flags use "A" for yes and "B" for no.
            var hotelRequestString = new StringBuilder(string.Empty);

            // The B and A defaults below are what is sent when the matching search option is off;
            // the if/else blocks further down append "A" instead when it is on.
            var optionalAvailabilityResponse = "B";
            if (hotelSearch.IsAvailableRooms)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(optionalAvailabilityResponse);
            }

            var responseDetail = isMoreAvailability ? "A" : "B";
            // Requested number of alternate responses; ParseHotelAvailabilityResponse treats 16 or
            // more returned properties as a sign that more results exist.
            var maximumAlternateResponses = "16";
            // A null location sends three spaces so the slot keeps its width.
            var locationCode = hotelSearch.Location == null ? "   " : hotelSearch.Location.Code;
            // One character per requested location type, or a single space when none are
            // requested, so this part varies in width.
            var locationTypes = AddLocationTypes(hotelSearch.HotelLocations);
            var checkInDate = hotelSearch.CheckInDate.Date.ToJulianDate();
            var checkOutDate = hotelSearch.CheckOutDate.Date.ToJulianDate();
            var accessOrPlusIndicator = hotelSearch.IsAccessPlusIndicator ? "A" : "B";
            var priceDisplayPlan = "B";
            var fireSafetyFeaturesRequired = "B";
            var unitOfMeasurement = "B";
            var sameCountry = "B";
            var transportation = "B";
            var ignoreFrom = "B";
            var rateDisplay = "A";
            var equivalentCurrency = "   ";
            var roomLocations = "  ";
            var likePlayerParticipant = "B";
            // Zero rooms is sent as "1"; other counts go out unpadded, so 12 rooms take two
            // characters.
            var numberOfRooms = hotelSearch.NumberOfRooms == 0 ? "1" : hotelSearch.NumberOfRooms.ToString();

            // For a search with no options set, no location and no location types, the string
            // reads B, B, "16", three spaces, one space, the two dates, seven B flags, A, three
            // spaces, two spaces, B and "1".
            hotelRequestString.Append(responseDetail);
            hotelRequestString.Append(maximumAlternateResponses);
            hotelRequestString.Append(locationCode);
            hotelRequestString.Append(locationTypes);
            hotelRequestString.Append(checkInDate);
            hotelRequestString.Append(checkOutDate);
            hotelRequestString.Append(accessOrPlusIndicator);

            if (hotelSearch.FamilyPlan)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(priceDisplayPlan);
            }

            if (hotelSearch.FireSafety)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(fireSafetyFeaturesRequired);
            }

            if (hotelSearch.DistanceSearch != null)
            {
                // Only kilometres switch the unit flag to "A"; any other unit, and a search
                // without DistanceSearch, send "B".
                hotelRequestString.Append(hotelSearch.DistanceSearch.Unit == DistanceUnit.Kilometers ? "A" : unitOfMeasurement);
            }
            else
            {
                hotelRequestString.Append(unitOfMeasurement);
            }

            if (hotelSearch.IsSameCountry)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(sameCountry);
            }

            if (hotelSearch.IsTransportation)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(transportation);
            }

            // Two constant flags, B then A, always follow the transportation flag.
            hotelRequestString.Append(ignoreFrom);
            hotelRequestString.Append(rateDisplay);

            if (!string.IsNullOrEmpty(hotelSearch.EquivalentCurrency))
            {
                // A given currency is padded to three characters and an absent one sends three
                // spaces, keeping the slot width.
                hotelRequestString.Append(hotelSearch.EquivalentCurrency.PadRight(3));
            }
            else
            {
                hotelRequestString.Append(equivalentCurrency);
            }

            if (hotelSearch.RoomLocations.Count > 0)
            {
                // Each room location's ToString text is appended in turn with no separator or
                // padding; without any, two spaces fill the slot.
                foreach (var roomLocation in hotelSearch.RoomLocations)
                {
                    roomLocations = roomLocation.ToString();
                    hotelRequestString.Append(roomLocations);
                }
            }
            else
            {
                hotelRequestString.Append(roomLocations);
            }

            if (hotelSearch.IsSourceParticipant)
            {
                hotelRequestString.Append("A");
            }
            else
            {
                hotelRequestString.Append(likePlayerParticipant);
            }

            hotelRequestString.Append(numberOfRooms);

            return hotelRequestString.ToString();
        }

        /// <summary>
        /// Converts to compass direction.
        /// </summary>
        /// <param name="compass">The compass.</param>
        /// <returns>The human readable compass direction</returns>
        private static string ConvertToCompassDirection(CompassHeading compass)
        {
            // Maps the eight compass points to their one- or two-letter abbreviations; any other
            // value gives an empty string, so the DD text then carries only the distance.
            string directionText;
            switch (compass)
            {
                case CompassHeading.North:
                    directionText = "N";
                    break;
                case CompassHeading.Northeast:
                    directionText = "NE";
                    break;
                case CompassHeading.East:
                    directionText = "E";
                    break;
                case CompassHeading.Southeast:
                    directionText = "SE";
                    break;
                case CompassHeading.South:
                    directionText = "S";
                    break;
                case CompassHeading.Southwest:
                    directionText = "SW";
                    break;
                case CompassHeading.West:
                    directionText = "W";
                    break;
                case CompassHeading.Northwest:
                    directionText = "NW";
                    break;
                default:
                    directionText = string.Empty;
                    break;
            }

            return directionText;
        }

        /// <summary>
        /// Creates the hotel complete availability request.
        /// </summary>
        /// <param name="availabilitySearch">The availability search.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns>The XML node of the request</returns>
        internal static XmlNode CreateHotelCompleteAvailabilityRequest(HotelSearch availabilitySearch, HotelProperty hotelProperty)
        {
            // Builds a room availability request for one property found earlier: the property
            // supplies location, dates, currency, identifier, vendor and adult count, while the
            // search supplies room count, corporate discount, frequent guests, rate categories,
            // maximum rate, rate access codes, bed code and distance.
            var requestNode = GeneralHelper.CreateRootNode("VAQ");

            var fCodeRequest = new StringBuilder();
            // F starts with two fixed B flags and the "16" alternate-response count, then the
            // property location.
            fCodeRequest.Append("B");
            fCodeRequest.Append("B");
            fCodeRequest.Append("16");

            // Code is preferred over CityCode; a null Location sends three spaces, while a
            // Location with both codes empty appends nothing for this slot.
            if (hotelProperty.Location != null)
            {
                if (!string.IsNullOrEmpty(hotelProperty.Location.Code))
                {
                    fCodeRequest.Append(hotelProperty.Location.Code);
                }
                else if (!string.IsNullOrEmpty(hotelProperty.Location.CityCode))
                {
                    fCodeRequest.Append(hotelProperty.Location.CityCode);
                }
            }
            else
            {
                fCodeRequest.Append("   ");
            }

            // Dates and currency come from the property, not the search; Currency must be set
            // because its Code is read without a check.
            fCodeRequest.Append(hotelProperty.CheckInDate.Date.ToJulianDate());
            fCodeRequest.Append(hotelProperty.CheckOutDate.Date.ToJulianDate());
            fCodeRequest.Append(hotelProperty.Currency.Code);
            // Room count is zero-padded to two digits, so 2 becomes "02", and the field ends with
            // one padding space.
            fCodeRequest.Append(availabilitySearch.NumberOfRooms.ToString("00"));
            fCodeRequest.Append(string.Empty.PadRight(1));
            requestNode.AddNode("F", fCodeRequest.ToString());

            // HR
            if (hotelProperty.PropertyIdentifier != null)
            {
                // HR carries only the property code; an empty but non-null identifier still
                // produces an empty PC.
                var property = requestNode.AddNode("HR");
                property.AddNode("PC", hotelProperty.PropertyIdentifier);
            }

            // VA & CDA
            if (hotelProperty.Vendor != null)
            {
                // CDA sits inside VA, so the corporate discount is sent only when the property has
                // a vendor.
                var property = requestNode.AddNode("VA");
                if (hotelProperty.Vendor.Code != null)
                {
                    property.AddNode("V", hotelProperty.Vendor.Code.PadRight(3));
                }

                if (!string.IsNullOrEmpty(availabilitySearch.CorporateDiscountNumber))
                {
                    var promotionNumber = property.AddNode("CDA");
                    promotionNumber.AddNode("CD", availabilitySearch.CorporateDiscountNumber);
                }
            }

            // HS joins the exact-match flag with the adult count padded to two digits: exact match
            // and 2 adults give "A02", and anything but true gives a leading "B".
            requestNode.AddNode("HS", (availabilitySearch.IsExactMatch == true ? "A" : "B") + hotelProperty.NumberOfAdults.ToString("00"));

            // FG
            if (availabilitySearch.FrequentGuestIdentifiers.Count > 0)
            {
                // Frequent guests are sent as in the availability request, one FG per identifier
                // with vendor code and number run together.
                var frequentGuestNode = availabilitySearch.FrequentGuestIdentifiers;

                foreach (var frequentGuest in frequentGuestNode)
                {
                    requestNode.AddNode("FG", $"{frequentGuest.Vendor.Code}{frequentGuest.GuestNumber}");
                }
            }

            // PTA
            if (availabilitySearch.GarrinoRateCategories.Count > 0)
            {
                var propertyType = requestNode.AddNode("PTA");

                foreach (var ptc in availabilitySearch.GarrinoRateCategories)
                {
                    // Here each PT code is preceded by one space, whereas the availability request
                    // sends the bare code.
                    propertyType.AddNode("PT", " " + ptc.ToCode());
                }
            }

            // PD
            var isMaxRatePresent = availabilitySearch.MaximumRateAmount > 0 && availabilitySearch.MaximumRateAmount < int.MaxValue;
            // PD is created when either a usable maximum rate or any rate access code exists; MAX
            // follows the same positive-and-below-int.MaxValue rule as the availability request.
            if (isMaxRatePresent || availabilitySearch.MultiLevelRateAccessCodes.Count > 0)
            {
                var requestPriceData = requestNode.AddNode("PD");

                if (isMaxRatePresent)
                {
                    requestPriceData.AddNode("MAX", availabilitySearch.MaximumRateAmount);
                }

                if (availabilitySearch.MultiLevelRateAccessCodes.Count > 0)
                {
                    foreach (var multiLevelAccessCode in availabilitySearch.MultiLevelRateAccessCodes)
                    {
                        // Each access code gets its own RPA wrapper holding one RP child, unlike
                        // the availability request where RP sits directly under the root.
                        requestPriceData.AddNode("RPA").AddNode("RP", multiLevelAccessCode);
                    }
                }
            }

            // UDA
            if (!string.IsNullOrEmpty(availabilitySearch.RoomAndBedTypeCode))
            {
                // The bed code is nested four levels deep as UDA > RD > BA > B and padded to two
                // characters.
                requestNode.AddNode("UDA").AddNode("RD").AddNode("BA").AddNode("B", availabilitySearch.RoomAndBedTypeCode.PadRight(2));
            }

            // DD
            if (availabilitySearch.DistanceSearch != null)
            {
                // Same distance-plus-direction text as the availability request, e.g. "5NE".
                var compass = availabilitySearch.DistanceSearch.MinimumDistance + ConvertToCompassDirection(availabilitySearch.DistanceSearch.Heading);
                requestNode.AddNode("DD", compass);
            }

            return requestNode;
        }

        /// <summary>
        /// Creates the hotel rules request.
        /// </summary>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <returns>An XmlNode containing the rules request</returns>
        internal static XmlNode CreateHotelRulesRequest(HotelSearch hotelSearch, HotelRoom hotelRoom)
        {
            // Builds the rules request for one room: F identifies property and stay, HX carries
            // room count, adult count and distance unit, and BI > BC carries the room's rate code.
            // Location and dates come from the search, vendor and property code from the room's
            // property.
            var requestNode = GeneralHelper.CreateRootNode("VRDQ");

            var featureDataRequest = new StringBuilder();
            var hxCodeRequest = new StringBuilder();
            var rateSelector = new StringBuilder();

            // F begins with the fixed flags B then A; the description requests begin with B then
            // B.
            featureDataRequest.Append("B");
            featureDataRequest.Append("A");
            if (hotelSearch.Location != null)
            {
                if (!string.IsNullOrEmpty(hotelSearch.Location.Code))
                {
                    featureDataRequest.Append(hotelSearch.Location.Code);
                }
                else if (!string.IsNullOrEmpty(hotelSearch.Location.CityCode))
                {
                    featureDataRequest.Append(hotelSearch.Location.CityCode);
                }
            }
            else
            {
                featureDataRequest.Append("   ");
            }

            featureDataRequest.Append(hotelSearch.CheckInDate.Date.ToJulianDate());
            featureDataRequest.Append(hotelSearch.CheckOutDate.Date.ToJulianDate());

            // The vendor code gets one trailing space only when shorter than three characters, so
            // "AB" becomes "AB " and a three-letter code is sent as is; an empty code sends two
            // spaces. Vendor itself must be non-null.
            if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.Vendor.Code))
            {
                featureDataRequest.Append(hotelRoom.HotelProperty.Vendor.Code);

                if (hotelRoom.HotelProperty.Vendor.Code.Length < 3)
                {
                    featureDataRequest.Append(" ");
                }
            }
            else
            {
                featureDataRequest.Append("  ");
            }

            // Four spaces separate the vendor slot from the property code.
            featureDataRequest.Append("    ");

            // A missing property code is replaced by five spaces.
            if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.PropertyIdentifier))
            {
                featureDataRequest.Append(hotelRoom.HotelProperty.PropertyIdentifier);
            }
            else
            {
                featureDataRequest.Append("     ");
            }

            requestNode.AddNode("F", featureDataRequest.ToString());

            // The room count goes in unpadded and formatted with the current culture, e.g. "1".
            if (!string.IsNullOrEmpty(hotelSearch.NumberOfRooms.ToString(CultureInfo.CurrentCulture)))
            {
                hxCodeRequest.Append(hotelSearch.NumberOfRooms.ToString(CultureInfo.CurrentCulture));
            }
            else
            {
                hxCodeRequest.Append(" ");
            }

            if (!string.IsNullOrEmpty(hotelSearch.NumberOfAdults.ToString(CultureInfo.CurrentCulture)))
            {
                // Adults are written as two digits, a one-digit count getting a leading zero, so 2
                // gives "02" and 12 stays "12". With 1 room, 2 adults and unit code "K", HX
                // becomes "102A".
                if (hotelSearch.NumberOfAdults.ToString(CultureInfo.CurrentCulture).Length > 1)
                {
                    hxCodeRequest.Append(hotelSearch.NumberOfAdults.ToString(CultureInfo.CurrentCulture));
                }
                else
                {
                    hxCodeRequest.Append("0");
                    hxCodeRequest.Append(hotelSearch.NumberOfAdults.ToString(CultureInfo.CurrentCulture));
                }
            }
            else
            {
                hxCodeRequest.Append("  ");
            }

            // Distance unit code "K" sends "A"; any other code sends "B".
            if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.DistanceUnit.ToCode()) && hotelRoom.HotelProperty.DistanceUnit.ToCode() == "K")
            {
                hxCodeRequest.Append("A");
            }
            else
            {
                hxCodeRequest.Append("B");
            }

            requestNode.AddNode("HX", hxCodeRequest.ToString());

            var biRequestNode = requestNode.AddNode("BI");

            // The rate code is trimmed before sending; without one, seven spaces fill BC.
            if (!string.IsNullOrEmpty(hotelRoom.RateCode))
            {
                rateSelector.Append(hotelRoom.RateCode.Trim());
            }
            else
            {
                rateSelector.Append("       ");
            }

            biRequestNode.AddNode("BC", rateSelector.ToString());

            return requestNode;
        }

        /// <summary>
        /// Creates the hotel description request.
        /// </summary>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <param name="keyword">The keyword.</param>
        /// <returns>An XmlNode containing the description request</returns>
        internal static XmlNode CreateHotelDescriptionRequest(HotelProperty hotelProperty, string keyword)
        {
            // Shares the F layout of the rules request except that both flags are B and the
            // location slot is always padding; HX is fixed and there is no BI block.
            var requestNode = GeneralHelper.CreateRootNode("VRDQ");

            var featureDataRequest = new StringBuilder();
            var hxCodeRequest = new StringBuilder();

            featureDataRequest.Append("B");
            featureDataRequest.Append("B");
            featureDataRequest.Append(string.Empty.GetStringWithPadding(3, true));
            featureDataRequest.Append(hotelProperty.CheckInDate.Date.ToJulianDate());
            featureDataRequest.Append(hotelProperty.CheckOutDate.Date.ToJulianDate());

            // Vendor must be non-null; a short code gets one pad character after it, and an empty
            // code is replaced by a three-wide pad.
            if (!string.IsNullOrEmpty(hotelProperty.Vendor.Code))
            {
                featureDataRequest.Append(hotelProperty.Vendor.Code);
                if (hotelProperty.Vendor.Code.Length < 3)
                {
                    featureDataRequest.Append(string.Empty.GetStringWithPadding(1, true));
                }
            }
            else
            {
                featureDataRequest.Append(string.Empty.GetStringWithPadding(3, true));
            }

            featureDataRequest.Append(string.Empty.GetStringWithPadding(4, true));

            if (!string.IsNullOrEmpty(hotelProperty.PropertyIdentifier))
            {
                featureDataRequest.Append(hotelProperty.PropertyIdentifier);
            }
            else
            {
                featureDataRequest.Append(string.Empty.GetStringWithPadding(5, true));
            }

            requestNode.AddNode("F", featureDataRequest.ToString());

            hxCodeRequest.Append(string.Empty.GetStringWithPadding(1, true));
            hxCodeRequest.Append("01");
            hxCodeRequest.Append(string.Empty.GetStringWithPadding(1, true));

            requestNode.AddNode("HX", hxCodeRequest.ToString());

            // OPT
            requestNode.AddNode("OPT", "A");

            // CAT
            var categoryNode = requestNode.AddNode("CAT");
            // Keywords "04" and "05" are requested as "00", and the keyword-based
            // ParseHotelDescriptionResponse then reads their RDA and PTA sections from that reply;
            // every other keyword, "06" included, is sent as given.
            categoryNode.AddNode("HDP", keyword == "04" || keyword == "05" ? "00" : keyword);
            categoryNode.AddNode("RM", "B");

            return requestNode;
        }

        /// <summary>
        /// Creates the hotel description request.
        /// </summary>
        /// <param name="hodRequest"> </param>
        /// <returns>An XmlNode containing the description request</returns>
        internal static XmlNode CreateHotelDescriptionRequest(HotelDescriptionRequest hodRequest)
        {
            // Same request layout as the property-based overload, with values taken from a
            // HotelDescriptionRequest and the section always "00".
            var requestNode = GeneralHelper.CreateRootNode("VRDQ");

            var featureDataRequest = new StringBuilder();
            var hxCodeRequest = new StringBuilder();

            featureDataRequest.Append("B");
            featureDataRequest.Append("B");
            featureDataRequest.Append("   ");
            featureDataRequest.Append(hodRequest.CheckInDate.Date.ToJulianDate());
            featureDataRequest.Append(hodRequest.CheckOutDate.Date.ToJulianDate());

            // An empty vendor code sends two spaces here, as in the rules request.
            if (!string.IsNullOrEmpty(hodRequest.VendorCode))
            {
                featureDataRequest.Append(hodRequest.VendorCode);
                if (hodRequest.VendorCode.Length < 3)
                {
                    featureDataRequest.Append(" ");
                }
            }
            else
            {
                featureDataRequest.Append("  ");
            }

            featureDataRequest.Append("    ");

            if (!string.IsNullOrEmpty(hodRequest.PropertyIdentifier))
            {
                featureDataRequest.Append(hodRequest.PropertyIdentifier);
            }
            else
            {
                featureDataRequest.Append("     ");
            }

            requestNode.AddNode("F", featureDataRequest.ToString());

            hxCodeRequest.Append(" ");
            hxCodeRequest.Append("01");
            hxCodeRequest.Append(" ");

            requestNode.AddNode("HX", hxCodeRequest.ToString());

            // OPT
            requestNode.AddNode("OPT", "A");

            // CAT
            var categoryNode = requestNode.AddNode("CAT");
            categoryNode.AddNode("HDP", "00");
            categoryNode.AddNode("RM", "B");

            return requestNode;
        }

        /// <summary>
        /// Adds the location types.
        /// </summary>
        /// <param name="hotelLocations">The hotel locations.</param>
        /// <returns>A string of concated hotel locations </returns>
        private static string AddLocationTypes(Collection<HotelLocation> hotelLocations)
        {
            // Concatenates one code per location in collection order, so Airport then City give
            // "AC", and an unmapped value adds nothing. An empty collection returns one space so
            // the F field keeps a character in this slot.
            if (hotelLocations.Count > 0)
            {
                var locations = string.Empty;

                locations = hotelLocations.Aggregate(locations, (current, location) => current + ConvertFromHotelLocation(location));
                return locations;
            }

            return " ";
        }

        /// <summary>
        /// Converts from hotel location.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <returns>The hotel location</returns>
        private static string ConvertFromHotelLocation(HotelLocation location)
        {
            // Each listed location maps to one letter; values outside the list, such as Unknown,
            // return an empty string.
            switch (location)
            {
                case HotelLocation.Airport:
                    return "A";
                case HotelLocation.City:
                    return "C";
                case HotelLocation.USGovernmentFacility:
                    return "G";
                case HotelLocation.InformationLocation:
                    return "I";
                case HotelLocation.USMilitaryLocation:
                    return "M";
                case HotelLocation.NationalPark:
                    return "N";
                case HotelLocation.Suburb:
                    return "S";
                case HotelLocation.StatePark:
                    return "P";
                case HotelLocation.Resort:
                    return "R";
                case HotelLocation.Attraction:
                    return "T";
                case HotelLocation.University:
                    return "U";
                case HotelLocation.ConventionCenter:
                    return "V";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converts to hotel location.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>Hotel Location</returns>
        public static HotelLocation ConvertToHotelLocation(this string code)
        {
            // Maps a parsed single-letter code to a HotelLocation with an exact, case-sensitive
            // match; null, empty and unlisted codes give Unknown.
            if (string.IsNullOrEmpty(code))
            {
                return HotelLocation.Unknown;
            }

            var location = HotelLocation.Unknown;
            switch (code)
            {
                case "A":
                    location = HotelLocation.Airport;
                    break;
                case "C":
                    location = HotelLocation.City;
                    break;
                case "G":
                    location = HotelLocation.USGovernmentFacility;
                    break;
                case "I":
                    location = HotelLocation.InformationLocation;
                    break;
                case "M":
                    location = HotelLocation.USMilitaryLocation;
                    break;
                case "N":
                    location = HotelLocation.NationalPark;
                    break;
                case "O":
                    location = HotelLocation.Suburb;
                    break;
                case "P":
                    location = HotelLocation.StatePark;
                    break;
                case "R":
                    location = HotelLocation.Resort;
                    break;
                case "T":
                    location = HotelLocation.Attraction;
                    break;
                case "U":
                    location = HotelLocation.University;
                    break;
                case "V":
                    location = HotelLocation.ConventionCenter;
                    break;
                default:
                    break;
            }

            return location;
        }

        /// <summary>
        /// Creates Hotel Booking Request
        /// </summary>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <param name="bookingParameters">Garrino specific parameters</param>
        /// <param name="isPassive">Is Passive Booking</param>
        /// <returns>The XML Request</returns>
        internal static XmlNode BookHotelSegmentRequest(HotelRoom hotelRoom, HotelBookingParameters bookingParameters, bool isPassive = false)
        {
            // Builds a booking request holding one B10 hotel segment inside B10A. F identifies
            // property, stay, adults and rooms; the optional elements after it are added only when
            // their value in bookingParameters is set, while the room supplies the property and
            // rate code.
            var requestNode = GeneralHelper.CreateRootNode("PNRA");
            var segmentNode = requestNode.AddNode("B10A").AddNode("B10");

            var hotelProperty = hotelRoom.HotelProperty;
            // A null vendor sends two spaces, otherwise the code is padded to at least two
            // characters; PropertyIdentifier must be non-null and is padded to five.
            var vendorCode = hotelProperty.Vendor == null ? "  " : hotelProperty.Vendor.Code.PadRight(2);
            var propertyIdentifier = hotelProperty.PropertyIdentifier.PadRight(5);
            var arrivalDate = hotelProperty.CheckInDate.ToJulianDate();
            var departureDate = hotelProperty.CheckOutDate.ToJulianDate();
            // Adults and rooms are zero-padded to two digits, zero rooms being sent as "01".
            // Vendor "AB", property "12345", 2 adults and 0 rooms give "AB12345", the two dates,
            // "02" and "01".
            var numberOfAdults = hotelProperty.NumberOfAdults.ToString().PadLeft(2, '0');
            var numberOfRooms = bookingParameters.NumberOfRooms == 0 ? "01" : bookingParameters.NumberOfRooms.ToString().PadLeft(2, '0');

            var formattedText = new StringBuilder(string.Empty);
            formattedText.Append(vendorCode);
            formattedText.Append(propertyIdentifier);
            formattedText.Append(arrivalDate);
            formattedText.Append(departureDate);
            formattedText.Append(numberOfAdults);
            formattedText.Append(numberOfRooms);

            // F - Hotel Segment Information
            segmentNode.AddNode("F", formattedText.ToString());

            // G - Additional Guarantee or Credit Card identification Information
            if (bookingParameters.CreditCardForGuarantee != null)
            {
                // The sell text gets a hyphen before its last two characters, then the cardholder
                // name, then "*SU" for single-use cards, so "AB123425" with name "NAME" gives
                // "AB1234-25NAME". Sell text shorter than two characters makes Substring throw.
                var creditCardNumber = bookingParameters.CreditCardForGuarantee.CreditCardSellText;
                creditCardNumber = creditCardNumber.Substring(0, creditCardNumber.Length - 2) + "-" + creditCardNumber.Substring(creditCardNumber.Length - 2, 2) + bookingParameters.CreditCardForGuarantee.NameOnCard +
                                       (bookingParameters.CreditCardForGuarantee.SingleUse ? "*SU" : string.Empty);

                // Guarantee cards go out as a G element with the prefix "CC".
                segmentNode.AddNode("G", "CC" + creditCardNumber);
            }

            // DEPOSIT CREDIT CARD
            if (bookingParameters.CreditCardForDeposit != null)
            {
                var creditCardNumber = bookingParameters.CreditCardForDeposit.CreditCardSellText;
                creditCardNumber = creditCardNumber.Substring(0, creditCardNumber.Length - 2) + "-" + creditCardNumber.Substring(creditCardNumber.Length - 2, 2) + bookingParameters.CreditCardForDeposit.NameOnCard +
                                       (bookingParameters.CreditCardForDeposit.SingleUse ? "*SU" : string.Empty);

                // Deposit cards reuse the same formatting with the prefix "DEPCC"; with both cards
                // and DepositText present, the segment carries up to three G elements in this
                // order.
                segmentNode.AddNode("G", "DEPCC" + creditCardNumber);
            }

            // DEPOSIT TEXT - Currency code is required. DEP01IDR90000.00
            if (!string.IsNullOrEmpty(bookingParameters.DepositText))
            {
                // Deposit text is passed through unchanged, so any currency code must already be
                // part of it.
                segmentNode.AddNode("G", bookingParameters.DepositText);
            }

            // Additional Name Information - NM2LASTNAME/FIRSTNAME
            if (!string.IsNullOrEmpty(bookingParameters.FirstName) && !string.IsNullOrEmpty(bookingParameters.LastName))
            {
                // NM is sent only when both names are present, last name first, separated by one
                // space.
                segmentNode.AddNode("NM", $"{bookingParameters.LastName} {bookingParameters.FirstName}");
            }

            // SI - Special Properties Information
            if (!string.IsNullOrEmpty(bookingParameters.SpecialServiceRequest))
            {
                segmentNode.AddNode("SI", bookingParameters.SpecialServiceRequest);
            }

            // FT - Frequent Flyer Reference
            if (bookingParameters.FrequentFlyer != null)
            {
                if (!string.IsNullOrEmpty(bookingParameters.FrequentFlyer.Number))
                {
                    segmentNode.AddNode("FT", bookingParameters.FrequentFlyer.Number);
                }
            }

            // FG - Frequent Guest Identifier
            if (bookingParameters.FrequentGuest != null)
            {
                if (!string.IsNullOrEmpty(bookingParameters.FrequentGuest.GuestNumber))
                {
                    segmentNode.AddNode("FG", bookingParameters.FrequentGuest.GuestNumber);
                }
            }

            // BS - Booking Source
            if (!string.IsNullOrEmpty(bookingParameters.BookingSource))
            {
                segmentNode.AddNode("BS", bookingParameters.BookingSource);
            }

            // R - Rate Selection
            if (!string.IsNullOrEmpty(hotelRoom.RateCode))
            {
                // The rate code is trimmed, as it was when ParseSingleHotelRoom read it from BC.
                segmentNode.AddNode("R", hotelRoom.RateCode.Trim());
            }

            // ISA - Itinerary Segment Association
            if (bookingParameters.SegmentNumber != null)
            {
                // The segment number is zero-padded to two digits after "A", so 3 gives "A03"; a
                // null SegmentNumber leaves ISA out.
                segmentNode.AddNode("ISA", "A" + bookingParameters.SegmentNumber.ToString().PadLeft(2, '0'));
            }

            // ARR - Hotel Arrival and Departure Time
            if (hotelProperty.CheckInTime != null)
            {
                // ToHourMinuteString formats the property check-in time; without one ARR is left
                // out.
                segmentNode.AddNode("ARR", hotelProperty.CheckInTime.ToHourMinuteString());
            }

            // CM - Commissionable Indicator (limited hotels supported)
            if (!string.IsNullOrEmpty(bookingParameters.GarrinoCommission))
            {
                segmentNode.AddNode("CM", bookingParameters.GarrinoCommission);
            }

            // CD - Corporate Discount Number (limited hotels supported)
            if (!string.IsNullOrEmpty(bookingParameters.CorporateDiscountNumber))
            {
                segmentNode.AddNode("CD", bookingParameters.CorporateDiscountNumber);
            }

            // CF - Hotel Confirmation Number (Applicable for Passive Bookings)
            if (!string.IsNullOrEmpty(bookingParameters.ConfirmationNumber))
            {
                segmentNode.AddNode("CF", bookingParameters.ConfirmationNumber);
            }

            // IT - Tour Number (Applicable for Shell Card program)
            if (!string.IsNullOrEmpty(bookingParameters.TourNumber))
            {
                segmentNode.AddNode("IT", bookingParameters.TourNumber);
            }

            // EC - Extra Child
            if (bookingParameters.ExtraChildren != 0)
            {
                // Each count element is the count followed by three spaces, so 2 extra children
                // give "2   "; the trailing empty string adds nothing, and zero leaves the element
                // out.
                segmentNode.AddNode("EC", $"{bookingParameters.ExtraChildren}{" ".PadLeft(3)}{string.Empty}");
            }

            // EX - Extra Adult
            if (bookingParameters.ExtraAdults != 0)
            {
                segmentNode.AddNode("EX", $"{bookingParameters.ExtraAdults}{" ".PadLeft(3)}{string.Empty}");
            }

            // CR - Cribs
            if (bookingParameters.NumberOfCribs != 0)
            {
                segmentNode.AddNode("CR", $"{bookingParameters.NumberOfCribs}{" ".PadLeft(3)}{string.Empty}");
            }

            // RC - Child Rollaway
            if (bookingParameters.NumberOfChildRollaways != 0)
            {
                segmentNode.AddNode("RC", $"{bookingParameters.NumberOfChildRollaways}{" ".PadLeft(3)}{string.Empty}");
            }

            // RA - Adult Rollaway
            if (bookingParameters.NumberOfAdultRollaways != 0)
            {
                segmentNode.AddNode("RA", $"{bookingParameters.NumberOfAdultRollaways}{" ".PadLeft(3)}{string.Empty}");
            }

            // M - Meal
            if (!string.IsNullOrEmpty(bookingParameters.GarrinoMealPlan))
            {
                // Meal text is "1", the meal plan code, then three spaces, so plan "BB" gives "1BB
                // ".
                segmentNode.AddNode("M", $"{"1"}{bookingParameters.GarrinoMealPlan}{" ".PadLeft(3)}{string.Empty}");
            }

            // SP - Special Print
            if (!string.IsNullOrEmpty(bookingParameters.GarrinoSpecialPrint))
            {
                segmentNode.AddNode("SP", bookingParameters.GarrinoSpecialPrint);
            }

            // W - Written Confirmation
            if (bookingParameters.GarrinoWrittenConfirmation)
            {
                // W is sent only as "A" when written confirmation is requested; otherwise nothing
                // is sent.
                segmentNode.AddNode("W", "A");
            }

            return requestNode;
        }

        /// <summary>
        /// Creates the hotel availability response.
        /// </summary>
        /// <param name="response">The availability response.</param>
        /// <param name="hotelSearch">search category.</param>
        /// <returns>Hotel Response</returns>
        internal static HotelResponse ParseHotelAvailabilityResponse(XmlNode response, HotelSearch hotelSearch)
        {
            // Error paths return early with only HeaderAlertMessage or ErrorMessages set, so
            // callers should read those before PropertyList.
            var hotelResponse = new HotelResponse();

            if (response == null)
            {
                // A null reply is reported as the no-availability warning in HeaderAlertMessage
                // rather than as an error message.
                hotelResponse.HeaderAlertMessage = WarningMessage.NoAvailabilityForThisRequest.ToString();
                return hotelResponse;
            }

            // A reply element without children is returned with nothing filled in.
            if (response.HasChildNodes)
            {
                var checkInDateText = string.Empty;
                var checkOutDateText = string.Empty;
                // Defaults kept when F is missing or does not match ReferencePointRegex: an
                // unknown distance unit and a currency built from the code "JPY".
                var distanceUnit = DistanceUnit.Unknown;
                var currency = new Currency("JPY");
                hotelResponse.AdvertisingHeadlines = new List<string>().AsReadOnly();

                // A DIR_ERROR root carries its message as plain text, which becomes the header
                // alert.
                if (string.CompareOrdinal(response.Name, "DIR_ERROR") == 0)
                {
                    hotelResponse.HeaderAlertMessage = response.InnerText;
                    return hotelResponse;
                }

                // An ERR element as the last child ends parsing with an error: the message is the
                // first TXT anywhere in the document, since the XPath starts with //, or the whole
                // reply text when there is none.
                if (string.CompareOrdinal(response.LastChild.Name, "ERR") == 0)
                {
                    var errorMessageNode = response.SelectSingleNode("//TXT");
                    hotelResponse.ErrorMessages = new List<string> { errorMessageNode != null ? errorMessageNode.InnerText : response.InnerText }.AsReadOnly();
                    return hotelResponse;
                }

                // Without an F field the reply is read as a list of candidate places under
                // REFA/REF, which go into Places before processing continues with the properties.
                var fieldText = XmlExtensions.ToString(response, "F");
                if (fieldText == null)
                {
                    hotelResponse.Places = ParseSimilarNames(response).AsReadOnly();

                    // The reply is flagged as an invalid reference point when REF nodes exist yet
                    // no places came out of them.
                    var isInvalid = response.SelectNodes("//REFA/REF").Count > 0 && hotelResponse.Places != null && hotelResponse.Places.Count == 0;
                    if (isInvalid)
                    {
                        hotelResponse.ErrorMessages = new List<string> { ErrorMessageForInvalidReferencePoint }.AsReadOnly();
                        return hotelResponse;
                    }
                }
                else
                {
                    // With F present, currency, dates and distance unit come from its text; a
                    // non-matching F keeps the defaults without reporting anything.
                    var referencePointMatch = ReferencePointRegex.Match(fieldText);
                    if (referencePointMatch.Success)
                    {
                        distanceUnit = referencePointMatch.GetGroupContent("DistanceUnit").ConvertToDistanceUnitHotelUnit();
                        checkInDateText = referencePointMatch.GetGroupContent("CheckInDate");
                        checkOutDateText = referencePointMatch.GetGroupContent("CheckOutDate");
                        currency = new Currency(referencePointMatch.GetGroupContent("Currency"));
                    }
                }

                // The unit is stored on the response and also passed to every property parsed
                // below.
                hotelResponse.DistanceUnit = distanceUnit;

                fieldText = XmlExtensions.ToString(response, "RD");
                // A missing RD is matched as an empty string, which fails the regex and leaves
                // ReferencePoint unset.
                var roomDisplayMatch = RoomDisplayRegex.Match(fieldText ?? string.Empty);
                if (roomDisplayMatch.Success)
                {
                    hotelResponse.ReferencePoint = roomDisplayMatch.GetGroupContent("RefPoint");
                }

                // Properties are read from VA/H anywhere in the reply, in document order.
                var propertyNodes = response.SelectNodes("//VA/H");

                if (propertyNodes != null)
                {
                    // Sixteen or more properties set AdditionalResultsAvailable, matching the "16"
                    // alternate-response count that GenerateHotelInformation requests; the more
                    // token is a fixed text.
                    hotelResponse.AdditionalResultsAvailable = propertyNodes.Count >= 16;

                    hotelResponse.MoreTokenText = "MoreIndicator";

                    // One list collects the no-rate messages from all properties and then replaces
                    // ErrorMessages, so a reply with a property list always ends with a list,
                    // possibly empty.
                    var errorNoAvailability = new List<string>();
                    foreach (XmlNode singleResponse in propertyNodes)
                    {
                        hotelResponse.PropertyList.Add(ParseSingleProperty(singleResponse, hotelSearch, distanceUnit, currency, errorNoAvailability));
                    }

                    hotelResponse.ErrorMessages = errorNoAvailability.AsReadOnly();
                }
            }

            return hotelResponse;
        }

        /// <summary>
        /// Builds one Place per REF element, with TXT as name, CODE as reference point code and STC
        /// normalised by ParseStateOrCityCode; places keep document order and duplicates are kept.
        /// </summary>
        private static List<Place> ParseSimilarNames(XmlNode response)
        {
            var places = new List<Place>();
            var placenodes = response.SelectNodes("//REFA/REF");

            if (placenodes != null)
            {
                foreach (XmlNode similarNameNode in placenodes)
                {
                    var similarName = new Place();
                    similarName.Name = XmlExtensions.ToString(similarNameNode, "TXT");
                    similarName.ReferencePointCode = XmlExtensions.ToString(similarNameNode, "CODE");
                    ParseStateOrCityCode(similarNameNode, similarName);
                    places.Add(similarName);
                }
            }

            return places;
        }

        /// <summary>
        /// Normalises the trimmed STC value: four characters keep only the first two, and any other
        /// non-blank length gets a "C" prefix, so "CAUS" becomes "CA" and "FR" becomes "CFR". A
        /// null or empty value becomes two spaces, and whitespace-only text is kept as it came.
        /// </summary>
        private static void ParseStateOrCityCode(XmlNode similarNameNode, Place similarName)
        {
            var stateOrCity = XmlExtensions.ToString(similarNameNode, "STC");

            if (!string.IsNullOrWhiteSpace(stateOrCity))
            {
                stateOrCity = stateOrCity.Trim();

                if (stateOrCity.Length == 4)
                {
                    stateOrCity = stateOrCity.Substring(0, 2);
                }
                else
                {
                    stateOrCity = "C" + stateOrCity;
                }
            }

            similarName.StateOrCountry = !string.IsNullOrEmpty(stateOrCity) ? stateOrCity : "  ";
        }

        /// <summary>
        /// Turns one VA/H element into a HotelProperty; fields it cannot find stay at their
        /// defaults, and location, dates and adult count come from the search. When the price reads
        /// RATE UNAVB, a message chosen by the availability code is added to errMsg, the list the
        /// caller shares across all properties.
        /// </summary>
        private static HotelProperty ParseSingleProperty(XmlNode propertyNode, HotelSearch hotelSearch, DistanceUnit distanceUnit, Currency currency, List<string> errMsg)
        {
            var property = new HotelProperty();
            var availability = string.Empty;
            var addressLines = new List<string>();

            var fieldText = XmlExtensions.ToString(propertyNode, "F");
            // F starts with a three-character vendor, a source letter A to D, a same-country flag
            // A or B and an availability character, so "AB CAR" gives vendor "AB ", source C, same
            // country true and availability R.
            var vendorPattern = "^(?<Vendor>[A-Z ]{3})(?<Source>(A|B|C|D))(?<SameCountry>(A|B))(?<Availability>(A|C|O|R| ))";
            var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
            var vendorMatch = vendorNode.Match(fieldText);
            if (vendorMatch.Success)
            {
                property.Vendor = new HotelVendor(vendorMatch.GetGroupContent("Vendor"));
                availability = vendorMatch.GetGroupContent("Availability");
                property.BestAvailableRateParticipant = vendorMatch.GetGroupContent("Source").ConvertToBestAvailableRateParticipantType();
                property.SameCountry = vendorMatch.GetGroupContent("SameCountry") == "A";
            }

            // When F does not match, availability stays empty and Vendor is left unset.
            property.Availability = availability.ConvertToHotelAvailabilityType();
            property.ProviderInfo = new ProviderInfo("Fenvato", "Fenvato", string.Empty);

            var hotelNode = propertyNode.SelectSingleNode("HR");
            if (hotelNode != null)
            {
                // ShortName is PN cut to 20 characters while LongName keeps it whole; Address
                // holds PA2 alone, whereas AddressLines keeps PA1 then PA2.
                property.ShortName = XmlExtensions.ToString(hotelNode, "PN").Length > 20 ? XmlExtensions.ToString(hotelNode, "PN").Substring(0, 20) : XmlExtensions.ToString(hotelNode, "PN");
                property.LongName = XmlExtensions.ToString(hotelNode, "PN");
                property.PropertyIdentifier = XmlExtensions.ToString(hotelNode, "PC").Trim();
                property.Address = XmlExtensions.ToString(hotelNode, "PA2");
                addressLines.Add(XmlExtensions.ToString(hotelNode, "PA1"));
                addressLines.Add(XmlExtensions.ToString(hotelNode, "PA2"));
                property.AddressLines = addressLines.AsReadOnly();
            }

            var distanceNode = propertyNode.SelectSingleNode("DD");
            if (distanceNode != null)
            {
                // DD text is a three-character distance of digits or spaces followed by direction
                // letters, so "  5NE" gives distance 5 and direction NE. An unparsable distance
                // leaves Distance unchanged while direction and unit are still set.
                vendorPattern = "^(?<Distance>[0-9 ]{3})(?<Direction>[A-Z]*)";
                vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                vendorMatch = vendorNode.Match(distanceNode.InnerText);
                if (vendorMatch.Success)
                {
                    property.Direction = vendorMatch.GetGroupContent("Direction").ConvertToCompassDirection();
                    if (decimal.TryParse(vendorMatch.GetGroupContent("Distance"), out var myDistance))
                    {
                        property.Distance = myDistance;
                    }

                    property.DistanceUnit = distanceUnit;
                }
            }

            var priceNode = propertyNode.SelectSingleNode("PD");
            if (priceNode != null)
            {
                // Currency is assigned whenever PD exists, even when the rate is unavailable.
                property.Currency = currency;
                if (XmlExtensions.ToString(priceNode, "MIN") != "RATE UNAVB")
                {
                    // The currency's decimal digits come from an Amount built on the MIN text, and
                    // MIN and MAX are read as doubles; MAX is read only when present and not RATE
                    // UNAVB.
                    property.Currency.DecimalDigits = new Amount(currency.Code, Convert.ToDecimal(XmlExtensions.ToString(priceNode, "MIN"))).DecimalDigits;
                    property.MinimumRate = priceNode.ToDouble("MIN");
                    if (XmlExtensions.ToString(priceNode, "MAX") != null && XmlExtensions.ToString(priceNode, "MAX") != "RATE UNAVB")
                    {
                        property.MaximumRate = priceNode.ToDouble("MAX");
                    }
                }
                else
                {
                    // With no rate, availability "C" adds a not-available message and an empty
                    // availability adds a request-rates message; other codes add nothing.
                    switch (availability)
                    {
                        case "C":
                            errMsg.Add("NOT AVAILABLE FOR DATES REQUESTED");
                            break;
                        case "":
                            errMsg.Add("REQUEST AVAILABILITY FOR RATES");
                            break;
                    }
                }
            }

            // Phone &Fax
            var contactNode = propertyNode.SelectSingleNode("PH");
            if (contactNode != null)
            {
                property.PhoneNumber = XmlExtensions.ToString(contactNode, "DD");
                property.FaxNumber = XmlExtensions.ToString(contactNode, "DF");
            }

            // Location, dates and adult count are copied from the search;
            // CreateHotelCompleteAvailabilityRequest later reads dates and adult count back from
            // the property.
            property.Location = hotelSearch.Location;
            property.CheckInDate = hotelSearch.CheckInDate;
            property.CheckOutDate = hotelSearch.CheckOutDate;
            property.NumberOfAdults = hotelSearch.NumberOfAdults;

            // GPS
            var geographicNode = propertyNode.SelectSingleNode("GPS");
            if (geographicNode != null)
            {
                var longitudeText = XmlExtensions.ToString(geographicNode, "LON");
                var latitude = XmlExtensions.ToString(geographicNode, "LAT");
                if (!string.IsNullOrEmpty(longitudeText))
                {
                    if (longitudeText.EndsWith("N") || longitudeText.EndsWith("E"))
                    {
                        property.Longitude = Convert.ToDouble(longitudeText.Remove(longitudeText.Length - 1, 1));
                    }
                    else
                    {
                        property.Longitude = Convert.ToDouble(longitudeText.Remove(longitudeText.Length - 1, 1)) * -1;
                    }
                }

                if (!string.IsNullOrEmpty(latitude))
                {
                    if (latitude.EndsWith("N") || latitude.EndsWith("E"))
                    {
                        property.Latitude = Convert.ToDouble(latitude.Remove(latitude.Length - 1, 1));
                    }
                    else
                    {
                        property.Latitude = Convert.ToDouble(latitude.Remove(latitude.Length - 1, 1)) * -1;
                    }
                }
            }

            // TADS
            var tadsNode = propertyNode.SelectSingleNode("TADS");
            if (tadsNode != null)
            {
                property.TripAdvisorId = XmlExtensions.ToString(tadsNode, "TAPI").Trim();
                // TAR is divided by ten, so 45 gives a score of 4.5.
                property.TripAdvisorScore = tadsNode.ToDouble("TAR") / 10;
                property.TripAdvisorNumberOfReview = XmlExtensions.ToInt(tadsNode, "NTARP");
            }

            // Ratings come from DR and CR directly on the property element.
            property.AaaRating = XmlExtensions.ToInt(propertyNode, "DR");
            property.NtmRating = XmlExtensions.ToInt(propertyNode, "CR");

            return property;
        }

        /// <summary>
        /// Parses the hotel rules response.
        /// </summary>
        /// <param name="response">The response xml.</param>
        /// <param name="hotelSearch">The hotel search.</param>
        /// <param name="hotelRoom">The hotel room.</param>
        /// <param name="hotelRules">The hotel rules.</param>
        internal static void ParseHotelRulesResponse(XmlNode response, HotelSearch hotelSearch, HotelRoom hotelRoom, HotelRules hotelRules)
        {
            // Fills hotelRules and the room's property from a rules reply. A null reply leaves
            // TextRules as an empty list, while DIR_ERROR and ERR replies throw instead of
            // returning. Text rules collect in a fixed order: RA rate lines, RLA terms, then the
            // property's address, phone and fax.
            var textRules = new List<HotelTextRule>();
            if (response != null)
            {
                if (string.CompareOrdinal(response.Name, "DIR_ERROR") == 0)
                {
                    throw new ArgumentNullException(response.InnerText);
                }

                // The ERR text is read through an XPath starting with //, so the first E/TXT
                // anywhere in the document is used.
                var errorNode = response.SelectSingleNode("ERR");
                if (errorNode != null)
                {
                    throw new ArgumentException(XmlExtensions.ToString(errorNode, "//E/TXT"));
                }

                HotelTextRule newTextRule;

                var featureDataResponse = XmlExtensions.ToString(response, "F");
                if (!string.IsNullOrEmpty(featureDataResponse))
                {
                    // F holds a three-character city code, two seven-digit dates and a currency
                    // code; a match overwrites the property's location code, dates and currency,
                    // creating an IataLocation first when the property has none.
                    var vendorPattern = "^(?<AirportCityCode>[a-zA-Z\\s]{3})(?<ArrivalDate>[\\d]{7})(?<DepartureDate>[\\d]{7})(?<ISOCurrencyCode>[a-zA-Z]{3})";
                    var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                    var vendorMatch = vendorNode.Match(featureDataResponse);

                    if (vendorMatch.Success)
                    {
                        if (hotelRoom.HotelProperty.Location == null)
                        {
                            hotelRoom.HotelProperty.Location = new IataLocation(vendorMatch.GetGroupContent("AirportCityCode"), LocationType.AirportOrCityAirportPreferred);
                        }

                        hotelRoom.HotelProperty.Location.Code = vendorMatch.GetGroupContent("AirportCityCode");
                        hotelRoom.HotelProperty.CheckInDate = vendorMatch.GetGroupContent("ArrivalDate").ToJulianDateToDate();
                        hotelRoom.HotelProperty.CheckOutDate = vendorMatch.GetGroupContent("DepartureDate").ToJulianDateToDate();
                        hotelRoom.HotelProperty.Currency = new Currency(vendorMatch.GetGroupContent("ISOCurrencyCode"));
                    }
                }


                // Every TAX element anywhere in the reply is summed, so 12.50 and 7.50 give 20;
                // double.Parse uses the current culture and throws on text that is not a number. A
                // total of zero leaves TotalTaxAmount untouched.
                var textNodes = response.SelectNodes("//TAX");
                double totalTaxAmount = 0;

                foreach (XmlNode xmlNode in textNodes)
                {                    
                    totalTaxAmount += double.Parse(xmlNode.InnerText);
                }

                if (!totalTaxAmount.Equals(0))
                {
                    hotelRules.TotalTaxAmount = totalTaxAmount;
                }

                // The tax currency's decimal digits come from an Amount built on the summed tax,
                // and CurrencyInfo is replaced only when TXCUR has text.
                var currencyText = XmlExtensions.ToString(response, "//H/RRD/TXCUR");
                if (!string.IsNullOrEmpty(currencyText))
                {
                    var flightCurrency = new Currency(currencyText, new Amount(currencyText, Convert.ToDecimal(totalTaxAmount)).DecimalDigits);

                    hotelRules.CurrencyInfo = new HotelCurrencyInfo
                    {
                        Currency = flightCurrency,
                    };
                }

                // Rules
                var textRuleNodes = response.SelectNodes("//H/RA/RD");
                // Each RA/RD line yields two rules: its R text as RateAmount when RTD starts with
                // "PER NIGHT" or as TotalAmount otherwise, then its RTD text as RateComment.
                if (textRuleNodes != null)
                {
                    foreach (XmlNode textRuleNode in textRuleNodes)
                    {
                        var category = HotelTextRulesCategory.TotalAmount;
                        if (XmlExtensions.ToString(textRuleNode, "RTD").StartsWith("PER NIGHT"))
                        {
                            category = HotelTextRulesCategory.RateAmount;
                        }

                        newTextRule = new HotelTextRule
                        {
                            Category = category,
                            Rule = XmlExtensions.ToString(textRuleNode, "R")
                        };

                        textRules.Add(newTextRule);

                        newTextRule = new HotelTextRule
                        {
                            Category = HotelTextRulesCategory.RateComment,
                            Rule = XmlExtensions.ToString(textRuleNode, "RTD")
                        };

                        textRules.Add(newTextRule);
                    }
                }

                var hotelTermsAndConditionNodes = response.SelectNodes("//H/S/RLA/TX");
                if (hotelTermsAndConditionNodes != null)
                {
                    foreach (XmlNode xmlNode in hotelTermsAndConditionNodes)
                    {
                        // Each term's first character selects the category and the rest is the
                        // rule text; an empty TX makes InnerText[0] throw.
                        newTextRule = new HotelTextRule { Category = xmlNode.InnerText[0].ToString().ConvertToHotelTextRulesCategory(), Rule = xmlNode.InnerText.Substring(1) };
                        textRules.Add(newTextRule);
                    }

                    // The first rule of any kind containing COMMISSION is checked, the RA lines
                    // added above included. "COMMISSIONABLE - 10 PERCENT" or "- YES" set
                    // Commission true and "Y", "- NO" sets false and "N", and other wording leaves
                    // both unchanged.
                    var commissionableRule = textRules.Find(r => r.Rule.Contains("COMMISSION"));
                    if (commissionableRule != null)
                    {
                        var regex = @"^COMMISSIONABLE - (?<Commission>(YES|NO|([0-9]{1,2} PERCENT)))";
                        var rule = new Regex(regex, RegexOptions.IgnoreCase);
                        var match = rule.Match(commissionableRule.Rule);

                        if (match.Success)
                        {
                            hotelRules.Commission = match.GetGroupContent("Commission") != "NO";
                            hotelRules.HotelRateIncludeCommission = hotelRules.Commission.Value ? "Y" : "N";
                        }                      
                    }

                    // The first rule mentioning ROLLAWAY ADULT supplies the amount only when it
                    // starts with amount and currency, so "25.00 USD ROLLAWAY ADULT" gives 25; the
                    // child rule below works the same way.
                    var adultRollawayRule = textRules.Find(r => r.Rule.Contains("ROLLAWAY ADULT"));

                    if (adultRollawayRule != null)
                    {
                        var regex = @"^(?<Amount>[0-9.]+) (?<Currency>[A-Z]{3}) ROLLAWAY ADULT";
                        var rule = new Regex(regex, RegexOptions.IgnoreCase);
                        var match = rule.Match(adultRollawayRule.Rule);

                        if (match.Success)
                        {
                            hotelRules.AdultRollawayAmount = match.GetGroupContentAsDouble("Amount");
                        }
                    }
                    
                    var childRollawayRule = textRules.Find(r => r.Rule.Contains("ROLLAWAY CHILD"));

                    if (childRollawayRule != null)
                    {
                        var regex = @"^(?<Amount>[0-9.]+) (?<Currency>[A-Z]{3}) ROLLAWAY CHILD";
                        var rule = new Regex(regex, RegexOptions.IgnoreCase);
                        var match = rule.Match(childRollawayRule.Rule);

                        if (match.Success)
                        {
                            hotelRules.ChildRollawayAmount = match.GetGroupContentAsDouble("Amount");
                        }
                    }

                    // With more than one address line each line becomes an Address rule; otherwise
                    // the single Address string is used when present.
                    if (hotelRoom.HotelProperty.AddressLines != null && hotelRoom.HotelProperty.AddressLines.Count > 1)
                    {
                        foreach (var address in hotelRoom.HotelProperty.AddressLines)
                        {
                            newTextRule = new HotelTextRule { Category = HotelTextRulesCategory.Address, Rule = address };
                            textRules.Add(newTextRule);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.Address))
                        {
                            newTextRule = new HotelTextRule
                            {
                                Category = HotelTextRulesCategory.Address,
                                Rule = hotelRoom.HotelProperty.Address
                            };

                            textRules.Add(newTextRule);
                        }
                    }

                    // Phone and fax come from the property as filled earlier by the availability
                    // or description parsers, not from this reply.
                    if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.PhoneNumber))
                    {
                        newTextRule = new HotelTextRule
                        {
                            Category = HotelTextRulesCategory.Phone,
                            Rule = hotelRoom.HotelProperty.PhoneNumber
                        };

                        textRules.Add(newTextRule);
                    }

                    if (!string.IsNullOrEmpty(hotelRoom.HotelProperty.FaxNumber))
                    {
                        newTextRule = new HotelTextRule
                        {
                            Category = HotelTextRulesCategory.Fax,
                            Rule = hotelRoom.HotelProperty.FaxNumber
                        };

                        textRules.Add(newTextRule);
                    }
                }
            }

            // TextRules is always replaced, even for a null reply.
            hotelRules.TextRules = textRules.AsReadOnly();
        }

        /// <summary>
        /// Parses the hotel room availability response.
        /// </summary>
        /// <param name="response">The Xml response.</param>
        /// <param name="hotelProperty">The Hotel Property.</param>
        internal static void ParseHotelRoomAvailabilityResponse(XmlNode response, HotelProperty hotelProperty)
        {
            // Fills hotelProperty from a room availability reply: stay details from F, the
            // more-rates flag and adult count, then one HotelRoom per RM element, and finally
            // property details from HR. A null reply changes nothing; DIR_ERROR and ERR throw.
            if (response != null)
            {
                if (string.CompareOrdinal(response.Name, "DIR_ERROR") == 0)
                {
                    throw new ArgumentNullException(response.InnerText);
                }

                var errorNode = response.SelectSingleNode("ERR");
                if (errorNode != null)
                {
                    throw new ArgumentException(XmlExtensions.ToString(errorNode, "//E/TXT"));
                }

                var fieldText = XmlExtensions.ToString(response, "F");
                if (!string.IsNullOrEmpty(fieldText))
                {
                    var vendorPattern = "^(?<AirportCityCode>[a-zA-Z\\s]{3})(?<ArrivalDate>[\\d]{7})(?<DepartureDate>[\\d]{7})(?<ISOCurrencyCode>[a-zA-Z]{3})";
                    var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                    var vendorMatch = vendorNode.Match(fieldText);

                    if (vendorMatch.Success)
                    {
                        // The location code is replaced only when the city group has text, and
                        // Location must already exist.
                        if (!string.IsNullOrEmpty(vendorMatch.GetGroupContent("AirportCityCode")))
                        {
                            hotelProperty.Location.Code = vendorMatch.GetGroupContent("AirportCityCode");
                        }

                        hotelProperty.CheckInDate = vendorMatch.GetGroupContent("ArrivalDate").ToJulianDateToDate();
                        hotelProperty.CheckOutDate = vendorMatch.GetGroupContent("DepartureDate").ToJulianDateToDate();
                        hotelProperty.Currency = new Currency(vendorMatch.GetGroupContent("ISOCurrencyCode"));
                    }
                }

                // MD equal to "A" means more room rates are available; any other value, or none,
                // clears the flag.
                hotelProperty.MoreRoomRatesAvailable = XmlExtensions.ToString(response, "MD") == "A";

                var passengerNode = XmlExtensions.ToString(response, "//HC/F");

                if (!string.IsNullOrEmpty(passengerNode))
                {
                    // The adult count is HC/F without its last character, so "02X" gives 2;
                    // Convert.ToInt32 throws when the rest is not a number.
                    hotelProperty.NumberOfAdults = Convert.ToInt32(passengerNode.Remove(passengerNode.Length - 1));
                }

                // Rooms
                var roomNodes = response.SelectNodes("//HC/H/RMA/RM");

                if (roomNodes != null)
                {
                    // Rooms are numbered from 1 in document order; the number is stored as text in
                    // IndexNum and read back by the CM case of ParseSingleHotelRoom.
                    var roomIndex = 0;
                    foreach (XmlNode hotelRoomNode in roomNodes)
                    {
                        roomIndex++;

                        var hotelRules = new HotelRules { IndexNum = roomIndex.ToString() };

                        // The same surcharge block is read for every room, so each room's rules
                        // receive identical extra-charge amounts.
                        var hotelSurchargeNode = response.SelectSingleNode("//HC/H/SA");
                        if (hotelSurchargeNode != null)
                        {
                            ParseHotelExtraCharges(hotelSurchargeNode, hotelRules);
                        }

                        // Each room gets its own HotelRules instance.
                        ParseSingleHotelRoom(hotelRoomNode, hotelProperty, hotelRules);
                    }
                }

                // HR is processed after all rooms so that its TA step can recompute their pricing.
                var hotelStructureNode = response.SelectSingleNode("//HC/H/HR");
                if (hotelStructureNode != null)
                {
                    ParseHotelStructure(hotelStructureNode, hotelProperty);
                }
            }
        }

        /// <summary>
        /// Parses the hotel structure.
        /// </summary>
        /// <param name="hotelStructureNode">The hotel structure node.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        private static void ParseHotelStructure(XmlNode hotelStructureNode, HotelProperty hotelProperty)
        {
            // Walks HR's children and reacts to TA, PN, PC and V; each value is read from the HR
            // node by child name, so with repeated children the first of each name is used.
            var hotelStructureNodeList = hotelStructureNode.ChildNodes.GetEnumerator();

            if (hotelStructureNodeList != null)
            {
                while (hotelStructureNodeList.MoveNext())
                {
                    var hotelStructureChildNode = (XmlNode)hotelStructureNodeList.Current;
                    switch (hotelStructureChildNode.Name)
                    {
                        case "TA":
                            foreach (var room in hotelProperty.Rooms)
                            {
                                var hotelRoomPricing = room.Pricing.FirstOrDefault(t => t.RateType == HotelRateType.PerNight);
                                var hotelRoomPricingApproxTotalExcTax = room.Pricing.FirstOrDefault(t => t.RateType == HotelRateType.ApproximateTotalExcludingTaxes);
                                hotelRoomPricingApproxTotalExcTax.RateType = HotelRateType.ApproximateTotalIncludingTaxes;
                                // TA is a tax percentage: the first per-night price is raised by
                                // it and multiplied by nights, and the result replaces the
                                // total-excluding-taxes entry, which is relabelled as including
                                // taxes. Per night 100, TA 10 and 3 nights give (100 + 10) × 3 =
                                // 330.
                                hotelRoomPricingApproxTotalExcTax.Amount = (hotelRoomPricing.Amount + ((hotelRoomPricing.Amount * hotelStructureNode.ToDouble("TA")) / 100)) * hotelRoomPricing.NumberOfNights;
                            }

                            break;
                        case "PN":
                            hotelProperty.ShortName = hotelProperty.LongName = XmlExtensions.ToString(hotelStructureNode, "PN");
                            break;
                        case "PC":
                            // PC is kept as MoreRoomCode, not as PropertyIdentifier.
                            hotelProperty.MoreRoomCode = XmlExtensions.ToString(hotelStructureNode, "PC");
                            break;
                        case "V":
                            hotelProperty.Vendor = new HotelVendor(XmlExtensions.ToString(hotelStructureNode, "V"));
                            break;
                        case "LPR":
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Parses the hotel description response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="hotelProperty">The hotel property.</param>
        /// <returns>Description of the hotel</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static HotelDescriptionResponse ParseHotelDescriptionResponse(XmlNode response, HotelProperty hotelProperty)
        {
            // Updates hotelProperty in place and builds the list of keywords the hotel offers. A
            // null or empty reply returns no keywords and an unchanged property. An ERR reply
            // throws unless its text mentions KEYWORD, in which case parsing continues with
            // whatever else the reply holds.
            var keywords = new List<Keyword>();
            if (response != null && response.HasChildNodes)
            {
                if (string.CompareOrdinal(response.Name, "DIR_ERROR") == 0)
                {
                    throw new ArgumentNullException(response.InnerText);
                }

                var errorNode = response.SelectSingleNode("ERR");
                if (errorNode != null && !XmlExtensions.ToString(errorNode, "//E/TXT").Contains("KEYWORD"))
                {
                    throw new ArgumentNullException(XmlExtensions.ToString(errorNode, "//E/TXT"));
                }

                if (response.HasChildNodes)
                {
                    var hotelNodeList = response.ChildNodes.GetEnumerator();

                    while (hotelNodeList.MoveNext())
                    {
                        var hotelNode = (XmlNode)hotelNodeList.Current;

                        switch (hotelNode.Name)
                        {
                            case "H":
                                var descriptionResponse = response.SelectSingleNode("H");
                                if (descriptionResponse != null && descriptionResponse.HasChildNodes)
                                {
                                    var descriptionNodeList = descriptionResponse.ChildNodes.GetEnumerator();
                                    while (descriptionNodeList.MoveNext())
                                    {
                                        var hotelDescriptionNode = (XmlNode)descriptionNodeList.Current;
                                        switch (hotelDescriptionNode.Name)
                                        {
                                            case "HR":
                                                if (hotelDescriptionNode.HasChildNodes)
                                                {
                                                    hotelProperty.PropertyIdentifier = XmlExtensions.ToString(hotelDescriptionNode, "PC").Trim();
                                                    hotelProperty.LongName = hotelProperty.ShortName = XmlExtensions.ToString(hotelDescriptionNode, "PN");
                                                }

                                                break;
                                            case "CPR":
                                                if (string.IsNullOrEmpty(hotelDescriptionNode.InnerText))
                                                {
                                                    break;
                                                }

                                                // CPR fills NtmRating and DPR fills AaaRating; empty
                                                // text is skipped and non-numeric text makes
                                                // Convert.ToInt32 throw.
                                                hotelProperty.NtmRating = Convert.ToInt32(hotelDescriptionNode.InnerText);
                                                break;
                                            case "DPR":
                                                if (string.IsNullOrEmpty(hotelDescriptionNode.InnerText))
                                                {
                                                    break;
                                                }

                                                hotelProperty.AaaRating = Convert.ToInt32(hotelDescriptionNode.InnerText);
                                                break;
                                            case "DT":
                                                // The list always starts with HD*ALLFACTS ("00") and
                                                // always includes HD*REFERENCE POINTS ("06"), while
                                                // HD*ROOMS ("04") and HD*PROPERTY CODE ("05") appear
                                                // only when RDA/RD or PTA/PT exist. These
                                                // Description values are the codes the keyword-based
                                                // overloads accept.
                                                var categoryDescriptionNodes = hotelNode.SelectNodes("//GA/KD");
                                                var keyword = new Keyword { Code = "HD*ALLFACTS", Description = "00" };
                                                keywords.Add(keyword);

                                                if (categoryDescriptionNodes != null)
                                                {
                                                    foreach (XmlNode categoryDescriptionNode in categoryDescriptionNodes)
                                                    {
                                                        if (!string.IsNullOrEmpty(XmlExtensions.ToString(categoryDescriptionNode, "KT")))
                                                        {
                                                            keyword = new Keyword();
                                                            // Each KD with a KT title adds "HD*" plus the title
                                                            // up to its first slash, with F as description, so
                                                            // "AREA/LOCATION" gives HD*AREA. These XPaths begin
                                                            // with //, so they search the whole document, not
                                                            // only this H element.
                                                            var filteredDescCode = XmlExtensions.ToString(categoryDescriptionNode, "KT").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                                            keyword.Code = "HD*" + filteredDescCode;
                                                            keyword.Description = XmlExtensions.ToString(categoryDescriptionNode, "F");
                                                            keywords.Add(keyword);
                                                        }
                                                    }
                                                }

                                                keyword = new Keyword { Code = "HD*REFERENCE POINTS", Description = "06" };
                                                keywords.Add(keyword);

                                                categoryDescriptionNodes = hotelNode.SelectNodes("//RDA/RD");

                                                if (categoryDescriptionNodes != null && categoryDescriptionNodes.Count > 0)
                                                {
                                                    keyword = new Keyword { Code = "HD*ROOMS", Description = "04" };
                                                    keywords.Add(keyword);
                                                }

                                                categoryDescriptionNodes = hotelNode.SelectNodes("//PTA/PT");

                                                if (categoryDescriptionNodes != null && categoryDescriptionNodes.Count > 0)
                                                {
                                                    keyword = new Keyword { Code = "HD*PROPERTY CODE", Description = "05" };
                                                    keywords.Add(keyword);
                                                }

                                                break;
                                        }
                                    }
                                }

                                break;

                            case "AA":
                                var addressLines = new List<string>();
                                // Address lines replace any previous AddressLines, one per AL
                                // child in order.
                                var addressNodes = hotelNode.SelectNodes("AL");
                                if (addressNodes != null)
                                {
                                    addressLines.AddRange(from XmlNode addressNode in addressNodes
                                                          select addressNode.InnerText);
                                }

                                hotelProperty.AddressLines = addressLines.AsReadOnly();

                                break;

                            case "PH":
                                // Fax and phone are overwritten only when the reply has a value,
                                // so earlier values survive otherwise.
                                if (!string.IsNullOrEmpty(XmlExtensions.ToString(hotelNode, "DF")))
                                {
                                    hotelProperty.FaxNumber = XmlExtensions.ToString(hotelNode, "DF");
                                }

                                if (!string.IsNullOrEmpty(XmlExtensions.ToString(hotelNode, "DD")))
                                {
                                    hotelProperty.PhoneNumber = XmlExtensions.ToString(hotelNode, "DD");
                                }

                                break;

                            case "TIA":
                                var timeInfoField = XmlExtensions.ToString(hotelNode, "//ARRV/H/TI");
                                if (string.IsNullOrEmpty(timeInfoField))
                                {
                                    break;
                                }

                                // TI holds check-in in its first six characters and check-out in
                                // the next six, so "3PM   11AM  " gives 15:00 and 11:00; text
                                // shorter than twelve characters makes Substring throw.
                                hotelProperty.CheckInTime = ParseCheckInOrOutTime(timeInfoField.Substring(0, 6).Trim());
                                hotelProperty.CheckOutTime = ParseCheckInOrOutTime(timeInfoField.Substring(6, 6).Trim());

                                break;

                            case "F":
                                var vendorPattern = "^(?<AirportCityCode>[a-zA-Z\\s]{3}?)(?<ArrivalDate>[\\d]{7}?)(?<DepartureDate>[\\d]{7}?)(?<ISOCurrencyCode>[a-zA-Z]{3}?)";
                                var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                                var vendorMatch = vendorNode.Match(hotelNode.InnerText);
                                if (vendorMatch.Success)
                                {
                                    // Location must already exist; dates are replaced only when
                                    // their groups have text.
                                    hotelProperty.Location.Code = vendorMatch.GetGroupContent("AirportCityCode");
                                    if (!string.IsNullOrEmpty(vendorMatch.GetGroupContent("ArrivalDate")))
                                    {
                                        hotelProperty.CheckInDate = vendorMatch.GetGroupContent("ArrivalDate").ToJulianDateToDate();
                                    }

                                    if (!string.IsNullOrEmpty(vendorMatch.GetGroupContent("DepartureDate")))
                                    {
                                        hotelProperty.CheckOutDate = vendorMatch.GetGroupContent("DepartureDate").ToJulianDateToDate();
                                    }

                                    hotelProperty.Currency = new Currency(vendorMatch.GetGroupContent("ISOCurrencyCode"));
                                }

                                break;
                        }
                    }
                }
            }

            // The error message is always null here; errors are raised as exceptions above.
            string errorMessage = null;
            return new HotelDescriptionResponse(hotelProperty, keywords, errorMessage);
        }

        /// <summary>
        /// Parses the hotel description response.
        /// </summary>
        /// <param name="response">The response xml.</param>
        /// <param name="keyword">The text.</param>
        /// <returns>Descriptions of the hotel</returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        internal static List<Description> ParseHotelDescriptionResponse(XmlNode response, string keyword)
        {
            // Turns a description reply into display blocks for one keyword: "04", "05" and "06"
            // go to dedicated table parsers, and any other keyword reads every GA/KD section, not
            // only the one it names.
            var descriptions = new List<Description>();
            if (keyword != "06" && keyword != "04" && keyword != "05")
            {
                var descriptionNodes = response.SelectNodes("//H/DT/GA/KD");
                if (descriptionNodes != null)
                {
                    foreach (XmlNode descriptionNode in descriptionNodes)
                    {
                        var lineList = descriptionNode.SelectNodes(".//TXA/TX");

                        if (lineList != null)
                        {
                            var description = new Description();
                            var headerCheck = false;
                            foreach (XmlNode node in lineList)
                            {
                                // A line starting or ending with "-" opens a new block headed by
                                // the line without dashes, so "-AMENITIES-", "POOL", "-DINING-",
                                // "CAFE" give AMENITIES holding "POOL" and "\n", then DINING
                                // holding "CAFE". Text before the first header starts a block
                                // titled with KT after a "\n", and a following header retitles
                                // that same block.
                                if (node.InnerText.Trim().StartsWith("-") || node.InnerText.Trim().EndsWith("-"))
                                {
                                    if (headerCheck)
                                    {
                                        description.LineList.Add("\n");
                                        descriptions.Add(description);
                                        description = new Description();
                                    }

                                    description.Header = node.InnerText.Trim(new[] { '-' });
                                    headerCheck = true;
                                }
                                else
                                {
                                    if (string.IsNullOrEmpty(description.Header))
                                    {
                                        description.Header = XmlExtensions.ToString(descriptionNode, "KT");
                                        description.LineList.Add("\n");
                                    }

                                    description.LineList.Add(node.InnerText);
                                }
                            }

                            // The last open block is always added, so each KD yields at least one
                            // block even without TX lines.
                            descriptions.Add(description);
                        }
                    }
                }
            }
            else
            {
                // A missing section leaves the result empty.
                var tempDescriptionNode = response.SelectSingleNode("//H/DT/RDA");
                if (keyword == "04" && tempDescriptionNode != null)
                {
                    descriptions = ParseHotelDescriptionResponseRooms(response.SelectSingleNode("//H/DT/RDA"));
                }

                if (keyword == "05" && response.SelectSingleNode("//H/DT/PTA") != null)
                {
                    descriptions = ParseHotelDescriptionResponsePropertyType(response.SelectSingleNode("//H/DT/PTA"));
                }

                if (keyword == "06" && response.SelectSingleNode("//H/DT/RIA") != null)
                {
                    descriptions = ParseHotelDescriptionResponseReferencePoint(response.SelectSingleNode("//H/DT/RIA"));
                }
            }

            return descriptions;
        }

        /// <summary>
        /// Renders RDA/RD lines as one aligned table block: a PLAN, ROOM TYPE, ROL, MAX header,
        /// then for each matching line a row with columns 6, 12, 5 and 3 wide, and a second row
        /// holding the description indented by six spaces. Lines that do not match are skipped.
        /// </summary>
        private static List<Description> ParseHotelDescriptionResponseRooms(XmlNode hotelRoomNode)
        {
            var descriptions = new List<Description>();
            var responseNodes = hotelRoomNode.SelectNodes("RD");

            if (responseNodes != null)
            {
                var plan = "PLAN";
                var roomType = "ROOM TYPE";
                var rol = "ROL";
                var max = "MAX";
                var formattedText = new StringBuilder(string.Empty);
                formattedText.Append(plan.PadRight(6));
                formattedText.Append(roomType.PadRight(12));
                formattedText.Append(rol.PadRight(5));
                formattedText.Append(max.PadLeft(3));

                var description = new Description { Header = " 04 - ROOMS " };
                description.LineList.Add("\n");
                description.LineList.Add(formattedText.ToString());

                foreach (XmlNode responseNode in responseNodes)
                {
                    // Each RD needs a three-letter plan, a six-character room type, a
                    // three-character ROL, a two-digit MAX and any trailing description, as in
                    // "ABCKING01 1002OCEAN VIEW".
                    var vendorPattern = "^(?<rateplan>[A-Z]{3})(?<roomtype>[A-Z0-9]{6})(?<rol>[0-9 ]{3})(?<max>[0-9]{2})(?<desc>.*)";
                    var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                    var vendorMatch = vendorNode.Match(responseNode.InnerText);

                    if (vendorMatch.Success)
                    {
                        formattedText = new StringBuilder(string.Empty);
                        formattedText.Append(vendorMatch.GetGroupContent("rateplan").PadRight(6));
                        formattedText.Append(vendorMatch.GetGroupContent("roomtype").PadRight(12));
                        formattedText.Append(vendorMatch.GetGroupContent("rol").PadRight(5));
                        formattedText.Append(vendorMatch.GetGroupContent("max").PadLeft(3));

                        description.LineList.Add(formattedText.ToString());

                        formattedText = new StringBuilder(string.Empty);
                        formattedText.Append(string.Empty.PadRight(6));
                        formattedText.Append(vendorMatch.GetGroupContent("desc").PadRight(12));

                        description.LineList.Add(formattedText.ToString());
                    }
                }

                description.LineList.Add("\n");

                descriptions.Add(description);
            }

            return descriptions;
        }

        /// <summary>
        /// Builds one block per PT element, headed "PTC - DESC" and holding the DEF text followed
        /// by "\n".
        /// </summary>
        private static List<Description> ParseHotelDescriptionResponsePropertyType(XmlNode hotelRoomNode)
        {
            var descriptions = new List<Description>();
            var responseNodes = hotelRoomNode.SelectNodes("PT");

            if (responseNodes != null)
            {
                foreach (XmlNode responseNode in responseNodes)
                {
                    var description = new Description { Header = XmlExtensions.ToString(responseNode, "PTC") + " - " + XmlExtensions.ToString(responseNode, "DESC") };
                    description.LineList.Add(XmlExtensions.ToString(responseNode, "DEF"));
                    description.LineList.Add("\n");
                    descriptions.Add(description);
                }
            }

            return descriptions;
        }

        /// <summary>
        /// Renders RIA/RI lines as one table block under a header row, adding a formatted row for
        /// each line that matches the pattern below and skipping the rest.
        /// </summary>
        private static List<Description> ParseHotelDescriptionResponseReferencePoint(XmlNode responseNode)
        {
            var descriptions = new List<Description>();
            var responseNodes = responseNode.SelectNodes("RI");

            if (responseNodes != null)
            {
                var referencePoints = "REFERENCE POINTS";
                var stCntry = "ST/CNTRY";
                var dis = "DIS";
                var dir = "DIR";
                var type = "TYPE";
                var formattedText = new StringBuilder(string.Empty);
                formattedText.Append(referencePoints.PadRight(30) + "  ");
                formattedText.Append(stCntry.PadRight(8) + "  ");
                formattedText.Append(dis.PadRight(3) + "  ");
                formattedText.Append(dir.PadLeft(3) + "  ");
                formattedText.Append(type.PadLeft(4));
                var description = new Description { Header = "06 REFERENCE POINTS" };
                description.LineList.Add("\n");
                description.LineList.Add(formattedText.ToString());

                foreach (XmlNode xmlNode in responseNodes)
                {
                    // A line must start with 41 fixed characters: a 30-character name of letters,
                    // hyphens, parentheses and spaces, a three-character location type, a
                    // three-character distance, a "*" or space marker, a three-character direction
                    // and a one-letter type.
                    var vendorPattern = "^(?<name>[A-Z\\-\\(\\) ]{30})(?<locType>[A-Z ]{3})(?<distance>[0-9 ]{3})(?<rule>[\\* ])(?<direction>[A-Z ]{3})(?<type>[A-Z])";
                    var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                    var vendorMatch = vendorNode.Match(xmlNode.InnerText);
                    if (vendorMatch.Success)
                    {
                        formattedText = new StringBuilder(string.Empty);
                        formattedText.Append(" " + vendorMatch.GetGroupContent("name").PadRight(30) + " ");
                        formattedText.Append("   " + vendorMatch.GetGroupContent("locType").PadRight(3) + "    ");
                        formattedText.Append(vendorMatch.GetGroupContent("distance").PadLeft(3));
                        formattedText.Append(" " + vendorMatch.GetGroupContent("rule").PadRight(1));
                        formattedText.Append(" " + vendorMatch.GetGroupContent("direction").PadRight(3));
                        formattedText.Append("  " + vendorMatch.GetGroupContent("type").PadRight(1));

                        description.LineList.Add(formattedText.ToString());
                    }
                }

                description.LineList.Add("\n");

                descriptions.Add(description);
            }

            return descriptions;
        }

        /// <summary>
        /// Builds one HotelRoom from an RM element by walking its children in document order, then
        /// attaches hotelRules and adds the room to hotelProperty.RoomList. Order matters: HSD must
        /// come before SCC for its rate-included flag to change how SCC splits the price. Each case
        /// reads the first child of its name from the RM element.
        /// </summary>
        private static void ParseSingleHotelRoom(XmlNode hotelRoomNode, HotelProperty hotelProperty, HotelRules hotelRules)
        {
            if (hotelRoomNode.HasChildNodes)
            {
                var hotelRoom = new HotelRoom(hotelProperty);
                var propertyNode = hotelRoomNode.ChildNodes.GetEnumerator();
                bool isRateRoomIncluded = false;

                if (propertyNode != null)
                {
                    while (propertyNode.MoveNext())
                    {
                        var propNode = (XmlNode)propertyNode.Current;

                        switch (propNode.Name)
                        {
                            case "DA":
                                var descriptionNode = hotelRoomNode.SelectSingleNode("DA");
                                if (descriptionNode == null)
                                {
                                    break;
                                }

                                var description = new List<string>();
                                var descriptionLineNode = descriptionNode.SelectNodes("D");

                                if (descriptionLineNode != null)
                                {
                                    description.AddRange(from XmlNode addressNode in descriptionLineNode
                                                          select addressNode.InnerText);
                                }

                                hotelRoom.RateDescription = description.AsReadOnly();
                                break;

                            case "CM":
                                // Text containing Y sets Commission, and text containing N gives
                                // HotelRateIncludeCommission "N", otherwise "Y". A plain number
                                // such as "10" then overrides that with "D" and records the value
                                // with the room index in HotelRateExtensions; "10" itself leaves
                                // Commission false.
                                var commissionText = XmlExtensions.ToString(hotelRoomNode, "CM");

                                if (string.IsNullOrEmpty(commissionText))
                                {
                                    break;
                                }

                                commissionText = commissionText.Trim();
                                hotelRules.Commission = commissionText.Contains("Y");
                                hotelRules.HotelRateIncludeCommission = (commissionText.Contains("N") == true) ? "N" : "Y";
                                int numOfComm;

                                if (!int.TryParse(commissionText, out numOfComm))
                                {
                                    break;
                                }

                                int indexNo;
                                int.TryParse(hotelRules.IndexNum, out indexNo);
                                hotelRules.HotelRateIncludeCommission = "D";
                                hotelProperty.HotelRateExtensions.Add(new HotelRateExtension { CommRatePerVal = commissionText, IndexNumber = indexNo });
                                break;

                            case "RPL":
                                break;
                            case "HSD":
                                var featureDataText = XmlExtensions.ToString(hotelRoomNode, "HSD");

                                if (string.IsNullOrEmpty(featureDataText))
                                {
                                    break;
                                }

                                // HSD is seven A/B flags: rate change, on request, rate included,
                                // limited availability, rate availability, tax and breakfast; only
                                // the first, second, third and sixth are used, so "BBABBAB" sets
                                // rate-included and taxes-included.
                                var vendorPattern = "^((?<RateChange>[A|B]{1})(?<RateOnrequest>[A|B]{1})(?<RateInclude>[A|B]{1})(?<LimitedAvailabiliy>[A|B]{1})(?<RateAvailabilty>[A|B]{1})(?<TaxIndicator>[A|B]{1})(?<BreakfastInclude>[A|B]{1}))";
                                var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                                var vendorMatch = vendorNode.Match(featureDataText);

                                if (!vendorMatch.Success)
                                {
                                    break;
                                }

                                hotelRoom.RateChangesDuringStay = vendorMatch.GetGroupContent("RateChange") == "A";
                                hotelRoom.InsideAvailabilityRatesOnly = vendorMatch.GetGroupContent("RateOnrequest") == "A";
                                hotelRoom.TaxesIncluded = vendorMatch.GetGroupContent("TaxIndicator") == "A";
                                isRateRoomIncluded = vendorMatch.GetGroupContent("RateInclude") == "A";
                                break;
                            case "SMK":
                                var smokingText = XmlExtensions.ToString(hotelRoomNode, "SMK");

                                if (string.IsNullOrEmpty(smokingText))
                                {
                                    break;
                                }

                                // SMK "S", in either case, permits smoking; any other text forbids
                                // it.
                                hotelRules.SmokingPermitted = smokingText.Equals("S", StringComparison.InvariantCultureIgnoreCase);
                                break;

                            // rate Private Pay Indicator
                            case "PP":
                                break;
                            case "SCC":
                                // R is split per night only when HSD said the rate is included: R
                                // 300 over 3 nights gives 100 per night and a total of 300.
                                // Otherwise R is the nightly rate, so R 100 and 3 nights also give
                                // 100 and 300. Both entries use the property's currency code with
                                // decimal digits derived from R, and they replace any earlier
                                // pricing.
                                var pricing = new List<HotelRoomPricing>();

                                var rate = new HotelRoomPricing();
                                rate.Currency = new Currency(hotelProperty.Currency.Code);
                                rate.Currency.DecimalDigits = new Amount(hotelProperty.Currency.Code, Convert.ToDecimal(XmlExtensions.ToString(hotelRoomNode, "R"))).DecimalDigits;
                                rate.Amount = isRateRoomIncluded ? Math.Round(hotelRoomNode.ToDouble("R") / hotelProperty.NumberOfNights, rate.Currency.DecimalDigits) : hotelRoomNode.ToDouble("R");
                                rate.NumberOfNights = hotelProperty.NumberOfNights;
                                rate.RateType = HotelRateType.PerNight;
                                pricing.Add(rate);

                                var total = new HotelRoomPricing();
                                total.Currency = new Currency(hotelProperty.Currency.Code);
                                total.Currency.DecimalDigits = new Amount(hotelProperty.Currency.Code, Convert.ToDecimal(XmlExtensions.ToString(hotelRoomNode, "R"))).DecimalDigits;
                                total.Amount = (isRateRoomIncluded ? Math.Round(hotelRoomNode.ToDouble("R") / hotelProperty.NumberOfNights, total.Currency.DecimalDigits) : hotelRoomNode.ToDouble("R")) * hotelProperty.NumberOfNights;
                                total.NumberOfNights = hotelProperty.NumberOfNights;
                                total.RateType = HotelRateType.ApproximateTotalExcludingTaxes;

                                // CurrencyInfo reuses the nightly rate's Currency instance and its
                                // decimal digits.
                                hotelRules.CurrencyInfo = new HotelCurrencyInfo
                                {
                                    Currency = rate.Currency,
                                    DecimalPosition = rate.Currency.DecimalDigits
                                };

                                pricing.Add(total);

                                hotelRoom.Pricing = pricing.AsReadOnly();
                                break;

                            case "CN":
                                var cancellationText = XmlExtensions.ToString(hotelRoomNode, "CN");
                                if (cancellationText == null)
                                {
                                    break;
                                }

                                // Opening parentheses are removed before matching, so "(02H" is
                                // read as "02H".
                                cancellationText = cancellationText.Replace("(", string.Empty);

                                switch (cancellationText.Trim())
                                {
                                    // NR marks the rate non-refundable and leaves cancel date and
                                    // time untouched.
                                    case "NR":
                                        hotelRules.Nonrefundable = true;
                                        break;
                                    default:
                                        // Other codes start with two digits and a unit: "02H" sets
                                        // the cancel date to check-in and the time to check-in
                                        // time minus 2 hours, so 15:00 becomes 13:00, with no time
                                        // when check-in time is unknown; "03D" moves the date back
                                        // three days and keeps check-in time; A and P use the
                                        // check-in date alone. Matched or not, penalties reset to
                                        // zero and Nonrefundable to null.
                                        const string VendorPattern = "^(?<TimeInfo>\\d{2})(?<Duration>[H|D|A|P]{1})";
                                        var cancellationRegex = new Regex(VendorPattern, RegexOptions.IgnoreCase);
                                        var cancellationMatch = cancellationRegex.Match(cancellationText);

                                        if (cancellationMatch.Success)
                                        {
                                            var containt = cancellationMatch.GetGroupContent("TimeInfo");

                                            switch (cancellationMatch.GetGroupContent("Duration"))
                                            {
                                                case "H":
                                                    hotelRules.CancelDate = hotelProperty.CheckInDate;
                                                    var time = hotelProperty.CheckInTime;
                                                    if (time != null)
                                                    {
                                                        hotelRules.CancelTime = time.Value.Add(new TimeSpan(-Convert.ToInt32(containt), 0, 0)); // HH
                                                    }
                                                    break;

                                                case "D":
                                                    hotelRules.CancelDate = hotelProperty.CheckInDate.AddDays(-Convert.ToDouble(containt)); // dD
                                                    hotelRules.CancelTime = hotelProperty.CheckInTime;
                                                    break;
                                                case "A":
                                                case "P":
                                                    hotelRules.CancelDate = hotelProperty.CheckInDate; // datetime for cancellation
                                                    break;
                                            }
                                        }

                                        hotelRules.PenaltyAmount = 0;
                                        hotelRules.PenaltyPercent = 0;
                                        hotelRules.Nonrefundable = null;
                                        break;
                                }

                                break;

                            // rate gurantee information
                            case "F":
                                var featureText = XmlExtensions.ToString(hotelRoomNode, "F");
                                if (!string.IsNullOrEmpty(featureText))
                                {
                                    var guaranteePattern = "^(?<Deposit>[A|B]{1})(?<Guarantee>[A|B]{1})(?<Time>[\\d|\\s]{4})";
                                    var guaranteeRegex = new Regex(guaranteePattern, RegexOptions.IgnoreCase);
                                    var guaranteeMatch = guaranteeRegex.Match(featureText);
                                    if (guaranteeMatch.Success)
                                    {
                                        // PP "A" takes priority and gives Prepayment; otherwise
                                        // the deposit flag A gives Deposit, then the guarantee
                                        // flag A gives Guarantee, and neither gives Unspecified. F
                                        // must start with two flags and four time characters to
                                        // match, so "BA1800" gives Guarantee.
                                        var guaranteText = XmlExtensions.ToString(hotelRoomNode, "PP") == "A" ? "P" : guaranteeMatch.GetGroupContent("Deposit") == "A" ? "D" : guaranteeMatch.GetGroupContent("Guarantee") == "A" ? "G" : string.Empty;

                                        switch (guaranteText)
                                        {
                                            case "D":
                                                hotelRoom.Guarantee = HotelRoomGuarantee.Deposit;
                                                break;
                                            case "G":
                                                hotelRoom.Guarantee = HotelRoomGuarantee.Guarantee;
                                                break;
                                            case "P":
                                                hotelRoom.Guarantee = HotelRoomGuarantee.Prepayment;
                                                break;
                                            default:
                                                hotelRoom.Guarantee = HotelRoomGuarantee.Unspecified;
                                                break;
                                        }
                                    }
                                }

                                break;

                            case "R":
                                break;

                            case "BC":
                                // BC is trimmed; BookHotelSegmentRequest and
                                // CreateHotelRulesRequest send it back trimmed too.
                                hotelRoom.RateCode = XmlExtensions.ToString(hotelRoomNode, "BC").Trim();
                                break;

                            case "SR":
                                break;

                            case "RCL":
                                break;
                        }
                    }
                }

                // Rules are attached and the room added even when no case matched, so every RM
                // with children yields a room.
                hotelRoom.Rules = hotelRules;
                hotelProperty.RoomList.Add(hotelRoom);
            }
        }

        /// <summary>
        /// Reads each S surcharge as a type letter A to E, an apply flag and up to ten digits of
        /// amount, and sets the matching amount only when the flag is A: A extra adult, B extra
        /// child, C adult rollaway, D child rollaway, E crib. "AA2500" sets ExtraAdultAmount to
        /// 2500, as the digits carry no decimal point, and a later S of the same type overwrites an
        /// earlier one.
        /// </summary>
        private static void ParseHotelExtraCharges(XmlNode hotelSurchargeNode, HotelRules hotelRules)
        {
            var surchargeNodes = hotelSurchargeNode.SelectNodes("S");
            if (surchargeNodes != null)
            {
                foreach (XmlNode surchargeNode in surchargeNodes)
                {
                    var vendorPattern = "^(?<Type>[A|B|C|D|E]{1})(?<IsApply>[A|B]{1})(?<Amount>[\\d]{0,10})";
                    var vendorNode = new Regex(vendorPattern, RegexOptions.IgnoreCase);
                    var vendorMatch = vendorNode.Match(surchargeNode.InnerText);
                    if (vendorMatch.Success)
                    {
                        var type = vendorMatch.GetGroupContent("Type");
                        var isApply = vendorMatch.GetGroupContent("IsApply");
                        var amount = vendorMatch.GetGroupContent("Amount");

                        switch (type)
                        {
                            case "A":
                                if (!isApply.Equals("A", StringComparison.OrdinalIgnoreCase))
                                {
                                    // continue moves straight to the next S element, leaving the
                                    // amount as it was.
                                    continue;
                                }

                                hotelRules.ExtraAdultAmount = Convert.ToDouble(amount);
                                break;
                            case "B":
                                if (!isApply.Equals("A", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                hotelRules.ExtraChildAmount = Convert.ToDouble(amount);
                                break;
                            case "C":
                                if (!isApply.Equals("A", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                hotelRules.AdultRollawayAmount = Convert.ToDouble(amount);
                                break;
                            case "D":
                                if (!isApply.Equals("A", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                hotelRules.ChildRollawayAmount = Convert.ToDouble(amount);
                                break;
                            case "E":
                                if (!isApply.Equals("A", StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                hotelRules.CribAmount = Convert.ToDouble(amount);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads an hour with an optional AM/PM style suffix and returns whole hours only. A digit
        /// in the second position means a two-digit hour, so "11AM" gives 11:00, "3PM" gives 15:00
        /// and "12PM" stays 12:00. Null, empty and one-character text return null, and a non-digit
        /// first character makes int.Parse throw.
        /// </summary>
        private static TimeSpan? ParseCheckInOrOutTime(string timeCode)
        {
            if (string.IsNullOrEmpty(timeCode) || timeCode.Length < 2)
            {
                return null;
            }

            int returnValue;
            int prefixLenght;
            if (char.IsNumber(timeCode.ToCharArray()[1]))
            {
                returnValue = int.Parse(timeCode.Substring(0, 2), NumberFormatInfo.InvariantInfo);
                prefixLenght = 2;
            }
            else
            {
                returnValue = int.Parse(timeCode.Substring(0, 1), NumberFormatInfo.InvariantInfo);
                prefixLenght = 1;
            }

            var postfix = timeCode.Substring(prefixLenght);
            // A bare "M" suffix is treated the same as "PM" and adds 12 hours to hours before 12.
            if (returnValue < 12 && (postfix.Equals("PM", StringComparison.OrdinalIgnoreCase) || postfix.Equals("M", StringComparison.OrdinalIgnoreCase)))
            {
                returnValue += 12;
            }

            return new TimeSpan(returnValue, 0, 0);
        }
    }
}
