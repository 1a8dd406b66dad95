/*
 * Extension methods that turn adapter domain values (amounts, air taxes, vendors, IATA locations,
 * air segments and single characters) into LINQ to XML elements or strings, and read them back.
 * Each writer has a matching reader: the writer emits a named element with attributes, and the
 * reader parses those attributes with invariant culture. When an attribute is missing or
 * unparsable, the reader falls back to 0, false, null or a default instance. The extension-point
 * helpers take the first matching node from the first XmlElement of a collection. The segment-key
 * helpers build and split a pipe-delimited key whose last field is the segment Key.
 */
using Fenvato.Contentbroker.OTM.Adapter.Models.OTM;
using Fenvato.TravelData;
using Fenvato.TravelData.ContentBroker.Models.Rail;
using Fenvato.TravelData.Domain.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Amount = Fenvato.TravelData.Domain.Common.Amount;

namespace Fenvato.Contentbroker.OTM.Adapter.Adapters.Extensions
{
    static class ExtensionsHelper
    {
        /// <summary>
        /// Letters and digits are returned as themselves; any other character becomes the uppercase
        /// hex of its UTF-8 bytes, e.g. a space becomes "20" and '-' becomes "2D", which StringChar
        /// turns back into the character.
        /// </summary>
        internal static string CharString(this char charToConvert)
        {
            if (char.IsLetterOrDigit(charToConvert))
            {
                return charToConvert.ToString(CultureInfo.InvariantCulture);
            }

            return CharsString(new[] { charToConvert });
        }

        /// <summary>
        /// Inverse of CharString: null and empty give '\0', a single character is returned as is,
        /// and a longer string is read as hex bytes and the first decoded character is taken, so
        /// "2D" gives '-'. A string whose first two characters are not hex decodes a zero byte and
        /// gives '\0'.
        /// </summary>
        internal static char StringChar(this string stringToConvert)
        {
            char converted = '\0';

            if (stringToConvert != null)
            {
                converted = stringToConvert.Length switch { 0 => char.MinValue, 1 => stringToConvert[0], _ => StringChars(stringToConvert)[0] };
            }

            return converted;
        }

        internal static string CharsString(this char[] charsToConvert)
        {
            // Starts as null, so an empty array returns null rather than an empty string; each
            // byte is appended as two uppercase hex digits.
            string converted = null;
            byte[] bytes = Encoding.UTF8.GetBytes(charsToConvert);

            foreach (byte b in bytes)
            {
                converted = $"{converted}{b:X2}";
            }

            return converted;
        }

        internal static char[] StringChars(string stringToConvert)
        {
            // Two hex digits make one byte, so an odd trailing character is ignored, and a pair
            // that is not hex becomes byte 0 because the TryParse result is discarded.
            byte[] bytes = new byte[stringToConvert.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                _ = byte.TryParse(stringToConvert.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out byte hex);
                bytes[i] = hex;
            }

            return Encoding.UTF8.GetChars(bytes);
        }

        /// <summary>
        /// A null list gives an empty element with the given name; each string becomes a child
        /// named Text, in list order.
        /// </summary>
        internal static XElement StringListXElement(this IEnumerable<string> stringList, string name)
        {
            XElement xStringList = new XElement(name);

            if (stringList != null)
            {
                foreach (string stringToAdd in stringList)
                {
                    xStringList.Add(new XElement("Text", stringToAdd));
                }
            }

            return xStringList;
        }

        /// <summary>
        /// Returns null only for an element with no content (self-closing); an element with
        /// separate start and end tags and no text is not IsEmpty and returns an empty string.
        /// </summary>
        internal static string GetValue(this XElement xElement)
        {
            string value = null;

            if (!xElement.IsEmpty) { value = xElement.Value; }

            return value;
        }

        /// <summary>
        /// A null amount gives a bare element; Value is written with invariant culture so
        /// XElementAmount, which parses with invariant culture, reads the same number back.
        /// </summary>
        internal static XElement AmountXElement(this Amount amount, string name)
        {
            XElement xAmount = new XElement(name);

            if (amount != null)
            {
                xAmount.SetAttributeValue("code", amount.CurrencyCode);
                xAmount.SetAttributeValue("Value", amount.Value.ToString(CultureInfo.InvariantCulture));
                xAmount.SetAttributeValue("minorUnit", amount.DecimalDigits.ToString());
            }

            return xAmount;
        }

