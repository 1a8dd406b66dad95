/*
 * Translates short supplier codes for hotels, rooms, passengers, rental cars, rate categories and
 * property types into the assembly's enums or canonical codes, and turns several of those enums
 * back into codes. Every member is a stateless static method built on a switch or an if-else
 * chain, so no data is shared and calls can come in any order. Most methods answer unrecognised
 * input with a fallback rather than an exception: an Unknown-style enum member, an empty string, a
 * single space, or the catch-all rate category "Z" or "ALL". GetGarrinoHotelPropertyType is the
 * exception and throws instead. Matching is exact and case-sensitive, except in the credit-card,
 * compass and bed-type converters, which upper-case and trim first.
 */
namespace Fenvato.TravelData.Helpers
{
    using System;
    using System.Globalization;
    using Properties;

    /// <summary>
    /// Some methods are string extension methods, so a raw code can be converted in place, as in
    /// "BE".ConvertToHotelLocation(). The car, bed-type, voucher, rate-category and property-type
    /// readers are plain static calls.
    /// </summary>
    public static class Converters
    {
        #region Member Level Functions

        /// <summary>
        /// Upper-cases the code with the invariant culture and trims it before handing it to
        /// CreditCardIssuerConverter, so " ab " and "AB" resolve the same way. The result is
        /// whatever that converter returns. The code must not be null, because ToUpper is called on
        /// it directly.
        /// </summary>
        [Obsolete(
            "This method is obsolete.  Please use the CreditCardIssuerConverter class in the Fenvato.TravelData assembly.")]
        public static CreditCardIssuer ConvertToCreditCardIssuer(string code) =>
            TravelData.Converters.CreditCardIssuerConverter.ToCreditCardIssuer(
                code.ToUpper(CultureInfo.InvariantCulture).Trim());

        /// <summary>
        /// Maps a one- or two-letter hotel location code to HotelLocation by exact, case-sensitive
        /// match with no trimming. So "BE" gives Beach, but "be" or "BE " gives Unknown. Suburb has
        /// a plain form "S" and four compass-prefixed forms, such as "NS" for NorthSuburb.
        /// </summary>
        public static HotelLocation ConvertToHotelLocation(this string code)
        {
            // Null and empty both return Unknown before the switch, the same answer the default
            // branch gives any other unlisted code.
            if (string.IsNullOrEmpty(code))
            {
                return HotelLocation.Unknown;
            }

            switch (code)
            {
                case "A":
                    return HotelLocation.Airport;

                case "BE":
                    return HotelLocation.Beach;

                case "BU":
                    return HotelLocation.Business;

                case "C":
                    return HotelLocation.City;

                case "CO":
                    return HotelLocation.Country;

                case "D":
                    return HotelLocation.Downtown;

                case "EN":
                    return HotelLocation.Entertainment;

                case "FI":
                    return HotelLocation.Financial;

                case "HI":
                    return HotelLocation.Highway;

                case "LA":
                    return HotelLocation.Lake;

                case "MO":
                    return HotelLocation.Mountains;

                case "R":
                    return HotelLocation.Resort;

                case "S":
                    return HotelLocation.Suburb;

                case "ES":
                    return HotelLocation.EastSuburb;

                case "NS":
                    return HotelLocation.NorthSuburb;

                case "SS":
                    return HotelLocation.SouthSuburb;

                case "WS":
                    return HotelLocation.WestSuburb;

                case "SH":
                    return HotelLocation.Shopping;

                case "TH":
                    return HotelLocation.Theatre;

                default:
                    return HotelLocation.Unknown;
            }
        }

        /// <summary>
        /// Maps a two-letter room location code to RoomLocation by exact, case-sensitive match,
        /// returning the enum member with the same letters.
        /// </summary>
        public static RoomLocation ConvertToRoomLocation(this string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return RoomLocation.Unknown;
            }

            // Starts as Unknown because the switch below has no default branch; a code it does not
            // list falls through and returns this value.
            var roomLocation = RoomLocation.Unknown;
            switch (code)
            {
                case "BF":
                    roomLocation = RoomLocation.BF;
                    break;

                // Two codes share one member, so a caller holding RoomLocation.BV cannot tell
                // whether "BV" or "BE" was received. The same "BE" means Beach in
                // ConvertToHotelLocation, so the answer depends on which converter is called.
                case "BV":
                case "BE":
                    roomLocation = RoomLocation.BV;
                    break;

                case "GD":
                    roomLocation = RoomLocation.GD;
                    break;

                case "GV":
                    roomLocation = RoomLocation.GV;
                    break;

                case "MV":
                    roomLocation = RoomLocation.MV;
                    break;

                case "OF":
                    roomLocation = RoomLocation.OF;
                    break;

                case "OV":
                    roomLocation = RoomLocation.OV;
                    break;

                case "PS":
                    roomLocation = RoomLocation.PS;
                    break;

                case "SV":
                    roomLocation = RoomLocation.SV;
                    break;
            }

