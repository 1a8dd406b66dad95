/*
 * Static extension and helper methods that turn Galileo-style response XML into shopping models,
 * convert between the System.Xml and LINQ to XML object models, and copy or adjust fare, search
 * and passenger objects. The Parse methods each check the element name first, then read child
 * elements and attributes and fall back to defaults where a child is optional. CloneAirFare and
 * CloneExtraDataContainer call each other to copy a fare together with its nested alternative
 * fares. ParseLowcostBookingResponse builds each booking through the private GetCurrency,
 * GetLowCostSegments and GetPassengers helpers. The class holds no mutable shared state, only
 * constants and a cached en-US number format.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using Fenvato.Smartpoint.Enterprise.Helpers;
using Fenvato.Smartpoint.Enterprise.Models;
using Fenvato.TravelData.Factory.Elsavan;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.ShoppingBroker.Helpers;
using Fenvato.TravelData.ShoppingBroker.Models;
using ContentProviderCarrier = Fenvato.TravelData.ContentBroker.Models.ContentProviderCarrier;
using ExtraDataContainer = Fenvato.TravelData.ContentBroker.Models.ExtraDataContainer;
using FareRemark = Fenvato.TravelData.ContentBroker.Models.FareRemark;
using TokenAry = Fenvato.TravelData.ContentBroker.Models.TokenAry;
using LowCostProviderToken = Fenvato.TravelData.ContentBroker.Models.LowCostProviderToken;
using LowCostSegmentTokens = Fenvato.TravelData.ContentBroker.Models.LowCostSegmentTokens;
using ExtraDataContainerParserHelper = Fenvato.TravelData.ContentBroker.Helpers.ExtraDataContainerParserHelper;
using RailStationsHelper = Fenvato.TravelData.ContentBroker.Helpers.RailStationsHelper;


namespace Fenvato.TravelData.ShoppingBroker.Extensions
{
    /// <summary>
    /// this extension method is designed to be used to extend various objects in this case the XElement object so that it is more useful
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Value that HasDefaultDepartureTimeWindowValue compares against after formatting a time
        /// with the "hhmm" pattern.
        /// </summary>
        private const string DefaultTimeValue = "0000";
        /// <summary>
        /// Tag that AddAirFare appends to the quote's information messages when it merges extra
        /// fares into the quote.
        /// </summary>
        private const string uApiConst = "UAPI";

        /// <summary>
        /// Add Fare (Airfare) to the Set of FareQuotes (AirFareQuote)
        /// </summary>
        /// <param name="originalAirfareQuote"></param>
        /// <param name="newAirFares"></param>
        public static void AddAirFare(AirfareQuote originalAirfareQuote, List<Airfare> newAirFares)
        {
            // The quote is changed only when newAirFares has at least one entry; an empty list
            // leaves both FareList and InformationMessageList untouched. Example: a quote with two
            // fares and messages ["A"], merged with one new fare, ends with three fares and
            // InformationMessageList ["A", "UAPI"].
            List<Airfare> fares = originalAirfareQuote.Fares.ToList();

            List<string> vendor = new List<string>();

            originalAirfareQuote.Fares.ToList();

            if (newAirFares.Count() > 0)
            {
                foreach (Airfare fare in newAirFares)
                {
                    fares.Add(fare);
                }
                if (!vendor.Contains(uApiConst))
                {
                    vendor = originalAirfareQuote.InformationMessages.ToList();
                    vendor.Add(uApiConst);
                }
                originalAirfareQuote.InformationMessageList = vendor;
                originalAirfareQuote.FareList = fares;
            }
        }

        /// <summary>
        /// Adds the items one at a time, so the batch is not atomic: other threads adding to or
        /// taking from the same bag can see part of the collection in between. A null collection
        /// throws when the loop starts.
        /// </summary>
        public static void AddRange<T>(this ConcurrentBag<T> concurrentBag, IEnumerable<T> collection)
        {
            foreach (var item in collection)
            {
                concurrentBag.Add(item);
            }
        }

        /// <summary>
        /// this function is to be used with the APISRequirements xml element from a RuleResponse object
        /// it will parse this string to the boolean it represents, the false is treated as default
        /// </summary>
        /// <param name="xml">
        /// the xml element to parse
        /// </param>
        /// <returns>
        /// DateOfBirthMandatoryForAllPassengers value parsed from the xml
        /// </returns>
        /// <exception cref="ArgumentException">
        /// if the given xml named element is not DateOfBirthMandatoryForAllPassengers
        /// </exception>
        public static bool ParseDateOfBirthMandatoryForAllPassengers(this XElement xml)
        {
            // Only the element name is checked; its namespace must be empty for the comparison
            // with the plain string to match.
            if (xml.Name != "APISRequirements")
            {
                throw new ArgumentException("the given xml is not a APISRequirements xml element");
            }

            // The DateOfBirth child must exist and hold "true" or "false" (case-insensitive,
            // surrounding whitespace allowed). A missing child throws NullReferenceException and
            // any other text throws FormatException, so no default value is returned.
            bool result = bool.Parse(xml.Element("DateOfBirth").Value);

            return result;
        }

        /// <summary>
        /// Validate AirAvailabilitySearch if Time & TimeWindowStart are null , or if they have default value.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static bool HasDefaultDepartureTimeWindowValue(this AirAvailabilitySearch request)
        {
            // Returns true in two cases only: neither Time nor TimeWindowStart has a value, or
            // both have values that format to DefaultTimeValue under "hhmm". When only one of them
            // is set, or either formats to anything else, the result is false.
            bool find = false;
            if (request.Time.HasValue)
            {
                if (request.Time.Value.ToString("hhmm").Equals(DefaultTimeValue))
                {
                    if (request.TimeWindowStart.HasValue)
                    {
                        if (request.TimeWindowStart.Value.ToString("hhmm").Equals(DefaultTimeValue))
                        {
                            find = true;
                        }
                    }
                }
            }
            // Checked after the nested block, so when both values are absent the result is true
            // whatever the block above did.
            if (!request.Time.HasValue && !request.TimeWindowStart.HasValue)
            {
                find = true;
            }
            return find;
        }

        /// <summary>
        /// Keeps the last four characters and replaces every earlier character with '*', preserving
        /// the length. Example: "1234567890" (length 10) becomes "7890" padded on the left to
        /// "******7890". Strings of four characters or fewer come back unchanged; a null value
        /// throws.
        /// </summary>
        public static string ApplyCreditCardMask(this string value)
        {
            int length = value.Length;
            string newValue = value;
            if (length > 4)
            {
                newValue = value.Substring(length - 4);
                newValue = newValue.PadLeft(length, '*');
            }
            return newValue;
        }

        /// <summary>
        /// Returns the value stored under the exact key, or an empty string when the key is absent.
        /// A null key makes the dictionary throw ArgumentNullException.
        /// </summary>
        public static string SearchInDictionary(this string wordToSearch, Dictionary<string, string> selectedDictionary)
        {
            string result = string.Empty;
            if (!selectedDictionary.TryGetValue(wordToSearch, out result)) result = string.Empty;
            return result;
        }

        public static string SearchInDictionary_GetKey(this string wordToSearch, Dictionary<string, string> selectedDictionary)
        {
            string result = string.Empty;
            // Reverse lookup by value. It scans the whole dictionary and takes the first entry, in
            // enumeration order, whose value equals the word (case-sensitive), so when several
            // keys share a value, which key comes back is not fixed by this method.
            var keyFinded = selectedDictionary
                 .Where(item => (item.Value.Equals(wordToSearch))).FirstOrDefault();
            // With no match, FirstOrDefault returns a default pair whose Key is null, which this
            // check turns into an empty result; an entry whose key is the empty string also yields
            // an empty result.
            if (!string.IsNullOrEmpty(keyFinded.Key))
                result = keyFinded.Key;

            return result;
        }

        /// <summary>
        /// Runs XmlSerializer for T over a reader on the element, so the element's name and
        /// namespace must match the root that T maps to, or Deserialize throws
        /// InvalidOperationException.
        /// </summary>
        public static T DeSerialize<T>(this XElement obj)
        {
            var txtreader = obj.CreateReader();
            var xmlseri = new XmlSerializer(typeof(T));
            return (T)xmlseri.Deserialize(txtreader);
        }

        /// <summary>
        /// Serializes with the runtime type of the value, not the static type, writes the XML to a
        /// string and parses that text back into a new element. A null value throws
        /// NullReferenceException from GetType before any serialization happens.
        /// </summary>
        public static XElement Serialize(this object unserializedValue )
        {
            try
            {
                var serializer = new XmlSerializer(unserializedValue.GetType());
                var sw = new StringWriter();
                serializer.Serialize(sw, unserializedValue);
                return XElement.Load(new StringReader(sw.ToString()));
            }
            catch (InvalidOperationException )
            {
                throw;
            }
            catch (NullReferenceException )
            {
                throw;
            }
            catch (Exception )
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the node's outer XML through an XPath navigator and parses that text, so the
        /// returned element is a new tree with no link back to the source node.
        /// </summary>
        public static XElement ConvertToXElement(this XmlNode obj)
        {
            return XElement.Parse(obj.CreateNavigator().OuterXml);
        }

        /// <summary>
        /// Same text round trip for any navigable source. XmlNode implements IXPathNavigable, so an
        /// argument typed as XmlNode binds to the more specific overload above.
        /// </summary>
        public static XElement ConvertToXElement(this IXPathNavigable obj)
        {
            return XElement.Parse(obj.CreateNavigator().OuterXml);
        }

        /// <summary>
        /// Writes the node into a fresh XDocument and returns its root. When the node is an
        /// XmlDocument, WriteTo writes the whole document and the root is its document element.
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

        /// <summary>
        /// Loads a new element from a reader over the node, so the result is an independent copy
        /// rather than the node itself.
        /// </summary>
        public static XElement GetXElement(this XNode node)
        {
            try
            {
                return XElement.Load(node.CreateReader());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the tree with every element name reduced to its local name. Attributes are copied
        /// as they are, except namespace declarations. The root's own attributes and text are not
        /// copied.
        /// </summary>
        public static XElement RemoveAllNamespacesPreserveAttributes(this XElement xelement)
        {
            var result = new XElement(xelement.Name.LocalName);

            foreach (XElement element in xelement.Elements())
            {
                XElement node = GetNewXElement(element);

                result.Add(node);
            }

            return result;
        }

        /// <summary>
        /// Recursive copy used for every element below the root: each name keeps only its local
        /// part, and each child is rebuilt with another call to this method.
        /// </summary>
        private static XElement GetNewXElement(XElement element)
        {
            XElement node = new XElement(element.Name.LocalName);

            foreach (XAttribute attribute in element.Attributes())
            {
                // Only xmlns declarations are skipped; an attribute's own name, including any
                // namespace it carries, is kept as it is.
                if (!attribute.IsNamespaceDeclaration)
                {
                    node.Add(attribute);
                }
            }

            // An element with children gets only rebuilt child elements, so text that sits between
            // those children is not copied. A leaf gets its Value, which joins all of its text
            // into one string.
            if (element.HasElements)
            {
                IEnumerable<XElement> children = element.Elements();
                foreach (XElement child in children)
                {
                    node.Add(GetNewXElement(child));
                }
            }
            else
            {
                node.Value = element.Value;
            }
            return node;
        }

        /// <summary>
        /// Loads a new XDocument from a subtree reader over the XmlDocument; the two documents
        /// share no nodes afterwards.
        /// </summary>
        public static XDocument GetXDocument(this XmlDocument xmldoc)
        {
            try
            {
                return XDocument.Load(xmldoc.CreateNavigator().ReadSubtree());
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (System.Xml.XmlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Round trips through text. XElement.ToString emits no XML declaration, so FirstChild is
        /// the element itself. The node belongs to a new XmlDocument and has to be imported before
        /// it can be added to a different document.
        /// </summary>
        public static XmlNode ConvertToXmlNode(this XElement obj)
        {
            XmlDocument xmldocument = new XmlDocument();
            xmldocument.LoadXml(obj.ToString());
            return xmldocument.FirstChild;
        }

        /// <summary>
        /// Null input returns null without reading anything. ReadNode builds the node from the
        /// element's reader, and the as cast returns null when the node read is not an XmlElement.
        /// </summary>
        public static XmlElement GetXmlElement(this XElement xelement)
        {
            try
            {
                return (xelement == null) ? null : new XmlDocument().ReadNode(xelement.CreateReader()) as XmlElement;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (System.Xml.XmlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads a new XmlDocument from a reader over the XDocument, so the two documents are
        /// independent copies.
        /// </summary>
        public static XmlDocument GetXmlDocument(this XDocument xdoc)
        {
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(xdoc.CreateReader());
                return xmldoc;
            }
            catch (System.Xml.XmlException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// this function is to be used with the Markup xml element from a RuleResponse object
        /// </summary>
        /// <param name="xml">
        /// the xml element to parse
        /// </param>
        /// <returns>
        /// Markup object parsed from the xml
        /// </returns>
        /// <exception cref="ArgumentException">
        /// if the given xml named element is not Markup
        /// </exception>
        public static Markup ParseMarkup(this XElement xml)
        {
            // RuleId and RuleDescription are optional; when RuleId is present it must be an
            // integer or int.Parse throws.
            if (xml.Name != "Markup")
            {
                throw new ArgumentException("the given xml is not a markup xml element");
            }

            Markup result = new Markup();

            // not mandatory
            XElement ruleElement = xml.Element("RuleId");
            if (ruleElement != null)
            {
                result.RuleId = int.Parse(ruleElement.Value);
            }

            // not mandatory
            XElement ruleDescElement = xml.Element("RuleDescription");
            if (ruleDescElement != null)
            {
                result.RuleDescription = ruleDescElement.Value;
            }

            // All four amounts are read only when TotDecPos is present, and each is divided by 10
            // raised to TotDecPos. Example: TotDecPos 2 and MarkupFare "1250" give 1250 / 100 =
            // 12.5. Without TotDecPos none of the amounts or taxes are parsed.
            XElement totDecPosElement = xml.Element("TotDecPos");
            if (totDecPosElement != null)
            {
                int totDecPos = int.Parse(totDecPosElement.Value);

                result.TotDecPor = totDecPos;

                XElement elem = xml.Element("MarkupFare");
                if (elem != null)
                {
                    result.MarkupFare = double.Parse(elem.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, totDecPos);
                }

                elem = xml.Element("TotalMarkup");
                if (elem != null)
                {
                    result.TotalMarkup = double.Parse(elem.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, totDecPos);
                }

                elem = xml.Element("TotalAmount");
                if (elem != null)
                {
                    result.TotalAmount = double.Parse(elem.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, totDecPos);
                }

                elem = xml.Element("TotalAmountNoTaxes");
                if (elem != null)
                {
                    result.TotalAmountNoTaxes = double.Parse(elem.Value, System.Globalization.CultureInfo.InvariantCulture) / Math.Pow(10, totDecPos);
                }

                // TaxData is searched among all descendants, not only direct children. Each tax
                // Amt is parsed with the invariant culture but is not divided by the
                // decimal-position factor, and every TaxData needs both Amt and TaxCode children
                // or a NullReferenceException follows.
                var taxCodes = xml.Descendants("TaxData");


                if (taxCodes != null && taxCodes.Count() > 0)
                {
                    foreach (var taxcode in taxCodes)
                    {
                        MarkupTax markupTax = new MarkupTax();
                        markupTax.Amt = double.Parse(taxcode.Element("Amt").Value, System.Globalization.CultureInfo.InvariantCulture);
                        markupTax.TaxCode = taxcode.Element("TaxCode").Value;
                        // The list is created only when the first tax is found, so
                        // MarkupTaxDataAry stays null for markup without TaxData.
                        if (result.MarkupTaxDataAry == null)
                        {
                            result.MarkupTaxDataAry = new List<MarkupTax>();
                        }

                        result.MarkupTaxDataAry.Add(markupTax);
                    }
                }

            }

            // Read whether or not TotDecPos was present.
            XElement infMsgElement = xml.Element("InfoMessage");
            if (infMsgElement != null)
            {
                result.InfoMessage = infMsgElement.Value;
            }

            return result;
        }

        /// <summary>
        /// Fills a TokenAry from its named children, then walks every direct child and sorts it
        /// into low-cost tokens, outbound segment tokens or return segment tokens by element name.
        /// </summary>
        public static TokenAry ParseTokenAry(this XElement xml)
        {
            if (xml.Name != "TokenAry")
            {
                throw new ArgumentException("the given xml is not a TokenAry xml element");
            }

            TokenAry tokenAry = new TokenAry();
            // Missing children fall back to empty strings; LanguageID falls back to "en-GB".
            // AuthorizationToken is always set to empty here and is not read from the XML.
            tokenAry.ServiceKey = xml.Element("ServiceKey") != null ? xml.Element("ServiceKey").Value : String.Empty;
            tokenAry.AuthorizationToken = String.Empty;
            tokenAry.LanguageID = xml.Element("LanguageID") != null ? xml.Element("LanguageID").Value : "en-GB";
            tokenAry.LowCostProvider = xml.Element("LCCPROVIDER") != null ? xml.Element("LCCPROVIDER").Value : String.Empty;
            tokenAry.FulfillmentType = xml.Element("FulfillmentCode") != null ? xml.Element("FulfillmentCode").Value : String.Empty;
            tokenAry.LowCostTokens = new List<LowCostProviderToken>();
            // Stores the source element itself, so later changes to that element are visible
            // through ModifyMods.
            tokenAry.ModifyMods = xml;
            tokenAry.ContextSharingToken = xml.Element("ContextSharingToken") != null ? xml.Element("ContextSharingToken").Value : String.Empty;
            tokenAry.ContextSharingSessionId = xml.Element("ContextSharingSessionId") != null ? xml.Element("ContextSharingSessionId").Value : String.Empty;
            tokenAry.SessionData = xml.Element("SessionData") != null ? xml.Element("SessionData").Value : String.Empty;

            // Example: ServiceKey "k" plus a TokenAryOut holding one Out with FlightNum 12 and
            // Token "t" gives ServiceKey "k", a LowCostTokens entry named "ServiceKey" with value
            // "k", and one OnewayTokens entry with flight 12 and token "t". Children whose names
            // start with "TokenAry" but are neither TokenAryOut nor TokenAryRtn are ignored.
            foreach (XElement e in xml.Elements())
            {
                if (e.Value != null)
                {
                    if (!e.Name.ToString().StartsWith("TokenAry"))
                    {
                        // The prefix test also matches names that merely begin with "RCSResponse".
                        // Each ValueDescription below it adds one token from its first ID and
                        // first Value descendants; a ValueDescription missing either throws
                        // NullReferenceException.
                        if (e.Name.ToString().StartsWith("RCSResponse"))
                        {
                            if (e != null)
                            {
                                e.Descendants("ValueDescription").ToList()
                                                                  .ForEach(v => {
                                                                      string lccToken = v.Descendants("ID").FirstOrDefault().Value;
                                                                      string lccTokenValue = v.Descendants("Value").FirstOrDefault().Value;
                                                                      LowCostProviderToken lccTokenData = new LowCostProviderToken();
                                                                      lccTokenData.LccTokenName = lccToken;
                                                                      lccTokenData.LccTokenValue = lccTokenValue;
                                                                      tokenAry.LowCostTokens.Add(lccTokenData);
                                                                  });
                            }
                        }
                        else
                        {
                            // Every other child becomes a name/value token, including ServiceKey,
                            // LanguageID, LCCPROVIDER and the other children already read into
                            // named fields above.
                            LowCostProviderToken lccToken = new LowCostProviderToken();
                            lccToken.LccTokenName = e.Name.ToString();
                            lccToken.LccTokenValue = e.Value;

                            tokenAry.LowCostTokens.Add(lccToken);
                        }
                    }
                    else if (e.Name.ToString().Equals("TokenAryOut"))
                    {
                        // The list is created only when TokenAryOut exists. Each Out needs a
                        // FlightNum that parses as an integer and a Token child, or the whole
                        // parse throws.
                        tokenAry.OnewayTokens = new List<LowCostSegmentTokens>();
                        e.Descendants("Out").ToList()
                                            .ForEach(outFlight => {
                                                LowCostSegmentTokens tokenData = new LowCostSegmentTokens();
                                                tokenData.Flightnumber = int.Parse(outFlight.Element("FlightNum").Value);
                                                tokenData.LccTokenValue = outFlight.Element("Token").Value;
                                                tokenAry.OnewayTokens.Add(tokenData);
                                            });
                    }
                    else if (e.Name.ToString().Equals("TokenAryRtn"))
                    {
                        // Built the same way as the outbound list, from Rtn elements; ReturnTokens
                        // is left untouched when TokenAryRtn is absent.
                        tokenAry.ReturnTokens = new List<LowCostSegmentTokens>();
                        e.Descendants("Rtn").ToList()
                                            .ForEach(rtnFlight => {
                                                LowCostSegmentTokens tokenData = new LowCostSegmentTokens();
                                                tokenData.Flightnumber = int.Parse(rtnFlight.Element("FlightNum").Value);
                                                tokenData.LccTokenValue = rtnFlight.Element("Token").Value;
                                                tokenAry.ReturnTokens.Add(tokenData);
                                            });
                    }
                }
            }

            return tokenAry;
        }

        public static FareRemark CloneFareRemark(FareRemark fareRemark)
        {
            // Copies the seven listed properties only; Cabin, DefaultSelection and the
            // private-fare properties that ParseFareRemarkAry sets keep whatever a new FareRemark
            // holds by default.
            return new FareRemark
            {
                BookingClass = fareRemark.BookingClass,
                BookingCode = fareRemark.BookingCode,
                FlightPassId = fareRemark.FlightPassId,
                FlightPassValid = fareRemark.FlightPassValid,
                SegmentNumber = fareRemark.SegmentNumber,
                TextAry = fareRemark.TextAry,
                URLAry = fareRemark.URLAry
            };
        }

        /// <summary>
        /// Works with CloneAirFare recursively: each alternative fare is cloned with CloneAirFare,
        /// which in turn clones that fare's own container. The argument must be non-null; a null
        /// container throws on the first property read.
        /// </summary>
        public static ExtraDataContainer CloneExtraDataContainer(ExtraDataContainer ext)
        {
            var extraDataContainer = new ExtraDataContainer();

            extraDataContainer.TokenAry = ext.TokenAry;

            // FareRemarkAry must be non-null here, since Select on a null sequence throws
            // ArgumentNullException.
            var list = ext.FareRemarkAry.Select(CloneFareRemark).ToList();
            extraDataContainer.FareRemarkAry = list;

            List<Airfare> airFareList = new List<Airfare>();
            // A null AltGenQuoteDetails becomes an empty list in the copy, so the clone never
            // carries null for this property.
            if (ext.AltGenQuoteDetails != null)
            {
                airFareList.AddRange(ext.AltGenQuoteDetails.Select(CloneAirFare));
            }
            extraDataContainer.AltGenQuoteDetails = airFareList;

            return extraDataContainer;
        }

        public static Airfare CloneAirFare(Airfare originarAirfare)
        {
            // The fare's ExtraDataContainer must be an instance of the ContentBroker
            // ExtraDataContainer type; the as cast yields null for any other type, and
            // CloneExtraDataContainer then throws. Only that property is rebuilt through another
            // clone method; every other listed property is assigned from the original.
            return new Airfare
            {
                BaseAmount = originarAirfare.BaseAmount,
                BaseAmountCurrency = originarAirfare.BaseAmountCurrency,
                BaseAmountDecimalPlaces = originarAirfare.BaseAmountDecimalPlaces,
                Category35FareQuoted = originarAirfare.Category35FareQuoted,
                EquivalentAmount = originarAirfare.EquivalentAmount,
                EquivalentAmountCurrency = originarAirfare.EquivalentAmountCurrency,
                EquivalentAmountDecimalPlaces = originarAirfare.EquivalentAmountDecimalPlaces,
                ExtraDataContainer = CloneExtraDataContainer(originarAirfare.ExtraDataContainer as ExtraDataContainer),
                FareConstruction = originarAirfare.FareConstruction,
                FareComponents = originarAirfare.FareComponents,
                Information = originarAirfare.Information,
                NumberOfPassengers = originarAirfare.NumberOfPassengers,
                PassengerType = originarAirfare.PassengerType,
                PassengerList = originarAirfare.PassengerList,
                RequestedSpecificPassengerTypeCode = originarAirfare.RequestedSpecificPassengerTypeCode,
                SpecificPassengerTypeCode = originarAirfare.SpecificPassengerTypeCode,
                TotalAmount = originarAirfare.TotalAmount,
                TotalAmountCurrency = originarAirfare.TotalAmountCurrency,
                TotalAmountDecimalPlaces = originarAirfare.TotalAmountDecimalPlaces
            };
        }

        public static AirfareQuote DeepClone(AirfareQuote airfareQuote)
        {
            // Only OriginDestinationList and WarningMessageList are built as new lists from the
            // source sequences; the remaining properties are assigned directly from the source
            // quote.
            return new AirfareQuote
            {
                AirPricingSolution = airfareQuote.AirPricingSolution,
                AllSegments = airfareQuote.AllSegments,
                ErrorMessageList = airfareQuote.ErrorMessageList,
                FareList = airfareQuote.FareList,
                InformationMessageList = airfareQuote.InformationMessageList,
                OriginDestinationList = airfareQuote.OriginDestinations.ToList(),
                Successful = airfareQuote.Successful,
                WarningMessageList = airfareQuote.WarningMessages.ToList()
            };
        }

        public static AirSegment SetSegmentNumber(this AirSegment segment, int segmentNumber)
        {
            // Changes the segment in place and returns the same instance, so the call can be
            // chained inside expressions.
            segment.SegmentNumber = segmentNumber;
            return segment;
        }

        internal static bool Contains(this string source, string value, StringComparison comparisonType)
        {
            // Culture-aware or ordinal depending on comparisonType. An empty value always counts
            // as found, because IndexOf returns 0 for it; a null source throws.
            return source.IndexOf(value, comparisonType) != -1;
        }

        internal static string DeterminePtc(this Airfare fare)
        {
            // Only a null SpecificPassengerTypeCode falls back to the passenger type's simple
            // format, so an empty code is kept and returns empty. The result is upper-cased in
            // both cases, and ParseAltGenQuoteDetailsContainer compares passenger codes against
            // it.
            var ptc = string.Empty;
            if (fare.SpecificPassengerTypeCode == null)
            {
                ptc = fare.PassengerType.ToSimpleFormat();
            }
            else
            {
                ptc = fare.SpecificPassengerTypeCode;
            }

            return ptc.ToUpper();
        }

        #region Rail

        public static AirSegment ToAirSegment(this OtherSegment turSegment, BookingFile currentBookingFile)
        {
            // Converts a rail segment of a booking file into an AirSegment so that train legs can
            // travel through the air-shopping models: vendor, train number, cabin, times and
            // station codes all come from RailHelper.
            var vendorCode = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetRailVendorCode(currentBookingFile, turSegment);
            var trainNumber = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetTrainNumber(currentBookingFile, turSegment);
            var cabinClassCode = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetRailSegmentCabinClassCode(turSegment);
            var departureDateTime = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetRailSegmentDepartureDateTime(turSegment);
            var arrivalDateTime = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetRailSegmentArrivalDateTime(turSegment);

            var departureStationCode = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetDepartureRailStationCode(currentBookingFile, turSegment);
            // The station list is searched by the rail-specific code and the raw vendor code, and
            // only the first match is used; with no match the name is empty and the code comes
            // from GetStationCode's fallbacks.
            var trainDepartureStation = RailStationsHelper.Instance.GetStationsByUCode(departureStationCode, vendorCode).FirstOrDefault();
            var fromCode = GetStationCode(trainDepartureStation, departureStationCode, vendorCode);
            var fromName = trainDepartureStation != null ? trainDepartureStation.Name : string.Empty;
            var arrivalStationCode = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetArrivalRailStationCode(currentBookingFile, turSegment);
            var trainArrivalStation = RailStationsHelper.Instance.GetStationsByUCode(arrivalStationCode, vendorCode).FirstOrDefault();
            var toCode = GetStationCode(trainArrivalStation, arrivalStationCode, vendorCode);
            var toName = trainArrivalStation != null ? trainArrivalStation.Name : string.Empty;

            // The train number must be numeric, or int.Parse throws FormatException. Both stations
            // are typed as airports, with the station name used for both CityName and Name.
            AirSegment segment = new AirSegment(new AirVendor(vendorCode), int.Parse(trainNumber), new IataLocation(fromCode, LocationType.Airport) { CityName = fromName, Name = fromName }, new IataLocation(toCode, LocationType.Airport) { CityName = toName, Name = toName }, cabinClassCode, departureDateTime, arrivalDateTime)
            {
                SegmentStatusCode = turSegment.SegmentStatusCode,
                NumberOfSeats = turSegment.NumberOfPersons
            };
            // The equipment code "TRN" marks the segment as a train, and the operating carrier is
            // set to the same vendor as the marketing carrier.
            segment.EquipmentType = new AirEquipment("TRN");
            segment.OperatedBy = new AirVendor(vendorCode);
            return segment;
        }

        private static string GetStationCode(RailStation station, string location, string vendorCode)
        {
            // The vendor code is mapped through GetRealVendorCode before use, while the station
            // lookup in ToAirSegment used the unmapped code.
            vendorCode = Fenvato.Smartpoint.Enterprise.Helpers.RailHelper.Instance.GetRealVendorCode(vendorCode);
            // Order of preference: the station's IATA city code, then the station's code for this
            // vendor, then an empty string when there is no station or no code for the vendor.
            if (station == null || station.IATACity == null || string.IsNullOrWhiteSpace(station.IATACity.Code))
                return station != null && station.VendorStationCodes.ContainsKey(vendorCode) ? station.VendorStationCodes[vendorCode] : string.Empty;

            return station.IATACity.Code;
        }

        #endregion Rail

        #region Low Cost

        public static LowCostFareSearch UpdateSearchType(this LowCostFareSearch currentSearch, string searchType)
        {
            // Changes the search in place and returns the same instance so that calls can be
            // chained.
            currentSearch.SearchType = searchType;
            return currentSearch;
        }

        public static LowCostFareSearch UpdateCarriersSearchTypeExcludeCarriers(this LowCostFareSearch currentSearch, HashSet<ContentProviderCarrier> carriers)
        {
            // For each carrier and each routing: when the routing already has search items, the
            // carrier joins every ExcludeCarrier item and any other item type gets nothing; when
            // it has none, a new ExcludeCarrier item is created. Example: carriers U2 and FR on a
            // routing with no items: U2 creates a new item, and FR is then added to that same
            // item's Carriers.
            foreach (ContentProviderCarrier carrier in carriers)
            {
                currentSearch.Routing.ToList().ForEach(routing => {
                    if (routing.CarrierSearchItems.Count > 0)
                    {
                        routing.CarrierSearchItems.ToList()
                                .ForEach(searchItem => {
                                    if (searchItem.SearchType == CarrierSearchType.ExcludeCarrier)
                                    {
                                        searchItem.Carriers.Add(new AirVendor(carrier.IataCode));
                                    }
                                });

                    }
                    else
                    {
                        CarrierSearchItem missingCarrier = new CarrierSearchItem(carrier.IataCode);
                        // The leg number is the routing's position in the Routing list, counted
                        // from zero.
                        missingCarrier.LegNumber = currentSearch.Routing.IndexOf(routing);
                        missingCarrier.SearchType = CarrierSearchType.ExcludeCarrier;
                        routing.CarrierSearchItems.Add(missingCarrier);
                    }
                });
            }
            return currentSearch;
        }

        public static BookingFileResultSearchCollectionLcc ParseBookingFilesSearchResponse(this XElement xmlResponse)
        {
            try
            {
                // Outcome depends on the number of LCCBookingFile elements found anywhere in the
                // response: exactly one sets BookingFile, more than one fills the collection and
                // leaves BookingFile null, none records the "NO NAMES FOUND" error.
                BookingFileResultSearchCollectionLcc serviceResponse = new BookingFileResultSearchCollectionLcc();
                IEnumerable<XElement> lccBookings = xmlResponse.Descendants("LCCBookingFile");
                if (lccBookings != null && lccBookings.Count() > 0)
                {
                    if (lccBookings != null && lccBookings.Count() == 0x01)
                    {
                        XElement item = lccBookings.FirstOrDefault();
                        // FirstSegmentDate must start with eight digits: four for the year, two
                        // for the month and two for the day; shorter text throws
                        // ArgumentOutOfRangeException. The passenger name is built as
                        // LastName/FirstName and is empty when either attribute is missing.
                        serviceResponse.BookingFile = new BookingFileResultSearchLcc
                        {
                            Canceled = false,
                            RecordLocator = item.Attribute("ElsavanLocator") != null ? item.Attribute("ElsavanLocator").Value : string.Empty,
                            Host = Gds.GLG,
                            NumberOfSeats = item.Attribute("NumberOfSeats") != null ? int.Parse(item.Attribute("NumberOfSeats").Value) : 0x00,
                            PassengerName = item.Attribute("FirstName") != null && item.Attribute("LastName") != null ? item.Attribute("LastName").Value + "/" + item.Attribute("FirstName").Value : string.Empty,
                            FirstSegmentDate = item.Attribute("FirstSegmentDate") != null ?
                                                     new DateTime((int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x00, 0x04))), (int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x04, 0x02))), (int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x06, 0x02)))) :
                                                     DateTime.MinValue,
                            FileAddress = string.Empty
                        };
                    }
                    else
                    {
                        // Each file is built the same way as in the single-file case; duplicates
                        // are removed below.
                        List<BookingFileResultSearchLcc> distictFiles = lccBookings.Select(item => new BookingFileResultSearchLcc
                        {
                            Canceled = false,
                            RecordLocator = item.Attribute("ElsavanLocator") != null ? item.Attribute("ElsavanLocator").Value : string.Empty,
                            Host = Gds.GLG,
                            NumberOfSeats = item.Attribute("NumberOfSeats") != null ? int.Parse(item.Attribute("NumberOfSeats").Value) : 0x00,
                            PassengerName = item.Attribute("FirstName") != null && item.Attribute("LastName") != null ? item.Attribute("LastName").Value + "/" + item.Attribute("FirstName").Value : string.Empty,
                            FirstSegmentDate = item.Attribute("FirstSegmentDate") != null ?
                                                     new DateTime(int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x00, 0x04)), int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x04, 0x02)), int.Parse(item.Attribute("FirstSegmentDate").Value.Substring(0x06, 0x02))) :
                                                     DateTime.MinValue,
                            FileAddress = string.Empty
                        }).ToList();
                        foreach (BookingFileResultSearchLcc distictFile in distictFiles)
                        {
                            // A file is kept only if no file already added has the same record
                            // locator and passenger name (case-sensitive). In the single-file case
                            // above the collection itself stays empty and only BookingFile is set.
                            if (!serviceResponse.Any(d => d.RecordLocator.Equals(distictFile.RecordLocator) && d.PassengerName.Equals(distictFile.PassengerName)))
                            {
                                serviceResponse.Add(distictFile);
                            }
                        }
                        serviceResponse.BookingFile = null;
                    }
                }
                else
                {
                    // No matching bookings: BookingFile stays null and the error list holds one
                    // entry.
                    serviceResponse.BookingFile = null;
                    serviceResponse.Errors = new System.Collections.ObjectModel.Collection<string>(new string[] { "NO NAMES FOUND" });
                }
                return serviceResponse;
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (OverflowException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static void RemoveEmptySegments(this LowCostFareResponse response)
        {
            // Drops every fare quote that has no origin-destinations and stores the remaining
            // quotes back on the response as a read-only list.
            var temp = response.FareQuotes
                    .Where(fq => fq.OriginDestinations.Count != 0)
                    .ToList();

            response.FareQuotes = temp.AsReadOnly();
        }

        public static string GetDescription<T>(this T e) where T : IConvertible
        {
            // For an enum value, returns the text of the DescriptionAttribute on its member. Any
            // other IConvertible, or a member without the attribute, returns null.
            if (e is Enum)
            {
                Type type = e.GetType();
                Array values = System.Enum.GetValues(type);

                // Each enum value is unboxed to int, so the enum's underlying type must be int or
                // the loop throws InvalidCastException.
                foreach (int val in values)
                {
                    if (val == e.ToInt32(CultureInfo.InvariantCulture))
                    {
                        var memInfo = type.GetMember(type.GetEnumName(val));
                        var descriptionAttribute = memInfo[0]
                            .GetCustomAttributes(typeof(DescriptionAttribute), false)
                            .FirstOrDefault() as DescriptionAttribute;

                        if (descriptionAttribute != null)
                        {
                            return descriptionAttribute.Description;
                        }
                    }
                }
            }

            return null;
        }

        private static string GetCurrency(List<XElement> passengersRaw)
        {
            // Takes the Currency of the first passenger only. Any exception is swallowed and
            // yields an empty string, as does an empty passenger list.
            string result = string.Empty;
            try
            {
                if (passengersRaw.Count > 0 && passengersRaw[0].Element("Currency") != null)
                {
                    result = passengersRaw[0].Element("Currency").Value;
                }
            }
            catch
            { }
            return result;
        }

        private static List<LowcostPax> GetPassengers(List<XElement> passengersRaw)
        {
            try
            {
                // Each missing element becomes an empty string, zero or DateTime.MinValue. Amounts
                // are parsed with the invariant culture, but DOB is parsed with the current
                // culture, so its accepted formats depend on the thread's culture settings.
                return passengersRaw.Select(pass => new LowcostPax
                {
                    FirstName = pass.Element("FirstName") != null ? pass.Element("FirstName").Value : string.Empty,
                    LastName = pass.Element("LastName") != null ? pass.Element("LastName").Value : string.Empty,
                    Mail = pass.Element("Mail") != null ? pass.Element("Mail").Value : string.Empty,
                    DateOfBirth = pass.Element("DOB") != null ? DateTime.Parse(pass.Element("DOB").Value) : DateTime.MinValue,
                    Number = pass.Element("PICPsgrs") != null ? int.Parse(pass.Element("PICPsgrs").Value) : 0,
                    BaseFareAmt = pass.Element("BaseFareAmt") != null ? double.Parse(pass.Element("BaseFareAmt").Value, CultureInfo.InvariantCulture) : 0,
                    TaxAmt = pass.Element("TaxAmt") != null ? double.Parse(pass.Element("TaxAmt").Value, CultureInfo.InvariantCulture) : 0,
                    TotalAmount = pass.Element("TotalAmt") != null ? double.Parse(pass.Element("TotalAmt").Value, CultureInfo.InvariantCulture) : 0,
                    Currency = pass.Element("Currency") != null ? pass.Element("Currency").Value : string.Empty,
                })
                .ToList();
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (OverflowException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private static List<LowcostSegment> GetLowCostSegments(List<XElement> segmentsRaw)
        {
            try
            {
                // All fields except FlightNum keep their raw text; FlightNum must be an integer
                // when present, or int.Parse throws.
                return segmentsRaw.Select(seg => new LowcostSegment
                {
                    AirVendor = seg.Element("AirV") != null ? seg.Element("AirV").Value : string.Empty,
                    StartDate = seg.Element("StartDt") != null ? seg.Element("StartDt").Value : string.Empty,
                    EndDate = seg.Element("EndDt") != null ? seg.Element("EndDt").Value : string.Empty,
                    StartPoint = seg.Element("StartPt") != null ? seg.Element("StartPt").Value : string.Empty,
                    EndPoint = seg.Element("EndPt") != null ? seg.Element("EndPt").Value : string.Empty,
                    StartTime = seg.Element("StartTm") != null ? seg.Element("StartTm").Value : string.Empty,
                    EndTime = seg.Element("EndTm") != null ? seg.Element("EndTm").Value : string.Empty,
                    BookingClass = seg.Element("Class") != null ? seg.Element("Class").Value : string.Empty,
                    FlightNumber = seg.Element("FlightNum") != null ? int.Parse(seg.Element("FlightNum").Value) : 0,
                    TicketLink = seg.Element("TicketLink") != null ? seg.Element("TicketLink").Value : string.Empty
                })

                .ToList();
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (OverflowException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static List<FareRemark> ParseFareRemarkAry(this XElement xml)
        {
            // Every FareRmk must contain RegSelNum, FareCabinClsSeg, FIC, DefaultSelection, Cabin,
            // PrivateFare and PFAccCode. A missing element throws NullReferenceException, and
            // DefaultSelection and PrivateFare must be "true" or "false".
            if (xml.Name != "FareRemarkAry")
            {
                throw new ArgumentException("the given xml is not a FareRemarkAry xml element");
            }

            List<string> textFareRemarkList = new List<string>();
            List<string> urlFareRemarkList = new List<string>();
            List<FareRemark> fareRemarkAry = new List<FareRemark>();

            foreach (XElement fareRemarkXml in xml.Descendants("FareRmk"))
            {
                // Fresh lists for each remark, so that remarks never share a text or URL list.
                textFareRemarkList = new List<string>();
                urlFareRemarkList = new List<string>();

                FareRemark fareRemark = new FareRemark();

                fareRemark.SegmentNumber = int.Parse(fareRemarkXml.Element("RegSelNum").Value);
                fareRemark.BookingCode = fareRemarkXml.Element("FareCabinClsSeg").Value;
                fareRemark.BookingClass = fareRemarkXml.Element("FIC").Value;
                fareRemark.DefaultSelection = bool.Parse(fareRemarkXml.Element("DefaultSelection").Value);
                fareRemark.Cabin = fareRemarkXml.Element("Cabin").Value;
                fareRemark.PrivateFareUsed = bool.Parse(fareRemarkXml.Element("PrivateFare").Value);
                fareRemark.PrivateFareAccountCode = fareRemarkXml.Element("PFAccCode").Value;

                if (fareRemarkXml.Element("FP") != null)
                {
                    // Only the exact value "Y" counts as a valid flight pass; a missing FP element
                    // means false.
                    fareRemark.FlightPassValid = fareRemarkXml.Element("FP").Value == "Y";
                }
                else
                {
                    fareRemark.FlightPassValid = false;
                }

                if (fareRemarkXml.Element("FPNum") != null)
                {
                    fareRemark.FlightPassId = fareRemarkXml.Element("FPNum").Value;
                }
                else
                {
                    fareRemark.FlightPassId = string.Empty;
                }

                foreach (XElement txtElement in fareRemarkXml.Descendants("Text"))
                {
                    textFareRemarkList.Add(txtElement.Value);
                }

                // TextAry and URLAry are assigned only when at least one entry was found, so a
                // remark without Text or URL children keeps the FareRemark default for that
                // property.
                if (textFareRemarkList.Count > 0)
                {
                    fareRemark.TextAry = textFareRemarkList;
                }

                foreach (XElement txtElement in fareRemarkXml.Descendants("URL"))
                {
                    urlFareRemarkList.Add(txtElement.Value);
                }

                if (urlFareRemarkList.Count > 0)
                {
                    fareRemark.URLAry = urlFareRemarkList;
                }

                fareRemarkAry.Add(fareRemark);
            }

            return fareRemarkAry;
        }

        public static List<Airfare> ParseAltGenQuoteDetailsContainer(this XmlNode xml, List<Person> passengers, Airfare fare)
        {
            // Builds one Airfare for each alternative quote: amounts come from the alternative,
            // while descriptive fields and passengers come from the base fare.
            if (xml.Name != "AltGenQuoteDetails")
            {
                throw new ArgumentException("the given xml is not a AltGenQuoteDetails xml element");
            }

            List<Airfare> fareList = new List<Airfare>();

            // The path is relative to this node, so only GenQuoteDetails elements inside direct
            // Alt children are used.
            foreach (XmlNode node in xml.SelectNodes("Alt/GenQuoteDetails"))
            {
                var auxFareList = new Airfare();
                // Used only as a scratch fare to receive the parsed amounts and taxes, which are
                // copied into newFare below.
                GeneralHelper.ParseFareQuoteInfo(auxFareList, node, passengers);

                // A passenger matches when it has the fare's passenger type, or when it is typed
                // PassengerTypeCode and its specific code equals DeterminePtc for the fare.
                // DeterminePtc upper-cases while Equals is case-sensitive, so a code stored as
                // "yth" does not match a fare code "YTH".
                List<Person> newpassengerList = passengers.Where(p => p.PassengerType == fare.PassengerType || (!string.IsNullOrEmpty(p.SpecificPassengerTypeCode) && p.PassengerType == PassengerType.PassengerTypeCode && p.SpecificPassengerTypeCode.Equals(fare.DeterminePtc()))).ToList();

                // NumberOfPassengers is the size of the filtered list, not the count from the base
                // fare. The extra data container is built from the alternative node with the full
                // passenger list.
                var newFare = new Airfare
                {
                    BaseAmount = auxFareList.BaseAmount,
                    BaseAmountCurrency = auxFareList.BaseAmountCurrency,
                    BaseAmountDecimalPlaces = auxFareList.BaseAmountDecimalPlaces,
                    Category35FareQuoted = auxFareList.Category35FareQuoted,
                    EquivalentAmount = auxFareList.EquivalentAmount,
                    EquivalentAmountCurrency = auxFareList.EquivalentAmountCurrency,
                    EquivalentAmountDecimalPlaces = auxFareList.EquivalentAmountDecimalPlaces,
                    FareConstruction = fare.FareConstruction,
                    FareComponents = fare.FareComponents,
                    ExtraDataContainer = ExtraDataContainerParserHelper.ExternalHelperAggregator(node, passengers, fare),
                    Information = fare.Information,
                    NumberOfPassengers = newpassengerList.Count,
                    PassengerType = fare.PassengerType,
                    PassengerList = newpassengerList,
                    RequestedSpecificPassengerTypeCode = fare.RequestedSpecificPassengerTypeCode,
                    SpecificPassengerTypeCode = fare.SpecificPassengerTypeCode,
                    TotalAmount = auxFareList.TotalAmount,
                    TotalAmountCurrency = auxFareList.TotalAmountCurrency,
                    TotalAmountDecimalPlaces = auxFareList.TotalAmountDecimalPlaces
                };
                // Taxes are moved through AddTax instead of being assigned in the initializer.
                foreach (var tax in auxFareList.Taxes)
                {
                    newFare.AddTax(tax);
                }

                fareList.Add(newFare);
            }

            return fareList;
        }

        /// <summary>
        /// Builds one LowcostBooking per Booking under each LCCBookingAry. Every booking carries
        /// the ElsavanLocator of its enclosing array.
        /// </summary>
        public static List<LowcostBooking> ParseLowcostBookingResponse(this XElement xmlResponse)
        {
            try
            {
                // Dates of issue are parsed with the invariant culture and cut to the date.
                // TotalAmount becomes text such as "123.45 EUR", and has a trailing space when no
                // passenger carries a currency. OnHoldDate is parsed with the current culture and
                // formatted with the "g" pattern (short date and short time).
                return xmlResponse.Descendants("LCCBookingAry")
                                .SelectMany(item => item.Descendants("Booking"), (item, book) => new LowcostBooking
                                {
                                    ElsavanLocator = item.Attribute("ElsavanLocator") != null ? item.Attribute("ElsavanLocator").Value : string.Empty,
                                    ProviderName = book.Attribute("ProviderName") != null ? book.Attribute("ProviderName").Value : string.Empty,
                                    ProviderLocator = book.Attribute("ProviderLocator") != null ? book.Attribute("ProviderLocator").Value : string.Empty,
                                    VendorLocator = book.Attribute("VendorLocator") != null ? book.Attribute("VendorLocator").Value : string.Empty,
                                    DateOfIssue = book.Element("DateOfIssue") != null ? DateTime.Parse(book.Element("DateOfIssue").Value, CultureInfo.InvariantCulture).Date : DateTime.MinValue,
                                    BaseFareAmt = book.Element("TotalBaseFareAmt") != null ? double.Parse(book.Element("TotalBaseFareAmt").Value, CultureInfo.InvariantCulture) : 0,
                                    TaxAmt = book.Element("TotalTaxAmt") != null ? double.Parse(book.Element("TotalTaxAmt").Value, CultureInfo.InvariantCulture) : 0,
                                    TotalAmount = book.Element("TotalAmount") != null ? book.Element("TotalAmount").Value + " " + GetCurrency(book.Descendants("Passenger").ToList()) : string.Empty,
                                    Status = book.Element("Status") != null ? book.Element("Status").Value : string.Empty,
                                    Segments = GetLowCostSegments(book.Descendants("Seg").ToList()),
                                    FulfillmentType = book.Element("FulfillmentType") != null ? book.Element("FulfillmentType").Value : string.Empty,
                                    PaymentType = book.Element("PaymentType") != null ? book.Element("PaymentType").Value : string.Empty,
                                    Passengers = GetPassengers(book.Descendants("Passenger").ToList()),
                                    OnHoldDate = book.Element("OnHoldDate") != null && !string.IsNullOrEmpty(book.Element("OnHoldDate").Value) ? DateTime.Parse(book.Element("OnHoldDate").Value).ToString("g") : string.Empty,
                                }).ToList();
            }
            catch (FormatException ex)
            {
                throw ex;
            }
            catch (OverflowException ex)
            {
                throw ex;
            }
            catch (ArgumentNullException ex)
            {
                throw ex;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Low Cost

        #region Internal Methods

        internal static string GetSpecificPassengerTypeForRail(this Person passenger)
        {
            // Adult and every type not listed below map to "ADT". A PassengerTypeCode passenger
            // uses its own code, or "ADT" when that code is empty.
            string passType = "ADT";
            switch (passenger.PassengerType)
            {
                case PassengerType.Child:
                    passType = "CNN";
                    break;
                case PassengerType.Infant:
                    passType = "INF";
                    break;
                case PassengerType.Senior:
                    passType = "SRC";
                    break;

                case PassengerType.PassengerTypeCode:
                    passType = String.IsNullOrEmpty(passenger.SpecificPassengerTypeCode) ? "ADT" : passenger.SpecificPassengerTypeCode;
                    break;
            }
            return passType;
        }

        internal static PassengerType GetPassengerTypeUsingSpecificPassengerTypeCode(this string ptc)
        {
            // Compares case-insensitively. "ADT", "CNN" and "INF" map back to their types; every
            // other code, including "SRC", maps to PassengerTypeCode. A null code throws.
            var result = PassengerType.PassengerTypeCode;
            if (ptc.Equals("ADT", StringComparison.InvariantCultureIgnoreCase))
            {
                result = PassengerType.Adult;
            }
            else if (ptc.Equals("CNN", StringComparison.InvariantCultureIgnoreCase))
            {
                result = PassengerType.Child;
            }
            else if (ptc.Equals("INF", StringComparison.InvariantCultureIgnoreCase))
            {
                result = PassengerType.Infant;
            }
            return result;
        }

        /// <summary>
        /// Format a value with two decimals using the US number format EG: 1000000 --> 1000000.00
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static string ApplyUSANumberFormat(this double amount)
        {
            // The "0.00" pattern rounds to two decimals and adds no thousands separators. Example:
            // 1234.5 gives "1234.50" whatever the current culture is.
            return string.Format(UsaNumberFormat, "{0:0.00}", amount);
        }

        #endregion

        /// <summary>
        /// useUserOverride is false, so user-changed regional settings cannot alter the separators
        /// that ApplyUSANumberFormat produces.
        /// </summary>
        private static readonly NumberFormatInfo UsaNumberFormat = new CultureInfo("en-US", false).NumberFormat;
        /// <summary>
        /// Values rise from Economy (0) to PremiumFirst (4), so comparing the numbers orders cabins
        /// from lowest to highest.
        /// </summary>
        public enum CabinPriorities
        {
            Economy = 0,
            PremiumEconomy = 1,
            Business = 2,
            First = 3,
            PremiumFirst = 4
        }
    }

}