        /// <summary>
        /// An element without a non-empty code attribute reads back as null; a missing or
        /// unparsable Value becomes 0 and a missing minorUnit becomes 0 digits.
        /// </summary>
        internal static Amount XElementAmount(this XElement xAmount)
        {
            _ = decimal.TryParse(xAmount.Attribute("Value")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal value);
            _ = int.TryParse(xAmount.Attribute("minorUnit")?.Value, out int decimalDigits);

            Amount amount = null;
            if (!string.IsNullOrEmpty(xAmount.Attribute("code")?.Value))
            {
                amount = new Amount(xAmount.Attribute("code").Value, value)
                {
                    DecimalDigits = decimalDigits
                };
            }

            return amount;
        }

        /// <summary>
        /// Writes one AirTax child per tax with Code, an invariant Amount, and Exempt as True or
        /// False; a null collection gives an empty element.
        /// </summary>
        internal static XElement AirTaxesXElement(this ICollection<AirTax> airTaxes, string name)
        {
            XElement xAirTaxes = new XElement(name);

            if (airTaxes != null)
            {
                foreach (AirTax airTax in airTaxes)
                {
                    XElement xAirTax = new XElement("AirTax");
                    xAirTax.SetAttributeValue("Code", airTax.Code);
                    xAirTax.SetAttributeValue("Amount", airTax.Amount.ToString(CultureInfo.InvariantCulture));
                    xAirTax.SetAttributeValue("Exempt", airTax.Exempt.ToString());

                    xAirTaxes.Add(xAirTax);
                }
            }

            return xAirTaxes;
        }

        /// <summary>
        /// Reads only direct AirTax children, so an element without them yields an empty list,
        /// never null; Amount defaults to 0 and Exempt to false when unparsable.
        /// </summary>
        internal static List<AirTax> XElementAirTaxes(this XElement xAirTaxes)
        {
            // Get from XML
            List<AirTax> airTaxes = new List<AirTax>();
            foreach (XElement xAirTax in xAirTaxes.Elements("AirTax"))
            {
                _ = double.TryParse(xAirTax.Attribute("Amount")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out double value);
                _ = bool.TryParse(xAirTax.Attribute("Exempt")?.Value, out bool exempt);

                AirTax airTax = new AirTax
                {
                    Code = xAirTax.Attribute("Code")?.Value,
                    Amount = value,
                    Exempt = exempt
                };

                airTaxes.Add(airTax);
            }

            return airTaxes;
        }

        /// <summary>
        /// A null vendor gives a bare element; an attribute whose value is null is not written,
        /// because SetAttributeValue with null removes the attribute.
        /// </summary>
        internal static XElement AirVendorXElement(this AirVendor airVendor, string name)
        {
            XElement xAirVendor = new XElement(name);

            if (airVendor != null)
            {
                xAirVendor.SetAttributeValue("Code", airVendor.Code);
                xAirVendor.SetAttributeValue("ShortName", airVendor.ShortName);
                xAirVendor.SetAttributeValue("Name", airVendor.Name);
                xAirVendor.SetAttributeValue("LongName", airVendor.LongName);
                xAirVendor.SetAttributeValue("IsAchCarrier", airVendor.IsAchCarrier);
            }

            return xAirVendor;
        }