            return roomLocation;
        }

        /// <summary>
        /// Collapses passenger type codes into three groups: "AD" and "ADT" become Adult, "CNN" and
        /// "CHD" become Child, and "INF" becomes Infant. A null switch value matches no case and
        /// takes the default branch, so null and every other code return
        /// PassengerType.PassengerTypeCode.
        /// </summary>
        public static PassengerType ConvertToPassengerType(this string passengerTypeCode)
        {
            switch (passengerTypeCode)
            {
                case "AD":
                case "ADT":
                    return PassengerType.Adult;
                case "CNN":
                case "CHD":
                    return PassengerType.Child;
                case "INF":
                    return PassengerType.Infant;
                default:
                    return PassengerType.PassengerTypeCode;
            }
        }

        /// <summary>
        /// Maps a single-letter car size code to CarSize. Letters come in base and Elite pairs,
        /// such as "C" Compact and "D" CompactElite. Matching is exact, so "c", null and empty all
        /// give Unknown. The same letter means something else in the other car converters: "C" is
        /// TwoOrFourDoor as a category, ManualAwd as transmission and
        /// ElectricWithoutAirConditioning as fuel. Each letter must therefore go to the converter
        /// for the field it came from.
        /// </summary>
        public static CarSize ConvertToCarSize(string code)
        {
            switch (code)
            {
                case "M":
                    return CarSize.Mini;
                case "N":
                    return CarSize.MiniElite;
                case "E":
                    return CarSize.Economy;
                case "H":
                    return CarSize.EconomyElite;
                case "C":
                    return CarSize.Compact;
                case "D":
                    return CarSize.CompactElite;
                case "I":
                    return CarSize.Intermediate;
                case "J":
                    return CarSize.IntermediateElite;
                case "S":
                    return CarSize.Standard;
                case "R":
                    return CarSize.StandardElite;
                case "F":
                    return CarSize.FullSize;
                case "G":
                    return CarSize.FullSizeElite;
                case "P":
                    return CarSize.Premium;
                case "U":
                    return CarSize.PremiumElite;
                case "L":
                    return CarSize.Luxury;
                case "W":
                    return CarSize.LuxuryElite;
                case "O":
                    return CarSize.Oversize;
                case "X":
                    return CarSize.Special;
                default:
                    return CarSize.Unknown;
            }
        }

