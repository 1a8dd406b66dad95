namespace Fenvato.TravelData.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Security;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web.Services.Protocols;
    using System.Collections.ObjectModel;
    using System.Runtime.InteropServices;

    using Fenvato.TravelData.Domain.Common;
    using Fenvato.TravelData.Domain.Enumerations;
    using Fenvato.TravelData.Domain.VendorSpecific;
    using Fenvato.TravelData.Properties;

    /// <summary>
    /// Helper methods for any extension functionality
    /// Note: The one with the Collection extensions are highly reusable.
    /// Copy / cut - pasted them which can remove a lot of loops.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Converts a passenger type string description to the respective enum value.
        /// </summary>
        /// <returns>The PassengerType Enum value of the string value</returns>
        public static PassengerType DescriptionToPassengerType(this string passengerTypeDescription)
        {
            PassengerType result;

            // The match ignores case. Any code not listed falls to PassengerTypeCode, not Unknown.
            // A null description throws here.
            switch (passengerTypeDescription.ToUpper())
            {
                case "ADT":
                    result = PassengerType.Adult;
                    break;
                case "CHD":
                    result = PassengerType.Child;
                    break;
                case "INF":
                    result = PassengerType.Infant;
                    break;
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
        /// Sets the Passenger Type of a Person based on the passengerType that was passed. The method will determine whether it needs to set
        /// SpecificPassengerType as well
        /// </summary>
        /// <param name="person">Person to set SpecificPassengerType for</param>
        /// <param name="passengerTypeCode">The passenger type code to set as a PassengerType</param>
        public static void SetPassengerType(this Person person, string passengerTypeCode)
        {
            // Set the PassengerType for this passenger based on the code that was passed. If there is no code defined for PassengerType (e.g. C06, Unknown, ADTTC, etc...)
            // we need to set the SpecificPassengerTypeCode
            person.PassengerType = Fenvato.TravelData.Converters.PassengerTypeConverter.ToPassengerType(passengerTypeCode);

            // The raw code is stored only when the converter has no dedicated enum value for it.
            // For example, "C06" ends up with its own specific code kept.
            if (person.PassengerType == PassengerType.Unknown || person.PassengerType == PassengerType.PassengerTypeCode)
            {
                person.SpecificPassengerTypeCode = passengerTypeCode;
            }
        }

        /// <summary>
        /// Determines the passenger type code that this passenger would get if it were shared with any host system
        /// </summary>
        /// <param name="person">Person to return PassengerTypeCode for</param>
        /// <returns>The passenger type code to use for this traveler</returns>
        public static string GetPassengerTypeCode(this Person person)
        {
            string passengerTypeCode;
            // If the pax type is unknown or pax type code then use the specific type code
            if (!string.IsNullOrEmpty(person.SpecificPassengerTypeCode)
                && (person.PassengerType == PassengerType.Unknown
                || person.PassengerType == PassengerType.PassengerTypeCode
                || person.PassengerType == PassengerType.Infant))
            {
                // The SpecificPassengerTypeCode can be in the format "ADT WCH". When processing SpecificPassengerTypeCode,
                // we need to strip off the trailing comment ("WCH", in this case)
                passengerTypeCode = person.SpecificPassengerTypeCode.Split(new char[] { ' ' })[0];
            }
            else
            {
                // Use the code defined by the PassengerType property
                passengerTypeCode = Fenvato.TravelData.Converters.PassengerTypeConverter.ToCode(person.PassengerType);
            }

            // When an age is known, a child code of "CHD" is sent as "CNN". Other codes pass
            // through unchanged.
            if (person.Age.HasValue)
            {
                if (passengerTypeCode == "CNN" || passengerTypeCode == "CHD")
                {
                    passengerTypeCode = "CNN";
                }
            }

            return passengerTypeCode;
        }

        /// <summary>
        /// Gets the friendly string representing the value of the value passed.
        /// </summary>
        /// <param name="value">Enumerator value</param>
        /// <param name="pos">True means it is POS, False means it is POD, Null means just return everything.</param>
        /// <returns>Friendly string</returns>
        public static string ToDescription(this System.Enum value, bool? pos = null)
        {
            string returnValue = GetFriendlyString(value);

            if (pos.HasValue)
            {
                string[] split = returnValue.Split('/');

                // The friendly text is split on '/'. true takes the first part and false takes the
                // last part. Text without a '/' is returned whole either way.
                returnValue = (pos.Value) ? split.FirstOrDefault() : split.LastOrDefault();
            }

            return returnValue;
        }

        /// <summary>
        /// Gets the description enum from string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>enumete the value of the description</returns>
        public static string GetDescriptionEnumFromString<T>(this string value)
        {
            MemberInfo[] memberInfos = typeof(T).GetMembers();

            if (memberInfos.Length > 0)
            {
                // Only the first member with a matching name and a Description is used. No match
                // returns an empty string.
                foreach (var attributes in memberInfos
                    .Where(memberInfo => memberInfo.Name == value)
                    .Select(memberInfo => memberInfo.GetCustomAttributes(typeof(DescriptionAttribute), false))
                    .Where(attributes => attributes.Length > 0))
                {
                    return ((DescriptionAttribute)attributes[0]).Description;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert a CarPickupLocation to its corresponding string value
        /// </summary>
        /// <param name="location">Car Location</param>
        /// <returns>Car Location in String Format</returns>
        public static string LocationOneLetter(this CarPickupLocation location)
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
                // This gives the same letters as the single-character branch of ToCode.
                // SouthSuburban and Suburban share "S" here too.
                case CarPickupLocation.SouthSuburban:
                case CarPickupLocation.Suburban:
                    return "S";
                case CarPickupLocation.WestSuburban:
                    return "W";
                case CarPickupLocation.Resort:
                    return "R";
            }

            return string.Empty;
        }
        /// <summary>
        /// Converts the credit card issuer to the ID used by Elsavan systems
        /// </summary>
        /// <param name="issuer">Credit card issuer for the passenger</param>
        /// <returns>Single character code of credit card issuer</returns>
        public static string ToCode(this CreditCardIssuer issuer)
        {
            return Fenvato.TravelData.Converters.CreditCardIssuerConverter.ToCode(issuer);
        }

        /// <summary>
        /// Convert the given FoidType to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="type">FoidType</param>
        /// <returns>FOID code</returns>
        public static string ToCode(this FoidType type)
        {
            switch (type)
            {
                case FoidType.ConfirmationNumber:
                    return "CN";

                case FoidType.CreditCard:
                    return "CC";

                case FoidType.DriversLicense:
                    return "DL";

                case FoidType.FrequentFlyer:
                    return "FF";

                case FoidType.LocallyDefinedIdNumber:
                    return "ID";

                case FoidType.NationalIdentityCard:
                    return "NI";

                case FoidType.Passport:
                    return "PP";

                case FoidType.TicketNumber:
                    return "TN";
            }

            // Values not listed throw, unlike the location and heading converters, which return an
            // empty string.
            throw new System.ArgumentOutOfRangeException("type");
        }

        /// <summary>
        /// Convert the given Gds host to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="host">Reservation Host</param>
        /// <returns>host booking system code</returns>
        public static string ToCode(this Gds host)
        {
            switch (host)
            {
                // UnknownOrMultiple gives an empty code. Values outside the enum throw.
                case Gds.UnknownOrMultiple:
                    return string.Empty;

                case Gds.Elsavan:
                    return "1G";

                case Gds.Apollo:
                    return "1V";

                case Gds.Worldspan:
                    return "1P";

                case Gds.Amadeus:
                    return "1A";

                case Gds.Sabre:
                    return "1S";

                case Gds.Abacus:
                    return "1B";

                case Gds.Garrino:
                    return "1J";

                default:
                    throw new System.ArgumentOutOfRangeException("host");
            }
        }

        /// <summary>
        /// Check to see if the Gds host is either Garrino or WorldSpan
        /// </summary>
        /// <param name="host">Reservation Host</param>
        /// <returns>boolean value if host is either Garrino or WorldSpan</returns>
        public static bool IsGarrinoOrWorldSpanConnection(this Gds host)
        {
            return host == Gds.Garrino || host == Gds.Worldspan;
        }

        /// <summary>
        /// Convert a CompassHeading to its corresponding text format for booking communication with the GDS
        /// </summary>
        /// <param name="compassHeading">CompassHeading</param>
        /// <returns>compass heading code</returns>
        public static string ToCode(this CompassHeading compassHeading)
        {
            switch (compassHeading)
            {
                case CompassHeading.AnyDirection:
                    return string.Empty;
                case CompassHeading.North:
                    return "N";
                case CompassHeading.Northeast:
                    return "NE";
                case CompassHeading.East:
                    return "E";
                case CompassHeading.Southeast:
                    return "SE";
                case CompassHeading.South:
                    return "S";
                case CompassHeading.Southwest:
                    return "SW";
                case CompassHeading.West:
                    return "W";
                case CompassHeading.Northwest:
                    return "NW";
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert the given DistanceUnit to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="distanceUnit">Distance Unit</param>
        /// <returns>distance unit code</returns>
        public static string ToCode(this DistanceUnit distanceUnit)
        {
            string temp = "M";

            // Every value other than Kilometers, including Unknown, gives "M".
            if (((distanceUnit == DistanceUnit.Kilometers)))
            {
                temp = "K";
            }
            else
            {
                temp = "M";
            }

            return temp;
        }
        /// <summary>
        /// Convert the given AdvancedGlobalIndicator to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="indicator">The <paramref name="indicator"/> identifying a predefined global indicator</param>
        /// <returns>A <see cref="string"/> value containing the official Elsavan two letter traveling restriction code for the given <paramref name="indicator"/></returns>
        public static string ToCode(this GlobalIndicator indicator)
        {
            var response = string.Empty;

            switch (indicator)
            {
                case GlobalIndicator.ViaAfrica:
                    response = "AF";
                    break;
                case GlobalIndicator.ViaAtlanticPacific:
                    response = "AP";
                    break;
                case GlobalIndicator.ViaAtlantic:
                    response = "AT";
                    break;
                case GlobalIndicator.BetweenUssrAndAndAsiaOrSouthwestPacific:
                    response = "DI";
                    break;
                case GlobalIndicator.ViaNonstopBetweenMoscowAndJapanKorea:
                    response = "DU";
                    break;
                case GlobalIndicator.WithinEasternHemisphere:
                    response = "EH";
                    break;
                case GlobalIndicator.ViaEuropeMiddleEast:
                    response = "EM";
                    break;
                case GlobalIndicator.ViaEurope:
                    response = "EU";
                    break;
                case GlobalIndicator.BetweenMoscowAndArea3:
                    response = "FE";
                    break;
                case GlobalIndicator.MiddleEast:
                    response = "ME";
                    break;
                case GlobalIndicator.ViaNorthOrCentralPacific:
                    response = "NP";
                    break;
                case GlobalIndicator.ViaSouthCentralOrNorthPacific:
                    response = "PA";
                    break;
                case GlobalIndicator.ViaPacificAndViaNorthAmerica:
                    response = "PN";
                    break;
                case GlobalIndicator.ViaNorthPolarRoute:
                    response = "PO";
                    break;
                case GlobalIndicator.ViaSouthAtlantic:
                    response = "SA";
                    break;
                case GlobalIndicator.ViaSouthAtlanticOneDirection:
                    response = "SN";
                    break;
                case GlobalIndicator.ViaSouthPolar:
                    response = "SP";
                    break;
                case GlobalIndicator.ViaNonstopBetweenUssrOrEuropeAndJapanKorea:
                    response = "TS";
                    break;
                case GlobalIndicator.WithinWesternHemisphere:
                    response = "WH";
                    break;
                case GlobalIndicator.BetweenRussiaAndArea3:
                    response = "RU";
                    break;
                case GlobalIndicator.Area2:
                    response = "T2";
                    break;
                case GlobalIndicator.CircleTrip:
                    response = "CT";
                    break;
                case GlobalIndicator.DomesticService:
                    response = "DO";
                    break;
                case GlobalIndicator.MidAtlantic:
                    response = "MA";
                    break;
                case GlobalIndicator.NorthCentralAtlantic:
                    response = "PC";
                    break;
                case GlobalIndicator.RoundTheWorld:
                    response = "RW";
                    break;
                case GlobalIndicator.SouthPacific:
                    response = "PS";
                    break;
                case GlobalIndicator.UsCanada:
                    response = "TB";
                    break;
                case GlobalIndicator.UsMexico:
                    response = "TM";
                    break;
                case GlobalIndicator.Canada:
                    response = "CA";
                    break;
                case GlobalIndicator.UnitedStates:
                    response = "US";
                    break;
            }

            return response;
        }

        /// <summary>
        /// Convert a CarPickupLocation to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="location">Car Pick up location</param>
        /// /// <returns>code to be sent to GDS</returns>
        public static string ToCode(this CarPickupLocation location)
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
                // Suburban keeps "S" while the directional suburbs get two-letter codes.
                case CarPickupLocation.Suburban:
                    return "S";
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert a CarPickupLocation to its corresponding single-character code for booking communication with the GDS.  If needSingleCharValue is false, then Convert a CarPickupLocation to its corresponding code.
        /// </summary>
        /// <param name="location">Car Pick up location</param>
        /// /// <param name="needSingleCharValue">single-character code or multi-character code</param>
        /// <returns>code to be sent to GDS</returns>
        public static string ToCode(this CarPickupLocation location, bool needSingleCharValue)
        {
            // When false, this returns the multi-character codes, such as "NS" for NorthSuburban.
            if (needSingleCharValue == false)
            {
                return ToCode(location);
            }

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
                // SouthSuburban and Suburban share "S", so the single-letter code cannot be mapped
                // back to one location.
                case CarPickupLocation.SouthSuburban:
                case CarPickupLocation.Suburban:
                    return "S";
                case CarPickupLocation.WestSuburban:
                    return "W";
                case CarPickupLocation.Resort:
                    return "R";
            }

            return string.Empty;
        }

        /// <summary>
        /// Converts a PassengerType Enum to its corresponding booking communication code.  If a specific code value is present, it will be returned instead.
        /// </summary>
        /// <param name="passengerType">Passenger Type</param>
        /// <param name="specificPassengerType">User defined pax type</param>
        /// <returns>string value that best represents the passenger type</returns>
        public static string ToCode(this PassengerType passengerType, string specificPassengerType)
        {
            // Elsavan is used as the host when none is given.
            return ToCode(passengerType, specificPassengerType, Gds.Elsavan);
        }

        /// <summary>
        /// Converts a PassengerType Enum to its corresponding booking communication code. If a specific code value is present, it will be returned instead.
        /// </summary>
        /// <param name="passengerType">Passenger Type</param>
        /// <param name="specificPassengerType">User defined pax type</param>
        /// <param name="host">Reservation host</param>
        /// <returns>string value that best represents the passenger type</returns>
        public static string ToCode(this PassengerType passengerType, string specificPassengerType, Gds host)
        {
            // No age is passed, so Worldspan and Garrino children get "CHD".
            return ToCode(passengerType, specificPassengerType, host, null);
        }

        /// <summary>
        /// Converts a PassengerType Enum to its corresponding booking communication code. If a specific code value is present, it will be returned instead.
        /// </summary>
        /// <param name="passengerType">Passenger Type</param>
        /// <param name="specificPassengerType">User defined pax type</param>
        /// <param name="host">Reservation host</param>
        /// <param name="age">Age of child</param>
        /// <returns>string value that best represents the passenger type</returns>
        public static string ToCode(this PassengerType passengerType, string specificPassengerType, Gds host, byte? age)
        {
            // If a specific code value is specified simply return it
            if (!string.IsNullOrEmpty(specificPassengerType))
            {
                return specificPassengerType;
            }

            string passengerTypeElsavanCode = string.Empty;

            switch (passengerType)
            {
                // Unknown is sent as an adult.
                case PassengerType.Unknown:
                case PassengerType.Adult:
                    passengerTypeElsavanCode = "ADT";
                    break;

                case PassengerType.Child:
                    // Only Worldspan and Garrino get age-based child codes. Every other host gets
                    // "CNN".
                    if (host == Gds.Worldspan || host == Gds.Garrino)
                    {
                        if (age.HasValue)
                        {
                            // The age is padded to two digits. For example, age 5 gives "C05" and
                            // age 12 gives "C12".
                            passengerTypeElsavanCode = "C" + age.ToString().PadLeft(2, '0');
                        }
                        else
                        {
                            passengerTypeElsavanCode = "CHD";
                        }
                    }
                    else
                    {
                        passengerTypeElsavanCode = "CNN";
                    }

                    break;

                case PassengerType.Infant:
                    passengerTypeElsavanCode = "INF";
                    break;

                case PassengerType.InclusiveTourType:
                    passengerTypeElsavanCode = "ITX";
                    break;

                case PassengerType.Senior:
                    passengerTypeElsavanCode = "SRC";
                    break;

                case PassengerType.PassengerTypeCode:
                    if (!string.IsNullOrEmpty(passengerTypeElsavanCode))
                    {
                        passengerTypeElsavanCode = specificPassengerType;
                    }

                    break;
                default:
                    passengerTypeElsavanCode = "ADT";
                    break;
            }

            return passengerTypeElsavanCode;
        }

        /// <summary>
        /// Converts a PassengerType Enum to its corresponding booking communication simple code. such as ADT, CCN or INF
        /// </summary>
        /// <param name="paxType">Passenger Type</param>
        /// <returns>three letter string value that best represents the passenger type</returns>
        public static string ToSimplePassengerTypeFormat(this PassengerType paxType)
        {
            // Every type other than Child and Infant is reduced to "ADT", including Senior and
            // InclusiveTourType.
            var returnString = "ADT";
            switch (paxType)
            {
                case PassengerType.Child:
                    returnString = "CNN";
                    break;
                case PassengerType.Infant:
                    returnString = "INF";
                    break;
            }

            return returnString;
        }

        ///<summary>
        /// Converts a CarRateType Enum to its corresponding booking communication code
        ///</summary>
        ///<returns></returns>
        public static string ToCode(this CarRateType rateType)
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
            }

            return string.Empty;
        }

        /// <summary>
        /// Convert the given DistanceUnit to its corresponding code for booking communication with the GDS
        /// </summary>
        /// <param name="distanceUnit"></param>
        /// <returns>Full Fenvato format of Distance unit where KM is replacing Km & MI is replacing Ml</returns>
        public static string ToFullCode(this DistanceUnit distanceUnit)
        {
            switch (distanceUnit)
            {
                case DistanceUnit.Kilometers:
                    return "KM";

                // Unknown gives an empty string here, unlike ToCode, which gives "M". Values
                // outside the enum fall through to "MI".
                case DistanceUnit.Unknown:
                    return string.Empty;

                case DistanceUnit.Miles:
                    return "MI";
            }

            return "MI";
        }

        /// <summary>
        /// Convert a soap exception into a detailed description, including:
        /// Soap Fault String, Soap Fault Code, Common Code, Common Description & TransactionId
        /// </summary>
        /// <param name="soapException">Soap Exception that we are looking at will full contents of Elsavan</param>
        /// <returns>Detailed description of the given soap exception</returns>
        public static string ToDetailedDescription(this SoapException soapException)
        {
            if (soapException == null)
            {
                return string.Empty;
            }

            var detailedMessage = new StringBuilder();

            // Basic Information
            detailedMessage.AppendFormat("Soap Fault String: '{0}'", soapException.Message);

            // Detail Fields (in the soap body)
            if (soapException.Data.Count > 0)
            {
                AddSoapDetailedInfo(soapException, detailedMessage, "Soap Fault Code", "faultcode");
                AddSoapDetailedInfo(soapException, detailedMessage, "Common Code", "common:Code");
                AddSoapDetailedInfo(soapException, detailedMessage, "Description", "common:Description");
                AddSoapDetailedInfo(soapException, detailedMessage, "TransactionId", "common:TransactionId");
            }

            return detailedMessage.ToString();
        }

        /// <summary>
        /// Gets the FieldDefinition object with the required FieldType
        /// </summary>
        /// <param name="fieldDefinitions">Fields to choose from</param>
        /// <param name="requiredFieldType">Required Type to find (Numeric, EmailAddress, etc)</param>
        /// <returns>The converted FieldDefinition</returns>
        public static FieldDefinition GetByRequiredFieldType(this ICollection<FieldDefinition> fieldDefinitions, RequiredFieldType requiredFieldType)
        {
            // The first definition with the requested type wins, and null is returned when there
            // is none.
            return fieldDefinitions.Cast<FieldDefinition>().Where(fieldDefinition => fieldDefinition.Type == requiredFieldType).FirstOrDefault();
        }

        #region Collection Helper

        /// <summary>
        /// Get NameValueInfo from a collection that has a matching value
        /// </summary>
        /// <param name="nameValues">Collection of Name Values</param>
        /// <param name="value">Value to compare</param>
        /// <returns>NameValueInfo item</returns>
        public static NameValueInfo GetByValue(this ICollection<NameValueInfo> nameValues, string value)
        {
            if (nameValues == null)
            {
                return null;
            }

            // The comparison ignores case, and the first match in collection order is returned.
            return nameValues.Cast<NameValueInfo>().Where(nameValue => string.Compare(nameValue.Value, value, System.StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        }

        /// <summary>
        /// Get NameValueInfo from a collection that has a matching value
        /// </summary>
        /// <param name="nameValues">Collection of Name Values</param>
        /// <param name="value">Value to compare</param>
        /// <returns>NameValueInfoExtended item</returns>
        public static NameValueInfoExtended GetByValue(this ICollection<NameValueInfoExtended> nameValues, string value)
        {
            if (nameValues == null)
            {
                return null;
            }

            return nameValues.Cast<NameValueInfoExtended>().Where(nameValue => string.Compare(nameValue.Value, value, System.StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        }

        /// <summary>
        /// Get AirVendor from a collection that has a matching code
        /// </summary>
        /// <param name="airVendors">Collection of vendors</param>
        /// <param name="code">Code to compare</param>
        /// <returns>AirVendor item</returns>
        public static AirVendor GetByCode(this ICollection<AirVendor> airVendors, string code)
        {
            if (airVendors == null)
            {
                return null;
            }

            return airVendors.Cast<AirVendor>().Where(airVendor => string.Compare(airVendor.Code, code, System.StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        }

        /// <summary>
        /// Get IataLocation from a collection that has a matching code
        /// </summary>
        /// <param name="locations">Collection of locations</param>
        /// <param name="code">Code to compare</param>
        /// <returns>AirVendor item</returns>
        public static IataLocation GetByCode(this ICollection<IataLocation> locations, string code)
        {
            if (locations == null)
            {
                return null;
            }

            return locations.Cast<IataLocation>().Where(location => string.Compare(location.Code, code, System.StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        }

        /// <summary>
        /// Get the FrequentFlyer card from a collection that matches the passed in card exactly
        /// </summary>
        /// <param name="frequentFlyerCards">Collection of frequent flyer cards</param>
        /// <param name="frequentFlyerCard">Card to match</param>
        /// <returns>Frequent flyer card object</returns>
        public static FrequentFlyer GetMatchingCard(this ICollection<FrequentFlyer> frequentFlyerCards, FrequentFlyer frequentFlyerCard)
        {
            return frequentFlyerCards.Cast<FrequentFlyer>().Where(card => card.Equals(frequentFlyerCard)).FirstOrDefault();
        }

        /// <summary>
        /// Get the FrequentFlyer card from a collection that matches the passed in carrier vendor and number
        /// </summary>
        /// <param name="frequentFlyerCards">List of frequent flyer cards</param>
        /// <param name="frequentFlyerCard">FrequentFlyerCard object</param>
        /// <returns>FrequentFlyerCard object</returns>
        public static FrequentFlyer GetByVendorAndNumber(this ICollection<FrequentFlyer> frequentFlyerCards, FrequentFlyer frequentFlyerCard)
        {
            return frequentFlyerCards.GetByVendorAndNumber(frequentFlyerCard, false);
        }

        /// <summary>
        /// Get the FrequentFlyer card from a collection that matches the passed in carrier vendor and number
        /// </summary>
        /// <param name="frequentFlyerCards">List of frequent flyer cards</param>
        /// <param name="frequentFlyerCard">FrequentFlyerCard object</param>
        /// <param name="compareCrossAccrualDetail">Flag to compare exact cross accrual matching including vendors</param>
        /// <returns>FrequentFlyerCard object</returns>
        public static FrequentFlyer GetByVendorAndNumber(this ICollection<FrequentFlyer> frequentFlyerCards, FrequentFlyer frequentFlyerCard, bool compareCrossAccrualDetail)
        {
            // A card must have the same airline code and number, ignoring case. When
            // compareCrossAccrualDetail is true it must also be Equals to the card passed in.
            // frequentFlyerCard.Airline must not be null, or this throws.
            FrequentFlyer result = frequentFlyerCards.Cast<FrequentFlyer>().Where(card =>
                card.Airline != null && string.Compare(card.Airline.Code, frequentFlyerCard.Airline.Code, System.StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(card.Number, frequentFlyerCard.Number, System.StringComparison.OrdinalIgnoreCase) == 0 && (!compareCrossAccrualDetail || (compareCrossAccrualDetail && card.Equals(frequentFlyerCard)))).FirstOrDefault();

            if (result != null)
            {
                // When both cards have cross accrual lists, they are compared. When only one has a
                // list, there is no match. When neither has one, the found card is returned.
                if (result.CrossAccrual != null && frequentFlyerCard.CrossAccrual != null)
                {
                    // Compare based on vendors as well as codes and counts
                    if (compareCrossAccrualDetail)
                    {
                        // In detailed mode both lists must have the same count, and every vendor
                        // in the result must be in the passed list.
                        if (result.CrossAccrual.Count != frequentFlyerCard.CrossAccrual.Count)
                        {
                            return null;
                        }

                        foreach (var crossAccrualVendor in result.CrossAccrual)
                        {
                            if (!frequentFlyerCard.CrossAccrual.Contains(crossAccrualVendor))
                            {
                                return null;
                            }
                        }
                    }
                    else
                    {
                        // Compare based on codes only
                        foreach (var crossAccrualVendor in frequentFlyerCard.CrossAccrual)
                        {
                            if (!result.CrossAccrual.Contains(crossAccrualVendor))
                            {
                                return null;
                            }
                        }
                    }
                }
                else if ((result.CrossAccrual == null && frequentFlyerCard.CrossAccrual != null) || (result.CrossAccrual != null && frequentFlyerCard.CrossAccrual == null))
                {
                    return null;
                }

                return result;
            }

            return null;
        }
        /// <summary>
        /// Get the BookingFileEmailAddress card from a collection that matches the passed in email exactly
        /// </summary>
        /// <param name="emailAddresses">Collection of email address cards</param>
        /// <param name="emailAddress">Email to match</param>
        /// <returns>BookingFileEmailAddress object</returns>
        public static BookingFileEmailAddress GetMatchingEmail(this ICollection<BookingFileEmailAddress> emailAddresses, BookingFileEmailAddress emailAddress)
        {
            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => email.Equals(emailAddress)).FirstOrDefault();
        }

        /// <summary>
        /// Get the BookingFileEmailAddress card from a collection that matches the passed in email exactly where email number is higher than 0
        /// </summary>
        /// <param name="emailAddresses">Collection of email address cards</param>
        /// <param name="emailAddressNumber">Email number to match</param>
        /// <returns>BookingFileEmailAddress object</returns>
        public static BookingFileEmailAddress GetMatchingEmailWhereNumberGreaterThanZero(this ICollection<BookingFileEmailAddress> emailAddresses, int emailAddressNumber)
        {
            // A number of 0 never matches, even when 0 is passed in.
            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => email.Number == emailAddressNumber && email.Number != 0).FirstOrDefault();
        }

        /// <summary>
        /// Get the BookingFileEmailAddress card from a collection that matches the passed in email exactly where email number is higher than 0
        /// </summary>
        /// <param name="emailAddresses">Collection of email address cards</param>
        /// <param name="emailAddressNumber">Email number to match</param>
        /// <param name="emailType">Email type to match</param>
        /// <returns>BookingFileEmailAddress object</returns>
        public static BookingFileEmailAddress GetMatchingEmailWhereNumberGreaterThanZero(this ICollection<BookingFileEmailAddress> emailAddresses, int emailAddressNumber, EmailAddressType emailType)
        {
            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => email.Number == emailAddressNumber && email.Number != 0 && email.AddressType == emailType).FirstOrDefault();
        }

        /// <summary>
        /// Get the BookingFileEmailAddress card from a collection that matches the passed in email and isAddressTo flag exactly
        /// </summary>
        /// <param name="emailAddresses">Collection of email address cards</param>
        /// <param name="emailAddress">Email to search</param>
        /// <param name="isToAddress">IsToEmail flag to search</param>
        /// <returns>BookingFileEmailAddress object</returns>
        public static BookingFileEmailAddress GetMatchingEmail(this ICollection<BookingFileEmailAddress> emailAddresses, string emailAddress, bool isToAddress)
        {
            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => string.Compare(email.Address, emailAddress, System.StringComparison.OrdinalIgnoreCase) == 0
                && email.IsToAddress == isToAddress).FirstOrDefault();
        }

        /// <summary>
        /// Get the BookingFileEmailAddress card from a collection that matches the passed in email and isAddressFrom flag exactly
        /// </summary>
        /// <param name="emailAddresses">Collection of email address cards</param>
        /// <param name="emailAddress">Email to search</param>
        /// <param name="isFromAddress">IsFromEmail flag to search</param>
        /// <returns>BookingFileEmailAddress object</returns>
        public static BookingFileEmailAddress GetMatchingFromEmail(this ICollection<BookingFileEmailAddress> emailAddresses, string emailAddress, bool isFromAddress)
        {
            return emailAddresses.Cast<BookingFileEmailAddress>().Where(email => string.Compare(email.Address, emailAddress, System.StringComparison.OrdinalIgnoreCase) == 0
                && email.IsFromAddress == isFromAddress).FirstOrDefault();
        }

        /// <summary>
        /// Get the Phone number from a collection that matches the phoneNumberId number
        /// </summary>
        /// <param name="phoneNumbers">Collection of BookingFilePhoneNumbers</param>
        /// <param name="phoneNumberId">PhoneNumber Id to search</param>
        /// <returns>BookingFilePhone</returns>
        public static BookingFilePhone GetMatchingPhone(this ICollection<BookingFilePhone> phoneNumbers, int phoneNumberId)
        {
            return phoneNumbers.Cast<BookingFilePhone>().Where(phone => phone.Number == phoneNumberId).FirstOrDefault();
        }

        /// <summary>
        /// Get the Phone number from a collection that matches the phoneNumber
        /// </summary>
        /// <param name="phoneNumbers">Collection of BookingFilePhoneNumbers</param>
        /// <param name="phoneNumber">PhoneNumber to search</param>
        /// <returns>BookingFilePhone</returns>
        public static BookingFilePhone GetMatchingPhone(this ICollection<BookingFilePhone> phoneNumbers, string phoneNumber)
        {
            return phoneNumbers.Cast<BookingFilePhone>().Where(phone => string.Compare(phone.PhoneNumber, phoneNumber, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
        }

        /// <summary>
        /// Gets the matching manual SSR.
        /// </summary>
        /// <param name="manualSsrs">The manual SSRS.</param>
        /// <param name="manualSsr">The Manual SSR being compared.</param>
        /// <returns>BookingFileManualSsr</returns>
        public static BookingFileManualSsr GetMatchingManualSsr(this ICollection<BookingFileManualSsr> manualSsrs, BookingFileManualSsr manualSsr)
        {
            // Matching relies on BookingFileManualSsr.Equals.
            return manualSsrs.FirstOrDefault(ssr => ssr.Equals(manualSsr));
        }

        /// <summary>
        /// Gets the matching manual SSR.
        /// </summary>
        /// <param name="manualSsrs">The manual SSRS.</param>
        /// <param name="manualSsr">The Manual SSR being compared.</param>
        /// <returns>BookingFileManualSsr</returns>
        public static BookingFileManualSsr GetMatchingManualSsrCompareSSRTextOnly(this ICollection<BookingFileManualSsr> manualSsrs, BookingFileManualSsr manualSsr)
        {
            //// Need to ignore trailing -n SSR (where n = some integer). GetMatchingManualSsr fails when trailing -n not all SSRs.
            string manualSsrText = StripTrailingIdentifiersFromSSR(manualSsr.Text);

            // A candidate matches when its stripped text is contained in the stripped text being
            // searched for. A candidate whose stripped text is empty matches anything. The first
            // match in collection order is returned.
            return manualSsrs.FirstOrDefault(ssr => manualSsrText != null && manualSsrText.Contains(StripTrailingIdentifiersFromSSR(ssr.Text)));
        }

        /// <summary>
        /// Gets the matching manual SSR.
        /// </summary>
        /// <param name="manualSsrs">The manual SSRS.</param>
        /// <param name="manualSsr">The Manual SSR being compared.</param>
        /// <returns>BookingFileManualSsr</returns>
        public static BookingFileManualSsr GetMatchingManualSsrCompareIDOnly(this ICollection<BookingFileManualSsr> manualSsrs, BookingFileManualSsr manualSsr)
        {
            //// Need to be able to compare only by SSRID
            return manualSsrs.FirstOrDefault(ssr => ssr.ID == manualSsr.ID);
        }

        #endregion Collection Helper

        #region SecureString Helpers

        /// <summary>
        /// Creates a secure string from a regular string
        /// </summary>
        /// <param name="value">Regular string</param>
        /// <returns>Secure string</returns>
        [SecurityCritical]
        public static SecureString ToSecureString(this string value)
        {
            var secure = new SecureString();

            // Null, empty and whitespace-only input all give an empty SecureString. Spaces are
            // therefore never stored alone. The caller owns the returned instance and should
            // dispose it.
            if (!string.IsNullOrWhiteSpace(value))
            {
                foreach (var c in value.ToCharArray())
                {
                    secure.AppendChar(c);
                }
            }

            return secure;
        }

        /// <summary>
        /// Append a string to a secure string
        /// </summary>
        /// <param name="source">Secure string to append to</param>
        /// <param name="toAppend">Regular string to append</param>
        /// <returns>Appended secure string</returns>
        [SecurityCritical]
        public static SecureString Append(this SecureString source, string toAppend)
        {
            // The source instance is changed in place and returned so calls can be chained.
            if (!string.IsNullOrEmpty(toAppend))
            {
                foreach (var c in toAppend.ToCharArray())
                {
                    source.AppendChar(c);
                }
            }

            return source;
        }

        /// <summary>
        /// Append a secure string to a secure string
        /// </summary>
        /// <param name="source">Secure string to append to</param>
        /// <param name="toAppend">Secure string to append</param>
        /// <returns>Appended secure string</returns>
        [SecurityCritical]
        public static SecureString Append(this SecureString source, SecureString toAppend)
        {
            IntPtr pointer = IntPtr.Zero;

            try
            {
                // Prevent the application from crashing if the user left the secure string empty
                if ((toAppend != null) && (toAppend.Length > 0))
                {
                    // Create the new char array to copy the passcode into
                    Char[] toAppendArray = new Char[toAppend.Length];

                    // Get the global allocation of the entered passcode
                    pointer = Marshal.SecureStringToGlobalAllocUnicode(toAppend);

                    // Copy the unsecure string into our char array for use in appending Secure Strings
                    Marshal.Copy(pointer, toAppendArray, 0, toAppend.Length);

                    // Append the array to the original secure string that we are changing
                    source.Append(toAppendArray);
                }

                // Return the modified source secure string
                return source;
            }
            finally
            {
                // Delete the SecureStringToGlobalAllocUnicode
                if (pointer != IntPtr.Zero)
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(pointer);
                }
            }
        }

        /// <summary>
        /// Converts a secure string to its string equivalent (removing the chars one at a time)
        /// </summary>
        /// <param name="secureString">Secure string that we do not want in memory in string form</param>
        /// <returns>The decrypted secure string in string format</returns>
        /// <remarks>
        /// This should be used only when necessary.
        /// </remarks>
        [SecurityCritical]
        public static string ToNormalString(this SecureString secureString)
        {
            IntPtr pointer = IntPtr.Zero;

            try
            {
                char[] unsecureArray = new char[secureString.Length];
                pointer = Marshal.SecureStringToGlobalAllocUnicode(secureString);

                for (int i = 0; i < secureString.Length; i++)
                {
                    // The unmanaged buffer holds UTF-16, so each character takes two bytes at
                    // offset i * 2.
                    unsecureArray[i] = (char)Marshal.ReadInt16(pointer, i * 2);
                }

                return string.Join(string.Empty, unsecureArray);
            }
            finally
            {
                // Remove the secure string globalmemory allocation from memory (Remove all plain text copies of the password from memory)
                Marshal.ZeroFreeGlobalAllocUnicode(pointer);
            }
        }

        /// <summary>
        /// Append a character array to a secure string
        /// </summary>
        /// <param name="source">Secure string to append to</param>
        /// <param name="toAppend">Character array to append</param>
        /// <returns>Appended secure string</returns>
        [SecurityCritical]
        public static SecureString Append(this SecureString source, char[] toAppend)
        {
            // Null or empty arrays leave the source unchanged.
            if ((toAppend != null) && toAppend.Any())
            {
                foreach (char c in toAppend)
                {
                    source.AppendChar(c);
                }
            }

            return source;
        }

        /// <summary>
        /// Takes a list of SecureStrings and returns a single SecureString.
        /// </summary>
        /// <param name="secureStrings">The list of secure strings.</param>
        /// <param name="separator">The character that separates each SecureString.</param>
        /// <returns>SecureString joined by & symbol</returns>
        public static SecureString JoinSecureString(this List<SecureString> secureStrings, char separator)
        {
            var joinedSecureStrings = new SecureString();

            foreach (var secureString in secureStrings)
            {
                // Every piece gets the separator in front of it, including the first one. The
                // leading separator is removed once the loop ends. For example, ["a","b"] with ','
                // builds ",a,b" and returns "a,b".
                joinedSecureStrings.AppendChar(separator);
                // Each piece is turned into a plain string for a moment so it can be appended
                // through the string overload.
                joinedSecureStrings.Append(secureString.ToNormalString());
            }

            //// remove extra trailing delimiter that was created above in the foreach loop
            if (joinedSecureStrings.Length > 0)
            {
                // The first character is always the separator added by the loop. An empty list
                // leaves the length at 0, so nothing is removed.
                joinedSecureStrings.RemoveAt(0);
            }

            return joinedSecureStrings;
        }

        /// <summary>
        /// Replaces all occurrences of oldValue with the replacement value in a secure string.
        /// </summary>
        /// <param name="secureString">the source secure string to be worked on</param>
        /// <param name="oldValue">the value to be replaced in the source</param>
        /// <param name="newValue">the replacement value for the oldValue</param>
        /// <returns>the source secure string with the replaced oldValues with the corresponding newValue</returns>
        public static SecureString Replace(this SecureString secureString, string oldValue, string newValue)
        {
            if ((!string.IsNullOrEmpty(oldValue)) && (newValue != null))
            {
                // The text is round-tripped through a plain string. A new SecureString is returned
                // and the one passed in is left unchanged. If oldValue is empty or newValue is
                // null, the same instance is returned.
                secureString = ToNormalString(secureString).Replace(oldValue, newValue).ToSecureString();
            }

            return secureString;
        }
        #endregion SecureString Helpers

        #region StringBuilder Helpers

        /// <summary>
        /// Creates a string bulder from a string
        /// </summary>
        /// <param name="source">Original string</param>
        /// <returns>String builder</returns>
        public static StringBuilder ToStringBuilder(this string source)
        {
            return new StringBuilder(source);
        }

        /// <summary>
        /// Removes all trim chars from the end of a string builder
        /// </summary>
        /// <param name="source">String builder to trim</param>
        /// <param name="trimChar">Character to trim</param>
        public static void TrimEnd(this StringBuilder source, char trimChar)
        {
            if (source.Length > 0)
            {
                // Start at the end
                int lastIndex = source.Length - 1;

                // Trim until we hit a char that we do not want to trim
                while (source[lastIndex].Equals(trimChar))
                {
                    // Characters are removed one at a time from the end until a different
                    // character is found. The check below stops the loop once the builder is
                    // empty.
                    source.Remove(lastIndex, 1);

                    lastIndex = source.Length - 1;

                    if (lastIndex < 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks to see if a value starts with a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to verify with</param>
        /// <returns>Flag whether or not the value starts with the string</returns>
        public static bool StartsWith(this StringBuilder source, string value)
        {
            // An empty or null value always gives false.
            return !string.IsNullOrEmpty(value) && source.ToString().StartsWith(value);
        }

        /// <summary>
        /// Checks to see if a value equals a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to verify with</param>
        /// <returns>Flag whether or not the value is equal</returns>
        public static bool IsEquals(this StringBuilder source, StringBuilder value)
        {
            // The comparison ignores case, and a null value gives false.
            return value != null && source.ToString().Equals(value.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks to see if a value equals a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to verify with</param>
        /// <param name="stringComparison">string comparison type to specify</param>
        /// <returns>Flag whether or not the value is equal</returns>
        public static bool IsEquals(this StringBuilder source, string value, StringComparison stringComparison)
        {
            return value != null && source.ToString().Equals(value, stringComparison);
        }

        /// <summary>
        /// Checks to see if a value equals a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to verify with</param>
        /// <returns>Flag whether or not the value is equal</returns>
        public static bool IsEquals(this StringBuilder source, string value)
        {
            // The comparison is case-sensitive under the invariant culture.
            return value != null && source.ToString().Equals(value, System.StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Gets the Shuttle Description according to the given Location code for Garrino Car
        /// </summary>
        /// <param name="locationCode">Shuttle Location code</param>
        /// <returns>Description of the given Shuttle Location code</returns>
        public static string GetShuttleDescriptionForGarrino(string locationCode)
        {
            switch (locationCode)
            {
                case "SHTL":
                    return Resources.CarShuttleDescriptionForCodeShtl;
                case "TERM":
                    return Resources.CarShuttleDescriptionForCodeTerm;
                case "CNTR":
                    return Resources.CarShuttleDescriptionForCodeCntr;
                case "TCSO":
                    return Resources.CarShuttleDescriptionForCodeTcso;
                case "TASA":
                    return Resources.CarShuttleDescriptionForCodeTasa;
                case "TASO":
                    return Resources.CarShuttleDescriptionForCodeTaso;
                case "OCSO":
                    return Resources.CarShuttleDescriptionForCodeOcso;
                case "OASA":
                    return Resources.CarShuttleDescriptionForCodeOasa;
                case "OASO":
                    return Resources.CarShuttleDescriptionForCodeOaso;
                case "OMSA":
                    return Resources.CarShuttleDescriptionForCodeOmsa;
                case "OMSO":
                    return Resources.CarShuttleDescriptionForCodeOmso;
                case "PHON":
                    return Resources.CarShuttleDescriptionForCodePhon;
                default:
                    // Any code not listed, including null, gets the default description.
                    return Resources.CarShuttleDescriptionForDefault;
            }
        }

        /// <summary>
        /// Gets the Shuttle Description according to the given Location code
        /// </summary>
        /// <param name="locationCode">Shuttle Location code</param>
        /// <returns>Description of the given Shuttle Location code</returns>
        public static string GetShuttleDescription(string locationCode)
        {
            switch (locationCode)
            {
                case "T":
                    return Resources.CarShuttleDescriptionForCodeT;
                case "S":
                    return Resources.CarShuttleDescriptionForCodeS;
                case "D":
                    return Resources.CarShuttleDescriptionForCodeD;
                case "E":
                    return Resources.CarShuttleDescriptionForCodeE;
                case "F":
                    return Resources.CarShuttleDescriptionForCodeF;
                case "C":
                    return Resources.CarShuttleDescriptionForCodeC;
                case "G":
                    return Resources.CarShuttleDescriptionForCodeG;
                case "A":
                    return Resources.CarShuttleDescriptionForCodeA;
                case "B":
                    return Resources.CarShuttleDescriptionForCodeB;
                case "M":
                    return Resources.CarShuttleDescriptionForCodeM;
                case "N":
                    return Resources.CarShuttleDescriptionForCodeN;
                case "P":
                    return Resources.CarShuttleDescriptionForCodeP;
                default:
                    return Resources.CarShuttleDescriptionForDefault;
            }
        }

        #endregion StringBuilder Helpers
        /// <summary>
        /// Gets non-infant passengers from a pax collection
        /// </summary>
        /// <param name="passengers">List of passengers.</param>
        /// <returns>Non-infant passengers</returns>
        public static int GetNonInfantPassengers(this Collection<Person> passengers)
        {
            // A passenger is counted unless its type is Infant or its specific code is in the
            // infant list. The code is matched as written, with no case change, unlike
            // ValidateInfantPassenger.
            return passengers.Count(p => p.PassengerType != PassengerType.Infant
                        && (string.IsNullOrEmpty(p.SpecificPassengerTypeCode) || !GetInfantPassengerTypes().Contains(p.SpecificPassengerTypeCode)));
        }

        /// <summary>
        /// Validates the infant passenger.
        /// </summary>
        /// <param name="person">The person with passenger type code.</param>
        /// <returns>boolean value whether given passenger type is infant type</returns>
        public static bool ValidateInfantPassenger(this Person person)
        {
            // The code is upper-cased before the lookup. A null code gives null here, which is not
            // in the list, so the result is false.
            return GetInfantPassengerTypes().Contains(person.SpecificPassengerTypeCode?.ToUpper());
        }

        #region Internal Helper Functions

        /// <summary>
        /// Checks to see if a source string contains a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to contain</param>
        /// <param name="comparisonType">Comparison enum type</param>
        /// <returns>Flag of whether or not the value contains</returns>
        internal static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) != -1;
        }

        /// <summary>
        /// Checks to see if a source string contains a specific string
        /// </summary>
        /// <param name="source">String being searched</param>
        /// <param name="value">value to contain</param>
        /// <param name="ignoreCase">Indicates if case sensitive or case insensitive search should occur</param>
        /// <returns>Flag of whether or not the value contains</returns>
        internal static bool Contains(this string source, string value, bool ignoreCase)
        {
            return !ignoreCase ? source.Contains(value, StringComparison.Ordinal) : source.Contains(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Figures out the friendly string from an Enum
        /// </summary>
        /// <param name="enumerator">The enum to be working with</param>
        /// <returns>Friendly string</returns>
        internal static string GetFriendlyString(this System.Enum enumerator)
        {
            if (enumerator != null)
            {
                // The resource file is looked up in the enum's own assembly and namespace. The
                // description text is used as the resource key.
                var resourceManager = new ResourceManager(enumerator.GetType().Namespace + ".Properties.Resources", enumerator.GetType().Assembly);

                Type type = enumerator.GetType();
                MemberInfo[] memInfo = type.GetMember(enumerator.ToString());

                if (memInfo.Length > 0)
                {
                    object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                    if (attrs.Length > 0)
                    {
                        string resource = null;

                        try
                        {
                            // If the assembly has no such resource file, this throws, and the code
                            // falls back to the description text. An enum value with no
                            // Description attribute falls back to its name.
                            resource = resourceManager.GetString(((DescriptionAttribute)attrs[0]).Description);
                        }
                        catch (MissingManifestResourceException)
                        {
                            resource = null;
                        }

                        if (resource != null)
                        {
                            return resource;
                        }
                        else
                        {
                            return ((DescriptionAttribute)attrs[0]).Description;
                        }
                    }
                }

                return enumerator.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks to see if an IEnumerable source has any items in it
        /// </summary>
        /// <typeparam name="T">Collection Type</typeparam>
        /// <param name="source">IEnumerable collection</param>
        /// <returns>Flag whether or not this collection has any items</returns>
        internal static bool IsEmptyCollection<T>(this IEnumerable<T> source)
        {
            if (source == null)
            {
                return true;
            }

            return !source.Any();
        }

        /// <summary>
        /// Checks to see if a Collection source has any items in it
        /// </summary>
        /// <typeparam name="T">Collection Type</typeparam>
        /// <param name="source">Collection Interface</param>
        /// <returns>Flag whether or not this collection has any items</returns>
        internal static bool IsEmptyCollection<T>(this Collection<T> source)
        {
            if (source == null)
            {
                return true;
            }

            return !source.Any();
        }

        /// <summary>
        /// Checks to see if an Array source has any items in it
        /// </summary>
        /// <typeparam name="T">Array Type</typeparam>
        /// <param name="source">Array Interface</param>
        /// <returns>Flag whether or not this source has any items</returns>
        internal static bool IsEmptyCollection<T>(this T[] source)
        {
            if (source == null)
            {
                return true;
            }

            return !source.Any();
        }

        /// <summary>
        /// Convert InvoiceRemarksType to its code
        /// </summary>
        /// <param name="invoiceRemarksType">invoice remakrs type</param>
        /// <returns>Code for type</returns>
        internal static string ToCode(this InvoiceRemarksType invoiceRemarksType)
        {
            switch (invoiceRemarksType)
            {
                case InvoiceRemarksType.DesignYourOwn:
                    return "DYO";

                case InvoiceRemarksType.FreeformPrintabletext:
                    return "FP";

                case InvoiceRemarksType.AccountingFreeformText:
                    // AccountingFreeformText and BackOfficeAccountingField both map to "X*", so
                    // the code cannot be mapped back to one type.
                    return "X*";

                case InvoiceRemarksType.CannedRemarks:
                    return "CR";

                case InvoiceRemarksType.AgencyAccount:
                    return "AC";

                case InvoiceRemarksType.ReplaceSignOnCode:
                    return "AR";

                case InvoiceRemarksType.AccountingFreeText:
                    return "FT";

                case InvoiceRemarksType.FareSave:
                    return "FS";

                case InvoiceRemarksType.TicketNumberField:
                    return "TK";

                case InvoiceRemarksType.BackOfficeAccountingField:
                    return "X*";

                case InvoiceRemarksType.FreeformText:
                    return "T";

                case InvoiceRemarksType.DefaultInvoiceLayout:
                    return "DEF";

                case InvoiceRemarksType.FaringAgent:
                    return "FA";

                case InvoiceRemarksType.SACustomerNumber:
                    return "SA";

                case InvoiceRemarksType.SDCustomerNumber:
                    return "SD";

                // CACustomerNumber and InvoiceDocumentsAccount both map to "CA".
                case InvoiceRemarksType.CACustomerNumber:
                    return "CA";

                case InvoiceRemarksType.CDCustomerNumber:
                    return "CD";

                case InvoiceRemarksType.PhoneFieldOverride:
                    return "PH";

                case InvoiceRemarksType.DollarSaver:
                    return "DS";

                case InvoiceRemarksType.PrepaidTicketFee:
                    return "PF";

                case InvoiceRemarksType.PrepaidTicketNumber:
                    return "PT";

                case InvoiceRemarksType.PrepaidFeeWaived:
                    return "NP";

                case InvoiceRemarksType.SeerviceFee:
                    return "SF";

                case InvoiceRemarksType.CanadianRoutingCode:
                    return "RC";

                case InvoiceRemarksType.UDIDS1:
                    return "U1";

                case InvoiceRemarksType.UDIDS2:
                    return "U2";

                case InvoiceRemarksType.StoredInvoice:
                    return "IR";

                case InvoiceRemarksType.InvoiceDocumentsAccount:
                    return "CA";
            }

            // Values not listed throw, while the seat converters below return an empty string.
            throw new System.ArgumentOutOfRangeException("invoiceRemarksType");
        }

        /// <summary>
        /// Convert SeatStatus to its code equivalent
        /// </summary>
        /// <param name="status">seat status</param>
        /// <returns>Single Character code</returns>
        internal static string ToCode(this SeatStatus status)
        {
            string seatStatusCode = string.Empty;

            switch (status)
            {
                case SeatStatus.Available:
                    seatStatusCode = "A";
                    break;

                case SeatStatus.Occupied:
                    seatStatusCode = "O";
                    break;

                case SeatStatus.NotExist:
                    seatStatusCode = "N";
                    break;

                case SeatStatus.Blocked:
                    seatStatusCode = "B";
                    break;

                case SeatStatus.Conditional:
                    seatStatusCode = "C";
                    break;

                case SeatStatus.BlockedBK:
                    seatStatusCode = "BK";
                    break;

                case SeatStatus.Aisle:
                    seatStatusCode = "AIS";
                    break;

                case SeatStatus.Unknown:
                default:
                    seatStatusCode = string.Empty;
                    break;
            }

            return seatStatusCode;
        }

        /// <summary>
        /// Converts SeatMapType to its code equivalent
        /// </summary>
        /// <param name="type">type</param>
        /// <returns>Single Character code</returns>
        internal static string ToCode(this SeatMapType type)
        {
            string seatMapTypeCode = string.Empty;

            switch (type)
            {
                case SeatMapType.AvailableSeats:
                    seatMapTypeCode = "A";
                    break;

                case SeatMapType.OccupiedSeats:
                    seatMapTypeCode = "O";
                    break;

                case SeatMapType.Detailed:
                    seatMapTypeCode = "D";
                    break;

                case SeatMapType.Unknown:
                default:
                    seatMapTypeCode = string.Empty;
                    break;
            }

            return seatMapTypeCode;
        }

        /// <summary>
        /// Convert RowCharacteristic to its code
        /// </summary>
        /// <param name="type">row characteristic</param>
        /// <returns>Code in text format</returns>
        internal static string ToCode(this RowCharacteristic type)
        {
            string rowCharacteristicCode = string.Empty;

            switch (type)
            {
                case RowCharacteristic.PreferentialSeat:
                    rowCharacteristicCode = "O";
                    break;

                case RowCharacteristic.RestrictedSeat:
                    rowCharacteristicCode = "1";
                    break;

                case RowCharacteristic.ExitRow:
                    rowCharacteristicCode = "E";
                    break;

                case RowCharacteristic.BulkheadWing:
                    rowCharacteristicCode = "K";
                    break;

                case RowCharacteristic.UpperDeck:
                    rowCharacteristicCode = "U";
                    break;

                case RowCharacteristic.ExitLeftSide:
                    rowCharacteristicCode = "EL";
                    break;

                case RowCharacteristic.ExitRightSide:
                    rowCharacteristicCode = "ER";
                    break;

                case RowCharacteristic.Unknown:
                default:
                    rowCharacteristicCode = string.Empty;
                    break;
            }

            return rowCharacteristicCode;
        }

        /// <summary>
        /// Convert SeatAttribute to its code equivalent
        /// </summary>
        /// <param name="attribute">Seat Attribute</param>
        /// <returns>A string representing the attribute</returns>
        internal static string ToCode(this SeatAttribute attribute)
        {
            string seatAttributeCode = string.Empty;

            switch (attribute)
            {
                case SeatAttribute.Nonsmoking:
                    seatAttributeCode = "N";
                    break;

                case SeatAttribute.AisleSeat:
                    seatAttributeCode = "A";
                    break;

                case SeatAttribute.WindowSeat:
                    seatAttributeCode = "W";
                    break;

                case SeatAttribute.LeftSideAircraft:
                    seatAttributeCode = "LS";
                    break;

                case SeatAttribute.RightSideAircraft:
                    seatAttributeCode = "RS";
                    break;

                case SeatAttribute.AdultWithInfant:
                    seatAttributeCode = "I";
                    break;

                case SeatAttribute.NotForChild:
                    seatAttributeCode = "IE";
                    break;

                case SeatAttribute.Unknown:
                default:
                    seatAttributeCode = string.Empty;
                    break;
            }

            return seatAttributeCode;
        }

        #region Conversion

        /// <summary>
        /// Translates Date to Elsavan State e.g. 2010-04-10 -> 10APR
        /// </summary>
        /// <param name="date">date to be translated</param>
        /// <returns>returns string 10APR</returns>
        internal static string ToGdsStateFromDate(this DateTime date)
        {
            // The invariant culture keeps the English month abbreviation whatever the thread
            // culture is.
            return date.ToString("ddMMM", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Translates TimeSpan to Elsavan State e.g. BK290-2010-04-10-0840 -> 08:40
        /// </summary>
        /// <param name="time">timespan to be translated</param>
        /// <returns></returns>
        internal static string ToGdsStateFromTimeSpan(this TimeSpan time)
        {
            // Only the hours and minutes parts of the TimeSpan are written. Days are dropped, so
            // 1.02:30 gives "02:30".
            return time.ToString(@"hh\:mm", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Translates Date to Elsavan Time State e.g. 0840 -> 08:40
        /// </summary>
        /// <param name="date">date to translate</param>
        /// <returns></returns>
        internal static string ToGdsStateTimeFromDate(this DateTime date)
        {
            return date.ToString("HH:mm", DateTimeFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Converts a double value to its string representation using a period (.) as the decimal separator.
        /// </summary>
        /// <param name="doubleValue">The double value to be converted to string.</param>
        /// <returns>The string representation of the double value.</returns>
        internal static string ToStringWithPoint(this double doubleValue)
        {
            // Always two decimals with a '.' separator. For example, 3.5 gives "3.50".
            return doubleValue.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts a Elsavan booking system two character code to its Gds Enum representation
        /// </summary>
        /// <param name="gdsCode">booking system code</param>
        /// <returns>gds enum</returns>
        public static Gds ToGds(this string gdsCode)
        {
            // This is the reverse of ToCode(Gds). The match is case-sensitive, and any other code,
            // including null, gives UnknownOrMultiple.
            switch (gdsCode)
            {
                case "1G":
                    return Gds.Elsavan;
                case "1V":
                    return Gds.Apollo;
                case "1P":
                    return Gds.Worldspan;
                case "1A":
                    return Gds.Amadeus;
                case "1S":
                    return Gds.Sabre;
                case "1B":
                    return Gds.Abacus;
                case "1J":
                    return Gds.Garrino;
                default:
                    return Gds.UnknownOrMultiple;
            }
        }

        /// <summary>
        /// Translates Julian date in format of YYYYDOY to regular date
        /// </summary>
        /// <param name="julianDate">Julian date e.g. 2010104</param>
        /// <returns>Regular date</returns>
        internal static DateTime ToJulianDateToDate(this string julianDate)
        {
            int date = System.Convert.ToInt32(julianDate);
            // The value is read as YYYYDOY, so the last three digits are the day of the year and
            // the rest is the year. For example, 2010104 gives t = 104 and year = 2010.
            int t = date % 1000;
            int year = ((date - t) / 1000);

            DateTime normalDate = new DateTime(year, 1, 1);
            // The day of the year starts at 1, so one day less is added to 1 January. For example,
            // day 104 of 2010 is 1 January plus 103 days, which is 14 April 2010. Day 000 would
            // fall on 31 December of the year before.
            DateTime workingDate = normalDate.AddDays(t - 1);
            return workingDate;
        }

        /// <summary>
        /// Translates Julian date in format of YYYYDOY and time in format of HHMM to regular date and time
        /// </summary>
        /// <param name="julianDate">julian date</param>
        /// <param name="time">julian time</param>
        /// <param name="dateChangeIndicator">date change indicator</param>
        /// <returns>Regular date</returns>
        internal static DateTime ToJulianDateTimeToDateTime(this string julianDate, string time, string dateChangeIndicator = "")
        {
            DateTime workDate = ToJulianDateToDate(julianDate);
            // The date change indicator is added as whole days before the time is set. For
            // example, "P1" moves the date one day forward. An empty indicator adds nothing.
            workDate = workDate.AddDays(ParseDateChangeIndicator(dateChangeIndicator));

            DateTime workTime = time.ToTimeFromString();
            // Only the time of day of workTime is used. The date part that the time parser fills
            // in is dropped.
            return workDate.WithTime(workTime);
        }

        /// <summary>
        /// Parses the date change indicator strings.
        /// </summary>
        /// <param name="dateChangeIndicator">The date change indicator.</param>
        /// <returns>double value of the date</returns>
        private static double ParseDateChangeIndicator(string dateChangeIndicator)
        {
            //// The dateChangeIndicators can start with a "P", so we will remove it from the string first
            if (!string.IsNullOrEmpty(dateChangeIndicator))
            {
                return Convert.ToDouble(dateChangeIndicator.StartsWith("P") ? dateChangeIndicator.Substring(1) : dateChangeIndicator);
            }

            return 0;
        }

        /// <summary>
        /// Translates a string in the format of HHMM into a date time
        /// </summary>
        /// <param name="julianTime">julian time string</param>
        /// <returns>DateTime parsed from just the time</returns>
        internal static DateTime ToTimeFromString(this string julianTime)
        {
            string workString = julianTime;
            // Short times are padded on the left to four digits. For example, "840" becomes "0840"
            // and then "08:40". A null julianTime throws here.
            workString = workString.Trim().PadLeft(4, '0');

            string timeString = workString.Substring(0, 2) + ":" + workString.Substring(2);
            // The result holds the current date with the parsed time. Callers use only its
            // TimeOfDay.
            DateTime workTime = System.Convert.ToDateTime(timeString);
            return workTime;
        }

        /// <summary>
        /// Replaces the time in a date time
        /// </summary>
        /// <param name="date">date</param>
        /// <param name="time">time</param>
        /// <returns>date with the changed time</returns>
        internal static DateTime WithTime(this DateTime date, TimeSpan time)
        {
            // Any time already on date is discarded before the new time is added.
            return date.Date + time;
        }

        /// <summary>
        /// Replaces the date with a different date, keeping the time the same
        /// </summary>
        /// <param name="original">Original date/time object</param>
        /// <param name="newDate">New date that we want to overwrite with</param>
        /// <returns>date/time with new date</returns>
        internal static DateTime WithDate(this DateTime original, DateTime newDate)
        {
            // The calendar date comes from newDate and the time of day comes from original.
            return newDate.WithTime(original);
        }

        /// <summary>
        /// Replaces the time with a different time, keeping the date the same
        /// </summary>
        /// <param name="original">Original date/time object</param>
        /// <param name="newTime">New time that we want to overwrite with</param>
        /// <returns>date/time with new time</returns>
        internal static DateTime WithTime(this DateTime original, DateTime newTime)
        {
            return original.Date + newTime.TimeOfDay;
        }

        /// <summary>
        /// Translates date to Julian in format of YYYYDOY
        /// </summary>
        /// <param name="date">Date to be translated</param>
        /// <returns>Julian date string</returns>
        internal static string ToJulianDate(this DateTime date)
        {
            // The day of the year is padded to three digits. For example, 14 April 2010 gives
            // "2010104" and 1 February gives "2010032".
            return date.ToString("yyyy", CultureInfo.InvariantCulture) + date.DayOfYear.ToString("000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get the Group object for a given group name
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>Group object containing group name</returns>
        internal static Group GetGroup(this Match match, string groupName)
        {
            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the parsed contents for a given group.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>string content of the group trimmed of spaces</returns>
        internal static string GetGroupContent(this Match match, string groupName)
        {
            return match.GetGroupContent(groupName, true);
        }

        /// <summary>
        /// Gets the parsed contents for a given group.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <param name="trim">flag to notifies if the string should be trimmed of spaces</param>
        /// <returns>string content of the group trimmed of spaces (if asked) or the proper string</returns>
        internal static string GetGroupContent(this Match match, string groupName, bool trim)
        {
            string val = string.Empty;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    if (trim)
                    {
                        val = group.Value.Trim();
                    }
                    else
                    {
                        val = group.Value;
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the parsed content for a group and returns it as an integer.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>integer value of the group value trimmed</returns>
        internal static int GetGroupContentAsInt(this Match match, string groupName)
        {
            int val = 0;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null && !string.IsNullOrEmpty(group.Value.Trim()))
                {
                    // Blank or whitespace-only groups are skipped above and give 0. Text that is
                    // not a number makes Convert.ToInt32 throw.
                    val = Convert.ToInt32(group.Value.Trim());
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the parsed content for a group and returns it as a double.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>double value of the group value trimmed</returns>
        internal static double GetGroupContentAsDouble(this Match match, string groupName)
        {
            int decimalPositions = 0;
            return match.GetGroupContentAsDouble(groupName, out decimalPositions);
        }

        /// <summary>
        /// Gets the parsed content for a group and returns it as a double.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <param name="decimalPositions">out parameter containing the digits count of the decimal value</param>
        /// <returns>double value of the group value trimmed</returns>
        internal static double GetGroupContentAsDouble(this Match match, string groupName, out int decimalPositions)
        {
            double val = 0;
            decimalPositions = 0;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    string raw = group.Value.Trim();

                    if (!string.IsNullOrEmpty(raw))
                    {
                        // NumberStyles.Any with the invariant culture accepts a '.' decimal point
                        // and ',' group separators. If parsing fails, val is 0 and
                        // decimalPositions stays 0.
                        if (Double.TryParse(raw, NumberStyles.Any, CultureInfo.InvariantCulture, out val))
                        {
                            string[] split = raw.Split('.');

                            if (split.Count() >= 2)
                            {
                                // The count of digits after the first '.' in the raw text. For
                                // example, "12.345" gives 3 and "12" gives 0.
                                decimalPositions = split[1].Length;
                            }
                        }
                    }
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the parsed content for a Julian date given as an int (yyyydoy) and returns it as MMdd.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>string value in the format MMdd</returns>
        internal static string GetGroupContentJulianIntAsDayMonth(this Match match, string groupName)
        {
            string val = string.Empty;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    int intValue = GetGroupContentAsInt(match, groupName);

                    // A zero here means the group is blank or missing, because
                    // GetGroupContentAsInt returns 0 in that case. The result is then an empty
                    // string instead of a date.
                    if (intValue == 0)
                    {
                        return val;
                    }

                    // The time "0000" sets the result to midnight, so only the date part matters
                    // here.
                    DateTime date = GetGroupContent(match, groupName).ToJulianDateTimeToDateTime("0000");
                    // Month and day, each padded to two digits. For example, 2010104 gives "0414".
                    val = date.Month.ToString("00", CultureInfo.InvariantCulture) + date.Day.ToString("00", CultureInfo.InvariantCulture);
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the parsed content for a Julian date given as an int (yyyydoy) and returns it as ddMMMy.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>string value in the format ddMMMy</returns>
        internal static string GetGroupContentJulianIntAsDayMonthSingleYear(this Match match, string groupName)
        {
            string val = string.Empty;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    int intValue = GetGroupContentAsInt(match, groupName);

                    if (intValue == 0)
                    {
                        return val;
                    }

                    DateTime date = GetGroupContent(match, groupName).ToJulianDateTimeToDateTime("0000");
                    // Substring(3) keeps only the last digit of a four-digit year. For example,
                    // 2010104 gives "14APR0".
                    val = date.Day.ToString("00", CultureInfo.InvariantCulture) + date.ToString("MMM", CultureInfo.InvariantCulture).ToUpper() + date.Year.ToString(CultureInfo.InvariantCulture).Substring(3);
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the parsed content for a Julian date given as an int (yyyydoy) and returns it as ddMMMyy, using two digit year.
        /// </summary>
        /// <param name="match">Match object represents the results from a single regular expression match</param>
        /// <param name="groupName">group which contains the matching string</param>
        /// <returns>string value in the format ddMMMyy</returns>
        internal static string GetGroupContentJulianIntAsDayMonthTwoDigitYear(this Match match, string groupName)
        {
            string val = string.Empty;

            if (!string.IsNullOrEmpty(groupName))
            {
                Group group = match.Groups[groupName];

                if (group != null)
                {
                    int intValue = GetGroupContentAsInt(match, groupName);

                    if (intValue == 0)
                    {
                        return val;
                    }

                    DateTime date = GetGroupContent(match, groupName).ToJulianDateTimeToDateTime("0000");
                    // Substring(2) keeps the last two digits of a four-digit year. For example,
                    // 2010104 gives "14APR10".
                    val = date.Day.ToString("00", CultureInfo.InvariantCulture) + date.ToString("MMM", CultureInfo.InvariantCulture).ToUpper() + date.Year.ToString(CultureInfo.InvariantCulture).Substring(2);
                }
            }

            return val;
        }

        /// <summary>
        /// Gets the indexed value from a given array. Returns the default T if the index is not in the array or the array is null
        /// </summary>
        /// <typeparam name="T">Array type to be used</typeparam>
        /// <param name="source">The array to search in</param>
        /// <param name="index">The index to look for</param>
        /// <returns>The object from the array<see langword="null"/> in the index is not in the array or the array is null</returns>
        internal static object GetIndexedValue<T>(this T[] source, int index)
        {
            if (source == null)
            {
                return null;
            }

            // An index past the end gives null instead of throwing.
            if ((source.Length - 1) < index)
            {
                return null;
            }

            return source[index];
        }

        /// <summary>
        /// Gets the indexed value from a given array. Returns string.Empty if the value is null
        /// </summary>
        /// <param name="source">The array to search in</param>
        /// <param name="index">The index to look for</param>
        /// <returns>The object from the array or string.Empty in the index is not in the array or the array is null</returns>
        internal static string GetIndexedValue(this string[] source, int index)
        {
            return source.GetIndexedValue(index, false);
        }

        /// <summary>
        /// Gets the indexed value from a given array. Returns empty string if the object is not in the array or the array is null
        /// </summary>
        /// <param name="source">The array to search in</param>
        /// <param name="index">The index to look for</param>
        /// <param name="trim">The flag whether to apply Trim to the value received</param>
        /// <returns>The object from the array or string.Empty in the index is not in the array or the array is null</returns>
        internal static string GetIndexedValue(this string[] source, int index, bool trim)
        {
            if (source == null)
            {
                return string.Empty;
            }

            // An index past the end, or a null array, gives an empty string instead of throwing.
            if ((source.Length - 1) < index)
            {
                return string.Empty;
            }

            return trim ? source[index].Trim() : source[index];
        }
        #endregion Conversion

        /// <summary>
        /// Adds the soap detailed information.
        /// </summary>
        /// <param name="soapException">The soap exception.</param>
        /// <param name="detailedMessage">The detailed message string builder.</param>
        /// <param name="description">The description.</param>
        /// <param name="key">The key.</param>
        private static void AddSoapDetailedInfo(SoapException soapException, StringBuilder detailedMessage, string description, string key)
        {
            // A missing key or a blank value adds nothing, so the message holds only the fields
            // that are present.
            var info = soapException.Data.Contains(key) ? soapException.Data[key].ToString() : string.Empty;

            if (!string.IsNullOrWhiteSpace(info))
            {
                detailedMessage.AppendFormat(" | {0}: '{1}'", description, info);
            }
        }

        /// <summary>
        /// Strips the trailing identifiers.
        /// </summary>
        /// <param name="ssrText">The SSR text.</param>
        /// <returns>String value of SsrText removed any trailing identifiers.</returns>
        private static string StripTrailingIdentifiersFromSSR(string ssrText)
        {
            //// This case covers the scenario where trailing SSRs are made up of.
            ////      -N/{{2}}
            ////      -I{{1}}/{{1-6}}
            ////
            //// e.g. have been seen as below
            ////      -5I/GMSSU/ASS NOTIFY, DPNA ASSISTANCE NEED
            ////      -1/G1
            Regex stripTrailingIDs = new Regex(@"\s(\/)?(\s)?-\d(I\/)?([A-Z]*)\/([A-Z ]*)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            // Only an identifier suffix at the very end of the text is removed. For example, "...
            // -1/G1" loses " -1/G1". Text without such a suffix is returned unchanged.
            return stripTrailingIDs.Replace(ssrText, string.Empty);
        }

        private static List<string> GetInfantPassengerTypes()
        {
            // The list is built again on every call, and its lookups are case-sensitive.
            var infantPaxTypes = new List<string>();

            infantPaxTypes.Add("INF");
            infantPaxTypes.Add("ITF");
            infantPaxTypes.Add("API");
            infantPaxTypes.Add("CNF");
            infantPaxTypes.Add("ENF");
            infantPaxTypes.Add("FBI");
            infantPaxTypes.Add("FGI");
            infantPaxTypes.Add("FIP");
            infantPaxTypes.Add("FNF");
            infantPaxTypes.Add("GIF");
            infantPaxTypes.Add("GRI");
            infantPaxTypes.Add("ICF");
            infantPaxTypes.Add("INR");
            infantPaxTypes.Add("INX");
            infantPaxTypes.Add("JNF");
            infantPaxTypes.Add("LIF");
            infantPaxTypes.Add("MIF");
            infantPaxTypes.Add("MNF");
            infantPaxTypes.Add("NBI");
            infantPaxTypes.Add("SNF");
            infantPaxTypes.Add("TIF");
            infantPaxTypes.Add("TNF");
            infantPaxTypes.Add("VFF");
            infantPaxTypes.Add("WBI");
            infantPaxTypes.Add("ZEI");
            infantPaxTypes.Add("IJI");

            return infantPaxTypes;
        }
        #endregion Internal Helper Functions
    }
}