        /// <summary>
        /// Needs a non-empty Code, otherwise returns null. The three name attributes are copied
        /// only when Name is present and differs from Code, so a vendor whose Name equals its code
        /// keeps the names set by the AirVendor constructor.
        /// </summary>
        internal static AirVendor XElementAirVendor(this XElement xAirVendor)
        {
            AirVendor airVendor = null;
            if (!string.IsNullOrEmpty(xAirVendor.Attribute("Code")?.Value))
            {
                _ = bool.TryParse(xAirVendor.Attribute("IsAchCarrier")?.Value, out bool isAchCarrier);

                airVendor = new AirVendor(xAirVendor.Attribute("Code")?.Value)
                {
                    IsAchCarrier = isAchCarrier
                };

                if (!string.IsNullOrEmpty(xAirVendor.Attribute("Name")?.Value) && xAirVendor.Attribute("Name").Value != airVendor.Code)
                {
                    airVendor.ShortName = xAirVendor.Attribute("ShortName")?.Value;
                    airVendor.Name = xAirVendor.Attribute("Name")?.Value;
                    airVendor.LongName = xAirVendor.Attribute("LongName")?.Value;
                }
            }

            return airVendor;
        }

        /// <summary>
        /// TypeOf records the runtime type's full name, and XElementIataLocation matches exactly
        /// that string to rebuild the same subclass, so renaming or moving those classes changes
        /// what is read back. The supplier attributes are written only for
        /// IATALocationWithSupplierInfo.
        /// </summary>
        internal static XElement IataLocationXelement(this IataLocation iataLocation, string name)
        {
            XElement xLocation = new XElement(name);

            if (iataLocation != null)
            {
                xLocation.SetAttributeValue("TypeOf", iataLocation.GetType().ToString());

                xLocation.SetAttributeValue("Code", iataLocation.Code);
                xLocation.SetAttributeValue("IsAirport", iataLocation.IsAirport);
                xLocation.SetAttributeValue("Latitude", iataLocation.Latitude.ToString(CultureInfo.InvariantCulture));
                xLocation.SetAttributeValue("Longitude", iataLocation.Longitude.ToString(CultureInfo.InvariantCulture));
                xLocation.SetAttributeValue("CityCode", iataLocation.CityCode);
                xLocation.SetAttributeValue("CityName", iataLocation.CityName);
                xLocation.SetAttributeValue("CountryCode", iataLocation.CountryCode);
                xLocation.SetAttributeValue("CountryName", iataLocation.CountryName);
                xLocation.SetAttributeValue("MetroCode", iataLocation.MetroCode);
                xLocation.SetAttributeValue("Name", iataLocation.Name);
                xLocation.SetAttributeValue("StateCode", iataLocation.StateCode);
                xLocation.SetAttributeValue("StateName", iataLocation.StateName);

                if (iataLocation is IATALocationWithSupplierInfo iataLocationWithSupplierInfo)
                {
                    xLocation.SetAttributeValue("HubCode", iataLocationWithSupplierInfo.HubCode);
                    xLocation.SetAttributeValue("IsRailStation", iataLocationWithSupplierInfo.IsRailStation.ToString());
                    xLocation.SetAttributeValue("SupplierCode", iataLocationWithSupplierInfo.SupplierCode);
                }
            }

            return xLocation;
        }

