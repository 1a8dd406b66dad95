/*
 * Turns the program's enum values, plus two composite values (a car type and a distance
 * indication), into short text codes; one method returns an integer instead. Most methods are a
 * single switch from member to code. The car type method builds its code by calling the size,
 * category, transmission-and-drive and fuel-and-air-conditioning methods in that order. The
 * distance method embeds the two-character compass heading code. The class has no fields, so the
 * methods can be called in any order. Unmatched input is handled differently by group:
 * availability and cabin class return null, the enum-to-code car methods return an empty string,
 * the heading returns two spaces, and every hotel method throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Every method here is an extension method that reads only its argument and returns a freshly
    /// chosen value.
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>
        /// Maps an availability source to a single uppercase letter, each letter used by at most
        /// one member. Unknown, and any cast integer that matches no case, yields null rather than
        /// an empty string, so callers must check for null before measuring or comparing the
        /// result. For example, AvailabilityType.CachedAvs gives "C", while an unmatched value
        /// gives null.
        /// </summary>
        internal static string ToCode(this AvailabilityType availabilityType)
        {
            switch (availabilityType)
            {
                // Unknown is listed on its own, but its result is the same null the default branch
                // returns.
                case AvailabilityType.Unknown: return null;
                case AvailabilityType.Avs:

                    return "A";
                case AvailabilityType.ClosedStatusUpdateCache:

                    return "B";
                case AvailabilityType.CachedAvs:

                    return "C";
                case AvailabilityType.DirectAccess:

                    return "D";
                case AvailabilityType.DirectAccessCache:

                    return "E";
                case AvailabilityType.SellFailuresUpdateCache:

                    return "F";
                case AvailabilityType.GuiUpdateCache:

                    return "G";
                case AvailabilityType.LastSeatAvailabilityCache:

                    return "H";
                case AvailabilityType.JourneyStatusCache:

                    return "I";
                case AvailabilityType.MixClassStatusCache:

                    return "J";
                case AvailabilityType.LinkStatusCache:

                    return "K";
                case AvailabilityType.LastSeatAvailability:

                    return "L";
                case AvailabilityType.ManualSell:

                    return "M";
                case AvailabilityType.OtherVendorsDirectAccessCache:

                    return "N";
                case AvailabilityType.StatusOverlaid:

                    return "O";
                case AvailabilityType.SeamlessCache:

                    return "P";
                case AvailabilityType.Seamless:

                    return "S";
                case AvailabilityType.StructuredDataSellUnknownSource:

                    return "U";
                default: return null;
            }
        }

        /// <summary>
        /// Maps a cabin class to a one-character code, with AsBooked as the only non-letter code,
        /// "*". Unknown and unmatched values return null, not empty, as in the availability
        /// mapping. Letters such as "C", "F" and "P" also appear in the availability codes, so a
        /// code only means something next to the field it came from.
        /// </summary>
        internal static string ToCode(this ClassOfService classOfService)
        {
            switch (classOfService)
            {
                case ClassOfService.Unknown: return null;
                case ClassOfService.Economy:

                    return "Y";
                case ClassOfService.PremiumEconomy:

                    return "W";
                case ClassOfService.Business:

                    return "C";
                case ClassOfService.First:

                    return "F";
                case ClassOfService.PremiumFirst:

                    return "P";
                case ClassOfService.AsBooked:

                    return "*";
                default: return null;
            }
        }

        /// <summary>
        /// Produces a heading code that is always exactly two characters wide. Two-letter
        /// directions pass through unchanged, single-letter ones get a trailing space, and
        /// AnyDirection and unmatched values become two spaces. DistanceIndication.ToCode relies on
        /// this width to keep its later characters at fixed positions. For example, North gives "N
        /// " and Southwest gives "SW".
        /// </summary>
        internal static string ToCode(this CompassHeading compassHeading)
        {
            switch (compassHeading)
            {
                case CompassHeading.AnyDirection:

                    // AnyDirection is two spaces rather than an empty string, so the heading keeps
                    // its two-character width even when no direction applies.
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
                // Unmatched values fall back to the same blank pair as AnyDirection instead of
                // null or an exception, so this method always returns a two-character string.
                default: return "  ";
            }
        }

        /// <summary>
        /// Converts a car rate period into a passive-sell code of one or two letters ("DY" and "WK"
        /// versus "E", "M", "H" and "P"), so callers cannot assume a fixed width. NotSet and any
        /// unmatched value give an empty string, so appending the result adds nothing when no rate
        /// type is chosen.
        /// </summary>
        internal static string ToPassiveSellCodes(this CarRateType rateType)
        {
            switch (rateType)
            {
                case CarRateType.NotSet:
                    return string.Empty;
                case CarRateType.Daily:
                    return "DY";
                case CarRateType.Weekend:
                    return "E";
                case CarRateType.Weekly:
                    return "WK";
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
        /// Builds a car type code. A non-null PseudoTypeCode is returned unchanged. Otherwise the
        /// code is four component codes joined in a fixed order: size, category, transmission and
        /// drive, then fuel and air conditioning. For example, Compact, FourOrFiveDoor,
        /// AutomaticUnspecifiedDrive and PetrolWithAirConditioning give "C" + "D" + "A" + "V" =
        /// "CDAV".
        /// </summary>
        internal static string ToCode(this CarType carType)
        {
            string retVal;

            // The test is against null only, so an empty PseudoTypeCode is returned as-is and the
            // four-part code is not built.
            if (carType.PseudoTypeCode != null)
                retVal = carType.PseudoTypeCode;
            else
            {
                // Each component method returns an empty string for unmatched values, so a missing
                // component shortens the code and shifts every later letter left. For example,
                // Mini, an unmatched category, ManualUnspecifiedDrive and
                // DieselWithAirConditioning give "M" + "" + "M" + "D" = "MMD", three characters
                // instead of four. The order of these four lines sets each letter's position, so
                // reordering them changes every code produced.
                retVal = ToCode(carType.CarSize);
                retVal += ToCode(carType.CarCategory);
                retVal += ToCode(carType.CarTransmissionAndDrive);
                retVal += ToCode(carType.CarFuelAndAirConditioning);
            }

            return retVal;
        }

        /// <summary>
        /// Gives the fourth letter of a car type code, with eighteen mapped members. Each fuel has
        /// two distinct letters, one with air conditioning and one without, and the letters follow
        /// no pattern by fuel, so a code can only be read through this table. Unmatched values give
        /// an empty string. Letters such as "M", "C" and "D" also occur in other components, so
        /// only the position within the car code says which component a letter belongs to.
        /// </summary>
        internal static string ToCode(this CarFuelAndAirConditioning carFuelAndAirConditioning)
        {
            string retVal;
            switch (carFuelAndAirConditioning)
            {
                case CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning:

                    retVal = "R";
                    break;
                case CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning:

                    retVal = "N";
                    break;
                case CarFuelAndAirConditioning.PetrolWithAirConditioning:
                    retVal = "V";
                    break;
                case CarFuelAndAirConditioning.PetrolWithoutAirConditioning:
                    retVal = "Z";
                    break;
                case CarFuelAndAirConditioning.DieselWithAirConditioning:
                    retVal = "D";
                    break;
                case CarFuelAndAirConditioning.DieselWithoutAirConditioning:
                    retVal = "Q";
                    break;
                case CarFuelAndAirConditioning.HybridWithAirConditioning:
                    retVal = "H";
                    break;
                case CarFuelAndAirConditioning.HybridWithoutAirConditioning:
                    retVal = "I";
                    break;
                case CarFuelAndAirConditioning.ElectricWithAirConditioning:
                    retVal = "E";
                    break;
                case CarFuelAndAirConditioning.ElectricWithoutAirConditioning:
                    retVal = "C";
                    break;
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithAirConditioning:
                    retVal = "L";
                    break;
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithoutAirConditioning:
                    retVal = "S";
                    break;
                case CarFuelAndAirConditioning.HydrogenWithAirConditioning:
                    retVal = "A";
                    break;
                case CarFuelAndAirConditioning.HydrogenWithoutAirConditioning:
                    retVal = "B";
                    break;
                case CarFuelAndAirConditioning.MultiFuelWithAirConditioning:
                    retVal = "M";
                    break;
                case CarFuelAndAirConditioning.MultiFuelWithoutAirConditioning:
                    retVal = "F";
                    break;
                case CarFuelAndAirConditioning.EthanolWithAirConditioning:
                    retVal = "U";
                    break;
                case CarFuelAndAirConditioning.EthanolWithoutAirConditioning:
                    retVal = "X";
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Gives the third letter of a car type code. Manual and automatic transmissions each have
        /// three drive options (unspecified, four-wheel and all-wheel), so six members are mapped.
        /// Any other value gives an empty string, which makes the combined car code one character
        /// shorter.
        /// </summary>
        internal static string ToCode(this CarTransmissionAndDrive carTransmissionAndDrive)
        {
            string retVal;
            switch (carTransmissionAndDrive)
            {
                case CarTransmissionAndDrive.ManualUnspecifiedDrive:

                    retVal = "M";
                    break;
                case CarTransmissionAndDrive.Manual4WD:

                    retVal = "N";
                    break;
                case CarTransmissionAndDrive.ManualAwd:

                    retVal = "C";
                    break;
                case CarTransmissionAndDrive.AutomaticUnspecifiedDrive:
                    retVal = "A";
                    break;
                case CarTransmissionAndDrive.Automatic4WD:
                    retVal = "B";
                    break;
                case CarTransmissionAndDrive.AutomaticAwd:
                    retVal = "D";
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Gives the second letter of a car type code from the body style, with twenty-two mapped
        /// members; A, I, O and U are not used. Unmatched values give an empty string rather than
        /// throwing, so a missing category silently shortens the combined code.
        /// </summary>
        internal static string ToCode(this CarCategory carCategory)
        {
            string retVal;
            switch (carCategory)
            {
                case CarCategory.TwoOrThreeDoor:

                    retVal = "B";
                    break;
                case CarCategory.TwoOrFourDoor:

                    retVal = "C";
                    break;
                case CarCategory.FourOrFiveDoor:
                    retVal = "D";
                    break;
                case CarCategory.Coupe:
                    retVal = "E";
                    break;
                case CarCategory.Suv:
                    retVal = "F";
                    break;
                case CarCategory.Crossover:
                    retVal = "G";
                    break;
                case CarCategory.MotorHome:
                    retVal = "H";
                    break;
                case CarCategory.OpenAirAllTerrain:
                    retVal = "J";
                    break;
                case CarCategory.CommercialVanOrTruck:
                    retVal = "K";
                    break;
                case CarCategory.Limousine:
                    retVal = "L";
                    break;
                case CarCategory.Monospace:
                    retVal = "M";
                    break;
                case CarCategory.Roadster:
                    retVal = "N";
                    break;
                case CarCategory.PickupRegularCab:
                    retVal = "P";
                    break;
                case CarCategory.PickupExtendedCab:
                    retVal = "Q";
                    break;
                case CarCategory.RecreationalVehicle:
                    retVal = "R";
                    break;
                case CarCategory.Sport:
                    retVal = "S";
                    break;
                case CarCategory.Convertible:
                    retVal = "T";
                    break;
                case CarCategory.PassengerVan:
                    retVal = "V";
                    break;
                case CarCategory.EstateWagon:
                    retVal = "W";
                    break;
                case CarCategory.Special:
                    retVal = "X";
                    break;
                case CarCategory.TwoWheelVehicle:
                    retVal = "Y";
                    break;
                case CarCategory.SpecialOfferCar:
                    retVal = "Z";
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Gives the first letter of a car type code. Most size classes have a base letter and an
        /// Elite variant with a different letter, for example Mini "M" and MiniElite "N", or
        /// Standard "S" and StandardElite "R"; Oversize and Special stand alone. Unmatched values
        /// give String.Empty, which is the same value as the string.Empty used by the other
        /// methods.
        /// </summary>
        internal static string ToCode(this CarSize carSize)
        {
            string retVal;
            switch (carSize)
            {
                case CarSize.Mini:

                    retVal = "M";
                    break;
                case CarSize.MiniElite:

                    retVal = "N";
                    break;
                case CarSize.Economy:
                    retVal = "E";
                    break;
                case CarSize.EconomyElite:
                    retVal = "H";
                    break;
                case CarSize.Compact:
                    retVal = "C";
                    break;
                case CarSize.CompactElite:
                    retVal = "D";
                    break;
                case CarSize.Intermediate:
                    retVal = "I";
                    break;
                case CarSize.IntermediateElite:
                    retVal = "J";
                    break;
                case CarSize.Standard:
                    retVal = "S";
                    break;
                case CarSize.StandardElite:
                    retVal = "R";
                    break;
                case CarSize.FullSize:
                    retVal = "F";
                    break;
                case CarSize.FullSizeElite:
                    retVal = "G";
                    break;
                case CarSize.Premium:
                    retVal = "P";
                    break;
                case CarSize.PremiumElite:
                    retVal = "U";
                    break;
                case CarSize.Luxury:
                    retVal = "L";
                    break;
                case CarSize.LuxuryElite:
                    retVal = "W";
                    break;
                case CarSize.Oversize:
                    retVal = "O";
                    break;
                case CarSize.Special:
                    retVal = "X";
                    break;
                default:
                    retVal = String.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Maps a car rate category to a one-letter code. Any yields an empty string, the same
        /// result as an unmatched value, so the result cannot show whether Any was chosen or the
        /// value was out of range.
        /// </summary>
        internal static string ToCode(this CarRateCategory carRateCategory)
        {
            string retVal;
            switch (carRateCategory)
            {
                case CarRateCategory.Any:

                    retVal = string.Empty;
                    break;
                case CarRateCategory.Association:

                    retVal = "A";
                    break;
                case CarRateCategory.Business:
                    retVal = "B";
                    break;
                case CarRateCategory.Corporate:
                    retVal = "C";
                    break;
                case CarRateCategory.Government:
                    retVal = "G";
                    break;
                case CarRateCategory.TravelIndustry:
                    retVal = "I";
                    break;
                case CarRateCategory.Package:
                    retVal = "K";
                    break;
                case CarRateCategory.Promotional:
                    retVal = "P";
                    break;
                case CarRateCategory.Credential:
                    retVal = "R";
                    break;
                case CarRateCategory.Standard:
                    retVal = "S";
                    break;
                case CarRateCategory.Consortium:
                    retVal = "U";
                    break;
                case CarRateCategory.Convention:
                    retVal = "V";
                    break;
                case CarRateCategory.Negotiated:
                    retVal = "X";
                    break;
                case CarRateCategory.Prepaid:
                    retVal = "Y";
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Maps a hotel amenity to a two-digit string from "01" to "80", numbered in the order the
        /// cases appear. Leading zeros are kept, so every code is exactly two characters; for
        /// example, AirCondition gives "01" and Casino gives "10". Unlike the car methods, an
        /// unmatched value throws ArgumentOutOfRangeException instead of returning an empty code,
        /// so callers that pass values from outside data must be ready for the exception.
        /// </summary>
        internal static string ToCode(this HotelAmenity amenity)
        {
            string retVal;
            switch (amenity)
            {
                case HotelAmenity.AirCondition:
                    retVal = "01";
                    break;
                case HotelAmenity.AirlineDesk:
                    retVal = "02";
                    break;
                case HotelAmenity.Childcare:
                    retVal = "03";
                    break;
                case HotelAmenity.Balcony:
                    retVal = "04";
                    break;
                case HotelAmenity.ChildrenPrograms:
                    retVal = "05";
                    break;
                case HotelAmenity.HairSalon:
                    retVal = "06";
                    break;
                case HotelAmenity.Internet:
                    retVal = "07";
                    break;
                case HotelAmenity.Breakfast:
                    retVal = "08";
                    break;
                case HotelAmenity.CarRentalDesk:
                    retVal = "09";
                    break;
                case HotelAmenity.Casino:
                    retVal = "10";
                    break;
                case HotelAmenity.CoffeeShop:
                    retVal = "11";
                    break;
                case HotelAmenity.ChildrenStayfree:
                    retVal = "12";
                    break;
                case HotelAmenity.ComputerBus:
                    retVal = "13";
                    break;
                case HotelAmenity.ConciergeDesk:
                    retVal = "14";
                    break;
                case HotelAmenity.ConciergeLevel:
                    retVal = "15";
                    break;
                case HotelAmenity.ConnectingRooms:
                    retVal = "16";
                    break;
                case HotelAmenity.ContinentalBreakfast:
                    retVal = "17";
                    break;
                case HotelAmenity.Dinner:
                    retVal = "18";
                    break;
                case HotelAmenity.Efficiency:
                    retVal = "19";
                    break;
                case HotelAmenity.Elevators:
                    retVal = "20";
                    break;
                case HotelAmenity.Entertainment:
                    retVal = "21";
                    break;
                case HotelAmenity.FamilyPlan:
                    retVal = "22";
                    break;
                case HotelAmenity.Fireplace:
                    retVal = "23";
                    break;
                case HotelAmenity.FreeTransportation:
                    retVal = "24";
                    break;
                case HotelAmenity.GameRoom:
                    retVal = "25";
                    break;
                case HotelAmenity.GiftShop:
                    retVal = "26";
                    break;
                case HotelAmenity.Golf:
                    retVal = "27";
                    break;
                case HotelAmenity.HandicapFacility:
                    retVal = "28";
                    break;
                case HotelAmenity.HealthClub:
                    retVal = "29";
                    break;
                case HotelAmenity.Microwave:
                    retVal = "30";
                    break;
                case HotelAmenity.Kitchen:
                    retVal = "31";
                    break;
                case HotelAmenity.LaundryAndOrValet:
                    retVal = "32";
                    break;
                case HotelAmenity.Lounge:
                    retVal = "33";
                    break;
                case HotelAmenity.Lunch:
                    retVal = "34";
                    break;
                case HotelAmenity.MealPlan:
                    retVal = "35";
                    break;
                case HotelAmenity.MeetingRoom:
                    retVal = "36";
                    break;
                case HotelAmenity.MiniBar:
                    retVal = "37";
                    break;
                case HotelAmenity.Movies:
                    retVal = "38";
                    break;
                case HotelAmenity.Multilingual:
                    retVal = "39";
                    break;
                case HotelAmenity.NonsmokingRoom:
                    retVal = "40";
                    break;
                case HotelAmenity.Parking:
                    retVal = "41";
                    break;
                case HotelAmenity.FreeParking:
                    retVal = "42";
                    break;
                case HotelAmenity.SmallPetsAllowed:
                    retVal = "43";
                    break;
                case HotelAmenity.PhoneService:
                    retVal = "44";
                    break;
                case HotelAmenity.IndoorOrOutdoorPool:
                    retVal = "45";
                    break;
                case HotelAmenity.IndoorPool:
                    retVal = "46";
                    break;
                case HotelAmenity.OutdoorPool:
                    retVal = "47";
                    break;
                case HotelAmenity.Porters:
                    retVal = "48";
                    break;
                case HotelAmenity.Refrigerator:
                    retVal = "49";
                    break;
                case HotelAmenity.Restaurant:
                    retVal = "50";
                    break;
                case HotelAmenity.RoomService:
                    retVal = "51";
                    break;
                case HotelAmenity.OrientalRoom:
                    retVal = "52";
                    break;
                case HotelAmenity.WesternRoom:
                    retVal = "53";
                    break;
                case HotelAmenity.SafeInRoom:
                    retVal = "54";
                    break;
                case HotelAmenity.SafeDeposit:
                    retVal = "55";
                    break;
                case HotelAmenity.Sauna:
                    retVal = "56";
                    break;
                case HotelAmenity.SecretaryService:
                    retVal = "57";
                    break;
                case HotelAmenity.Shower:
                    retVal = "58";
                    break;
                case HotelAmenity.SnowAndOrWaterskiing:
                    retVal = "59";
                    break;
                case HotelAmenity.SnowSkiing:
                    retVal = "60";
                    break;
                case HotelAmenity.Waterskiing:
                    retVal = "61";
                    break;
                case HotelAmenity.Spa:
                    retVal = "62";
                    break;
                case HotelAmenity.TennisCourt:
                    retVal = "63";
                    break;
                case HotelAmenity.TourDesk:
                    retVal = "64";
                    break;
                case HotelAmenity.TV:
                    retVal = "65";
                    break;
                case HotelAmenity.CableTV:
                    retVal = "66";
                    break;
                case HotelAmenity.Vcr:
                    retVal = "67";
                    break;
                case HotelAmenity.Waterbed:
                    retVal = "68";
                    break;
                case HotelAmenity.PrivateBath:
                    retVal = "69";
                    break;
                case HotelAmenity.WetBar:
                    retVal = "70";
                    break;
                case HotelAmenity.AC120:
                    retVal = "71";
                    break;
                case HotelAmenity.DC120:
                    retVal = "72";
                    break;
                case HotelAmenity.AC220:
                    retVal = "73";
                    break;
                case HotelAmenity.DC220:
                    retVal = "74";
                    break;
                case HotelAmenity.FaxService:
                    retVal = "75";
                    break;
                case HotelAmenity.JoggingTrack:
                    retVal = "76";
                    break;
                case HotelAmenity.SofaBed:
                    retVal = "77";
                    break;
                case HotelAmenity.PhotocopyService:
                    retVal = "78";
                    break;
                case HotelAmenity.Bathtub:
                    retVal = "79";
                    break;
                case HotelAmenity.FireSafety:
                    retVal = "80";
                    break;
                default:
                    // The argument is the parameter name reported in the exception's ParamName,
                    // not a message. No amenity maps to an empty string or a wildcard, so an
                    // unmatched value always ends here.
                    throw new ArgumentOutOfRangeException("amenity");
            }

            return retVal;
        }

        /// <summary>
        /// Maps a room type to a one-character code, with Any as the wildcard "*". Unlike the bed
        /// type mapping, no member here maps to an empty string, and any unmatched value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelRoomType roomType)
        {
            string retVal;
            switch (roomType)
            {
                case HotelRoomType.Any:
                    retVal = "*";
                    break;
                case HotelRoomType.Standard:

                    retVal = "C";
                    break;
                case HotelRoomType.Deluxe:

                    retVal = "A";
                    break;
                case HotelRoomType.Superior:

                    retVal = "B";
                    break;
                case HotelRoomType.Moderate:

                    retVal = "D";
                    break;
                case HotelRoomType.NonsmokingRoom:

                    retVal = "N";
                    break;
                case HotelRoomType.Suite:

                    retVal = "S";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("roomType");
            }

            return retVal;
        }

        /// <summary>
        /// Maps a bed type to a one-character code. Unknown gives an empty string and Any gives the
        /// wildcard "*", so appending an unknown bed adds nothing while Any adds a wildcard. Values
        /// outside the listed members throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelBedType bedType)
        {
            string retVal;
            switch (bedType)
            {
                case HotelBedType.Unknown:

                    retVal = string.Empty;
                    break;
                case HotelBedType.Any:

                    retVal = "*";
                    break;
                case HotelBedType.KingSize:

                    retVal = "K";
                    break;
                case HotelBedType.QueenSize:

                    retVal = "Q";
                    break;
                case HotelBedType.DoubleBed:

                    retVal = "D";
                    break;
                case HotelBedType.TwinBeds:

                    retVal = "T";
                    break;
                case HotelBedType.SingleBed:

                    retVal = "S";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("bedType");
            }

            return retVal;
        }

        /// <summary>
        /// Maps a hotel rate category to a one-letter code, with All mapped to "Z". The letter does
        /// not always match the member's initial: Standard maps to "R" and Special maps to "L".
        /// Unmatched values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelRateCategory rateCategory)
        {
            string retVal;
            switch (rateCategory)
            {
                case HotelRateCategory.Standard:

                    retVal = "R";
                    break;
                case HotelRateCategory.Corporate:

                    retVal = "C";
                    break;
                case HotelRateCategory.Government:

                    retVal = "G";
                    break;
                case HotelRateCategory.Military:

                    retVal = "M";
                    break;
                case HotelRateCategory.SeniorCitizen:

                    retVal = "S";
                    break;
                case HotelRateCategory.Special:

                    retVal = "L";
                    break;
                case HotelRateCategory.Weekend:

                    retVal = "W";
                    break;
                case HotelRateCategory.Package:

                    retVal = "P";
                    break;
                case HotelRateCategory.FamilyPlan:

                    retVal = "F";
                    break;
                case HotelRateCategory.Association:

                    retVal = "A";
                    break;
                case HotelRateCategory.Tour:

                    retVal = "T";
                    break;
                case HotelRateCategory.Convention:

                    retVal = "V";
                    break;
                case HotelRateCategory.TravelIndustry:

                    retVal = "I";
                    break;
                case HotelRateCategory.HotelClubMembers:

                    retVal = "B";
                    break;
                case HotelRateCategory.All:

                    retVal = "Z";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("rateCategory");
            }

            return retVal;
        }

        /// <summary>
        /// Returns an int rather than a string: consecutive values 1 through 19 in the order
        /// listed, with City as 1 and Country as 19. Callers that need text must format the number
        /// themselves, because no zero padding is applied here. Unmatched values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static int ToNumericCode(this HotelLocation location)
        {
            int retVal;
            switch (location)
            {
                case HotelLocation.City:

                    retVal = 1;
                    break;
                case HotelLocation.Airport:

                    retVal = 2;
                    break;
                case HotelLocation.Resort:

                    retVal = 3;
                    break;
                case HotelLocation.Suburb:

                    retVal = 4;
                    break;
                case HotelLocation.NorthSuburb:

                    retVal = 5;
                    break;
                case HotelLocation.SouthSuburb:

                    retVal = 6;
                    break;
                case HotelLocation.EastSuburb:

                    retVal = 7;
                    break;
                case HotelLocation.WestSuburb:

                    retVal = 8;
                    break;
                case HotelLocation.Downtown:

                    retVal = 9;
                    break;
                case HotelLocation.Theatre:

                    retVal = 10;
                    break;
                case HotelLocation.Entertainment:

                    retVal = 11;
                    break;
                case HotelLocation.Shopping:

                    retVal = 12;
                    break;
                case HotelLocation.Business:

                    retVal = 13;
                    break;
                case HotelLocation.Financial:

                    retVal = 14;
                    break;
                case HotelLocation.Highway:

                    retVal = 15;
                    break;
                case HotelLocation.Beach:

                    retVal = 16;
                    break;
                case HotelLocation.Lake:

                    retVal = 17;
                    break;
                case HotelLocation.Mountains:

                    retVal = 18;
                    break;
                case HotelLocation.Country:

                    retVal = 19;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("location");
            }

            return retVal;
        }

        /// <summary>
        /// Maps a property type to a two-digit string. Only five members are mapped, with the codes
        /// "01", "02", "04", "05" and "09", so the codes are not consecutive. Any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelPropertyType propertyType)
        {
            string retVal;

            switch (propertyType)
            {
                case HotelPropertyType.Hotel:

                    retVal = "01";
                    break;
                case HotelPropertyType.Motel:

                    retVal = "02";
                    break;
                case HotelPropertyType.Suites:

                    retVal = "04";
                    break;
                case HotelPropertyType.Condo:

                    retVal = "05";
                    break;
                case HotelPropertyType.Resort:

                    retVal = "09";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("propertyType");
            }

            return retVal;
        }

        /// <summary>
        /// Maps a means of transport to a two-digit string from "01" to "09". Other is checked
        /// first but receives "07", between Bus "06" and Taxi "08", so the order of the cases does
        /// not follow the order of the codes. Unmatched values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelTransportation transportation)
        {
            string retVal;
            switch (transportation)
            {
                case HotelTransportation.Other:

                    retVal = "07";
                    break;
                case HotelTransportation.Walk:

                    retVal = "01";
                    break;
                case HotelTransportation.CourtesyBus:

                    retVal = "02";
                    break;
                case HotelTransportation.Limo:

                    retVal = "03";
                    break;
                case HotelTransportation.Public:

                    retVal = "04";
                    break;
                case HotelTransportation.SubwayUnderground:

                    retVal = "05";
                    break;
                case HotelTransportation.Bus:

                    retVal = "06";
                    break;
                case HotelTransportation.Taxi:

                    retVal = "08";
                    break;
                case HotelTransportation.RentalCar:

                    retVal = "09";
                    break;
                default:

                    throw new ArgumentOutOfRangeException("transportation");
            }

            return retVal;
        }

        /// <summary>
        /// Maps an electronic voucher type to a code. Only FullCredit ("FC") and GroupOrDay ("GDA")
        /// produce text. NotSet, SpecifiedValueVoucher and unmatched values all give an empty
        /// string, so the result can be zero, two or three characters long.
        /// </summary>
        internal static string ToCode(this CarElectronicVoucherType voucherType)
        {
            string retVal;
            switch (voucherType)
            {
                case CarElectronicVoucherType.NotSet:
                    retVal = String.Empty;
                    break;
                case CarElectronicVoucherType.FullCredit:

                    retVal = "FC";
                    break;
                case CarElectronicVoucherType.GroupOrDay:

                    retVal = "GDA";
                    break;
                case CarElectronicVoucherType.SpecifiedValueVoucher:

                    retVal = string.Empty;
                    break;
                default:
                    retVal = string.Empty;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Encodes a distance range and a heading as one string. Both branches write a zero-padded
        /// number, the unit letter, the two-character heading, a one-character marker and three
        /// more digits, so both forms are ten characters long when the numbers fit in three digits.
        /// For example, minimum 5, maximum 25, Kilometers and North give "005" + "K" + "N " + "-" +
        /// "025" = "005KN -025". With DistanceGreaterThanMaximumDistance set, maximum 50, Miles and
        /// AnyDirection give "050" + "M" + "  " + "Y" + "000" = "050M  Y000".
        /// </summary>
        internal static string ToCode(this DistanceIndication distanceIndication)
        {
            string retVal = string.Empty;
            // Only Kilometers selects "K"; every other unit value falls back to "M".
            string unitCode = (distanceIndication.Unit == DistanceUnit.Kilometers) ? "K" : "M";

            // When this flag is set the minimum distance is not read at all: the maximum becomes
            // the leading number, followed by the fixed marker "Y" and a zero trailing field.
            if (distanceIndication.DistanceGreaterThanMaximumDistance)
            {
                // The "000" custom format pads to at least three digits and uses the invariant
                // culture, so the result does not depend on the current thread's culture. A value
                // of 1000 or more gives four or more digits and widens the whole code, and a
                // negative value gets a leading minus sign.
                retVal = distanceIndication.MaximumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
                retVal += unitCode;
                // Heading.ToCode always adds exactly two characters, spaces included, which keeps
                // the marker that follows at a fixed position.
                retVal += distanceIndication.Heading.ToCode();
                retVal += "Y";
                // The trailing "000" takes the place the maximum fills in the range form, so both
                // forms end with three digits after a one-character marker.
                retVal += "000";
            }
            else
            {
                // In the range form the minimum comes first and the maximum follows the hyphen;
                // the two values are written as given, with no check of their relative size.
                retVal = distanceIndication.MinimumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
                retVal += unitCode;
                retVal += distanceIndication.Heading.ToCode();
                // The hyphen separates the two numbers of the range, and it stays at a fixed
                // position only while the minimum fits in three digits.
                retVal += "-";
                retVal += distanceIndication.MaximumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
            }

            return retVal;
        }

        /// <summary>
        /// Maps a car pickup location to a one-letter code. DefaultForCity and unmatched values
        /// give an empty string, so appending the result adds nothing when no specific location is
        /// chosen.
        /// </summary>
        internal static string ToCode2(this CarPickupLocation location)
        {
            string retVal;

            switch (location)
            {
                case CarPickupLocation.DefaultForCity:

                    retVal = string.Empty;
                    break;
                case CarPickupLocation.AirportTerminal:

                    retVal = "T";
                    break;
                case CarPickupLocation.OffAirport:

                    retVal = "O";
                    break;
                case CarPickupLocation.City:

                    retVal = "C";
                    break;
                case CarPickupLocation.Port:

                    retVal = "P";
                    break;
                case CarPickupLocation.TrainStation:

                    retVal = "X";
                    break;
                case CarPickupLocation.NorthSuburban:

                    retVal = "N";
                    break;
                case CarPickupLocation.EastSuburban:

                    retVal = "E";
                    break;
                // SouthSuburban and Suburban share "S", so this mapping is many-to-one and an "S"
                // code cannot be turned back into a single location.
                case CarPickupLocation.SouthSuburban:
                case CarPickupLocation.Suburban:

                    retVal = "S";
                    break;
                case CarPickupLocation.WestSuburban:

                    retVal = "W";
                    break;
                case CarPickupLocation.Resort:

                    retVal = "R";
                    break;
                default:

                    retVal = string.Empty;
                    break;
            }

            return retVal;
        }
    }
}
