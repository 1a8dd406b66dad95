/*
 * Builds the XML requests sent to the Elsavan host for hotel availability, index, complete
 * availability, descriptions, advertiser records, rules and reference points, and reads each
 * answer into the travel model. Every request starts from a root node made by GeneralHelper and
 * fills one mods node. Each reader looks up its operation node anywhere in the answer, and a null
 * or empty answer gives an empty result instead of an exception. Paging runs through state the
 * caller carries between calls: the property list's MoreToken, a property's MoreRoomCode, and a
 * reference point answer's DBKey. Each of these is read by a parser and written into the next
 * request.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;
using GarrinoEnums = Fenvato.TravelData.Factory.Garrino.EnumHelper;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// The hotel requests of the Elsavan host (availability, index, complete availability,
    /// descriptions, advertiser description, rules, reference points) and the reading of their
    /// answers.
    /// </summary>
    /// <remarks>
    /// Answers read here. Availability and index: HotelAvailability (or HotelIndex)/ PropertyInfo
    /// (Vnd, PropNum, Name, Addr, Phone, Airp, Dist, DistUnit, Dir, AvailStatus, Currency,
    /// MinRate, MaxRate (both absent for a property without rates), DecPos, AAARating, Lat, Long),
    /// MoreToken, City, RefPt, ErrText/Text, and the places of an ambiguous name
    /// (SimilarNames/SmlrNameAry/SmlrName, read by the car reader's code).
    /// Complete availability: HotelCompleteAvailability/ RoomInfo (RateCode, BedType, RateDesc,
    /// Currency, Amt, DecPos, RateType (N night, T total), NumNights, Guar (G guarantee, D deposit,
    /// P prepayment: the codes of the model's HotelRoomGuarantee), TaxInd, RateChgInd),
    /// MoreRoomCode. Descriptions: HotelDescription/ Section (Header, Line) and KeywordAry/Keyword
    /// (Code, Desc), ChainBrochure, and the property's Addr1-Addr3, Phone, Fax, Airp and check-in
    /// and check-out times StartTm, EndTm (HHMM). Advertiser: HotelAdvertiserDescription/ AdvInfo.
    /// Rules: HotelRules/ RuleAry/Rule (Cat, Text), Currency, DecPos, CCAry/CC, GuarInd (the codes
    /// of Guar), CommInd.
    /// Reference points: HotelReferencePoint/ RefPtAry/RefPt (Type A/S/P/T, Name, Code),
    /// MoreInd, DBKey.
    /// The availability status and rule category codes are those the Garrino host uses too.
    /// </remarks>
    internal static class HotelHelper
    {
        #region Availability and index

        /// <summary>
        /// Pass moreToken from an earlier answer's MoreTokenText to get the next page of the same
        /// search; null or empty asks for the first page.
        /// </summary>
        internal static XmlNode CreateHotelAvailabilityRequest(HotelSearch hotelSearch, string moreToken, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelAvailability", version);
            AppendSearch(hotelSearch, request.AddNode("HotelAvailMods"), moreToken);
            return request;
        }

        /// <summary>
        /// The parameter order differs from CreateHotelAvailabilityRequest (version comes before
        /// moreToken), so callers must pass the arguments in this order.
        /// </summary>
        internal static XmlNode CreateHotelListRequest(HotelSearch hotelSearch, string version, string moreToken)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelIndex", version);
            AppendSearch(hotelSearch, request.AddNode("HotelIndexMods"), moreToken);
            return request;
        }

        /// <summary>Where, when, for whom, and the wanted chains, amenities and kinds of property.</summary>
        private static void AppendSearch(HotelSearch hotelSearch, XmlNode modsNode, string moreToken)
        {
            // Airp and RefPt are each sent only when given, so the search can be placed by airport
            // or city code, by reference point, or by both.
            if (hotelSearch.Location != null)
            {
                modsNode.AddNode("Airp", hotelSearch.Location.Code);
            }

            if (!string.IsNullOrEmpty(hotelSearch.ReferencePoint))
            {
                modsNode.AddNode("RefPt", hotelSearch.ReferencePoint);
            }

            modsNode.AddNode("StartDt", hotelSearch.CheckInDate.ToWebServiceDateString());
            modsNode.AddNode("EndDt", hotelSearch.CheckOutDate.ToWebServiceDateString());
            // The host is always asked for at least one room and one adult. A search with
            // NumberOfRooms 0 sends NumRooms 1, and NumberOfAdults 0 sends NumAdults 1. The byte
            // cast keeps Math.Max on the byte overload.
            modsNode.AddNode("NumRooms", Math.Max(1, hotelSearch.NumberOfRooms));
            modsNode.AddNode("NumAdults", Math.Max((byte)1, hotelSearch.NumberOfAdults));
            // NumChildren is left out entirely for zero children rather than sent as 0.
            if (hotelSearch.NumberOfChildren > 0)
            {
                modsNode.AddNode("NumChildren", hotelSearch.NumberOfChildren);
            }

            if (hotelSearch.DistanceSearch != null)
            {
                modsNode.AddNode("DistInd", hotelSearch.DistanceSearch.ToCode());
            }

            // Each filter becomes an array node of codes. A null or empty collection adds nothing,
            // so the host applies no filter of that kind.
            AppendCodes(modsNode, "VndAry", "Vnd", hotelSearch.Chains, c => c.Code);
            AppendCodes(modsNode, "AmenityAry", "Amenity", hotelSearch.Amenities, a => a.ToCode());
            AppendCodes(modsNode, "PropTypeAry", "PropType", hotelSearch.PropertyTypes, p => p.ToCode());
            AppendCodes(modsNode, "RateCatAry", "RateCat", hotelSearch.RateCategories, r => r);
            AppendCodes(modsNode, "TransportAry", "Transport", hotelSearch.TransportationOptions, t => t.ToCode());
            AppendCodes(modsNode, "NameAry", "Name", hotelSearch.HotelNames, n => n);
            if (hotelSearch.Currency != null)
            {
                modsNode.AddNode("Currency", hotelSearch.Currency.Code);
            }

            if (!string.IsNullOrEmpty(hotelSearch.PropertyIdentifier))
            {
                modsNode.AddNode("PropNum", hotelSearch.PropertyIdentifier);
            }

            // Sent last, after the same criteria as the first page, so the host can continue the
            // list that the token belongs to.
            if (!string.IsNullOrEmpty(moreToken))
            {
                modsNode.AddNode("MoreToken", moreToken);
            }
        }

        /// <summary>
        /// Adds the array node once the collection has any item, then one child for each item whose
        /// code is not empty. Items with an empty code are skipped. If every code is empty, an
        /// empty array node is still added.
        /// </summary>
        private static void AppendCodes<T>(XmlNode parent, string arrayName, string itemName, IEnumerable<T> items, Func<T, string> toCode)
        {
            if (items == null || !items.Any())
            {
                return;
            }

            XmlNode arrayNode = parent.AddNode(arrayName);
            foreach (T item in items)
            {
                string code = toCode(item);
                if (!string.IsNullOrEmpty(code))
                {
                    arrayNode.AddNode(itemName, code);
                }
            }
        }

        internal static HotelResponse ParseHotelAvailabilityResponse(XmlNode response, HotelSearch hotelSearch)
        {
            return ParsePropertyList(response, hotelSearch, "HotelAvailability");
        }

        internal static HotelResponse ParseHotelListResponse(XmlNode response, HotelSearch hotelSearch)
        {
            return ParsePropertyList(response, hotelSearch, "HotelIndex");
        }

        /// <summary>
        /// ErrorMessages and Places are filled before the list node is looked up, so an answer that
        /// holds only errors or a set of similar names still returns them. The property list is
        /// then left empty.
        /// </summary>
        private static HotelResponse ParsePropertyList(XmlNode response, HotelSearch hotelSearch, string nodeName)
        {
            var hotelResponse = new HotelResponse
            {
                ErrorMessages = ErrorTexts(response).AsReadOnly(),
                Places = (response == null ? new List<Place>() : CarHelper.ParseSimilarNames(response)).AsReadOnly()
            };
            // The leading "//" finds the operation node at any depth of the answer, whatever wraps
            // it.
            XmlNode listNode = response == null ? null : response.SelectSingleNode("//" + nodeName);
            if (listNode == null)
            {
                return hotelResponse;
            }

            hotelResponse.City = listNode.ToString("City");
            hotelResponse.ReferencePoint = listNode.ToString("RefPt");
            hotelResponse.MoreTokenText = listNode.ToString("MoreToken");
            // More results are flagged only by a non-empty MoreToken. That token is the text a
            // caller passes back to the request builders for the next page.
            hotelResponse.AdditionalResultsAvailable = !string.IsNullOrEmpty(hotelResponse.MoreTokenText);
            hotelResponse.InsideAvailabilityResponse = listNode.ToString("InsideAvailInd") == "Y";
            hotelResponse.AdvertisingHeadlines = listNode.SelectSingleNode("HeadLineAd").ParseAdvertisingHeadlines();

            foreach (XmlNode propertyNode in listNode.SelectNodes("PropertyInfo"))
            {
                HotelProperty property = ParseProperty(propertyNode, hotelSearch);
                hotelResponse.PropertyList.Add(property);
                // The answer's unit is taken from the first property that has a known one. For
                // example, if the first property has no DistUnit and the second has "KM", the
                // response takes the second property's unit, and later properties do not change
                // it.
                if (hotelResponse.DistanceUnit == DistanceUnit.Unknown)
                {
                    hotelResponse.DistanceUnit = property.DistanceUnit;
                }
            }

            return hotelResponse;
        }

        /// <summary>
        /// The property's stay dates and party size come from the search and not from the answer.
        /// Later room and rules requests read the dates back from the property.
        /// </summary>
        private static HotelProperty ParseProperty(XmlNode propertyNode, HotelSearch hotelSearch)
        {
            // The answer has a single name, so it fills both LongName and ShortName.
            var property = new HotelProperty(propertyNode.ToString("PropNum"), hotelSearch.CheckInDate, hotelSearch.CheckOutDate)
            {
                Vendor = new HotelVendor(propertyNode.ToString("Vnd")),
                LongName = propertyNode.ToString("Name"),
                ShortName = propertyNode.ToString("Name"),
                Address = propertyNode.ToString("Addr"),
                PhoneNumber = propertyNode.ToString("Phone"),
                NumberOfAdults = hotelSearch.NumberOfAdults,
                Availability = GarrinoEnums.ConvertToHotelAvailabilityType(propertyNode.ToString("AvailStatus")),
                DistanceUnit = propertyNode.ToString("DistUnit").ConvertToDistanceUnit(),
                Direction = propertyNode.ToString("Dir").ConvertToCompassDirection()
            };

            if (!string.IsNullOrEmpty(propertyNode.ToString("Airp")))
            {
                property.Location = new IataLocation(propertyNode.ToString("Airp"), LocationType.AirportOrCityAirportPreferred);
            }

            // Dist, Lat and Long are parsed with the invariant culture, so a decimal point reads
            // the same on every machine. A missing or unreadable value leaves the property's field
            // as it was constructed.
            decimal distance;
            if (decimal.TryParse(propertyNode.ToString("Dist"), NumberStyles.Number, CultureInfo.InvariantCulture, out distance))
            {
                property.Distance = distance;
            }

            if (!string.IsNullOrEmpty(propertyNode.ToString("Currency")))
            {
                property.Currency = new Currency(propertyNode.ToString("Currency"));
            }

            // A property without rates has no MinRate and MaxRate. It reads as 0 here, so 0 stands
            // for "no rate" as well as a zero rate. Both values are read with the node's DecPos.
            property.MinimumRate = propertyNode.ToDoubleOrNull("MinRate", "DecPos") ?? 0;
            property.MaximumRate = propertyNode.ToDoubleOrNull("MaxRate", "DecPos") ?? 0;
            property.AaaRating = propertyNode.ToInt("AAARating");
            double coordinate;
            if (double.TryParse(propertyNode.ToString("Lat"), NumberStyles.Float, CultureInfo.InvariantCulture, out coordinate))
            {
                property.Latitude = coordinate;
            }

            if (double.TryParse(propertyNode.ToString("Long"), NumberStyles.Float, CultureInfo.InvariantCulture, out coordinate))
            {
                property.Longitude = coordinate;
            }

            return property;
        }

        #endregion

        #region Rooms

        /// <summary>
        /// Asks for every room and rate of one property. The vendor and property number from the
        /// availability answer identify it to the host.
        /// </summary>
        internal static XmlNode CreateHotelCompleteAvailabilityRequest(HotelSearch hotelSearch, HotelProperty hotelProperty, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelCompleteAvailability", version);
            XmlNode modsNode = request.AddNode("HotelCompleteAvailMods");
            // A property with no vendor still sends an empty Vnd node.
            modsNode.AddNode("Vnd", hotelProperty.Vendor != null ? hotelProperty.Vendor.Code : string.Empty);
            modsNode.AddNode("PropNum", hotelProperty.PropertyIdentifier);
            modsNode.AddNode("StartDt", hotelProperty.CheckInDate.ToWebServiceDateString());
            modsNode.AddNode("EndDt", hotelProperty.CheckOutDate.ToWebServiceDateString());
            modsNode.AddNode("NumRooms", Math.Max(1, hotelSearch.NumberOfRooms));
            modsNode.AddNode("NumAdults", Math.Max((byte)1, hotelSearch.NumberOfAdults));
            AppendCodes(modsNode, "RoomTypeAry", "RoomType", hotelSearch.RoomTypes, r => r.ToCode());
            AppendCodes(modsNode, "BedTypeAry", "BedType", hotelSearch.BedTypes, b => b.ToCode());
            AppendCodes(modsNode, "RateCatAry", "RateCat", hotelSearch.RateCategories, r => r);
            if (!string.IsNullOrEmpty(hotelSearch.CorporateDiscountNumber))
            {
                modsNode.AddNode("CorpDiscNum", hotelSearch.CorporateDiscountNumber);
            }

            // MoreToken is sent only after a previous ParseHotelRoomAvailabilityResponse left
            // MoreRatesAvailable set with a room code, so the first call for a property always
            // asks for the first page.
            if (hotelProperty.MoreRoomRatesAvailable && !string.IsNullOrEmpty(hotelProperty.MoreRoomCode))
            {
                modsNode.AddNode("MoreToken", hotelProperty.MoreRoomCode);
            }

            return request;
        }

        /// <summary>Adds the rooms of the answer to the property (after any it already has).</summary>
        internal static void ParseHotelRoomAvailabilityResponse(XmlNode response, HotelProperty hotelProperty)
        {
            // Each answer replaces the property's error list. The error list does not build up
            // across pages, unlike the rooms.
            hotelProperty.ErrorMessages = ErrorTexts(response);
            XmlNode availabilityNode = response == null ? null : response.SelectSingleNode("//HotelCompleteAvailability");
            if (availabilityNode == null)
            {
                // Clearing the flag here stops the next complete availability request from sending
                // a stale MoreToken when the answer holds no room data.
                hotelProperty.MoreRoomRatesAvailable = false;
                return;
            }

            foreach (XmlNode roomNode in availabilityNode.SelectNodes("RoomInfo"))
            {
                // DecPos is read once per room, and the same value is used for that room's Amt.
                int decimals = roomNode.ToInt("DecPos");
                var pricing = new HotelRoomPricing
                {
                    Amount = roomNode.ToDouble("Amt", decimals),
                    Currency = string.IsNullOrEmpty(roomNode.ToString("Currency")) ? hotelProperty.Currency : new Currency(roomNode.ToString("Currency")),
                    RateType = roomNode.ToString("RateType") == "T" ? HotelRateType.ApproximateTotalExcludingTaxes : HotelRateType.PerNight,
                    NumberOfNights = roomNode.ToInt("NumNights")
                };
                var room = new HotelRoom(hotelProperty)
                {
                    RateCode = roomNode.ToString("RateCode"),
                    BedType = roomNode.ToString("BedType"),
                    RateDescription = roomNode.SelectNodes("RateDesc").Cast<XmlNode>().Select(n => n.InnerText.Trim()).ToList().AsReadOnly(),
                    Pricing = new List<HotelRoomPricing> { pricing }.AsReadOnly(),
                    TaxesIncluded = roomNode.ToString("TaxInd") == "Y",
                    RateChangesDuringStay = roomNode.ToString("RateChgInd") == "Y",
                    StatusCode = roomNode.ToString("Status"),
                    Guarantee = EnumHelper.ConvertToHotelRoomGuarantee(roomNode.ToString("Guar"))
                };
                hotelProperty.RoomList.Add(room);
            }

            // Read after the rooms are added. The next request sends it back as MoreToken, and
            // those rooms are appended to the ones already in the list.
            hotelProperty.MoreRoomCode = availabilityNode.ToString("MoreRoomCode");
            hotelProperty.MoreRoomRatesAvailable = !string.IsNullOrEmpty(hotelProperty.MoreRoomCode);
        }

        #endregion

        #region Descriptions

        /// <summary>
        /// The description of a property: its sections (or, with <paramref name="keywordsOnly"/>,
        /// the list of its keywords), limited to up to three keywords when given.
        /// </summary>
        internal static XmlNode CreateHotelDescriptionRequest(string propertyIdentifier, DateTime checkInDate, bool keywordsOnly, string version,
            string keyword1, string keyword2, string keyword3, string chainCode)
        {
            // The chain is sent only when known. The property number and the check-in date are
            // always sent.
            XmlNode request = GeneralHelper.CreateRootNode("HotelDescription", version);
            XmlNode modsNode = request.AddNode("HotelDescMods");
            if (!string.IsNullOrEmpty(chainCode))
            {
                modsNode.AddNode("Vnd", chainCode);
            }

            modsNode.AddNode("PropNum", propertyIdentifier);
            modsNode.AddNode("StartDt", checkInDate.ToWebServiceDateString());
            modsNode.AddNode("KeywordListInd", keywordsOnly ? "Y" : "N");
            // Null and empty keywords are dropped, so passing "A", null and "C" sends two Keyword
            // nodes, A then C.
            foreach (string keyword in new[] { keyword1, keyword2, keyword3 }.Where(k => !string.IsNullOrEmpty(k)))
            {
                modsNode.AddNode("Keyword", keyword);
            }

            return request;
        }

        /// <summary>
        /// Each Section becomes one Description with its Header and its Line texts in order. A null
        /// answer, or one without sections, gives an empty list.
        /// </summary>
        internal static List<Description> ParseHotelDescriptionResponse(XmlNode response)
        {
            var descriptions = new List<Description>();
            if (response == null)
            {
                return descriptions;
            }

            foreach (XmlNode sectionNode in response.SelectNodes("//HotelDescription/Section"))
            {
                var description = new Description { Header = sectionNode.ToString("Header") };
                // Lines are trimmed only at the end, so any leading spaces the host uses for
                // layout are kept.
                description.LineList.AddRange(sectionNode.SelectNodes("Line").Cast<XmlNode>().Select(n => n.InnerText.TrimEnd()));
                descriptions.Add(description);
            }

            return descriptions;
        }

        /// <summary>
        /// Fills the given property from the keyword answer and returns it, together with the
        /// keywords and the chain brochure text. For a null answer the property is left untouched,
        /// the keyword list is empty and the brochure stays null.
        /// </summary>
        internal static HotelDescriptionResponse ParseHotelDescriptionKeywordResponse(XmlNode response, HotelProperty hotelProperty)
        {
            var keywords = new List<Keyword>();
            string brochure = null;
            if (response != null)
            {
                foreach (XmlNode keywordNode in response.SelectNodes("//HotelDescription/KeywordAry/Keyword"))
                {
                    keywords.Add(new Keyword { Code = keywordNode.ToString("Code"), Description = keywordNode.ToString("Desc") });
                }

                brochure = response.ToString("//HotelDescription/ChainBrochure");
                hotelProperty.ErrorMessages = ErrorTexts(response);
                XmlNode descriptionNode = response.SelectSingleNode("//HotelDescription");
                // AddressLines always has three entries, one for each of Addr1 to Addr3, in that
                // order, whether or not each one is present.
                hotelProperty.AddressLines = new[] { "Addr1", "Addr2", "Addr3" }.Select(n => descriptionNode.ToString(n)).ToList().AsReadOnly();
                // When the answer's Phone reads as null, the phone number already taken from the
                // availability answer is kept. Fax, by contrast, is always overwritten.
                hotelProperty.PhoneNumber = descriptionNode.ToString("Phone") ?? hotelProperty.PhoneNumber;
                hotelProperty.FaxNumber = descriptionNode.ToString("Fax");
                // StartTm and EndTm are the check-in and check-out times in HHMM form.
                hotelProperty.CheckInTime = descriptionNode.ToTimeSpan("StartTm");
                hotelProperty.CheckOutTime = descriptionNode.ToTimeSpan("EndTm");
                // The property's location is replaced only when this answer names an airport, so
                // an earlier location survives an answer without Airp.
                if (!string.IsNullOrEmpty(descriptionNode.ToString("Airp")))
                {
                    hotelProperty.Location = new IataLocation(descriptionNode.ToString("Airp"), LocationType.AirportOrCityAirportPreferred);
                }
            }

            return new HotelDescriptionResponse(hotelProperty, keywords, brochure);
        }

        /// <summary>
        /// Only the property number identifies the property for this request; no vendor or dates
        /// are sent.
        /// </summary>
        internal static XmlNode CreateHotelAdvertiserDescriptionRequest(string propertyIdentifier, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelAdvertiserDescription", version);
            request.AddNode("HotelAdvDescMods").AddNode("PropNum", propertyIdentifier);
            return request;
        }

        /// <summary>The advertiser's own record of the property; null when the answer has none.</summary>
        internal static HotelAdvertiserDescription ParseHotelAdvertiserDescription(XmlNode response)
        {
            XmlNode infoNode = response == null ? null : response.SelectSingleNode("//HotelAdvertiserDescription/AdvInfo");
            if (infoNode == null)
            {
                return null;
            }

            var description = new HotelAdvertiserDescription
            {
                StatusIndicator = infoNode.ToString("StatusInd"),
                Identifier = infoNode.ToString("PropNum"),
                Name = infoNode.ToString("Name"),
                Address1 = infoNode.ToString("Addr1"),
                Address2 = infoNode.ToString("Addr2"),
                Address3 = infoNode.ToString("Addr3"),
                AAARating = infoNode.ToString("AAARating"),
                Currency = infoNode.ToString("Currency"),
                NumberOfDecimals = infoNode.ToInt("DecPos"),
                Phone = infoNode.ToString("Phone"),
                GuestFaxNumber = infoNode.ToString("Fax"),
                AdvertiserSerialNumber = infoNode.ToString("AdvSerialNum"),
                FrequentFlyerCode = infoNode.ToString("FFCode"),
                CreditCards = infoNode.SelectNodes("CCAry/CC").Cast<XmlNode>().Select(n => n.InnerText.Trim()).ToList(),
                FeatureFacilities = infoNode.SelectNodes("FeatureAry/Feature").Cast<XmlNode>()
                    .Select(n => new Keyword { Code = n.ToString("Code"), Description = n.ToString("Desc") }).ToList()
            };
            // The low and high rates are set after the object initializer because they need the
            // NumberOfDecimals that the initializer has just read.
            description.LowRate = infoNode.ToDouble("LowRate", description.NumberOfDecimals);
            description.HighRate = infoNode.ToDouble("HighRate", description.NumberOfDecimals);
            return description;
        }

        #endregion

        #region Rules

        /// <summary>
        /// The property and its dates come from the room chosen in a complete availability answer.
        /// Only the room and adult counts come from the search, with the same floor of one as the
        /// other requests.
        /// </summary>
        internal static XmlNode CreateHotelRulesRequest(HotelSearch hotelSearch, HotelRoom hotelRoom, string version)
        {
            HotelProperty property = hotelRoom.HotelProperty;
            XmlNode request = GeneralHelper.CreateRootNode("HotelRules", version);
            XmlNode modsNode = request.AddNode("HotelRulesMods");
            modsNode.AddNode("Vnd", property.Vendor != null ? property.Vendor.Code : string.Empty);
            modsNode.AddNode("PropNum", property.PropertyIdentifier);
            modsNode.AddNode("StartDt", property.CheckInDate.ToWebServiceDateString());
            modsNode.AddNode("EndDt", property.CheckOutDate.ToWebServiceDateString());
            modsNode.AddNode("NumRooms", Math.Max(1, hotelSearch.NumberOfRooms));
            modsNode.AddNode("NumAdults", Math.Max((byte)1, hotelSearch.NumberOfAdults));
            // The room's RateCode picks which rate's rules the host returns.
            modsNode.AddNode("RateCode", hotelRoom.RateCode);
            return request;
        }

        internal static HotelRules ParseHotelRulesResponse(XmlNode response)
        {
            var rules = new HotelRules();
            XmlNode rulesNode = response == null ? null : response.SelectSingleNode("//HotelRules");
            // Without a rules node, both lists are still set to empty read-only lists, so callers
            // can enumerate them without a null check. All other fields keep the defaults of
            // HotelRules.
            if (rulesNode == null)
            {
                rules.TextRules = new List<HotelTextRule>().AsReadOnly();
                rules.ValidCreditCards = new List<CreditCardIssuer>().AsReadOnly();
                return rules;
            }

            // Rule categories are read with the Garrino converter, because the category codes are
            // shared between the hosts.
            rules.TextRules = rulesNode.SelectNodes("RuleAry/Rule").Cast<XmlNode>()
                .Select(r => new HotelTextRule { Category = GarrinoEnums.ConvertToHotelTextRulesCategory(r.ToString("Cat")), Rule = r.ToString("Text") })
                .ToList().AsReadOnly();
            rules.ValidCreditCards = rulesNode.SelectNodes("CCAry/CC").Cast<XmlNode>()
                .Select(c => CreditCardIssuerConverter.ToCreditCardIssuer(c.InnerText.Trim())).ToList().AsReadOnly();
            // CurrencyInfo, Guarantee and Commission are set only when their codes are present. An
            // absent code leaves each field as HotelRules initialises it, rather than marking it
            // as "no" or a default value.
            if (!string.IsNullOrEmpty(rulesNode.ToString("Currency")))
            {
                rules.CurrencyInfo = new HotelCurrencyInfo { Currency = new Currency(rulesNode.ToString("Currency")), DecimalPosition = rulesNode.ToInt("DecPos") };
            }

            if (!string.IsNullOrEmpty(rulesNode.ToString("GuarInd")))
            {
                rules.Guarantee = EnumHelper.ConvertToHotelRoomGuarantee(rulesNode.ToString("GuarInd"));
            }

            if (!string.IsNullOrEmpty(rulesNode.ToString("CommInd")))
            {
                rules.Commission = rulesNode.ToString("CommInd") == "Y";
            }

            rules.RateCategory = rulesNode.ToString("RateCat");
            rules.InsideAvailabilityResponse = rulesNode.ToString("InsideAvailInd") == "Y";
            return rules;
        }

        #endregion

        #region Reference points

        /// <summary>
        /// Asks for the first page of reference points at an airport or city code. The answer's
        /// DBKey is needed to ask for the following pages.
        /// </summary>
        internal static XmlNode CreateReferencePointRequest(IataLocation location, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelReferencePoint", version);
            request.AddNode("HotelRefPtMods").AddNode("Airp", location.Code);
            return request;
        }

        /// <summary>The next page of the reference points of the earlier answer's location.</summary>
        internal static XmlNode CreateReferencePointRequest(HotelReferencePointResponse referencePointResponse, string version)
        {
            XmlNode request = GeneralHelper.CreateRootNode("HotelReferencePoint", version);
            XmlNode modsNode = request.AddNode("HotelRefPtMods");
            // The next page is found from the earlier answer's Location and DatabaseKey. This only
            // works if ParseReferencePointResponse was given the same location.
            modsNode.AddNode("Airp", referencePointResponse.Location.Code);
            modsNode.AddNode("DBKey", referencePointResponse.DatabaseKey);
            return request;
        }

        /// <summary>
        /// The location is passed in rather than read from the answer, and it is stored on the
        /// response so that the next page request can send it again.
        /// </summary>
        internal static HotelReferencePointResponse ParseReferencePointResponse(XmlNode response, IataLocation location)
        {
            var referencePoints = new List<HotelReferencePoint>();
            var pointResponse = new HotelReferencePointResponse { Location = location };
            XmlNode pointsNode = response == null ? null : response.SelectSingleNode("//HotelReferencePoint");
            if (pointsNode != null)
            {
                foreach (XmlNode pointNode in pointsNode.SelectNodes("RefPtAry/RefPt"))
                {
                    referencePoints.Add(new HotelReferencePoint
                    {
                        Name = pointNode.ToString("Name"),
                        Code = pointNode.ToString("Code"),
                        ReferencePointType = ToReferencePointType(pointNode.ToString("Type"))
                    });
                }

                // Only "Y" means more pages exist. DBKey is stored even when MoreInd is not "Y".
                pointResponse.MoreReferencePointsAvailable = pointsNode.ToString("MoreInd") == "Y";
                pointResponse.DatabaseKey = pointsNode.ToInt("DBKey");
            }

            pointResponse.ReferencePoints = referencePoints.AsReadOnly();
            return pointResponse;
        }

        /// <summary>
        /// Maps the one-letter type code. Any other code, including empty, becomes Unknown; for
        /// example, "X" gives Unknown.
        /// </summary>
        private static HotelReferencePointType ToReferencePointType(string code)
        {
            switch (code)
            {
                case "A": return HotelReferencePointType.Attraction;
                case "S": return HotelReferencePointType.SuburbanCity;
                case "P": return HotelReferencePointType.Port;
                case "T": return HotelReferencePointType.TrainStation;
                default: return HotelReferencePointType.Unknown;
            }
        }

        #endregion

        /// <summary>
        /// Collects every ErrText/Text anywhere in the answer, trimmed, in document order. A null
        /// answer gives an empty list, never null.
        /// </summary>
        private static List<string> ErrorTexts(XmlNode response)
        {
            return response == null
                ? new List<string>()
                : response.SelectNodes("//ErrText/Text").Cast<XmlNode>().Select(n => n.InnerText.Trim()).ToList();
        }
    }
}