        /// <summary>
        /// The Code attribute wins over the code argument, which is only a fallback; null is
        /// returned when neither is non-empty. A null element with a non-empty code gives a plain
        /// IataLocation holding only that code.
        /// </summary>
        internal static IataLocation XElementIataLocation(this XElement xIataLocation, string code)
        {
            if (!string.IsNullOrEmpty(xIataLocation?.Attribute("Code")?.Value))
            {
                code = xIataLocation.Attribute("Code")?.Value;
            }
            else if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            // The location type cannot be read from the xml, so a fixed type is used
            LocationType locationType = LocationType.City;

            // A missing or unknown TypeOf falls back to a plain IataLocation; NonIATALocation gets
            // its Name through the constructor and IATALocationWithSupplierInfo its SupplierCode.
            IataLocation iataLocation = xIataLocation?.Attribute("TypeOf")?.Value switch
            {
                "Fenvato.TravelData.ContentBroker.Models.Rail.IATALocationWithSupplierInfo" => new IATALocationWithSupplierInfo(code, locationType, xIataLocation.Attribute("SupplierCode")?.Value),
                "Fenvato.TravelData.ContentBroker.Models.Rail.NonIATALocation" => new NonIATALocation(code, xIataLocation.Attribute("Name")?.Value, locationType),
                _ => new IataLocation(code, locationType),
            };


            if (xIataLocation != null)
            {
                // For the supplier subclass every field is overwritten from the XML, so a missing
                // attribute sets null, false or 0.0 rather than keeping a constructor value.
                if (iataLocation is IATALocationWithSupplierInfo iataLocationWithSupplierInfo)
                {
                    iataLocationWithSupplierInfo.Latitude = !string.IsNullOrEmpty(xIataLocation.Attribute("Latitude")?.Value) && double.TryParse(xIataLocation.Attribute("Latitude")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out double latitude) ? latitude : 0.0;
                    iataLocationWithSupplierInfo.Longitude = !string.IsNullOrEmpty(xIataLocation.Attribute("Longitude")?.Value) && double.TryParse(xIataLocation.Attribute("Longitude")?.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out double longitude) ? longitude : 0.0;
                    iataLocationWithSupplierInfo.CityCode = xIataLocation.Attribute("CityCode")?.Value;
                    iataLocationWithSupplierInfo.CityName = xIataLocation.Attribute("CityName")?.Value;
                    iataLocationWithSupplierInfo.CountryCode = xIataLocation.Attribute("CountryCode")?.Value;
                    iataLocationWithSupplierInfo.CountryName = xIataLocation.Attribute("CountryName")?.Value;
                    iataLocationWithSupplierInfo.MetroCode = xIataLocation.Attribute("MetroCode")?.Value;
                    iataLocationWithSupplierInfo.Name = xIataLocation.Attribute("Name")?.Value;
                    iataLocationWithSupplierInfo.StateCode = xIataLocation.Attribute("StateCode")?.Value;
                    iataLocationWithSupplierInfo.StateName = xIataLocation.Attribute("StateName")?.Value;

                    _ = bool.TryParse(xIataLocation.Attribute("IsAirport")?.Value, out bool isAirport);
                    iataLocationWithSupplierInfo.IsAirport = isAirport;

                    _ = bool.TryParse(xIataLocation.Attribute("IsRailStation")?.Value, out bool isRailStation);
                    iataLocationWithSupplierInfo.IsRailStation = isRailStation;
                    iataLocationWithSupplierInfo.HubCode = xIataLocation.Attribute("HubCode")?.Value;
                    iataLocationWithSupplierInfo.SupplierCode = xIataLocation.Attribute("SupplierCode")?.Value;
                }
                else
                {
                    // Coordinates are copied only when present, parsable and not zero, so the
                    // constructor defaults stay otherwise.
                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("Latitude")?.Value) && double.TryParse(xIataLocation.Attribute("Latitude").Value, NumberStyles.Number, CultureInfo.InvariantCulture, out double temporaryDouble) && temporaryDouble != 0.0)
                    {
                        iataLocation.Latitude = temporaryDouble;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("Longitude")?.Value) && double.TryParse(xIataLocation.Attribute("Longitude").Value, NumberStyles.Number, CultureInfo.InvariantCulture, out temporaryDouble) && temporaryDouble != 0.0)
                    {
                        iataLocation.Longitude = temporaryDouble;
                    }

