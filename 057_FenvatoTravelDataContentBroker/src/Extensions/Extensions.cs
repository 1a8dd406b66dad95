/*
 * Static extension helpers for the content broker. They convert between System.Xml nodes and LINQ
 * to XML, run XmlSerializer round trips, parse supplier XML (markup, token arrays, booking file
 * searches, fare remarks, alternate quotes) into model objects, and handle passenger type codes,
 * enum descriptions and number formatting. Most parsers first compare the element name and throw
 * ArgumentException on a mismatch, then read children by name. IgnoringSerializers is the shared
 * cache behind SerializeIgnoringAttributes and is a ConcurrentDictionary, so concurrent calls may
 * use it. ParseAltGenQuoteDetailsContainer uses DeterminePtc, and ToAirSegment uses GetStationCode
 * with the RailHelper and RailStationsHelper singletons.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.LocalModels;
using Fenvato.TravelData.ContentBroker.Helpers;
using Fenvato.TravelData.ContentBroker.Models;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Search;
using Markup = Fenvato.TravelData.ShoppingBroker.Models.Markup;
using MarkupTax = Fenvato.TravelData.ShoppingBroker.Models.MarkupTax;

namespace Fenvato.TravelData.ContentBroker.Extensions
{
    public static class Extensions
    {
        /// <summary>
        /// Compared in HasDefaultDepartureTimeWindowValue against a time formatted with the "hhmm"
        /// pattern.
        /// </summary>
        private const string DefaultTimeValue = "0000";
        /// <summary>
        /// Created with useUserOverride set to false, so the decimal separator comes from the en-US
        /// culture data and not from local machine settings.
        /// </summary>
        private static readonly NumberFormatInfo UsaNumberFormat = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// A serializer built with attribute overrides is not cached by the framework, and each one
        /// loads a new assembly, so they are kept here by type and ignored members.
        /// </summary>
        private static readonly ConcurrentDictionary<string, XmlSerializer> IgnoringSerializers = new ConcurrentDictionary<string, XmlSerializer>();

        /// <summary>
        /// ConcurrentBag has no bulk add, so items go in one at a time and other threads may see a
        /// partly filled bag while this runs.
        /// </summary>
        public static void AddRange<T>(this ConcurrentBag<T> concurrentBag, IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                concurrentBag.Add(item);
            }
        }

        /// <summary>
        /// Any exception from the decode, including the ArgumentNullException thrown for a null
        /// string, is caught and reported as false.
        /// </summary>
        public static bool IsBase64Encoded(this string value) /*http://stackoverflow.com/questions/6309379/how-to-check-for-a-valid-base64-encoded-string*/
        {
            try
            {
                Convert.FromBase64String(value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the DateOfBirth child of an APISRequirements element. A missing child causes a
        /// NullReferenceException, and text other than true or false in any letter case causes a
        /// FormatException.
        /// </summary>
        public static bool ParseDateOfBirthMandatoryForAllPassengers(this XElement xml)
        {
            if (xml.Name != "APISRequirements")
            {
                throw new ArgumentException("the given xml is not a APISRequirements xml element");
            }
            return bool.Parse(xml.Element("DateOfBirth").Value);
        }

        /// <summary>
        /// Returns true in two cases: both times are unset, or both are set and each formats to
        /// DefaultTimeValue. If only one of the two values is set, the result is false.
        /// </summary>
        public static bool HasDefaultDepartureTimeWindowValue(this AirAvailabilitySearch request)
        {
            bool retVal = false;
            if (request.Time.HasValue)
            {
                if (request.Time.Value.ToString("hhmm").Equals(DefaultTimeValue))
                {
                    if (request.TimeWindowStart.HasValue)
                    {
                        if (request.TimeWindowStart.Value.ToString("hhmm").Equals(DefaultTimeValue))
                        {
                            retVal = true;
                        }
                    }
                }
            }
            if (!request.Time.HasValue && !request.TimeWindowStart.HasValue)
            {
                retVal = true;
            }
            return retVal;
        }

        /*On Elsavan, when you ask for a dump, by default the credit card information is masked,
         * this method applies said masking*/
        public static string ApplyCreditCardMask(this string value)
        {
            // Keeps the last four characters and pads on the left with asterisks back to the
            // original length. For example, "1234567890" becomes "******7890", while values of
            // four characters or fewer come back unchanged.
            int valueLength = value.Length;
            string maskedValue = value;
            if (valueLength > 4)
            {
                maskedValue = value.Substring(valueLength - 4);
                maskedValue = maskedValue.PadLeft(valueLength, '*');
            }
            return maskedValue;
        }

        /// <summary>
        /// Returns an empty string when the key is absent rather than the null that TryGetValue
        /// leaves in the out value. A null key throws ArgumentNullException from the dictionary.
        /// </summary>
        public static string SearchInDictionary(this string wordToSearch,  Dictionary<string, string> selectedDictionary)
        {
            string returnValue = string.Empty;
            if (!selectedDictionary.TryGetValue(wordToSearch, out returnValue))
            {
                // TryGetValue sets returnValue to null on a miss, so it is reset here to keep the
                // empty-string result.
                returnValue = string.Empty;
            }
            return returnValue;
        }

        /// <summary>
        /// Reverse lookup that scans values in enumeration order and returns the key of the first
        /// exact match. When nothing matches, FirstOrDefault yields a default pair with a null key,
        /// which the check below turns into an empty string.
        /// </summary>
        public static string SearchInDictionary_GetKey(this string wordToSearch, Dictionary<string, string> selectedDictionary)
        {
            string returnValue = string.Empty;
            KeyValuePair<string, string> entry = selectedDictionary.Where(item => item.Value.Equals(wordToSearch)).FirstOrDefault();
            if (!string.IsNullOrEmpty(entry.Key))
            {
                returnValue = entry.Key;
            }
            return returnValue;
        }

        /// <summary>
        /// Builds an XmlSerializer for T from the element's reader. The framework caches
        /// serializers made with this single-type constructor, so repeated calls do not generate
        /// new assemblies.
        /// </summary>
        public static T DeSerialize<T>(this XElement obj)
        {
            XmlReader xmlReader = obj.CreateReader();
            XmlSerializer x = new XmlSerializer(typeof(T));
            return (T)x.Deserialize(xmlReader);
        }

        //http://stackoverflow.com/questions/8567044/how-to-convert-an-object-tree-into-xelement-with-xml-serialization
        /// <summary>
        /// Utilizes the XmlSerializer to serialize the unserializedValue into an XElement object that can be used to make the container xml.
        /// </summary>
        /// <param name="unserializedValue">An object to be serialized, the attributes to where the xmlserializer object will draw from in order to do the actual serialization</param>
        /// <returns>an object like: <msg>value</msg></returns>
        public static XElement Serialize(this object unserializedValue) /*Created extension method named Serialize.*/
        {
            // The StringWriter output begins with an XML declaration and the default xsi and xsd
            // namespace declarations. XElement.Load drops the declaration and keeps the namespaces
            // as attributes on the root.
            XmlSerializer xmlserializer = new XmlSerializer(unserializedValue.GetType());
            StringWriter stringwriter = new StringWriter();
            xmlserializer.Serialize(stringwriter, unserializedValue);

            /* This is the conclusion of this method. It is an xelement that can
             * be used to make the content of the xml of the children, U.S. soap request. */
            return XElement.Load(new StringReader(stringwriter.ToString()));
        }

        /// <summary>
        /// Modifies the attributes inside of the class itself
        /// </summary>
        public static XElement SerializeIgnoringAttributes(this object unserializedValue, Dictionary<Type, List<string>> attributes)
        {
            // A single XmlAttributes instance with XmlIgnore set is shared by every override
            // below, so each ignored member gets the same settings object.
            XmlAttributeOverrides myAttributeOverrides = new XmlAttributeOverrides();
            XmlAttributes myAttributes = new XmlAttributes();
            myAttributes.XmlIgnore = true;

            //Dictionaries in C# are something like in java, so like HashMaps
            foreach (Type type in attributes.Keys)
            {
                foreach (string attribute in attributes[type])
                {
                    // Each ignored name is also appended to the shared XmlElements collection, and
                    // that collection grows with every entry in the loop.
                    myAttributes.XmlElements.Add(new XmlElementAttribute(attribute));
                    myAttributeOverrides.Add(type, attribute, myAttributes);
                }
            }

            // The cache key joins the root type name with each type and its member list, in
            // dictionary enumeration order. The same types and members listed in a different order
            // therefore produce a different key and a new serializer.
            string key = unserializedValue.GetType().AssemblyQualifiedName + "|" + string.Join("|", attributes.Select(a => a.Key.AssemblyQualifiedName + ":" + string.Join(",", a.Value)));
            // The overrides are rebuilt on every call. GetOrAdd only runs the factory, and so only
            // creates a serializer, the first time a key is seen.
            XmlSerializer xmlserializer = IgnoringSerializers.GetOrAdd(key, k => new XmlSerializer(unserializedValue.GetType(), myAttributeOverrides));
            StringWriter stringwriter = new StringWriter();
            xmlserializer.Serialize(stringwriter, unserializedValue);

            /* This is the conclusion of this method. It is an xelement that can
             * be used to make the content of the xml of the children, U.S. soap request. */
            return XElement.Load(new StringReader(stringwriter.ToString()));
        }

        public static XElement ConvertToXElement(this XmlNode obj)
        {
            // Round-trips through the navigator's OuterXml string, so the result is a detached
            // copy and later changes do not reach the source node.
            return XElement.Parse(obj.CreateNavigator().OuterXml);
        }

        /// <summary>
        /// Same string round trip as the XmlNode overload, but for any navigable source such as an
        /// XmlDocument or an XPathDocument.
        /// </summary>
        public static XElement ConvertToXElement(this System.Xml.XPath.IXPathNavigable obj)
        {
            return XElement.Parse(obj.CreateNavigator().OuterXml);
        }

        /// <summary>
        /// Copies the node into an empty XDocument through its writer and returns the document
        /// root.
        /// </summary>
        public static XElement GetXElement(this XmlNode node)
        {
            XDocument xDoc = new XDocument();
            try
            {
                using (XmlWriter xmlWriter = xDoc.CreateWriter())
                    node.WriteTo(xmlWriter);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return xDoc.Root;
        }

        public static XElement GetXElement(this XNode node)
        {
            try
            {
                // Reads the node back through its own reader, which yields a new XElement rather
                // than the original node.
                return XElement.Load(node.CreateReader());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The new root takes only the local name of the source root; the source root's own
        /// attributes are not copied. Each child element is rebuilt recursively by GetNewXElement.
        /// </summary>
        public static XElement RemoveAllNamespacesPreserveAttributes(this XElement xelement)
        {
            // Only element names lose their namespace. Attributes are copied as they are,
            // except xmlns declarations; namespaced attributes keep their namespace.
            XElement xElementNoNs = new XElement(xelement.Name.LocalName);

            foreach (XElement element in xelement.Elements())
            {
                XElement newElement = GetNewXElement(element);
                xElementNoNs.Add(newElement);
            }

            return xElementNoNs;
        }

        /// <summary>
        /// Rebuilds one element under its local name and copies every attribute that is not an
        /// xmlns declaration. An element with child elements keeps only those children, so any text
        /// mixed between them is dropped; a leaf keeps its text through Value.
        /// </summary>
        private static XElement GetNewXElement(XElement element)
        {
            XElement newElement = new XElement(element.Name.LocalName);

            // An XAttribute that already has a parent is cloned when added, so the source element
            // keeps its attributes.
            foreach (var attribute in element.Attributes())
                if (!attribute.IsNamespaceDeclaration)
                    newElement.Add(attribute);

            if (element.HasElements)
            {
                foreach (XElement childElement in element.Elements())
                    newElement.Add(GetNewXElement(childElement));
            }
            else
                newElement.Value = element.Value;

            // An empty leaf gets Value set to an empty string, so it serializes as a start and end
            // tag pair instead of a self-closing tag.
            return newElement;
        }

        public static XDocument GetXDocument(this System.Xml.XmlDocument xmldoc)
        {
            try
            {
                // ReadSubtree over the document navigator gives an XmlReader positioned over the
                // whole document, which XDocument.Load consumes in one pass.
                var documentNavigator = xmldoc.CreateNavigator();
                var subtreeReader = documentNavigator.ReadSubtree();
                return XDocument.Load(subtreeReader);
            }
            catch (InvalidOperationException ex1)
            {
                throw ex1;
            }
            catch (XmlException ex2)
            {
                throw ex2;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region Transformation

        public static XmlNode ConvertToXmlNode(this XElement obj)
        {
            // Reparses the element's text into a new XmlDocument. XElement.ToString emits no
            // declaration, so FirstChild is the root element.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(obj.ToString());
            return doc.FirstChild;
        }

        public static XmlElement GetXmlElement(this XElement xelement)
        {
            try
            {
                // A null input returns null instead of throwing.
                if (xelement == null)
                    return null;
                XmlReader reader = xelement.CreateReader();
                XmlDocument xmlDocument = new XmlDocument();
                // ReadNode consumes the reader's current element and its subtree. The result
                // belongs to the new XmlDocument and is cast to XmlElement, or null if the node is
                // not an element.
                return xmlDocument.ReadNode(reader) as XmlElement;
            }
            catch (NullReferenceException ex1)
            {
                throw ex1;
            }
            catch (XmlException ex2)
            {
                throw ex2;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static XmlDocument GetXmlDocument(this XDocument xdoc)
        {
            try
            {
                // Loads the LINQ document through its reader, so the returned XmlDocument is an
                // independent copy.
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(xdoc.CreateReader());
                return xmlDocument;
            }
            catch (XmlException ex1)
            {
                throw ex1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Transformation

        #region Rails/Hotels

        #region Rails

        /// <summary>
        /// Monetary fields are read only when TotDecPos is present, and each is divided by ten to
        /// the power of TotDecPos. For example, TotDecPos 2 and MarkupFare "1250" give 12.5.
        /// RuleId, RuleDescription and InfoMessage are read whether or not TotDecPos is present.
        /// </summary>
        public static Markup ParseMarkup(this XElement xml)
        {
            if (xml.Name != "Markup")
            {
                throw new ArgumentException("the given xml is not a markup xml element");
            }

            Markup markupValue = new Markup();

            XElement ruleId = xml.Element("RuleId");
            if (ruleId != null)
            {
                markupValue.RuleId = int.Parse(ruleId.Value);
            }

            XElement ruleDescription = xml.Element("RuleDescription");
            if (ruleDescription != null)
            {
                markupValue.RuleDescription = ruleDescription.Value;
            }

            XElement totDecPos = xml.Element("TotDecPos");
            if (totDecPos != null)
            {
                int decimalPlaces = int.Parse(totDecPos.Value);
                markupValue.TotDecPor = decimalPlaces;

                XElement markupFare = xml.Element("MarkupFare");
                if (markupFare != null)
                {
                    // InvariantCulture makes the parse independent of server culture, so "1250.0"
                    // parses the same everywhere.
                    markupValue.MarkupFare = double.Parse(markupFare.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, decimalPlaces);
                }

                XElement totalMarkup = xml.Element("TotalMarkup");
                if (totalMarkup != null)
                {
                    markupValue.TotalMarkup = double.Parse(totalMarkup.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, decimalPlaces);
                }

                XElement totalAmount = xml.Element("TotalAmount");
                if (totalAmount != null)
                {
                    markupValue.TotalAmount = double.Parse(totalAmount.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, decimalPlaces);
                }

                XElement totalAmountNoTaxes = xml.Element("TotalAmountNoTaxes");
                if (totalAmountNoTaxes != null)
                {
                    markupValue.TotalAmountNoTaxes = double.Parse(totalAmountNoTaxes.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, decimalPlaces);
                }

                // Descendants finds TaxData at any depth. Each entry must have Amt and TaxCode
                // children, or a NullReferenceException is thrown.
                IEnumerable<XElement> taxData = xml.Descendants("TaxData");
                if (taxData != null && taxData.Count() > 0)
                {
                    foreach (XElement element in taxData)
                    {
                        MarkupTax newTax = new MarkupTax();
                        // Tax amounts are stored as parsed and are not divided by the TotDecPos
                        // scale used for the other amounts.
                        newTax.Amt = double.Parse(element.Element("Amt").Value, System.Globalization.CultureInfo.InvariantCulture);
                        newTax.TaxCode = element.Element("TaxCode").Value;
                        // MarkupTaxDataAry stays null when there is no TaxData, and it is created
                        // only when the first tax is added.
                        if (markupValue.MarkupTaxDataAry == null)
                        {
                            markupValue.MarkupTaxDataAry = new List<MarkupTax>();
                        }
                        markupValue.MarkupTaxDataAry.Add(newTax);
                    }
                }
            }

            XElement infoMessage = xml.Element("InfoMessage");
            if (infoMessage != null)
            {
                markupValue.InfoMessage = infoMessage.Value;
            }

            return markupValue;
        }

        /// <summary>
        /// Known children fill named fields with defaults when absent; LanguageID falls back to
        /// "en-GB". The loop below then turns every child whose name does not start with "TokenAry"
        /// into a low-cost token, including ServiceKey and the other children already read here. It
        /// parses the TokenAryOut and TokenAryRtn children into per-flight segment tokens.
        /// </summary>
        public static TokenAry ParseTokenAry(this XElement xml)
        {
            if (xml.Name != "TokenAry")
            {
                throw new ArgumentException("the given xml is not a TokenAry xml element");
            }

            TokenAry tokenAry = new TokenAry();
            tokenAry.ServiceKey = xml.Element("ServiceKey") != null ? xml.Element("ServiceKey").Value : string.Empty;
            tokenAry.AuthorizationToken = string.Empty;
            tokenAry.LanguageID = xml.Element("LanguageID") != null ? xml.Element("LanguageID").Value : "en-GB";
            tokenAry.LowCostProvider = xml.Element("LCCPROVIDER") != null ? xml.Element("LCCPROVIDER").Value : string.Empty;
            tokenAry.FulfillmentType = xml.Element("FulfillmentCode") != null ? xml.Element("FulfillmentCode").Value : string.Empty;

            tokenAry.LowCostTokens = new List<LowCostProviderToken>();
            // The whole source element is kept on the token array, not a copy of it.
            tokenAry.ModifyMods = xml;

            tokenAry.ContextSharingToken = xml.Element("ContextSharingToken") != null ? xml.Element("ContextSharingToken").Value : string.Empty;
            tokenAry.ContextSharingSessionId = xml.Element("ContextSharingSessionId") != null ? xml.Element("ContextSharingSessionId").Value : string.Empty;
            tokenAry.SessionData = xml.Element("SessionData") != null ? xml.Element("SessionData").Value : string.Empty;

            foreach (var element in xml.Elements())
            {
                // XElement.Value is never null (an empty element gives an empty string), so this
                // check always passes.
                if (element.Value != null)
                {
                    // Children without the TokenAry prefix are handled here and the loop
                    // continues. Children with the prefix fall through to the TokenAryOut and
                    // TokenAryRtn checks, and any other TokenAry-prefixed name is skipped.
                    if (!element.Name.ToString().StartsWith("TokenAry"))
                    {
                        if (element.Name.ToString().StartsWith("RCSResponse"))
                        {
                            if (element != null)
                            {
                                // Each ValueDescription must contain ID and Value descendants; if
                                // one is missing, FirstOrDefault returns null and reading .Value
                                // throws.
                                element.Descendants("ValueDescription").ToList()
                                    .ForEach(v =>
                                    {
                                        string id = v.Descendants("ID").FirstOrDefault().Value;
                                        string value = v.Descendants("Value").FirstOrDefault().Value;
                                        LowCostProviderToken Lcc = new LowCostProviderToken();
                                        Lcc.LccTokenName = id;
                                        Lcc.LccTokenValue = value;
                                        tokenAry.LowCostTokens.Add(Lcc);
                                    });
                            }
                        }
                        else
                        {
                            // A plain child becomes a token named after the element. For example,
                            // <ServiceKey>abc</ServiceKey> gives a token named ServiceKey with
                            // value abc.
                            LowCostProviderToken Lcc = new LowCostProviderToken();
                            Lcc.LccTokenName = element.Name.ToString();
                            Lcc.LccTokenValue = element.Value;
                            tokenAry.LowCostTokens.Add(Lcc);
                        }
                        continue;
                    }

                    if (element.Name.ToString().Equals("TokenAryOut"))
                    {
                        // OnewayTokens is created only when TokenAryOut is present, so it stays
                        // null otherwise. A second TokenAryOut child replaces the first list.
                        tokenAry.OnewayTokens = new List<LowCostSegmentTokens>();
                        element.Descendants("Out").ToList()
                            .ForEach(outFlight =>
                            {
                                LowCostSegmentTokens tmpToken = new LowCostSegmentTokens();
                                // FlightNum must be an integer string, or int.Parse throws
                                // FormatException.
                                tmpToken.Flightnumber = int.Parse(outFlight.Element("FlightNum").Value);
                                tmpToken.LccTokenValue = outFlight.Element("Token").Value;
                                tokenAry.OnewayTokens.Add(tmpToken);
                            });
                    }
                    else if (element.Name.ToString().Equals("TokenAryRtn"))
                    {
                        // ReturnTokens is treated like OnewayTokens but reads the Rtn descendants
                        // of TokenAryRtn.
                        tokenAry.ReturnTokens = new List<LowCostSegmentTokens>();
                        element.Descendants("Rtn").ToList()
                            .ForEach(rtnFlight =>
                            {
                                LowCostSegmentTokens tmpToken = new LowCostSegmentTokens();
                                tmpToken.Flightnumber = int.Parse(rtnFlight.Element("FlightNum").Value);
                                tmpToken.LccTokenValue = rtnFlight.Element("Token").Value;
                                tokenAry.ReturnTokens.Add(tmpToken);
                            });
                    }
                }
            }
            return tokenAry;
        }

        /// <summary>
        /// Copies only the seven listed properties; DefaultSelection, Cabin and the private fare
        /// fields keep their defaults. TextAry and URLAry are assigned by reference, so the clone
        /// shares those lists with the source.
        /// </summary>
        public static FareRemark CloneFareRemark(FareRemark fareRemark)
        {
            FareRemark newFareRemark = new FareRemark
            {
                BookingClass = fareRemark.BookingClass,
                BookingCode = fareRemark.BookingCode,
                FlightPassId = fareRemark.FlightPassId,
                FlightPassValid = fareRemark.FlightPassValid,
                SegmentNumber = fareRemark.SegmentNumber,
                TextAry = fareRemark.TextAry,
                URLAry = fareRemark.URLAry
            };

            return newFareRemark;
        }

        /// <summary>
        /// Sets the number in place and returns the same instance so calls can be chained.
        /// </summary>
        public static AirSegment SetSegmentNumber(this AirSegment segment, int segmentNumber)
        {
            segment.SegmentNumber = segmentNumber;
            return segment;
        }

        /// <summary>
        /// This method transform a OtherSegment object to an AirSegment, this is for Rail integration
        /// </summary>
        /// <returns>A AirSegment object generated from a OtherSegment object</returns>
        public static AirSegment ToAirSegment(this OtherSegment turSegment,  BookingFile currentBookingFile)
        {
            // Vendor, train number, cabin and times all come from the RailHelper singleton. The
            // train number must parse as an int for the AirSegment constructor below.
            string vendorCode = RailHelper.Instance.GetRailVendorCode(currentBookingFile, turSegment);
            string trainNumber = RailHelper.Instance.GetTrainNumber(currentBookingFile, turSegment);
            string cabin = RailHelper.Instance.GetRailSegmentCabinClassCode(turSegment);
            DateTime departureTime = RailHelper.Instance.GetRailSegmentDepartureDateTime(turSegment);
            DateTime arrivalTime = RailHelper.Instance.GetRailSegmentArrivalDateTime(turSegment);

            string fromLocation = RailHelper.Instance.GetDepartureRailStationCode(currentBookingFile, turSegment);
            // Stations are looked up by code and vendor, and the first match is used. When none is
            // found, the code falls back through GetStationCode and the name becomes empty.
            RailStation from = RailStationsHelper.Instance.GetStationsByUCode(fromLocation, vendorCode).FirstOrDefault();
            string Fromcode = GetStationCode(from, fromLocation, vendorCode);
            string fromName = from != null ? from.Name : String.Empty;

            string toLocation = RailHelper.Instance.GetArrivalRailStationCode(currentBookingFile, turSegment);
            RailStation to = RailStationsHelper.Instance.GetStationsByUCode(toLocation, vendorCode).FirstOrDefault();
            string Tocode = GetStationCode(to, toLocation, vendorCode);
            string toName = to != null ? to.Name : String.Empty;

            // Both ends are built as city-type locations, with CityName and Name both set to the
            // station name.
            AirSegment newSegment = new AirSegment(
                new AirVendor(vendorCode),
                int.Parse(trainNumber),
                new IataLocation(Fromcode, LocationType.City) { CityName = fromName, Name = fromName },
                new IataLocation(Tocode, LocationType.City) { CityName = toName, Name = toName },
                cabin,
                departureTime,
                arrivalTime

            );
            newSegment.SegmentStatusCode = turSegment.SegmentStatusCode;
            newSegment.NumberOfSeats = turSegment.NumberOfPersons;
            // The equipment type is fixed to "TRN", and OperatedBy repeats the vendor, so the rail
            // segment carries the same carrier as marketer and operator.
            newSegment.EquipmentType = new AirEquipment("TRN");
            newSegment.OperatedBy = new AirVendor(vendorCode);

            return newSegment;
        }

        /// <summary>
        /// Resolution order: the station's IATA city code if non-blank, otherwise the code stored
        /// for the mapped vendor in VendorStationCodes, otherwise an empty string. For example, a
        /// station with no IATA city and an entry for the mapped vendor returns that entry.
        /// </summary>
        private static string GetStationCode(RailStation station, string location, string vendorCode)
        {
            // The vendor code is remapped before the dictionary lookup, while the station search
            // in ToAirSegment uses the code as passed.
            vendorCode = RailHelper.Instance.GetRealVendorCode(vendorCode);
            if (station != null && station.IATACity != null && !string.IsNullOrWhiteSpace(station.IATACity.Code))
            {
                return station.IATACity.Code;
            }
            else
            {
                if (station == null || !station.VendorStationCodes.ContainsKey(vendorCode))
                {
                    return string.Empty;
                }
                return station.VendorStationCodes[vendorCode];
            }
        }

        #endregion Rails

        #endregion Rails/Hotels

        /// <summary>
        /// Sets the search type in place and returns the same instance for chaining.
        /// </summary>
        public static LowCostFareSearch UpdateSearchType(this LowCostFareSearch currentSearch, string searchType)
        {
            currentSearch.SearchType = searchType;
            return currentSearch;
        }

        /// <summary>
        /// Every LCCBookingFile anywhere in the response is read. Host is always ELSAVAN_UNIVERSAL,
        /// Canceled is always false and FileAddress is always empty.
        /// </summary>
        public static BookingFileResultSearchCollectionLcc ParseBookingFilesSearchResponse(this XElement xmlResponse)
        {
            try
            {
                BookingFileResultSearchCollectionLcc returnValue = new BookingFileResultSearchCollectionLcc();

                // Descendants is lazy, so each Count call below walks the response again.
                IEnumerable<XElement> nameRecords = xmlResponse.Descendants("LCCBookingFile");
                if (nameRecords != null && nameRecords.Count() > 0)
                {
                    //special case when only 1 mod return
                    if (nameRecords != null && nameRecords.Count() == 1)
                    {
                        XElement nameRecord = nameRecords.FirstOrDefault();
                        returnValue.BookingFile = new BookingFileResultSearchLcc
                        {
                            Canceled = false,
                            RecordLocator = nameRecord.Attribute("ElsavanLocator") != null ? nameRecord.Attribute("ElsavanLocator").Value : string.Empty,
                            Host = Gds.ELSAVAN_UNIVERSAL,
                            NumberOfSeats = nameRecord.Attribute("NumberOfSeats") != null ? int.Parse(nameRecord.Attribute("NumberOfSeats").Value) : 0,
                            PassengerName = nameRecord.Attribute("FirstName") != null && nameRecord.Attribute("LastName") != null ? nameRecord.Attribute("LastName").Value + "/" + nameRecord.Attribute("FirstName").Value : string.Empty,
                            FirstSegmentDate = nameRecord.Attribute("FirstSegmentDate") != null ? new DateTime(int.Parse(nameRecord.Attribute("FirstSegmentDate").Value.Substring(0, 4)), int.Parse(nameRecord.Attribute("FirstSegmentDate").Value.Substring(4, 2)), int.Parse(nameRecord.Attribute("FirstSegmentDate").Value.Substring(6, 2))) : DateTime.MinValue,
                            FileAddress = string.Empty
                        };
                    }
                    else
                    {
                        //Let's work to remove duplicated
                        List<BookingFileResultSearchLcc> tempList = nameRecords.Select(item => new BookingFileResultSearchLcc
                        {
                            Canceled = false,
                            RecordLocator = item.Attribute("ElsavanLocator") != null ? item.Attribute("ElsavanLocator").Value : string.Empty,
                            Host = Gds.ELSAVAN_UNIVERSAL,
                            NumberOfSeats = item.Attribute("NumberOfSeats") != null ? int.Parse(item.Attribute("NumberOfSeats").Value) : 0,
                            PassengerName = item.Attribute("FirstName") != null && item.Attribute("LastName") != null ? item.Attribute("LastName").Value + "/" + item.Attribute("FirstName").Value : string.Empty,
                            FirstSegmentDate = item.Attribute("FirstSegmentDate") != null ? new DateTime(int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0, 4)), int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(4, 2)), int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(6, 2))) : DateTime.MinValue,
                            FileAddress = string.Empty
                        }).ToList();

                        // A record is added only if no earlier record has the same RecordLocator
                        // and PassengerName, so the first occurrence wins and original order is
                        // kept.
                        foreach (BookingFileResultSearchLcc item in tempList)
                        {
                            if (!returnValue.Any(d => d.RecordLocator.Equals(item.RecordLocator) && d.PassengerName.Equals(item.PassengerName)))
                            {
                                returnValue.Add(item);
                            }
                        }

                        returnValue.BookingFile = null;
                    }
                }
                else
                {
                    returnValue.BookingFile = null;
                    // An empty search is reported through Errors instead of an exception.
                    returnValue.Errors = new Collection<string> { "NO NAMES FOUND" };
                }
                return returnValue;
            }
            catch (FormatException fe)
            {
                throw fe;
            }
            catch (OverflowException oe)
            {
                throw oe;
            }
            catch (ArgumentNullException ane)
            {
                throw ane;
            }
            catch (NullReferenceException nre)
            {
                throw nre;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Each FareRmk descendant becomes one FareRemark. RegSelNum, FareCabinClsSeg, FIC,
        /// DefaultSelection, Cabin, PrivateFare and PFAccCode are required; a missing one throws
        /// NullReferenceException, and bad numeric or boolean text throws FormatException.
        /// </summary>
        public static List<FareRemark> ParseFareRemarkAry(this XElement xml)
        {
            if (xml.Name != "FareRemarkAry")
            {
                throw new ArgumentException("the given xml is not a FareRemarkAry xml element");
            }

            List<string> textAry = new List<string>();
            List<string> urlAry = new List<string>();
            List<FareRemark> retVal = new List<FareRemark>();

            IEnumerable<XElement> xmlFareRemarks = xml.Descendants("FareRmk");
            foreach (XElement xFareRemarks in xmlFareRemarks)
            {
                // New lists for each remark keep one remark's texts and URLs from reaching the
                // next.
                textAry = new List<string>();
                urlAry = new List<string>();

                FareRemark newFareRemark = new FareRemark();
                newFareRemark.SegmentNumber = int.Parse(xFareRemarks.Element("RegSelNum").Value);
                newFareRemark.BookingCode = xFareRemarks.Element("FareCabinClsSeg").Value;
                newFareRemark.BookingClass = xFareRemarks.Element("FIC").Value;
                newFareRemark.DefaultSelection = bool.Parse(xFareRemarks.Element("DefaultSelection").Value);
                newFareRemark.Cabin = xFareRemarks.Element("Cabin").Value;
                newFareRemark.PrivateFareUsed = bool.Parse(xFareRemarks.Element("PrivateFare").Value);
                newFareRemark.PrivateFareAccountCode = xFareRemarks.Element("PFAccCode").Value;

                if (xFareRemarks.Element("FP") != null)
                {
                    // Only the exact value "Y" counts as valid; any other value, or no FP element,
                    // gives false.
                    newFareRemark.FlightPassValid = xFareRemarks.Element("FP").Value == "Y" ? true : false;
                }
                else
                {
                    newFareRemark.FlightPassValid = false;
                }

                if (xFareRemarks.Element("FPNum") != null)
                {
                    newFareRemark.FlightPassId = xFareRemarks.Element("FPNum").Value;
                }
                else
                {
                    newFareRemark.FlightPassId = string.Empty;
                }

                IEnumerable<XElement> xmlTextAry = xFareRemarks.Descendants("Text");
                foreach (XElement xText in xmlTextAry)
                {
                    textAry.Add(xText.Value);
                }
                // TextAry, and URLAry below, are assigned only when at least one item was found,
                // so otherwise they keep whatever default FareRemark gives them.
                if (textAry.Count > 0)
                {
                    newFareRemark.TextAry = textAry;
                }

                IEnumerable<XElement> xmlURLAry = xFareRemarks.Descendants("URL");
                foreach (XElement xURL in xmlURLAry)
                {
                    urlAry.Add(xURL.Value);
                }
                if (urlAry.Count > 0)
                {
                    newFareRemark.URLAry = urlAry;
                }

                retVal.Add(newFareRemark);
            }

            return retVal;
        }

        /// <summary>
        /// Each Alt/GenQuoteDetails child produces one Airfare. The amounts and taxes come from
        /// that quote, while fare construction, components, information and passenger type codes
        /// are copied from the fare passed in.
        /// </summary>
        public static List<Airfare> ParseAltGenQuoteDetailsContainer(this XmlNode xml, List<Person> passengers, Airfare fare)
        {
            if (xml.Name != "AltGenQuoteDetails")

            {
                throw new ArgumentException("the given xml is not a AltGenQuoteDetails xml element");
            }

            List<Airfare> retVal = new List<Airfare>();
            // The XPath is relative to this node, so only GenQuoteDetails under direct Alt
            // children match.
            XmlNodeList altWquoteDetails = xml.SelectNodes("Alt/GenQuoteDetails");
            foreach (XmlNode xGenQuoteDetails in altWquoteDetails)
            {
                Airfare parsedFare = new Airfare();
                GeneralHelper.ParseFareQuoteInfo(parsedFare, xGenQuoteDetails, passengers);

                // A passenger is included when their type equals the fare's type, or when they are
                // a PassengerTypeCode passenger whose specific code equals the fare's DeterminePtc
                // result. This does not depend on the loop, so every fare built here gets the same
                // list.
                List<Person> passengersWithinPtc = passengers.Where(p => p.PassengerType == fare.PassengerType || (!string.IsNullOrEmpty(p.SpecificPassengerTypeCode) && p.PassengerType.Equals(PassengerType.PassengerTypeCode) && p.SpecificPassengerTypeCode.Equals(fare.DeterminePtc()))).ToList();
                int numberOfPassengers = passengersWithinPtc.Count;

                Airfare newFare = new Airfare
                {
                    BaseAmount = parsedFare.BaseAmount,
                    BaseAmountCurrency = parsedFare.BaseAmountCurrency,
                    BaseAmountDecimalPlaces = parsedFare.BaseAmountDecimalPlaces,
                    Category35FareQuoted = parsedFare.Category35FareQuoted,
                    EquivalentAmount = parsedFare.EquivalentAmount,
                    EquivalentAmountCurrency = parsedFare.EquivalentAmountCurrency,
                    EquivalentAmountDecimalPlaces = parsedFare.EquivalentAmountDecimalPlaces,
                    FareConstruction = fare.FareConstruction,
                    FareComponents = fare.FareComponents,
                    ExtraDataContainer = ExtraDataContainerParserHelper.ExternalHelperAggregator(xGenQuoteDetails, passengers, fare),
                    Information = fare.Information,
                    NumberOfPassengers = numberOfPassengers,
                    PassengerType = fare.PassengerType,
                    PassengerList = passengersWithinPtc,
                    RequestedSpecificPassengerTypeCode = fare.RequestedSpecificPassengerTypeCode,
                    SpecificPassengerTypeCode = fare.SpecificPassengerTypeCode,
                    TotalAmount = parsedFare.TotalAmount,
                    TotalAmountCurrency = parsedFare.TotalAmountCurrency,
                    TotalAmountDecimalPlaces = parsedFare.TotalAmountDecimalPlaces,
                };

                // Taxes are added one at a time through AddTax instead of assigning the parsed
                // collection.
                foreach (AirTax parsedTax in parsedFare.Taxes)
                {
                    newFare.AddTax(parsedTax);
                }

                retVal.Add(newFare);
            }

            return retVal;
        }

        /// <summary>
        /// Non-enum values return null. For an enum, each defined value is compared by its Int32
        /// value with e, and the matching member's DescriptionAttribute text is returned. A value
        /// with no match or no attribute also returns null.
        /// </summary>
        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            if (e is Enum)
            {
                var type = e.GetType();
                var values = Enum.GetValues(type);

                foreach (int val in values)
                {
                    if (val == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        var memInfo = type.GetMember(type.GetEnumName(val));
                        if (memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() is DescriptionAttribute descriptionAttribute)
                            return descriptionAttribute.Description;
                    }
                }
            }
            return null;  /*If the values of an enum for a given key does not have a description you get null*/
        }

        /// <summary>
        /// Used where the framework Contains overload with a StringComparison is not available. An
        /// empty value matches at index 0, so it returns true.
        /// </summary>
        internal static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            return source.IndexOf(value, comparisonType) != -1;
        }

        /// <summary>
        /// A non-null specific code wins even if it is empty; otherwise the passenger type's simple
        /// format is used. Either result is uppercased, so "cnn" becomes "CNN".
        /// </summary>
        internal static string DeterminePtc(this Airfare fare)
        {
            string retVal = string.Empty;
            if (fare.SpecificPassengerTypeCode != null)
            {
                retVal = fare.SpecificPassengerTypeCode;
            }
            else
            {
                retVal = fare.PassengerType.ToSimpleFormat();
            }
            return retVal.ToUpper();
        }

        /// <summary>
        /// Child, Infant and Senior map to CNN, INF and SRC. A PassengerTypeCode passenger uses
        /// their own specific code unless it is empty. Adult and any other type get ADT.
        /// </summary>
        internal static string GetSpecificPassengerTypeForRail(this Person passenger)
        {
            string retval = "ADT"; /*Lets assume is the most common type, if there is another type then we will be able to recover from it*/
            switch (passenger.PassengerType)
            {
                case PassengerType.Child:
                    {
                        retval = "CNN";
                        break;
                    }
                case PassengerType.Infant:
                    {
                        retval = "INF";
                        break;
                    }
                case PassengerType.Senior:
                    {
                        retval = "SRC";
                        break;
                    }
                case PassengerType.PassengerTypeCode:
                    {
                        retval = string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode) ? "ADT" : passenger.SpecificPassengerTypeCode;
                        break;
                    }
            }
            return retval;
        }

        /// <summary>
        /// Matching ignores case, so "adt" gives Adult. Any code other than ADT, CNN or INF,
        /// including SRC, gives PassengerTypeCode. A null ptc throws NullReferenceException.
        /// </summary>
        internal static PassengerType GetPassengerTypeUsingSpecificPassengerTypeCode(this string ptc)
        {
            PassengerType retval = PassengerType.PassengerTypeCode; //We are assuming it comes from dictionary and some new type might be coming on it
            if (ptc.Equals("ADT", StringComparison.InvariantCultureIgnoreCase))
            {
                retval = PassengerType.Adult;
            }
            else if (ptc.Equals("CNN", StringComparison.InvariantCultureIgnoreCase))
            {
                retval = PassengerType.Child;
            }
            else if (ptc.Equals("INF", StringComparison.InvariantCultureIgnoreCase))
            {
                retval = PassengerType.Infant;
            }
            return retval;
        }

        /// <summary>
        /// Supports SmartPRO Enterprise premium pricing
        /// </summary>
        public static string ApplyUSANumberFormat(this double amount)
        {
            // The "0.00" pattern always gives two decimals with a period and no thousands
            // separator. For example, 1234.5 becomes "1234.50".
            return string.Format(UsaNumberFormat, "{0:0.00}", amount);
        }
    }
}
