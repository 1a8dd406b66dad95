/*
 * Maps travel-domain enum values to the short text or numeric codes used in GARRINO requests, one
 * extension method per enum, so callers can write value.ToCode(). Most methods are a single switch
 * with no shared state, so they can be called in any order. Two methods combine others. The
 * CarType overload concatenates the size, category, transmission-and-drive and
 * fuel-and-air-conditioning codes unless a pseudo type code is set. The DistanceIndication
 * overload joins zero-padded distances, a unit letter and the compass heading code. Unmapped
 * values are handled in three ways: the availability and class-of-service methods return null, the
 * car, voucher and pickup methods return an empty string (compass heading gives two spaces), and
 * every hotel method throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Extension methods providing serialization of enums values to GARRINO codes.
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>
        /// Serializes an availablity type to its code value.
        /// </summary>
        /// <param name="availabilityType">The availablity type.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        internal static string ToCode(this AvailabilityType availabilityType)
        {
            // Unknown and any value without a case both yield null rather than an empty string. A
            // caller that appends the result with + gets nothing added, but one that reads Length
            // or calls a method on it must check for null first. Each mapped member returns a
            // single uppercase letter, and no two members share one.
            switch (availabilityType)
            {
                case AvailabilityType.Unknown:
                    return null;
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
                // The letters are not contiguous: after P the next code is S and then U, and no
                // case produces Q, R or T. A code therefore cannot be computed from the member's
                // position in the switch.
                case AvailabilityType.Seamless:
                    return "S";
                case AvailabilityType.StructuredDataSellUnknownSource:
                    return "U";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Serializes a class of service to its code value.
        /// </summary>
        /// <param name="classOfService">The class of service.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        internal static string ToCode(this ClassOfService classOfService)
        {
            // As in the availability serializer, Unknown and unmapped values give null rather than
            // an empty string. The remaining members map to single characters.
            switch (classOfService)
            {
                case ClassOfService.Unknown:
                    return null;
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
                    // AsBooked is the only member here that maps to a non-letter, the asterisk.
                    return "*";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Serializes a compass heading to its code value.
        /// </summary>
        /// <param name="compassHeading">The compass heading.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        /// <remarks>
        /// This code value is only valid for Sabre sources.
        /// </remarks>
        internal static string ToCode(this CompassHeading compassHeading)
        {
            // Every branch, including the default, returns exactly two characters. One-letter
            // headings get a trailing space, and AnyDirection or an unmapped value becomes two
            // spaces. This fixed width keeps the distance code built further down at the same
            // character positions whatever heading is chosen.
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

        #region Car Rates

        /// <summary>
        /// Codes are not a fixed width: Daily and Weekly give two letters (DY, WK), while the other
        /// rate types give one. A caller must not assume a single character. NotSet and unmapped
        /// values both yield an empty string, which adds nothing when concatenated into a request.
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
        /// When PseudoTypeCode is null, the code is assembled from the four component enums in a
        /// fixed order: size, category, transmission and drive, then fuel and air conditioning. For
        /// example, Compact, FourOrFiveDoor, AutomaticUnspecifiedDrive and
        /// UnspecifiedFuelWithAirConditioning give C, D, A and R, joined as CDAR. Each component
        /// yields an empty string for an unmapped value, so the result can then be shorter than
        /// four characters, with the later letters shifted left into the wrong positions.
        /// </summary>
        internal static string ToCode(this CarType carType)
        {
            // The test is against null only, so an empty PseudoTypeCode is still returned as is
            // and suppresses the composed code.
            if (carType.PseudoTypeCode != null)
                return carType.PseudoTypeCode;

            // Must use an overloaded Join function, since some
            // of the tokens will be empty
            return string.Join(string.Empty,
                               ToCode(carType.CarSize),
                               ToCode(carType.CarCategory),
                               ToCode(carType.CarTransmissionAndDrive),
                               ToCode(carType.CarFuelAndAirConditioning));
        }

        /// <summary>
        /// This is the fourth position of the composed car type. Each member gets its own single
        /// letter, and no two members share one, so the letter identifies exactly one fuel and
        /// air-conditioning combination. Letters pair up by fuel: for example, petrol gives V with
        /// air conditioning and Z without. Unmapped values give an empty string rather than a
        /// placeholder, which shortens the composed code.
        /// </summary>
        internal static string ToCode(this CarFuelAndAirConditioning carFuelAndAirConditioning)
        {
            switch (carFuelAndAirConditioning)
            {
                case CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning:
                    return "R";
                case CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning:
                    return "N";
                case CarFuelAndAirConditioning.PetrolWithAirConditioning:
                    return "V";
                case CarFuelAndAirConditioning.PetrolWithoutAirConditioning:
                    return "Z";
                case CarFuelAndAirConditioning.DieselWithAirConditioning:
                    return "D";
                case CarFuelAndAirConditioning.DieselWithoutAirConditioning:
                    return "Q";
                case CarFuelAndAirConditioning.HybridWithAirConditioning:
                    return "H";
                case CarFuelAndAirConditioning.HybridWithoutAirConditioning:
                    return "I";
                case CarFuelAndAirConditioning.ElectricWithAirConditioning:
                    return "E";
                case CarFuelAndAirConditioning.ElectricWithoutAirConditioning:
                    return "C";
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithAirConditioning:
                    return "L";
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithoutAirConditioning:
                    return "S";
                case CarFuelAndAirConditioning.HydrogenWithAirConditioning:
                    return "A";
                case CarFuelAndAirConditioning.HydrogenWithoutAirConditioning:
                    return "B";
                case CarFuelAndAirConditioning.MultiFuelWithAirConditioning:
                    return "M";
                case CarFuelAndAirConditioning.MultiFuelWithoutAirConditioning:
                    return "F";
                case CarFuelAndAirConditioning.EthanolWithAirConditioning:
                    return "U";
                case CarFuelAndAirConditioning.EthanolWithoutAirConditioning:
                    return "X";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This is the third position of the composed car type. Manual and automatic transmissions
        /// each have three drive variants, each with a distinct letter. An unmapped value yields an
        /// empty string, so CarType.ToCode would then place the fuel letter where this letter was
        /// expected.
        /// </summary>
        internal static string ToCode(this CarTransmissionAndDrive carTransmissionAndDrive)
        {
            switch (carTransmissionAndDrive)
            {
                case CarTransmissionAndDrive.ManualUnspecifiedDrive:
                    return "M";
                case CarTransmissionAndDrive.Manual4WD:
                    return "N";
                case CarTransmissionAndDrive.ManualAwd:
                    return "C";
                case CarTransmissionAndDrive.AutomaticUnspecifiedDrive:
                    return "A";
                case CarTransmissionAndDrive.Automatic4WD:
                    return "B";
                case CarTransmissionAndDrive.AutomaticAwd:
                    return "D";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This is the second position of the composed car type. Every listed category maps to a
        /// distinct single letter between B and Z. An unmapped value yields an empty string instead
        /// of throwing, the same as the other car component serializers.
        /// </summary>
        internal static string ToCode(this CarCategory carCategory)
        {
            switch (carCategory)
            {
                case CarCategory.TwoOrThreeDoor:
                    return "B";
                case CarCategory.TwoOrFourDoor:
                    return "C";
                case CarCategory.FourOrFiveDoor:
                    return "D";
                case CarCategory.Coupe:
                    return "E";
                case CarCategory.Suv:
                    return "F";
                case CarCategory.Crossover:
                    return "G";
                case CarCategory.MotorHome:
                    return "H";
                case CarCategory.OpenAirAllTerrain:
                    return "J";
                case CarCategory.CommercialVanOrTruck:
                    return "K";
                case CarCategory.Limousine:
                    return "L";
                case CarCategory.Monospace:
                    return "M";
                case CarCategory.Roadster:
                    return "N";
                case CarCategory.PickupRegularCab:
                    return "P";
                case CarCategory.PickupExtendedCab:
                    return "Q";
                case CarCategory.RecreationalVehicle:
                    return "R";
                case CarCategory.Sport:
                    return "S";
                case CarCategory.Convertible:
                    return "T";
                case CarCategory.PassengerVan:
                    return "V";
                case CarCategory.EstateWagon:
                    return "W";
                case CarCategory.Special:
                    return "X";
                case CarCategory.TwoWheelVehicle:
                    return "Y";
                case CarCategory.SpecialOfferCar:
                    return "Z";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This is the first position of the composed car type. A size and its Elite variant get
        /// different letters that are not always adjacent: Standard is S but StandardElite is R,
        /// and Premium is P but PremiumElite is U. The Elite letter therefore cannot be derived
        /// from the base size. Unmapped values give an empty string.
        /// </summary>
        internal static string ToCode(this CarSize carSize)
        {
            switch (carSize)
            {
                case CarSize.Mini:
                    return "M";
                case CarSize.MiniElite:
                    return "N";
                case CarSize.Economy:
                    return "E";
                case CarSize.EconomyElite:
                    return "H";
                case CarSize.Compact:
                    return "C";
                case CarSize.CompactElite:
                    return "D";
                case CarSize.Intermediate:
                    return "I";
                case CarSize.IntermediateElite:
                    return "J";
                case CarSize.Standard:
                    return "S";
                case CarSize.StandardElite:
                    return "R";
                case CarSize.FullSize:
                    return "F";
                case CarSize.FullSizeElite:
                    return "G";
                case CarSize.Premium:
                    return "P";
                case CarSize.PremiumElite:
                    return "U";
                case CarSize.Luxury:
                    return "L";
                case CarSize.LuxuryElite:
                    return "W";
                case CarSize.Oversize:
                    return "O";
                case CarSize.Special:
                    return "X";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Any and unmapped values both give an empty string. A caller therefore cannot tell from
        /// the result whether the category was left open or was not recognised. Every other member
        /// maps to one letter.
        /// </summary>
        internal static string ToCode(this CarRateCategory carRateCategory)
        {
            switch (carRateCategory)
            {
                case CarRateCategory.Any:
                    return string.Empty;
                case CarRateCategory.Association:
                    return "A";
                case CarRateCategory.Business:
                    return "B";
                case CarRateCategory.Corporate:
                    return "C";
                case CarRateCategory.Government:
                    return "G";
                case CarRateCategory.TravelIndustry:
                    return "I";
                case CarRateCategory.Package:
                    return "K";
                case CarRateCategory.Promotional:
                    return "P";
                case CarRateCategory.Credential:
                    return "R";
                case CarRateCategory.Standard:
                    return "S";
                case CarRateCategory.Consortium:
                    return "U";
                case CarRateCategory.Convention:
                    return "V";
                case CarRateCategory.Negotiated:
                    return "X";
                default:
                    return string.Empty;
            }
        }
        #endregion Car Rates

        #region Hotel Rates

        /// <summary>
        /// Each amenity maps to a two-digit string from 01 to 80, in the order the cases are
        /// listed. Values are zero-padded, so single-digit numbers such as Internet (07) keep a
        /// width of two. Unlike the car serializers, an unmapped value throws
        /// ArgumentOutOfRangeException, so a new enum member needs a case here before it can be
        /// serialized.
        /// </summary>
        internal static string ToCode(this HotelAmenity amenity)
        {
            switch (amenity)
            {
                case HotelAmenity.AirCondition:
                    return "01";
                case HotelAmenity.AirlineDesk:
                    return "02";
                case HotelAmenity.Childcare:
                    return "03";
                case HotelAmenity.Balcony:
                    return "04";
                case HotelAmenity.ChildrenPrograms:
                    return "05";
                case HotelAmenity.HairSalon:
                    return "06";
                case HotelAmenity.Internet:
                    return "07";
                case HotelAmenity.Breakfast:
                    return "08";
                case HotelAmenity.CarRentalDesk:
                    return "09";
                case HotelAmenity.Casino:
                    return "10";
                case HotelAmenity.CoffeeShop:
                    return "11";
                case HotelAmenity.ChildrenStayfree:
                    return "12";
                case HotelAmenity.ComputerBus:
                    return "13";
                case HotelAmenity.ConciergeDesk:
                    return "14";
                case HotelAmenity.ConciergeLevel:
                    return "15";
                case HotelAmenity.ConnectingRooms:
                    return "16";
                case HotelAmenity.ContinentalBreakfast:
                    return "17";
                case HotelAmenity.Dinner:
                    return "18";
                case HotelAmenity.Efficiency:
                    return "19";
                case HotelAmenity.Elevators:
                    return "20";
                case HotelAmenity.Entertainment:
                    return "21";
                case HotelAmenity.FamilyPlan:
                    return "22";
                case HotelAmenity.Fireplace:
                    return "23";
                case HotelAmenity.FreeTransportation:
                    return "24";
                case HotelAmenity.GameRoom:
                    return "25";
                case HotelAmenity.GiftShop:
                    return "26";
                case HotelAmenity.Golf:
                    return "27";
                case HotelAmenity.HandicapFacility:
                    return "28";
                case HotelAmenity.HealthClub:
                    return "29";
                case HotelAmenity.Microwave:
                    return "30";
                case HotelAmenity.Kitchen:
                    return "31";
                case HotelAmenity.LaundryAndOrValet:
                    return "32";
                case HotelAmenity.Lounge:
                    return "33";
                case HotelAmenity.Lunch:
                    return "34";
                case HotelAmenity.MealPlan:
                    return "35";
                case HotelAmenity.MeetingRoom:
                    return "36";
                case HotelAmenity.MiniBar:
                    return "37";
                case HotelAmenity.Movies:
                    return "38";
                case HotelAmenity.Multilingual:
                    return "39";
                case HotelAmenity.NonsmokingRoom:
                    return "40";
                case HotelAmenity.Parking:
                    return "41";
                case HotelAmenity.FreeParking:
                    return "42";
                case HotelAmenity.SmallPetsAllowed:
                    return "43";
                case HotelAmenity.PhoneService:
                    return "44";
                case HotelAmenity.IndoorOrOutdoorPool:
                    return "45";
                case HotelAmenity.IndoorPool:
                    return "46";
                case HotelAmenity.OutdoorPool:
                    return "47";
                case HotelAmenity.Porters:
                    return "48";
                case HotelAmenity.Refrigerator:
                    return "49";
                case HotelAmenity.Restaurant:
                    return "50";
                case HotelAmenity.RoomService:
                    return "51";
                case HotelAmenity.OrientalRoom:
                    return "52";
                case HotelAmenity.WesternRoom:
                    return "53";
                case HotelAmenity.SafeInRoom:
                    return "54";
                case HotelAmenity.SafeDeposit:
                    return "55";
                case HotelAmenity.Sauna:
                    return "56";
                case HotelAmenity.SecretaryService:
                    return "57";
                case HotelAmenity.Shower:
                    return "58";
                case HotelAmenity.SnowAndOrWaterskiing:
                    return "59";
                case HotelAmenity.SnowSkiing:
                    return "60";
                case HotelAmenity.Waterskiing:
                    return "61";
                case HotelAmenity.Spa:
                    return "62";
                case HotelAmenity.TennisCourt:
                    return "63";
                case HotelAmenity.TourDesk:
                    return "64";
                case HotelAmenity.TV:
                    return "65";
                case HotelAmenity.CableTV:
                    return "66";
                case HotelAmenity.Vcr:
                    return "67";
                case HotelAmenity.Waterbed:
                    return "68";
                case HotelAmenity.PrivateBath:
                    return "69";
                case HotelAmenity.WetBar:
                    return "70";
                case HotelAmenity.AC120:
                    return "71";
                case HotelAmenity.DC120:
                    return "72";
                case HotelAmenity.AC220:
                    return "73";
                case HotelAmenity.DC220:
                    return "74";
                case HotelAmenity.FaxService:
                    return "75";
                case HotelAmenity.JoggingTrack:
                    return "76";
                case HotelAmenity.SofaBed:
                    return "77";
                case HotelAmenity.PhotocopyService:
                    return "78";
                case HotelAmenity.Bathtub:
                    return "79";
                case HotelAmenity.FireSafety:
                    return "80";
                default:
                    // The string passed to the exception is its parameter name, so the error
                    // identifies the argument but not the offending value.
                    throw new ArgumentOutOfRangeException("amenity");
            }
        }

        /// <summary>
        /// This enum is separate from HotelRateCategory further down, and the two reuse letters
        /// with different meanings. Here A is RackGeneral, while HotelRateCategory gives A for
        /// Association, so callers must pick the overload that matches the field being written.
        /// Unmapped values throw, with the text GARRINO Rate Category passed as the exception's
        /// parameter name.
        /// </summary>
        internal static string ToCode(this GarrinoHotelRateCategory garrinoRateCategory)
        {
            switch (garrinoRateCategory)
            {
                case GarrinoHotelRateCategory.RackGeneral:
                    return "A";
                case GarrinoHotelRateCategory.Corporate:
                    return "C";
                case GarrinoHotelRateCategory.Government:
                    return "G";
                case GarrinoHotelRateCategory.TravelIndustry:
                    return "I";
                case GarrinoHotelRateCategory.Package:
                    return "K";
                case GarrinoHotelRateCategory.Military:
                    return "M";
                case GarrinoHotelRateCategory.SecuRate:
                    return "N";
                case GarrinoHotelRateCategory.Promotional:
                    return "P";
                case GarrinoHotelRateCategory.SeniorCitizen:
                    return "S";
                case GarrinoHotelRateCategory.Tour:
                    return "T";
                case GarrinoHotelRateCategory.Conventions:
                    return "V";
                case GarrinoHotelRateCategory.Weekend:
                    return "W";
                case GarrinoHotelRateCategory.OnedayStay:
                    return "Z";
                default:
                    throw new ArgumentOutOfRangeException("GARRINO Rate Category");
            }
        }

        /// <summary>
        /// These two-letter codes are a separate scheme from the numeric HotelAmenity codes above.
        /// The cases run in code order from AC to WT, except that BreakfastIncluded (BI) and
        /// ChildrensProgram (CP) are appended at the end, so a search by code must cover that tail
        /// too. Some codes, such as BB and SP, also appear in GarrinoHotelPropertyType with another
        /// meaning. Unmapped values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this GarrinoHotelAmenity garrinoAmenity)
        {
            switch (garrinoAmenity)
            {
                case GarrinoHotelAmenity.AirConditioning:
                    return "AC";
                case GarrinoHotelAmenity.AirlineDesk:
                    return "AD";
                case GarrinoHotelAmenity.Babysitting:
                    return "BB";
                case GarrinoHotelAmenity.BusinessCenter:
                    return "BC";
                case GarrinoHotelAmenity.BeachFront:
                    return "BF";
                case GarrinoHotelAmenity.BanquetFacility:
                    return "BQ";
                case GarrinoHotelAmenity.BarberShopHairdresser:
                    return "BR";
                case GarrinoHotelAmenity.BusinessServices:
                    return "BS";
                case GarrinoHotelAmenity.BeautyShopSalon:
                    return "BT";
                case GarrinoHotelAmenity.ContinentalBreakfast:
                    return "CB";
                case GarrinoHotelAmenity.ConciergeDesk:
                    return "CD";
                case GarrinoHotelAmenity.CoffeeShop:
                    return "CF";
                case GarrinoHotelAmenity.ConferenceRooms:
                    return "CN";
                case GarrinoHotelAmenity.ConnectingRooms:
                    return "CO";
                case GarrinoHotelAmenity.CarRentalDesk:
                    return "CR";
                case GarrinoHotelAmenity.Casino:
                    return "CS";
                case GarrinoHotelAmenity.CurrencyExchange:
                    return "CX";
                case GarrinoHotelAmenity.Disco:
                    return "DC";
                case GarrinoHotelAmenity.DataPort:
                    return "DP";
                case GarrinoHotelAmenity.ExecFloorClubLevel:
                    return "EC";
                case GarrinoHotelAmenity.ExerciseFacility:
                    return "EF";
                case GarrinoHotelAmenity.Elevator:
                    return "EL";
                case GarrinoHotelAmenity.ExteriorCorridors:
                    return "EX";
                case GarrinoHotelAmenity.FullBreakfast:
                    return "FB";
                case GarrinoHotelAmenity.FreeParking:
                    return "FP";
                case GarrinoHotelAmenity.GameRoom:
                    return "GR";
                case GarrinoHotelAmenity.Golf:
                    return "GS";
                case GarrinoHotelAmenity.GulfView:
                    return "GV";
                case GarrinoHotelAmenity.HorsebackRiding:
                    return "HB";
                case GarrinoHotelAmenity.HairDryer:
                    return "HD";
                case GarrinoHotelAmenity.HandicapRooms:
                    return "HR";
                case GarrinoHotelAmenity.HighSpeedWirelessFee:
                    return "IA";
                case GarrinoHotelAmenity.IroningBdTrouserPres:
                    return "IB";
                case GarrinoHotelAmenity.HighSpeedIntAccFee:
                    return "IC";
                case GarrinoHotelAmenity.HighSpdIntAccFree:
                    return "IF";
                case GarrinoHotelAmenity.InteriorCorridors:
                    return "IN";
                case GarrinoHotelAmenity.IndoorPool:
                    return "IP";
                case GarrinoHotelAmenity.HighSpdWirelessFree:
                    return "IW";
                case GarrinoHotelAmenity.JacuzziHotTub:
                    return "JZ";
                case GarrinoHotelAmenity.Kitchenette:
                    return "KT";
                case GarrinoHotelAmenity.LoungeBar:
                    return "LB";
                case GarrinoHotelAmenity.Laundromat:
                    return "LM";
                case GarrinoHotelAmenity.MultilingualStaff:
                    return "ML";
                case GarrinoHotelAmenity.MedicalServices:
                    return "MS";
                case GarrinoHotelAmenity.MountainView:
                    return "MV";
                case GarrinoHotelAmenity.NonSmokingRooms:
                    return "NS";
                case GarrinoHotelAmenity.OceanFront:
                    return "OF";
                case GarrinoHotelAmenity.OutdoorPool:
                    return "OP";
                case GarrinoHotelAmenity.OceanView:
                    return "OV";
                case GarrinoHotelAmenity.PetsAllowed:
                    return "PA";
                case GarrinoHotelAmenity.PrivateBathOrShower:
                    return "PB";
                case GarrinoHotelAmenity.PetKennels:
                    return "PK";
                case GarrinoHotelAmenity.Racquetball:
                    return "RB";
                case GarrinoHotelAmenity.Refrigerator:
                    return "RF";
                case GarrinoHotelAmenity.RoomService:
                    return "RM";
                case GarrinoHotelAmenity.Restaurant:
                    return "RS";
                case GarrinoHotelAmenity.Sauna:
                    return "SA";
                case GarrinoHotelAmenity.SecuredParking:
                    return "SC";
                case GarrinoHotelAmenity.Spa:
                    return "SP";
                case GarrinoHotelAmenity.SnowSports:
                    return "SS";
                case GarrinoHotelAmenity.TrainAccess:
                    return "TA";
                case GarrinoHotelAmenity.TennisCourts:
                    return "TC";
                case GarrinoHotelAmenity.ValetParking:
                    return "VP";
                case GarrinoHotelAmenity.WheelchairAccessible:
                    return "WA";
                case GarrinoHotelAmenity.WheelchairAccessElev:
                    return "WE";
                case GarrinoHotelAmenity.WeddingServices:
                    return "WS";
                case GarrinoHotelAmenity.WaterSports:
                    return "WT";
                case GarrinoHotelAmenity.BreakfastIncluded:
                    return "BI";
                case GarrinoHotelAmenity.ChildrensProgram:
                    return "CP";
                default:
                    throw new ArgumentOutOfRangeException("GARRINO Amenity");
            }
        }

        /// <summary>
        /// Any maps to an asterisk; the other room types map to single letters that do not follow
        /// member order (Standard is C, Deluxe is A). Unlike the bed type serializer, this method
        /// has no case that returns an empty string: every value outside the listed members throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelRoomType roomType)
        {
            switch (roomType)
            {
                case HotelRoomType.Any:
                    return "*";
                case HotelRoomType.Standard:
                    return "C";
                case HotelRoomType.Deluxe:
                    return "A";
                case HotelRoomType.Superior:
                    return "B";
                case HotelRoomType.Moderate:
                    return "D";
                case HotelRoomType.NonsmokingRoom:
                    return "N";
                case HotelRoomType.Suite:
                    return "S";
                default:
                    throw new ArgumentOutOfRangeException("roomType");
            }
        }

        /// <summary>
        /// Unknown and Any produce different results. Unknown yields an empty string, which adds
        /// nothing to a request, while Any yields an asterisk that is sent explicitly. Values
        /// outside the listed members throw rather than falling back to empty.
        /// </summary>
        internal static string ToCode(this HotelBedType bedType)
        {
            switch (bedType)
            {
                case HotelBedType.Unknown:
                    return string.Empty;
                case HotelBedType.Any:
                    return "*";
                case HotelBedType.KingSize:
                    return "K";
                case HotelBedType.QueenSize:
                    return "Q";
                case HotelBedType.DoubleBed:
                    return "D";
                case HotelBedType.TwinBeds:
                    return "T";
                case HotelBedType.SingleBed:
                    return "S";
                default:
                    throw new ArgumentOutOfRangeException("bedType");
            }
        }

        /// <summary>
        /// Every member has its own letter, with All mapping to Z and Standard to R. The mapping
        /// differs from GarrinoHotelRateCategory even for similar names: Corporate is C in both,
        /// but Package is P here and K there. Unmapped values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelRateCategory rateCategory)
        {
            switch (rateCategory)
            {
                case HotelRateCategory.Standard:
                    return "R";
                case HotelRateCategory.Corporate:
                    return "C";
                case HotelRateCategory.Government:
                    return "G";
                case HotelRateCategory.Military:
                    return "M";
                case HotelRateCategory.SeniorCitizen:
                    return "S";
                case HotelRateCategory.Special:
                    return "L";
                case HotelRateCategory.Weekend:
                    return "W";
                case HotelRateCategory.Package:
                    return "P";
                case HotelRateCategory.FamilyPlan:
                    return "F";
                case HotelRateCategory.Association:
                    return "A";
                case HotelRateCategory.Tour:
                    return "T";
                case HotelRateCategory.Convention:
                    return "V";
                case HotelRateCategory.TravelIndustry:
                    return "I";
                case HotelRateCategory.HotelClubMembers:
                    return "B";
                case HotelRateCategory.All:
                    return "Z";
                default:
                    throw new ArgumentOutOfRangeException("rateCategory");
            }
        }

        /// <summary>
        /// Unlike the other serializers, this returns an int, numbered 1 to 19 in the order the
        /// cases are listed, so any padding or text formatting is up to the caller. For example,
        /// Downtown gives 9, and a caller that needs two digits must format it as 09 itself.
        /// Unmapped values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static int ToNumericCode(this HotelLocation location)
        {
            switch (location)
            {
                case HotelLocation.City:
                    return 1;
                case HotelLocation.Airport:
                    return 2;
                case HotelLocation.Resort:
                    return 3;
                case HotelLocation.Suburb:
                    return 4;
                case HotelLocation.NorthSuburb:
                    return 5;
                case HotelLocation.SouthSuburb:
                    return 6;
                case HotelLocation.EastSuburb:
                    return 7;
                case HotelLocation.WestSuburb:
                    return 8;
                case HotelLocation.Downtown:
                    return 9;
                case HotelLocation.Theatre:
                    return 10;
                case HotelLocation.Entertainment:
                    return 11;
                case HotelLocation.Shopping:
                    return 12;
                case HotelLocation.Business:
                    return 13;
                case HotelLocation.Financial:
                    return 14;
                case HotelLocation.Highway:
                    return 15;
                case HotelLocation.Beach:
                    return 16;
                case HotelLocation.Lake:
                    return 17;
                case HotelLocation.Mountains:
                    return 18;
                case HotelLocation.Country:
                    return 19;
                default:
                    throw new ArgumentOutOfRangeException("location");
            }
        }

        /// <summary>
        /// Only five property types are mapped, and their codes are not consecutive (01, 02, 04,
        /// 05, 09), so the number cannot be computed from the member's position. Any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelPropertyType propertyType)
        {
            switch (propertyType)
            {
                case HotelPropertyType.Hotel:
                    return "01";
                case HotelPropertyType.Motel:
                    return "02";
                case HotelPropertyType.Suites:
                    return "04";
                case HotelPropertyType.Condo:
                    return "05";
                case HotelPropertyType.Resort:
                    return "09";
                default:
                    throw new ArgumentOutOfRangeException("propertyType");
            }
        }

        /// <summary>
        /// Each GARRINO property type maps to its own two-letter code. The code is not always the
        /// initials of the member name: Chalet is IC and Luxury is LH. Unmapped values throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this GarrinoHotelPropertyType propertyType)
        {
            switch (propertyType)
            {
                case GarrinoHotelPropertyType.AllInclusive:
                    return "AI";
                case GarrinoHotelPropertyType.ApartmentPropertyCorporateApartment:
                    return "AP";
                case GarrinoHotelPropertyType.AllSuites:
                    return "AS";
                case GarrinoHotelPropertyType.BedandBreakfast:
                    return "BB";
                case GarrinoHotelPropertyType.Boatel:
                    return "BO";
                case GarrinoHotelPropertyType.Boutique:
                    return "BU";
                case GarrinoHotelPropertyType.CabinCottage:
                    return "CA";
                case GarrinoHotelPropertyType.ConferenceCenterConvention:
                    return "CC";
                case GarrinoHotelPropertyType.Campground:
                    return "CG";
                case GarrinoHotelPropertyType.Condominium:
                    return "CM";
                case GarrinoHotelPropertyType.EfficiencyStudio:
                    return "EI";
                case GarrinoHotelPropertyType.ExtendedStay:
                    return "ES";
                case GarrinoHotelPropertyType.Economy:
                    return "EY";
                case GarrinoHotelPropertyType.GuestHouseInnManor:
                    return "GH";
                case GarrinoHotelPropertyType.HistoricalCastleChateau:
                    return "HC";
                case GarrinoHotelPropertyType.Hostel:
                    return "HL";
                case GarrinoHotelPropertyType.Chalet:
                    return "IC";
                case GarrinoHotelPropertyType.Lodge:
                    return "LG";
                case GarrinoHotelPropertyType.Luxury:
                    return "LH";
                case GarrinoHotelPropertyType.Midscale:
                    return "MD";
                case GarrinoHotelPropertyType.Motel:
                    return "MO";
                case GarrinoHotelPropertyType.Resort:
                    return "RE";
                case GarrinoHotelPropertyType.RanchFarm:
                    return "RN";
                case GarrinoHotelPropertyType.Spa:
                    return "SP";
                case GarrinoHotelPropertyType.TimeShare:
                    return "TS";
                case GarrinoHotelPropertyType.Upscale:
                    return "UP";
                case GarrinoHotelPropertyType.VacationHome:
                    return "VH";
                case GarrinoHotelPropertyType.VacationRental:
                    return "VR";
                default:
                    throw new ArgumentOutOfRangeException("propertyType");
            }
        }

        /// <summary>
        /// Codes are zero-padded two-digit strings from 01 to 09. Other is listed first but maps to
        /// 07, between Bus (06) and Taxi (08), so case order does not match code order. Unmapped
        /// values throw ArgumentOutOfRangeException.
        /// </summary>
        internal static string ToCode(this HotelTransportation transportation)
        {
            switch (transportation)
            {
                case HotelTransportation.Other:
                    return "07";
                case HotelTransportation.Walk:
                    return "01";
                case HotelTransportation.CourtesyBus:
                    return "02";
                case HotelTransportation.Limo:
                    return "03";
                case HotelTransportation.Public:
                    return "04";
                case HotelTransportation.SubwayUnderground:
                    return "05";
                case HotelTransportation.Bus:
                    return "06";
                case HotelTransportation.Taxi:
                    return "08";
                case HotelTransportation.RentalCar:
                    return "09";
                default:
                    throw new ArgumentOutOfRangeException("transportation");
            }
        }

        #endregion Hotel Rates

        #region Car Price Data

        /// <summary>
        /// Serializes a car electronic Voucher type to its code value.
        /// </summary>
        /// <param name="voucherType">The voucher type.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        internal static string ToCode(this CarElectronicVoucherType voucherType)
        {
            // FullCredit and GroupOrDay are the only members that produce a code, and those codes
            // differ in length: FC has two letters and GDA three. SpecifiedValueVoucher and NotSet
            // are grouped with default, so they give the same empty string as an unrecognised
            // value.
            switch (voucherType)
            {
                // It will be left to Sabre to determine whether or not FC is a valid entry for any car vendor
                case CarElectronicVoucherType.FullCredit:
                    return "FC";
                // It will be left to Sabre to determine whether or not GDA is a valid entry
                case CarElectronicVoucherType.GroupOrDay:
                    return "GDA";
                case CarElectronicVoucherType.SpecifiedValueVoucher:
                case CarElectronicVoucherType.NotSet:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Serializes a distance indication to its code value.
        /// </summary>
        /// <param name="distanceIndication">The distance indication.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        internal static string ToCode(this DistanceIndication distanceIndication)
        {
            // The result is a three-digit distance, a unit letter and the two-character heading,
            // followed by a tail. The tail is Y000 when the distance exceeds the maximum,
            // otherwise a dash and the maximum distance. The initial empty value is always
            // overwritten by one of the two branches.
            string code = string.Empty;
            bool kilometers = distanceIndication.Unit == DistanceUnit.Kilometers;
            string unitIndicator = kilometers ? "K" : "M";  // whichever is not Kilometers must be Miles.

            // Worked example for this branch: MaximumDistance 25, miles and heading North give
            // 025, M, N plus a space, Y and 000, i.e. 025MN Y000. MinimumDistance is not used
            // here. The 000 format pads to at least three digits but never truncates, so a
            // distance of 1000 or more makes the code longer.
            if (distanceIndication.DistanceGreaterThanMaximumDistance)
            {
                // The distance is greater than the maximum distance
                code = distanceIndication.MaximumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
                // The unit letter and heading are appended in the same order in both branches, so
                // they always occupy the same positions after the leading distance.
                code += unitIndicator;
                // This calls the CompassHeading overload above, which always returns two
                // characters, including two spaces for AnyDirection.
                code += ToCode(distanceIndication.Heading);
                // Y followed by 000 takes the place of the dash and maximum used in the other
                // branch, so the tail stays four characters long.
                code += "Y";
                code += "000";
            }
            else
            {
                // The distance is at some distance less than or equal to the maximum
                code = distanceIndication.MinimumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
                code += unitIndicator;
                code += ToCode(distanceIndication.Heading);
                // Worked example for this branch: MinimumDistance 5, MaximumDistance 25,
                // kilometres and AnyDirection give 005, K, two spaces, the dash and 025, i.e. 005K
                // -025. That is ten characters, the same length as the other branch when both
                // distances are below 1000.
                code += "-";
                // The invariant number format makes the digits independent of the current thread
                // culture, so the same distance always gives the same text.
                code += distanceIndication.MaximumDistance.ToString("000", NumberFormatInfo.InvariantInfo);
            }

            return code;
        }

        /// <summary>
        /// Serializes a car pickup location to its code value.
        /// </summary>
        /// <param name="location">The pickup location.</param>
        /// <returns>
        /// The code value.
        /// </returns>
        internal static string ToCode2(this CarPickupLocation location)
        {
            // DefaultForCity yields an empty string, the same as an unmapped value, so a location
            // left at its default adds nothing to the request. Every other member maps to one
            // letter. The letters do not always follow the name: the airport terminal is T and the
            // train station is X.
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

        #endregion Car Price Data
    }
}