                    // Text fields in this branch are copied only when present and non-empty; Name
                    // is not read here, so it stays as the constructor set it.
                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("CityCode")?.Value))
                    {
                        iataLocation.CityCode = xIataLocation.Attribute("CityCode")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("CityName")?.Value))
                    {
                        iataLocation.CityName = xIataLocation.Attribute("CityName")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("CountryCode")?.Value))
                    {
                        iataLocation.CountryCode = xIataLocation.Attribute("CountryCode")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("CountryName")?.Value))
                    {
                        iataLocation.CountryName = xIataLocation.Attribute("CountryName")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("MetroCode")?.Value))
                    {
                        iataLocation.MetroCode = xIataLocation.Attribute("MetroCode")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("StateCode")?.Value))
                    {
                        iataLocation.StateCode = xIataLocation.Attribute("StateCode")?.Value;
                    }

                    if (!string.IsNullOrEmpty(xIataLocation.Attribute("StateName")?.Value))
                    {
                        iataLocation.StateName = xIataLocation.Attribute("StateName")?.Value;
                    }

                    // IsAirport changes only when the attribute parses as a boolean.
                    if (bool.TryParse(xIataLocation.Attribute("IsAirport")?.Value, out bool tempBool))
                    {
                        iataLocation.IsAirport = tempBool;
                    }
                }
            }

            return iataLocation;
        }

        /// <summary>
        /// Only the first XmlElement of the collection is searched, with name used as an XPath
        /// relative to it, and the first match is reparsed into an XElement. Every other case,
        /// including a null or empty collection, returns an empty element named name, so callers
        /// can chain without null checks.
        /// </summary>
        internal static XElement XmlExtensionPointXElement(this ICollection<XmlElement> xmlAnyExtensionPoint, string name)
        {
            if (xmlAnyExtensionPoint != null && xmlAnyExtensionPoint.Any() && xmlAnyExtensionPoint.First()?.SelectNodes(name)?.Count > 0)
            {
                if (!string.IsNullOrEmpty(xmlAnyExtensionPoint.First().SelectNodes(name)[0]?.OuterXml))
                {
                    return XElement.Parse(xmlAnyExtensionPoint.First().SelectNodes(name)[0].OuterXml);
                }
            }

            return new XElement(name);
        }

        /// <summary>
        /// Uses the same lookup as XmlExtensionPointXElement, but parses the first match's inner
        /// text with invariant culture; absence or a parse failure gives DateTime.MinValue.
        /// </summary>
        internal static DateTime XmlExtensionPointDateTime(this ICollection<XmlElement> xmlAnyExtensionPoint, string name)
        {
            DateTime date = DateTime.MinValue;

            if (xmlAnyExtensionPoint != null && xmlAnyExtensionPoint.Any() && xmlAnyExtensionPoint.First()?.SelectNodes(name)?.Count > 0)
            {
                if (!DateTime.TryParse(xmlAnyExtensionPoint.First().SelectNodes(name)[0].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    date = DateTime.MinValue;
                }
            }

            return date;
        }

        /// <summary>
        /// Builds a seven-field pipe-delimited key: carrier code, flight number, origin code,
        /// destination code, start and end in sortable "s" format, then Key. A null carrier or
        /// location leaves that field empty. GetAirSegmentfromSegment_ID reads this layout back by
        /// position, and GetSegmentKeyFromUK takes its last field.
        /// </summary>
        internal static string GetSegmentUK(this AirSegment segment)
        {
            return $"{segment.Carrier?.Code}|{segment.FlightNumber}|{segment.Origin?.Code}|{segment.Destination?.Code}|{segment.StartDateTime:s}|{segment.EndDateTime:s}|{segment.Key}";
        }

        internal static AirSegment GetAirSegmentfromSegment_ID(this Segment_ID segment_ID)
        {

            string[] input = segment_ID.@ref.Split('|');
            _ = int.TryParse(input[1], out int flightNumber);
            _ = System.DateTime.TryParse(input[4], out DateTime startDateTime);
            _ = System.DateTime.TryParse(input[5], out DateTime endDateTime);


            AirSegment airSegment = new AirSegment
            {
                Id = new Guid(segment_ID.id),
                Carrier = new AirVendor(input[0]),
                Origin = new IataLocation(input[2], LocationType.Airport),
                Destination = new IataLocation(input[3], LocationType.Airport),
                FlightNumber = flightNumber,
                StartDateTime = startDateTime,
                EndDateTime = endDateTime,
                Key = input[6]
            };

            return airSegment;
        }

        /// <summary>
        /// Returns the text after the last '|', e.g. "AA|1|BBB|CCC|t1|t2|K1" gives "K1". A string
        /// with no '|' comes back whole because LastIndexOf returns -1; a trailing '|' or null or
        /// empty input gives null.
        /// </summary>
        internal static string GetSegmentKeyFromUK(this string uniqueKey)
        {
            string returnString = null;
            if (!string.IsNullOrEmpty(uniqueKey))
            {
                returnString = uniqueKey.Substring(uniqueKey.LastIndexOf('|') + 1);
                if (returnString == string.Empty) { returnString = null; }
            }

            return returnString;
        }
    }
}