        /// <summary>
        /// Inverse of ConvertToCarSize for its 18 named sizes, so
        /// ConvertFromCarSize(ConvertToCarSize("W")) gives "W" again. Any other value, Unknown
        /// included, returns a single space rather than an empty string, which keeps the result one
        /// character long. Feeding that space back to ConvertToCarSize yields Unknown.
        /// </summary>
        public static string ConvertFromCarSize(CarSize carSize)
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
                    return " ";
            }
        }

        /// <summary>
        /// Maps a single-letter car category code to CarCategory, covering 22 letters. The letters
        /// do not follow the enum names; for example, "F" is Suv and "T" is Convertible. Unlisted
        /// letters, lower case, null and empty all give Unknown.
        /// </summary>
        public static CarCategory ConvertToCarCategory(string code)
        {
            switch (code)
            {
                case "B":
                    return CarCategory.TwoOrThreeDoor;
                case "C":
                    return CarCategory.TwoOrFourDoor;
                case "D":
                    return CarCategory.FourOrFiveDoor;
                case "S":
                    return CarCategory.Sport;
                case "T":
                    return CarCategory.Convertible;
                case "E":
                    return CarCategory.Coupe;
                case "N":
                    return CarCategory.Roadster;
                case "W":
                    return CarCategory.EstateWagon;
                case "F":
                    return CarCategory.Suv;
                case "V":
                    return CarCategory.PassengerVan;
                case "G":
                    return CarCategory.Crossover;
                case "J":
                    return CarCategory.OpenAirAllTerrain;
                case "P":
                    return CarCategory.PickupRegularCab;
                case "Q":
                    return CarCategory.PickupExtendedCab;
                case "K":
                    return CarCategory.CommercialVanOrTruck;
                case "M":
                    return CarCategory.Monospace;
                case "Z":
                    return CarCategory.SpecialOfferCar;
                case "X":
                    return CarCategory.Special;
                case "R":
                    return CarCategory.RecreationalVehicle;
                case "L":
                    return CarCategory.Limousine;
                case "Y":
                    return CarCategory.TwoWheelVehicle;
                case "H":
                    return CarCategory.MotorHome;
                default:
                    return CarCategory.Unknown;
            }
        }

        /// <summary>
        /// Reverses ConvertToCarCategory letter for letter, so each of its 22 members survives a
        /// round trip, for example Monospace to "M" and back. Unknown and any other value become a
        /// single space.
        /// </summary>
        public static string ConvertFromCarCategory(CarCategory carCategory)
        {
            switch (carCategory)
            {
                case CarCategory.TwoOrThreeDoor:
                    return "B";
                case CarCategory.TwoOrFourDoor:
                    return "C";
                case CarCategory.FourOrFiveDoor:
                    return "D";
                case CarCategory.Sport:
                    return "S";
                case CarCategory.Convertible:
                    return "T";
                case CarCategory.Coupe:
                    return "E";
                case CarCategory.Roadster:
                    return "N";
                case CarCategory.EstateWagon:
                    return "W";
                case CarCategory.Suv:
                    return "F";
                case CarCategory.PassengerVan:
                    return "V";
                case CarCategory.Crossover:
                    return "G";
                case CarCategory.OpenAirAllTerrain:
                    return "J";
                case CarCategory.PickupRegularCab:
                    return "P";
                case CarCategory.PickupExtendedCab:
                    return "Q";
                case CarCategory.CommercialVanOrTruck:
                    return "K";
                case CarCategory.Monospace:
                    return "M";
                case CarCategory.SpecialOfferCar:
                    return "Z";
                case CarCategory.Special:
                    return "X";
                case CarCategory.RecreationalVehicle:
                    return "R";
                case CarCategory.Limousine:
                    return "L";
                case CarCategory.TwoWheelVehicle:
                    return "Y";
                case CarCategory.MotorHome:
                    return "H";
                default:
                    return " ";
            }
        }

        /// <summary>
        /// Maps six letters to transmission and drive. "M" and "A" leave the drive unspecified, "N"
        /// and "C" are manual 4WD and AWD, and "B" and "D" are the automatic 4WD and AWD. Anything
        /// else, including null, gives Unknown.
        /// </summary>
        public static CarTransmissionAndDrive ConvertToCarTransmissionAndDrive(string code)
        {
            switch (code)
            {
                case "M":
                    return CarTransmissionAndDrive.ManualUnspecifiedDrive;
                case "A":
                    return CarTransmissionAndDrive.AutomaticUnspecifiedDrive;
                case "B":
                    return CarTransmissionAndDrive.Automatic4WD;
                case "D":
                    return CarTransmissionAndDrive.AutomaticAwd;
                case "N":
                    return CarTransmissionAndDrive.Manual4WD;
                case "C":
                    return CarTransmissionAndDrive.ManualAwd;
                default:
                    return CarTransmissionAndDrive.Unknown;
            }
        }

        /// <summary>
        /// Mirror of ConvertToCarTransmissionAndDrive, so AutomaticAwd gives "D", which reads back
        /// as AutomaticAwd. Values outside the six pairs return a single space.
        /// </summary>
        public static string ConvertFromCarTransmissionAndDrive(CarTransmissionAndDrive carTransmissionAndDrive)
        {
            switch (carTransmissionAndDrive)
            {
                case CarTransmissionAndDrive.ManualUnspecifiedDrive:
                    return "M";
                case CarTransmissionAndDrive.AutomaticUnspecifiedDrive:
                    return "A";
                case CarTransmissionAndDrive.Automatic4WD:
                    return "B";
                case CarTransmissionAndDrive.AutomaticAwd:
                    return "D";
                case CarTransmissionAndDrive.Manual4WD:
                    return "N";
                case CarTransmissionAndDrive.ManualAwd:
                    return "C";
                default:
                    return " ";
            }
        }

        /// <summary>
        /// Maps 18 letters to a fuel type combined with air conditioning, two letters per fuel: "V"
        /// is petrol with air conditioning and "Z" petrol without. The letters are not grouped
        /// alphabetically by fuel, so the table is the only guide. Unlisted input gives Unknown.
        /// </summary>
        public static CarFuelAndAirConditioning ConvertToCarFuelAndAirConditioning(string code)
        {
            switch (code)
            {
                case "D":
                    return CarFuelAndAirConditioning.DieselWithAirConditioning;
                case "Q":
                    return CarFuelAndAirConditioning.DieselWithoutAirConditioning;
                case "E":
                    return CarFuelAndAirConditioning.ElectricWithAirConditioning;
                case "C":
                    return CarFuelAndAirConditioning.ElectricWithoutAirConditioning;
                case "U":
                    return CarFuelAndAirConditioning.EthanolWithAirConditioning;
                case "X":
                    return CarFuelAndAirConditioning.EthanolWithoutAirConditioning;
                case "H":
                    return CarFuelAndAirConditioning.HybridWithAirConditioning;
                case "I":
                    return CarFuelAndAirConditioning.HybridWithoutAirConditioning;
                case "A":
                    return CarFuelAndAirConditioning.HydrogenWithAirConditioning;
                case "B":
                    return CarFuelAndAirConditioning.HydrogenWithoutAirConditioning;
                case "L":
                    return CarFuelAndAirConditioning.LpgOrCompressedGasWithAirConditioning;
                case "S":
                    return CarFuelAndAirConditioning.LpgOrCompressedGasWithoutAirConditioning;
                case "M":
                    return CarFuelAndAirConditioning.MultiFuelWithAirConditioning;
                case "F":
                    return CarFuelAndAirConditioning.MultiFuelWithoutAirConditioning;
                case "V":
                    return CarFuelAndAirConditioning.PetrolWithAirConditioning;
                case "Z":
                    return CarFuelAndAirConditioning.PetrolWithoutAirConditioning;
                case "R":
                    return CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning;
                case "N":
                    return CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning;
                default:
                    return CarFuelAndAirConditioning.Unknown;
            }
        }

        /// <summary>
        /// Exact inverse of ConvertToCarFuelAndAirConditioning for all 18 combinations; Unknown or
        /// any other value returns a single space.
        /// </summary>
        public static string ConvertFromCarFuelAndAirConditioning(CarFuelAndAirConditioning carFuelAndAirConditioning)
        {
            switch (carFuelAndAirConditioning)
            {
                case CarFuelAndAirConditioning.DieselWithAirConditioning:
                    return "D";
                case CarFuelAndAirConditioning.DieselWithoutAirConditioning:
                    return "Q";
                case CarFuelAndAirConditioning.ElectricWithAirConditioning:
                    return "E";
                case CarFuelAndAirConditioning.ElectricWithoutAirConditioning:
                    return "C";
                case CarFuelAndAirConditioning.EthanolWithAirConditioning:
                    return "U";
                case CarFuelAndAirConditioning.EthanolWithoutAirConditioning:
                    return "X";
                case CarFuelAndAirConditioning.HybridWithAirConditioning:
                    return "H";
                case CarFuelAndAirConditioning.HybridWithoutAirConditioning:
                    return "I";
                case CarFuelAndAirConditioning.HydrogenWithAirConditioning:
                    return "A";
                case CarFuelAndAirConditioning.HydrogenWithoutAirConditioning:
                    return "B";
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithAirConditioning:
                    return "L";
                case CarFuelAndAirConditioning.LpgOrCompressedGasWithoutAirConditioning:
                    return "S";
                case CarFuelAndAirConditioning.MultiFuelWithAirConditioning:
                    return "M";
                case CarFuelAndAirConditioning.MultiFuelWithoutAirConditioning:
                    return "F";
                case CarFuelAndAirConditioning.PetrolWithAirConditioning:
                    return "V";
                case CarFuelAndAirConditioning.PetrolWithoutAirConditioning:
                    return "Z";
                case CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning:
                    return "R";
                case CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning:
                    return "N";
                default:
                    return " ";
            }
        }

        /// <summary>
        /// Convert a Elsavan compass header to a CompassHeading enum
        /// </summary>
        /// <param name="code">Elsavan compass heading</param>
        /// <returns>CompassHeading</returns>
        public static CompassHeading ConvertToCompassDirection(this string code)
        {
            // Null or empty returns AnyDirection before ToUpper is reached, since ToUpper cannot
            // be called on a null string.
            if (string.IsNullOrEmpty(code))
            {
                return CompassHeading.AnyDirection;
            }

            // Normalising first makes the match forgiving: " ne " becomes "NE" and returns
            // Northeast. Whitespace-only input passes the guard above but trims to an empty
            // string, which then falls to the default AnyDirection.
            code = code.ToUpper(CultureInfo.InvariantCulture).Trim();

            switch (code)
            {
                case "N":
                    return CompassHeading.North;
                case "NE":
                    return CompassHeading.Northeast;
                case "E":
                    return CompassHeading.East;
                case "SE":
                    return CompassHeading.Southeast;
                case "S":
                    return CompassHeading.South;
                case "SW":
                    return CompassHeading.Southwest;
                case "W":
                    return CompassHeading.West;
                case "NW":
                    return CompassHeading.Northwest;
                default:
                    return CompassHeading.AnyDirection;
            }
        }

        /// <summary>
        /// Guards null and empty like ConvertToCompassDirection, then upper-cases and trims, so " q
        /// " gives QueenSize. Only K, Q, D and T are known; everything else is Unknown.
        /// </summary>
        public static HotelBedType ConvertToBedType(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return HotelBedType.Unknown;
            }

            code = code.ToUpper(CultureInfo.InvariantCulture).Trim();

            switch (code)
            {
                case "K":
                    return HotelBedType.KingSize;
                case "Q":
                    return HotelBedType.QueenSize;
                case "D":
                    return HotelBedType.DoubleBed;
                case "T":
                    return HotelBedType.TwinBeds;
                default:
                    return HotelBedType.Unknown;
            }
        }

        /// <summary>
        /// Recognises exactly two voucher codes, "FC" and "GDA", case-sensitive. Null, empty and
        /// every other string return NotSet.
        /// </summary>
        public static CarElectronicVoucherType ConvertToCarElectronicVoucherType(string code)
        {
            switch (code)
            {
                case "FC":
                    return CarElectronicVoucherType.FullCredit;
                case "GDA":
                    return CarElectronicVoucherType.GroupOrDay;
                default:
                    return CarElectronicVoucherType.NotSet;
            }
        }

        /// <summary>
        /// Reduces any of three spellings of a rate category to its single letter: a
        /// letter-plus-two-digit form, a three-letter form, or the letter itself. For example,
        /// "C02", "COR" and "C" all give "C". Unrecognised codes, null included, become "Z", the
        /// same as "ALL", so the result is never empty.
        /// </summary>
        public static string GetRateCategoryCode(string rateCategoryCode)
        {
            // This empty value never reaches the return, because every branch of the switch, the
            // default included, assigns a letter.
            var rateCategory = string.Empty;

            switch (rateCategoryCode)
            {
                // Each group lists the numbered form, the three-letter form and the letter.
                // GetRateCategoryCodes and GetRateCategoryFromCode use the same pairings, such as
                // "A09" and "ASC" with "A".
                case "A09":
                case "ASC":
                case "A":
                    rateCategory = "A";
                    break;

                case "B14":
                case "CLB":
                case "B":
                    rateCategory = "B";
                    break;

                case "RAC":
                case "R01":
                case "R":
                    rateCategory = "R";
                    break;

                case "C02":
                case "COR":
                case "C":
                    rateCategory = "C";
                    break;

                case "G03":
                case "GOV":
                case "G":
                    rateCategory = "G";
                    break;

                case "M04":
                case "MIL":
                case "M":
                    rateCategory = "M";
                    break;

                case "S06":
                case "SEN":
                case "S":
                    rateCategory = "S";
                    break;

                case "L11":
                case "SPL":
                case "L":
                    rateCategory = "L";
                    break;

                case "W07":
                case "WKD":
                case "W":
                    rateCategory = "W";
                    break;
                case "P05":
                case "PKG":
                case "P":
                    rateCategory = "P";
                    break;
                case "F08":
                case "FMP":
                case "F":
                    rateCategory = "F";
                    break;
                case "TUR":
                case "T10":
                case "T":
                    rateCategory = "T";
                    break;
                case "V12":
                case "CNV":
                case "V":
                    rateCategory = "V";
                    break;
                case "I13":
                case "TVL":
                case "I":
                    rateCategory = "I";
                    break;
                // "ALL" is the three-letter catch-all that GetRateCategoryFromCode emits for "Z",
                // so the two methods round-trip on it.
                case "ALL":
                case "Z":
                    rateCategory = "Z";
                    break;
                default:
                    rateCategory = "Z";
                    break;
            }

            return rateCategory;
        }

        /// <summary>
        /// Turns a single-letter rate category into its three-letter form, reversing the
        /// three-letter path through GetRateCategoryCode: "COR" gives "C", which gives "COR" again.
        /// "Z" and anything unknown become "ALL", including "K" and "N" from
        /// GetRateCategoryCodeForGarrino.
        /// </summary>
        public static string GetRateCategoryFromCode(string rateCategory)
        {
            var rateCategoryThreeDigit = string.Empty;

            switch (rateCategory)
            {
                case "A":
                    rateCategoryThreeDigit = "ASC";
                    break;

                case "B":
                    rateCategoryThreeDigit = "CLB";
                    break;

                case "C":
                    rateCategoryThreeDigit = "COR";
                    break;

                case "F":
                    rateCategoryThreeDigit = "FMP";
                    break;

                case "G":
                    rateCategoryThreeDigit = "GOV";
                    break;

                case "I":
                    rateCategoryThreeDigit = "TVL";
                    break;

                case "L":
                    rateCategoryThreeDigit = "SPL";
                    break;

                case "M":
                    rateCategoryThreeDigit = "MIL";
                    break;

                case "P":
                    rateCategoryThreeDigit = "PKG";
                    break;

                case "R":
                    rateCategoryThreeDigit = "RAC";
                    break;

                case "S":
                    rateCategoryThreeDigit = "SEN";
                    break;

                case "T":
                    rateCategoryThreeDigit = "TUR";
                    break;

                case "V":
                    rateCategoryThreeDigit = "CNV";
                    break;

                case "W":
                    rateCategoryThreeDigit = "WKD";
                    break;

                case "Z":
                    rateCategoryThreeDigit = "ALL";
                    break;
                default:
                    rateCategoryThreeDigit = "ALL";
                    break;
            }

            return rateCategoryThreeDigit;
        }

        /// <summary>
        /// Applies the same folding as GetRateCategoryCode, written with direct returns. It adds
        /// "K" and "N", which pass through unchanged instead of collapsing to "Z". Any other code,
        /// null included, returns "Z".
        /// </summary>
        public static string GetRateCategoryCodeForGarrino(string rateCategoryCode)
        {
            switch (rateCategoryCode)
            {
                case "A09":
                case "ASC":
                case "A":
                    return "A";
                case "B14":
                case "CLB":
                case "B":
                    return "B";
                case "RAC":
                case "R01":
                case "R":
                    return "R";
                case "C02":
                case "COR":
                case "C":
                    return "C";
                case "G03":
                case "GOV":
                case "G":
                    return "G";
                case "M04":
                case "MIL":
                case "M":
                    return "M";
                case "S06":
                case "SEN":
                case "S":
                    return "S";
                case "L11":
                case "SPL":
                case "L":
                    return "L";
                case "W07":
                case "WKD":
                case "W":
                    return "W";
                case "P05":
                case "PKG":
                case "P":
                    return "P";
                case "F08":
                case "FMP":
                case "F":
                    return "F";
                case "TUR":
                case "T10":
                case "T":
                    return "T";
                case "V12":
                case "CNV":
                case "V":
                    return "V";
                case "I13":
                case "TVL":
                case "I":
                    return "I";
                // "K" and "N" have no numbered or three-letter spelling in this table and are
                // returned as-is.
                case "K":
                    return "K";
                case "N":
                    return "N";
                case "ALL":
                case "Z":
                    return "Z";
                default:
                    return "Z";
            }
        }

        /// <summary>
        /// Fills both out values from the letter-plus-two-digit form only, so "S06" gives "S" and
        /// "SEN". The three-letter and single-letter forms that GetRateCategoryCode accepts are not
        /// listed here, so "SEN" or "S" take the default branch.
        /// </summary>
        public static void GetRateCategoryCodes(string rateCategoryInResponse, out string singleDigitRateCategoryCode, out string threeDigitRateCategoryCode)
        {
            // C# requires out parameters to be assigned, so both are set up front and the default
            // branch only has to overwrite the single-letter one. An unrecognised input therefore
            // comes back as "Z" with an empty three-letter code.
            singleDigitRateCategoryCode = string.Empty;
            threeDigitRateCategoryCode = string.Empty;

            switch (rateCategoryInResponse)
            {
                case "A09":
                    singleDigitRateCategoryCode = "A";
                    threeDigitRateCategoryCode = "ASC";
                    break;
                case "B14":
                    singleDigitRateCategoryCode = "B";
                    threeDigitRateCategoryCode = "CLB";
                    break;
                case "R01":
                    singleDigitRateCategoryCode = "R";
                    threeDigitRateCategoryCode = "RAC";
                    break;
                case "C02":
                    singleDigitRateCategoryCode = "C";
                    threeDigitRateCategoryCode = "COR";
                    break;
                case "G03":
                    singleDigitRateCategoryCode = "G";
                    threeDigitRateCategoryCode = "GOV";
                    break;
                case "M04":
                    singleDigitRateCategoryCode = "M";
                    threeDigitRateCategoryCode = "MIL";
                    break;
                case "S06":
                    singleDigitRateCategoryCode = "S";
                    threeDigitRateCategoryCode = "SEN";
                    break;
                case "L11":
                    singleDigitRateCategoryCode = "L";
                    threeDigitRateCategoryCode = "SPL";
                    break;
                case "W07":
                    singleDigitRateCategoryCode = "W";
                    threeDigitRateCategoryCode = "WKD";
                    break;
                case "P05":
                    singleDigitRateCategoryCode = "P";
                    threeDigitRateCategoryCode = "PKG";
                    break;
                case "F08":
                    singleDigitRateCategoryCode = "F";
                    threeDigitRateCategoryCode = "FMP";
                    break;
                case "T10":
                    singleDigitRateCategoryCode = "T";
                    threeDigitRateCategoryCode = "TUR";
                    break;
                case "V12":
                    singleDigitRateCategoryCode = "V";
                    threeDigitRateCategoryCode = "CNV";
                    break;
                case "I13":
                    singleDigitRateCategoryCode = "I";
                    threeDigitRateCategoryCode = "TVL";
                    break;

                // Reached by every unlisted input, including null, since a null switch value
                // matches no case.
                default:
                    singleDigitRateCategoryCode = "Z";
                    break;
            }
        }

        /// <summary>
        /// Compares the input with the Resources strings for Suites, Condo, Hotel, Motel and Resort
        /// using ordinal, case-sensitive equality, and returns the matching two-letter code. Text
        /// that matches none of them returns an empty string. The codes are ones
        /// GetHotelPropertyType accepts: the Resources.Condo text gives "CO", which reads back as
        /// HotelPropertyType.Condo.
        /// </summary>
        public static string ToPropertyTypeCode(this string propertTypeOptions)
        {
            var propertyTypeCode = string.Empty;
            if (propertTypeOptions == Resources.Suites)
            {
                propertyTypeCode = "SU";
            }
            else if (propertTypeOptions == Resources.Condo)
            {
                propertyTypeCode = "CO";
            }
            else if (propertTypeOptions == Resources.Hotel)
            {
                propertyTypeCode = "HO";
            }
            else if (propertTypeOptions == Resources.Motel)
            {
                propertyTypeCode = "MO";
            }
            else if (propertTypeOptions == Resources.Resort)
            {
                propertyTypeCode = "RE";
            }

            return propertyTypeCode;
        }

        /// <summary>
        /// Expects the name of a GarrinoHotelPropertyType member as ToString writes it, such as
        /// "BedandBreakfast", and returns its two-letter code. The comparison is ordinal and
        /// case-sensitive, so "Bed and Breakfast" or "bedandbreakfast" match nothing. No match
        /// returns an empty string, which GetGarrinoHotelPropertyType rejects with an
        /// ArgumentException; check for empty before converting back.
        /// </summary>
        public static string ToGarrinoPropertyTypeCode(this string propertyType)
        {
            var propertyTypeCode = string.Empty;

            // Each branch compares against a different enum member's name, so the order of the
            // chain does not change the result.
            if (propertyType == GarrinoHotelPropertyType.AllInclusive.ToString())
            {
                propertyTypeCode = "AI";
            }
            else if (propertyType == GarrinoHotelPropertyType.ApartmentPropertyCorporateApartment.ToString())
            {
                propertyTypeCode = "AP";
            }
            else if (propertyType == GarrinoHotelPropertyType.AllSuites.ToString())
            {
                propertyTypeCode = "AS";
            }
            else if (propertyType == GarrinoHotelPropertyType.BedandBreakfast.ToString())
            {
                propertyTypeCode = "BB";
            }
            else if (propertyType == GarrinoHotelPropertyType.Boatel.ToString())
            {
                propertyTypeCode = "BO";
            }
            else if (propertyType == GarrinoHotelPropertyType.Boutique.ToString())
            {
                propertyTypeCode = "BU";
            }
            else if (propertyType == GarrinoHotelPropertyType.CabinCottage.ToString())
            {
                propertyTypeCode = "CA";
            }
            else if (propertyType == GarrinoHotelPropertyType.ConferenceCenterConvention.ToString())
            {
                propertyTypeCode = "CC";
            }
            else if (propertyType == GarrinoHotelPropertyType.Campground.ToString())
            {
                propertyTypeCode = "CG";
            }
            else if (propertyType == GarrinoHotelPropertyType.Condominium.ToString())
            {
                propertyTypeCode = "CM";
            }
            else if (propertyType == GarrinoHotelPropertyType.EfficiencyStudio.ToString())
            {
                propertyTypeCode = "EI";
            }
            else if (propertyType == GarrinoHotelPropertyType.ExtendedStay.ToString())
            {
                propertyTypeCode = "ES";
            }
            else if (propertyType == GarrinoHotelPropertyType.Economy.ToString())
            {
                propertyTypeCode = "EY";
            }
            else if (propertyType == GarrinoHotelPropertyType.GuestHouseInnManor.ToString())
            {
                propertyTypeCode = "GH";
            }
            else if (propertyType == GarrinoHotelPropertyType.HistoricalCastleChateau.ToString())
            {
                propertyTypeCode = "HC";
            }
            else if (propertyType == GarrinoHotelPropertyType.Hostel.ToString())
            {
                propertyTypeCode = "HL";
            }
            else if (propertyType == GarrinoHotelPropertyType.Chalet.ToString())
            {
                propertyTypeCode = "IC";
            }

            else if (propertyType == GarrinoHotelPropertyType.Lodge.ToString())
            {
                propertyTypeCode = "LG";
            }
            else if (propertyType == GarrinoHotelPropertyType.Luxury.ToString())
            {
                propertyTypeCode = "LH";
            }

            else if (propertyType == GarrinoHotelPropertyType.Midscale.ToString())
            {
                propertyTypeCode = "MD";
            }

            else if (propertyType == GarrinoHotelPropertyType.Motel.ToString())
            {
                propertyTypeCode = "MO";
            }

            else if (propertyType == GarrinoHotelPropertyType.Resort.ToString())
            {
                propertyTypeCode = "RE";
            }

            else if (propertyType == GarrinoHotelPropertyType.RanchFarm.ToString())
            {
                propertyTypeCode = "RN";
            }

            else if (propertyType == GarrinoHotelPropertyType.Spa.ToString())
            {
                propertyTypeCode = "SP";
            }

            else if (propertyType == GarrinoHotelPropertyType.TimeShare.ToString())
            {
                propertyTypeCode = "TS";
            }
            else if (propertyType == GarrinoHotelPropertyType.Upscale.ToString())
            {
                propertyTypeCode = "UP";
            }

            else if (propertyType == GarrinoHotelPropertyType.VacationHome.ToString())
            {
                propertyTypeCode = "VH";
            }

            else if (propertyType == GarrinoHotelPropertyType.VacationRental.ToString())
            {
                propertyTypeCode = "VR";
            }

            return propertyTypeCode;
        }

        /// <summary>
        /// Reads a property type code into HotelPropertyType. The switch has no default, so an
        /// unlisted code, null or empty leaves the initial Unknown.
        /// </summary>
        public static HotelPropertyType GetHotelPropertyType(string propertyTypeCode)
        {
            var propertyType = HotelPropertyType.Unknown;
            switch (propertyTypeCode)
            {
                case "HO":
                    propertyType = HotelPropertyType.Hotel;
                    break;
                case "MO":
                    propertyType = HotelPropertyType.Motel;
                    break;
                case "SU":
                    propertyType = HotelPropertyType.Suites;
                    break;
                // "APT" is accepted as an alias for Condo. ToPropertyTypeCode only produces "CO"
                // for condos, so "APT" never comes back out of that method.
                case "APT":
                case "CO":
                    propertyType = HotelPropertyType.Condo;
                    break;
                case "RE":
                    propertyType = HotelPropertyType.Resort;
                    break;
            }

            return propertyType;
        }

        /// <summary>
        /// Reverse of ToGarrinoPropertyTypeCode over its 28 codes. Unlike the other switch-based
        /// readers here, it has no fallback value: an unknown code, null or empty string throws
        /// ArgumentException. Callers reading supplier data must be ready to catch it.
        /// </summary>
        public static GarrinoHotelPropertyType GetGarrinoHotelPropertyType(string propertyTypeCode)
        {
            switch (propertyTypeCode)
            {
                case "AI":
                    return GarrinoHotelPropertyType.AllInclusive;
                case "AP":
                    return GarrinoHotelPropertyType.ApartmentPropertyCorporateApartment;

                case "AS":
                    return GarrinoHotelPropertyType.AllSuites;

                case "BB":
                    return GarrinoHotelPropertyType.BedandBreakfast;

                case "BO":
                    return GarrinoHotelPropertyType.Boatel;

                case "BU":
                    return GarrinoHotelPropertyType.Boutique;

                case "CA":
                    return GarrinoHotelPropertyType.CabinCottage;

                case "CC":
                    return GarrinoHotelPropertyType.ConferenceCenterConvention;

                case "CG":
                    return GarrinoHotelPropertyType.Campground;

                // "CM" is the condominium code in this table, while GetHotelPropertyType uses "CO"
                // for its Condo. Passing "CO" here throws, although "MO" and "RE" mean Motel and
                // Resort in both tables.
                case "CM":
                    return GarrinoHotelPropertyType.Condominium;

                case "EI":
                    return GarrinoHotelPropertyType.EfficiencyStudio;

                case "ES":
                    return GarrinoHotelPropertyType.ExtendedStay;

                case "EY":
                    return GarrinoHotelPropertyType.Economy;

                case "GH":
                    return GarrinoHotelPropertyType.GuestHouseInnManor;

                case "HC":
                    return GarrinoHotelPropertyType.HistoricalCastleChateau;

                case "HL":
                    return GarrinoHotelPropertyType.Hostel;

                case "IC":
                    return GarrinoHotelPropertyType.Chalet;

                case "LG":
                    return GarrinoHotelPropertyType.Lodge;

                case "LH":
                    return GarrinoHotelPropertyType.Luxury;

                case "MD":
                    return GarrinoHotelPropertyType.Midscale;

                case "MO":
                    return GarrinoHotelPropertyType.Motel;

                case "RE":
                    return GarrinoHotelPropertyType.Resort;

                case "RN":
                    return GarrinoHotelPropertyType.RanchFarm;

                case "SP":
                    return GarrinoHotelPropertyType.Spa;

                case "TS":
                    return GarrinoHotelPropertyType.TimeShare;

                case "UP":
                    return GarrinoHotelPropertyType.Upscale;

                case "VH":
                    return GarrinoHotelPropertyType.VacationHome;

                case "VR":
                    return GarrinoHotelPropertyType.VacationRental;
                default:
                    // Every code listed above matches the code produced by
                    // ToGarrinoPropertyTypeCode, so the two methods round-trip.
                    throw new ArgumentException("Unsupported Property Type Code.");
            }
        }

        #endregion
    }
}
