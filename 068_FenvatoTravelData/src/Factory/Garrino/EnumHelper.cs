/*
 * Converts short text codes, such as passenger types, car letters, fare indicators and hotel
 * codes, into this program's enum values, and turns car pickup locations and car rate types back
 * into codes. Each method is a standalone static function with no shared state, so they can be
 * called in any order and from any thread. They differ in how they treat letter case: some match
 * exactly, some uppercase with the invariant culture first, and some use the current culture. They
 * also differ on unknown input: most return a fallback member, GetClassOfService returns null, and
 * the hotel availability and voucher type converters throw ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Fenvato.TravelData.Factory.Garrino
{
    /// <summary>
    /// Helper class for enumeration.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// The to enum.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="defaultValue">
        /// The default value.
        /// </param>
        /// <typeparam name="T">
        /// T type param.
        /// </typeparam>
        /// <returns>
        /// The <see cref="T"/>.
        /// </returns>
        internal static T ToEnum<T>(this string value, T defaultValue) where T : struct
        {
            // Null and empty strings skip parsing and yield the caller's fallback, so a missing
            // field never fails here.
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            T result;
            // TryParse is called with ignoreCase true, so "adult" and "ADULT" both match a member
            // named Adult. Any text it cannot parse falls back to defaultValue. Enum.TryParse also
            // accepts numeric text, so "2" gives the value 2 whether or not a member has that
            // value.
            return Enum.TryParse(value, true, out result) ? result : defaultValue;
        }

        /// <summary>
        /// The desp to passenger type.
        /// </summary>
        /// <param name="passengerTypeDescription">
        /// The passenger type description.
        /// </param>
        /// <returns>
        /// The <see cref="PassengerType"/>.
        /// </returns>
        internal static PassengerType DescriptionToPassengerType(string passengerTypeDescription)
        {
            // Every branch of the switch assigns result, so the method always returns a member of
            // the enum.
            PassengerType result;
            // ToUpper uses the current culture and runs without a null guard, so callers must pass
            // a non-null string. For example, "cnn" becomes "CNN" and gives Child.
            switch (passengerTypeDescription.ToUpper())
            {
                case "ADT":
                    result = PassengerType.Adult;
                    break;

                case "SRC":
                    result = PassengerType.Senior;
                    break;

                // Two different codes collapse to Child, so the original code cannot be recovered
                // from the result.
                case "CHD":
                case "CNN":
                    result = PassengerType.Child;
                    break;

                case "INF":
                    result = PassengerType.Infant;
                    break;

                // Only the literal text "UNKNOWN", in any case, gives PassengerType.Unknown. Any
                // unlisted code falls to the default branch below and gives PassengerTypeCode
                // instead.
                case "UNKNOWN":
                    result = PassengerType.Unknown;
                    break;

                default:
                    result = PassengerType.PassengerTypeCode;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The get car size from code.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarSize"/>.
        /// </returns>
        internal static CarSize GetCarSizeFromCode(string code)
        {
            // The match is exact and case-sensitive on a single letter: "m" or "MX" gives
            // CarSize.Unknown. A null code also reaches the default branch, because a switch on a
            // null string selects default rather than throwing. Most sizes come in pairs with a
            // letter for the plain size and another for its Elite variant, for example "C" for
            // Compact and "D" for CompactElite.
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
        /// The get car category from code.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarCategory"/>.
        /// </returns>
        internal static CarCategory GetCarCategoryFromCode(string code)
        {
            // The same letter means different things in the car helpers: "C" is Compact here in
            // GetCarSizeFromCode but TwoOrFourDoor in this method. Callers must therefore pick the
            // helper that matches the field the letter came from. Matching is exact and
            // case-sensitive, and a null or unlisted code gives CarCategory.Unknown.
            switch (code)
            {
                case "B":
                    return CarCategory.TwoOrThreeDoor;

                case "C":
                    return CarCategory.TwoOrFourDoor;

                case "D":
                    return CarCategory.FourOrFiveDoor;

                case "W":
                    return CarCategory.EstateWagon;

                case "V":
                    return CarCategory.PassengerVan;

                case "L":
                    return CarCategory.Limousine;

                case "S":
                    return CarCategory.Sport;

                case "T":
                    return CarCategory.Convertible;

                case "F":
                    return CarCategory.Suv;

                case "J":
                    return CarCategory.OpenAirAllTerrain;

                case "X":
                    return CarCategory.Special;

                case "P":
                    return CarCategory.PickupRegularCab;

                case "Q":
                    return CarCategory.PickupExtendedCab;

                case "Z":
                    return CarCategory.SpecialOfferCar;

                case "E":
                    return CarCategory.Coupe;

                case "M":
                    return CarCategory.Monospace;

                case "R":
                    return CarCategory.RecreationalVehicle;

                case "H":
                    return CarCategory.MotorHome;

                case "Y":
                    return CarCategory.TwoWheelVehicle;

                case "N":
                    return CarCategory.Roadster;

                case "G":
                    return CarCategory.Crossover;

                case "K":
                    return CarCategory.CommercialVanOrTruck;

                default:
                    return CarCategory.Unknown;
            }
        }

        /// <summary>
        /// The get car transmission and drive from code.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarTransmissionAndDrive"/>.
        /// </returns>
        internal static CarTransmissionAndDrive GetCarTransmissionAndDriveFromCode(string code)
        {
            // The six letters split into three manual and three automatic codes, each with an
            // unspecified, 4WD or AWD drive: M, N and C are manual, and A, B and D are automatic.
            // A lowercase letter or null gives Unknown.
            switch (code)
            {
                case "M":
                    return CarTransmissionAndDrive.ManualUnspecifiedDrive;

                case "N":
                    return CarTransmissionAndDrive.Manual4WD;

                case "C":
                    return CarTransmissionAndDrive.ManualAwd;

                case "A":
                    return CarTransmissionAndDrive.AutomaticUnspecifiedDrive;

                case "B":
                    return CarTransmissionAndDrive.Automatic4WD;

                case "D":
                    return CarTransmissionAndDrive.AutomaticAwd;

                default:
                    return CarTransmissionAndDrive.Unknown;
            }
        }

        /// <summary>
        /// The get car fuel and air conditioning from code.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarFuelAndAirConditioning"/>.
        /// </returns>
        internal static CarFuelAndAirConditioning GetCarFuelAndAirConditioningFromCode(string code)
        {
            // Each fuel type has two letters, one with air conditioning and one without. For
            // example, "D" is diesel with air conditioning and "Q" is diesel without. The match is
            // case-sensitive, and anything unlisted, including null, gives Unknown.
            switch (code)
            {
                case "R":
                    return CarFuelAndAirConditioning.UnspecifiedFuelWithAirConditioning;

                case "N":
                    return CarFuelAndAirConditioning.UnspecifiedFuelWithoutAirConditioning;

                case "D":
                    return CarFuelAndAirConditioning.DieselWithAirConditioning;

                case "Q":
                    return CarFuelAndAirConditioning.DieselWithoutAirConditioning;

                case "H":
                    return CarFuelAndAirConditioning.HybridWithAirConditioning;

                case "I":
                    return CarFuelAndAirConditioning.HybridWithoutAirConditioning;

                case "E":
                    return CarFuelAndAirConditioning.ElectricWithAirConditioning;

                case "C":
                    return CarFuelAndAirConditioning.ElectricWithoutAirConditioning;

                case "L":
                    return CarFuelAndAirConditioning.LpgOrCompressedGasWithAirConditioning;

                case "S":
                    return CarFuelAndAirConditioning.LpgOrCompressedGasWithoutAirConditioning;

                case "A":
                    return CarFuelAndAirConditioning.HydrogenWithAirConditioning;

                case "B":
                    return CarFuelAndAirConditioning.HydrogenWithoutAirConditioning;

                case "M":
                    return CarFuelAndAirConditioning.MultiFuelWithAirConditioning;

                case "F":
                    return CarFuelAndAirConditioning.MultiFuelWithoutAirConditioning;

                case "V":
                    return CarFuelAndAirConditioning.PetrolWithAirConditioning;

                case "Z":
                    return CarFuelAndAirConditioning.PetrolWithoutAirConditioning;

                case "U":
                    return CarFuelAndAirConditioning.EthanolWithAirConditioning;

                case "X":
                    return CarFuelAndAirConditioning.EthanolWithoutAirConditioning;

                default:
                    return CarFuelAndAirConditioning.Unknown;
            }
        }

        /// <summary>
        /// The convert to car location.
        /// </summary>
        /// <param name="locationCode">
        /// The location code.
        /// </param>
        /// <returns>
        /// The <see cref="CarPickupLocation"/>.
        /// </returns>
        public static CarPickupLocation ConvertToCarLocation(string locationCode)
        {
            // Null or empty input returns DefaultForCity before any uppercasing, so
            // ToUpperInvariant below is never called on null.
            if (string.IsNullOrEmpty(locationCode))
            {
                return CarPickupLocation.DefaultForCity;
            }

            CarPickupLocation result;
            switch (locationCode.ToUpper(CultureInfo.InvariantCulture))
            {
                case "":
                    result = CarPickupLocation.DefaultForCity;
                    break;

                // Both "A" and "T" give AirportTerminal, but ConvertFromCarLocation writes "T"
                // back. A round trip therefore turns "a" into "T".
                case "A":
                case "T":
                    result = CarPickupLocation.AirportTerminal;
                    break;

                case "O":
                    result = CarPickupLocation.OffAirport;
                    break;

                case "C":
                    result = CarPickupLocation.City;
                    break;

                case "P":
                    result = CarPickupLocation.Port;
                    break;

                case "X":
                    result = CarPickupLocation.TrainStation;
                    break;

                case "N":
                    result = CarPickupLocation.NorthSuburban;
                    break;

                case "E":
                    result = CarPickupLocation.EastSuburban;
                    break;

                case "S":
                    result = CarPickupLocation.SouthSuburban;
                    break;

                case "W":
                    result = CarPickupLocation.WestSuburban;
                    break;

                case "R":
                    result = CarPickupLocation.Resort;
                    break;

                // Multi-letter or unlisted codes, for example "AP", fall back to DefaultForCity
                // rather than failing.
                default:
                    result = CarPickupLocation.DefaultForCity;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The convert from car location.
        /// </summary>
        /// <param name="location">
        /// The location.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ConvertFromCarLocation(CarPickupLocation location)
        {
            // This is the inverse of ConvertToCarLocation for the eleven listed members.
            switch (location)
            {
                // DefaultForCity and any unlisted enum value both produce an empty string, which
                // ConvertToCarLocation reads back as DefaultForCity.
                case CarPickupLocation.DefaultForCity:
                    return "";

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

        /// <summary>
        /// The convert to car rate type.
        /// </summary>
        /// <param name="rateTypeCode">
        /// The rate type code.
        /// </param>
        /// <returns>
        /// The <see cref="CarRateType"/>.
        /// </returns>
        public static CarRateType ConvertToCarRateType(string rateTypeCode)
        {
            // A missing code means Daily, the same result as an unrecognised one in the default
            // branch, so the caller cannot tell a missing code from an unknown one.
            if (string.IsNullOrEmpty(rateTypeCode))
            {
                return CarRateType.Daily;
            }
            CarRateType result;
            // Uppercasing with the invariant culture makes "x" match "X", which is Weekly; "W" is
            // Weekend, not Weekly.
            rateTypeCode = rateTypeCode.ToUpper(CultureInfo.InvariantCulture);
            switch (rateTypeCode)
            {
                case "D":
                    result = CarRateType.Daily;
                    break;

                case "W":
                    result = CarRateType.Weekend;
                    break;

                case "X":
                    result = CarRateType.Weekly;
                    break;

                case "M":
                    result = CarRateType.Monthly;
                    break;

                case "H":
                    result = CarRateType.Hourly;
                    break;

                case "Q":
                    result = CarRateType.Package;
                    break;

                case "T":
                    result = CarRateType.Total;
                    break;

                case "Z":
                    result = CarRateType.Base;
                    break;

                default:
                    result = CarRateType.Daily;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The convert from car rate type.
        /// </summary>
        /// <param name="dateCode">
        /// The date code.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public static string ConvertFromCarRateType(CarRateType dateCode)
        {
            // The initial "D" is what the method returns for any enum value not listed below, so
            // every input yields a code. The eight listed members map back to exactly the codes
            // ConvertToCarRateType reads.
            string result = "D";
            switch (dateCode)
            {
                case CarRateType.Daily:
                    result = "D";
                    break;

                case CarRateType.Weekend:
                    result = "W";
                    break;

                case CarRateType.Weekly:
                    result = "X";
                    break;

                case CarRateType.Monthly:
                    result = "M";
                    break;

                case CarRateType.Hourly:
                    result = "H";
                    break;

                case CarRateType.Package:
                    result = "Q";
                    break;

                case CarRateType.Total:
                    result = "T";
                    break;

                case CarRateType.Base:
                    result = "Z";
                    break;
            }

            return result;
        }

        /// <summary>
        /// The to car rate category.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarRateCategory"/>.
        /// </returns>
        internal static CarRateCategory ConvertToCarRateCategory(string code)
        {
            // Missing input gives Any, but an unrecognised code gives Standard in the default
            // branch. A blank field and a bad code therefore end up in different categories.
            if (string.IsNullOrEmpty(code))
            {
                return CarRateCategory.Any;
            }

            CarRateCategory result;
            // The code is uppercased with the invariant culture before matching, so "c" gives
            // Corporate. Unlike the duration and hotel converters below, it is not trimmed, so "
            // C" falls to Standard.
            code = code.ToUpper(CultureInfo.InvariantCulture);
            switch (code)
            {
                case "A":
                    result = CarRateCategory.Association;
                    break;

                case "B":
                    result = CarRateCategory.Business;
                    break;

                case "C":
                    result = CarRateCategory.Corporate;
                    break;

                case "G":
                    result = CarRateCategory.Government;
                    break;

                case "I":
                    result = CarRateCategory.TravelIndustry;
                    break;

                case "K":
                    result = CarRateCategory.Package;
                    break;

                case "P":
                    result = CarRateCategory.Promotional;
                    break;

                case "R":
                    result = CarRateCategory.Credential;
                    break;

                case "S":
                    result = CarRateCategory.Standard;
                    break;

                case "U":
                    result = CarRateCategory.Consortium;
                    break;

                case "V":
                    result = CarRateCategory.Convention;
                    break;

                case "X":
                    result = CarRateCategory.Negotiated;
                    break;

                default:
                    result = CarRateCategory.Standard;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The to class of service.
        /// </summary>
        /// <param name="bic">
        /// The bic.
        /// </param>
        /// <returns>
        /// The <see cref="Nullable"/>.
        /// </returns>
        internal static ClassOfService? GetClassOfService(string bic)
        {
            // The result starts as null, and only the five exact uppercase letters below replace
            // it. Lowercase, unlisted or null input returns null, so callers must handle a missing
            // class of service.
            ClassOfService? cos = null;

            switch (bic)
            {
                case "E":
                    cos = ClassOfService.Economy;
                    break;

                case "W":
                    cos = ClassOfService.PremiumEconomy;
                    break;

                case "B":
                    cos = ClassOfService.Business;
                    break;

                case "F":
                    cos = ClassOfService.First;
                    break;

                case "R":
                    cos = ClassOfService.PremiumFirst;
                    break;
            }

            return cos;
        }

        /// <summary>
        /// The convert to global indicator.
        /// </summary>
        /// <param name="indicatorCode">
        /// The indicator code.
        /// </param>
        /// <returns>
        /// The <see cref="GlobalIndicator"/>.
        /// </returns>
        internal static GlobalIndicator ConvertToGlobalIndicator(string indicatorCode)
        {
            GlobalIndicator result;
            // ToUpper uses the current culture and runs on a possibly null argument, so callers
            // must pass a non-null string. For lowercase input the match can depend on the thread
            // culture. Codes are two characters, for example "eh" gives WithinEasternHemisphere.
            switch (indicatorCode.ToUpper())
            {
                case "AF":
                    result = GlobalIndicator.ViaAfrica;
                    break;

                case "AP":
                    result = GlobalIndicator.ViaAtlanticPacific;
                    break;

                case "AT":
                    result = GlobalIndicator.ViaAtlantic;
                    break;

                case "DI":
                    result = GlobalIndicator.BetweenUssrAndAndAsiaOrSouthwestPacific;
                    break;

                case "DU":
                    result = GlobalIndicator.ViaNonstopBetweenMoscowAndJapanKorea;
                    break;

                case "EH":
                    result = GlobalIndicator.WithinEasternHemisphere;
                    break;

                case "EM":
                    result = GlobalIndicator.ViaEuropeMiddleEast;
                    break;

                case "EU":
                    result = GlobalIndicator.ViaEurope;
                    break;

                case "FE":
                    result = GlobalIndicator.BetweenMoscowAndArea3;
                    break;

                case "ME":
                    result = GlobalIndicator.MiddleEast;
                    break;

                case "NP":
                    result = GlobalIndicator.ViaNorthOrCentralPacific;
                    break;

                case "PA":
                    result = GlobalIndicator.ViaSouthCentralOrNorthPacific;
                    break;

                case "PN":
                    result = GlobalIndicator.ViaPacificAndViaNorthAmerica;
                    break;

                case "PO":
                    result = GlobalIndicator.ViaNorthPolarRoute;
                    break;

                case "SA":
                    result = GlobalIndicator.ViaSouthAtlantic;
                    break;

                case "SN":
                    result = GlobalIndicator.ViaSouthAtlanticOneDirection;
                    break;

                case "SP":
                    result = GlobalIndicator.ViaSouthPolar;
                    break;

                case "TS":
                    result = GlobalIndicator.ViaNonstopBetweenUssrOrEuropeAndJapanKorea;
                    break;

                case "WH":
                    result = GlobalIndicator.WithinWesternHemisphere;
                    break;

                case "RU":
                    result = GlobalIndicator.BetweenRussiaAndArea3;
                    break;

                // This code mixes a letter and a digit. Uppercasing leaves the digit unchanged, so
                // "t2" also matches.
                case "T2":
                    result = GlobalIndicator.Area2;
                    break;

                case "CT":
                    result = GlobalIndicator.CircleTrip;
                    break;

                case "DO":
                    result = GlobalIndicator.DomesticService;
                    break;

                case "MA":
                    result = GlobalIndicator.MidAtlantic;
                    break;

                case "PC":
                    result = GlobalIndicator.NorthCentralAtlantic;
                    break;

                case "RW":
                    result = GlobalIndicator.RoundTheWorld;
                    break;

                case "PS":
                    result = GlobalIndicator.SouthPacific;
                    break;

                case "TB":
                    result = GlobalIndicator.UsCanada;
                    break;

                case "TM":
                    result = GlobalIndicator.UsMexico;
                    break;

                case "CA":
                    result = GlobalIndicator.Canada;
                    break;

                case "US":
                    result = GlobalIndicator.UnitedStates;
                    break;

                // Any code not listed, including an empty string, gives GlobalIndicator.Unknown.
                default:
                    result = GlobalIndicator.Unknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The convert to distance unit.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="DistanceUnit"/>.
        /// </returns>
        public static DistanceUnit ConvertToDistanceUnit(string code)
        {
            DistanceUnit result;
            // The comparisons below are ordinal and ignore case, so "m" and "M" both give Miles.
            // Null, empty and any other text give Unknown.
            if (string.IsNullOrEmpty(code))
            {
                result = DistanceUnit.Unknown;
            }
            else if (code.Equals("M", StringComparison.OrdinalIgnoreCase))
            {
                result = DistanceUnit.Miles;
            }
            else if (code.Equals("K", StringComparison.OrdinalIgnoreCase))
            {
                result = DistanceUnit.Kilometers;
            }
            else
            {
                result = DistanceUnit.Unknown;
            }

            return result;
        }

        /// <summary>
        /// The to hotel availability type.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="HotelAvailability"/>.
        /// </returns>
        internal static HotelAvailability ConvertToHotelAvailabilityType(this string code)
        {
            // Null or empty input is treated as not available, the same as code "C". A missing
            // status therefore never reaches the throwing default branch.
            if (string.IsNullOrEmpty(code))
            {
                return HotelAvailability.PropertyIsNotAvailable;
            }

            HotelAvailability result;
            // Uppercasing with the invariant culture lets "a" match "A". The code is not trimmed,
            // so a single space survives to the " " case below.
            code = code.ToUpper(CultureInfo.InvariantCulture);
            switch (code)
            {
                case "A":
                    result = HotelAvailability.PropertyIsAvailable;
                    break;

                case "C":
                    result = HotelAvailability.PropertyIsNotAvailable;
                    break;

                case "O":
                    result = HotelAvailability.PropertyIsAvailableForDatesButNotForRates;
                    break;

                case "R":
                    result = HotelAvailability.PropertyIsAvailableOnRequest;
                    break;

                // A string of exactly one space means the status is not known. Two spaces, or a
                // space beside a letter, fall to the default branch and throw.
                case " ":
                    result = HotelAvailability.AvailabilityStatusIsNotKnown;
                    break;

                default:
                    // Unlike most converters in this class, an unrecognised availability code
                    // throws instead of returning a fallback, so callers must pass only the listed
                    // codes or catch the exception.
                    throw new ArgumentOutOfRangeException("code");
            }

            return result;
        }

        /// <summary>
        /// The convert to distance unit.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="DistanceUnit"/>.
        /// </returns>
        public static DistanceUnit ConvertToDistanceUnitHotelUnit(this string code)
        {
            DistanceUnit result;
            // The letters differ from ConvertToDistanceUnit: here "B" gives Miles and "A" gives
            // Kilometers, while "M" and "K" give Unknown. The comparison is ordinal and ignores
            // case.
            if (string.IsNullOrEmpty(code))
            {
                result = DistanceUnit.Unknown;
            }
            else if (code.Equals("B", StringComparison.OrdinalIgnoreCase))
            {
                result = DistanceUnit.Miles;
            }
            else if (code.Equals("A", StringComparison.OrdinalIgnoreCase))
            {
                result = DistanceUnit.Kilometers;
            }
            else
            {
                result = DistanceUnit.Unknown;
            }

            return result;
        }

        /// <summary>
        /// The convert to duration measure.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="DurationMeasure"/>.
        /// </returns>
        internal static DurationMeasure ConvertToDurationMeasure(string code)
        {
            // Missing input gives Unknown without throwing.
            if (string.IsNullOrEmpty(code))
            {
                return DurationMeasure.Unknown;
            }

            DurationMeasure result;
            // The code is uppercased and then trimmed, so " d " becomes "D" and gives Days. An
            // unlisted unit such as "W" gives Unknown.
            code = code.ToUpper(CultureInfo.InvariantCulture).Trim();
            switch (code)
            {
                case "D":
                    result = DurationMeasure.Days;
                    break;

                case "H":
                    result = DurationMeasure.Hours;
                    break;

                default:
                    result = DurationMeasure.Unknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The to hotel text rules category.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="HotelTextRulesCategory"/>.
        /// </returns>
        internal static HotelTextRulesCategory ConvertToHotelTextRulesCategory(this string code)
        {
            // Both null and empty strings throw ArgumentNullException. A whitespace-only string
            // passes this check, trims to "" below and gives Unknown.
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException("code");
            }

            HotelTextRulesCategory result;
            // Uppercasing and trimming let " f5 " match "F5". The two-character cases are distinct
            // from their one-letter prefixes: "F" gives RoomDetails, while "F5" gives
            // CheckInAndOut and "F8" gives Packages.
            code = code.ToUpper(CultureInfo.InvariantCulture).Trim();
            switch (code)
            {
                case "A":
                    result = HotelTextRulesCategory.PromotionalData;
                    break;

                case "N":
                    result = HotelTextRulesCategory.RateDescription;
                    break;

                // Several codes share one category, here and in the Location and RateComment cases
                // below. The category therefore does not identify which code was sent.
                case "C":
                case "E":
                    result = HotelTextRulesCategory.RoomRateData;
                    break;

                case "I":
                    result = HotelTextRulesCategory.Cancellation;
                    break;

                case "L":
                    result = HotelTextRulesCategory.Deposit;
                    break;

                case "F5":
                    result = HotelTextRulesCategory.CheckInAndOut;
                    break;

                case "F":
                case "K":
                    result = HotelTextRulesCategory.RoomDetails;
                    break;

                case "M":
                    result = HotelTextRulesCategory.ExtraCharges;
                    break;

                case "F8":
                    result = HotelTextRulesCategory.Packages;
                    break;

                // "G0" and "G" are both Location, unlike the "F" family, where the one-letter and
                // two-character codes map to different categories.
                case "G0":
                case "G":
                    result = HotelTextRulesCategory.Location;
                    break;

                case "D":
                    result = HotelTextRulesCategory.Miscellaneous;
                    break;

                case "H":
                case "J":
                case "O":
                    result = HotelTextRulesCategory.RateComment;
                    break;

                default:
                    result = HotelTextRulesCategory.Unknown;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The to best available rate participant type.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="BestAvailableRateParticipantType"/>.
        /// </returns>
        internal static BestAvailableRateParticipantType ConvertToBestAvailableRateParticipantType(this string code)
        {
            // Missing input counts as non-participation, the same result as any unlisted code in
            // the default branch.
            if (string.IsNullOrEmpty(code))
            {
                return BestAvailableRateParticipantType.NonParticipant;
            }

            BestAvailableRateParticipantType result;
            // The code is uppercased with the invariant culture and trimmed, so " b" gives
            // EnhancedParticipant. "B" and "D" are the only two codes that give
            // EnhancedParticipant.
            code = code.ToUpper(CultureInfo.InvariantCulture).Trim();
            switch (code)
            {
                case "A":
                    result = BestAvailableRateParticipantType.Participant;
                    break;

                case "D":
                case "B":
                    result = BestAvailableRateParticipantType.EnhancedParticipant;
                    break;

                default:
                    result = BestAvailableRateParticipantType.NonParticipant;
                    break;
            }

            return result;
        }

        /// <summary>
        /// The convert to car electronic voucher type.
        /// </summary>
        /// <param name="code">
        /// The code.
        /// </param>
        /// <returns>
        /// The <see cref="CarElectronicVoucherType"/>.
        /// </returns>
        public static CarElectronicVoucherType ConvertToCarElectronicVoucherType(string code)
        {
            // A missing code gives NotSet instead of throwing, so only non-empty unlisted codes
            // reach the exception below.
            if (string.IsNullOrEmpty(code))
            {
                return CarElectronicVoucherType.NotSet;
            }

            // ToUpper uses the current culture here, not the invariant one, so "fc" and "gda"
            // match under common cultures. Codes differ in length, so "GD" or "G" do not match
            // "GDA" and throw.
            switch (code.ToUpper())
            {
                case "FC":
                    return CarElectronicVoucherType.FullCredit;

                case "GDA":
                    return CarElectronicVoucherType.GroupOrDay;

                default:
                    // An unrecognised voucher code throws ArgumentOutOfRangeException naming the
                    // "code" parameter rather than mapping to NotSet.
                    throw new ArgumentOutOfRangeException("code");
            }
        }
    }
}
