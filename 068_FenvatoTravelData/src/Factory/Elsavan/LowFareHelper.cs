#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Domain.Air;
using Fenvato.TravelData.Domain.Common;
using Fenvato.TravelData.Domain.Enumerations;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Properties;
using Fenvato.TravelData.Search;


#endregion

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Contains the routines used to build low fare and fare quote requests and to parse their responses.
    /// It performs some analysis and consolidation of the information received from Elsavan application calls.
    /// </summary>
    internal static class LowFareHelper
    {
        /// <summary>
        /// Root element name of the class specific quote built by
        /// CreateLowestItineraryFareByClassRequest, which, unlike the other quote builders, takes
        /// no version argument and pairs this name with the fixed version below.
        /// </summary>
        private const string RootNodeFareQuoteClassSpecificTrans = "FareQuoteClassSpecific";

        /// <summary>
        /// Fixed version string sent with RootNodeFareQuoteClassSpecificTrans; the other quote
        /// builders get their version from the caller.
        /// </summary>
        private const string RootNodeFareQuoteClassSpecificTransVersion = "26";

        /// <summary>
        /// The economy class code
        /// </summary>
        private const string EconomyClassCode = "Y";

        /// <summary>
        /// The economy premium class code
        /// </summary>
        private const string EconomyPremiumClassCode = "W";

        /// <summary>
        /// The business class code
        /// </summary>
        private const string BusinessClassCode = "C";

        /// <summary>
        /// The first class code
        /// </summary>
        private const string FirstClassCode = "F";

        /// <summary>
        /// The premium first class code
        /// </summary>
        private const string PremiumFirstClassCode = "P";

        /// <summary>
        /// Creates the low fare search (booking) request XML segment for the given search
        /// </summary>
        /// <param name="rootNode">Parent node under which the low fare request should be added</param>
        /// <param name="lowCostFareSearch">Search criteria</param>
        internal static void CreateLowFareRequest(XmlNode rootNode, LowCostFareSearch lowCostFareSearch)
        {
            // Criteria are validated before anything is appended under rootNode.
            lowCostFareSearch.ValidateSearchParameters();

            // SearchType chooses which fare sources are inhibited: H adds InhibitLCC true, L adds
            // InhibitHost true, and B writes both flags as false. The comparison is ordinal and
            // case sensitive, so a lowercase h, or any other value, leaves both flags out.
            if (!string.IsNullOrEmpty(lowCostFareSearch.SearchType))
            {
                if (lowCostFareSearch.SearchType.Equals("H"))
                {
                    rootNode.AddNode("InhibitLCC", "true");
                }

                if (lowCostFareSearch.SearchType.Equals("L"))
                {
                    rootNode.AddNode("InhibitHost", "true");
                }

                if (lowCostFareSearch.SearchType.Equals("B"))
                {
                    rootNode.AddNode("InhibitLCC", "false");
                    rootNode.AddNode("InhibitHost", "false");
                }
            }

            // Each routing leg gets its own AirAvailMods block holding the availability request,
            // the SCC data node and, when a connection limit is set, a ShopModifiers block. Each
            // leg is validated on its own before its nodes are written.
            foreach (AirAvailabilitySearch search in lowCostFareSearch.Routing)
            {
                search.ValidateSearchParameters(true);

                XmlNode availNode = rootNode.AddNode("AirAvailMods");

                AvailabilityHelper.AddAvailabilityRequest(search, availNode, lowCostFareSearch.IgnoreSeatAvailability);

                GeneralHelper.AddSccDataNode(lowCostFareSearch, availNode);

                // ShopModifiers is written only if at least one connection limit is set. Once it
                // is written, all three children are always present, and each is empty when its
                // own limit is unset. Times are zero padded to four digits with invariant
                // formatting, so a RestrictConnectionTime of 90 is sent as 0090.
                if (lowCostFareSearch.RestrictConnectionTime.HasValue ||
                    (lowCostFareSearch.RestrictOvernightConnectionTime.HasValue) ||
                    lowCostFareSearch.RestrictMultipleAirportConnections)
                {
                    var shopModifiers = availNode.AddNode("ShopModifiers");

                    if (lowCostFareSearch.RestrictOvernightConnectionTime.HasValue)
                    {
                        shopModifiers.AddNode("RestrictOvernightItins", lowCostFareSearch.RestrictOvernightConnectionTime.Value.ToString("0000", NumberFormatInfo.InvariantInfo));
                    }
                    else
                    {
                        shopModifiers.AddNode("RestrictOvernightItins");
                    }

                    if (lowCostFareSearch.RestrictConnectionTime.HasValue)
                    {
                        shopModifiers.AddNode("RestrictMaxConnTime", lowCostFareSearch.RestrictConnectionTime.Value.ToString("0000", NumberFormatInfo.InvariantInfo));
                    }
                    else
                    {
                        shopModifiers.AddNode("RestrictMaxConnTime");
                    }

                    // A multi-airport connection restriction is sent as Y; otherwise the element
                    // is written empty.
                    if (lowCostFareSearch.RestrictMultipleAirportConnections)
                    {
                        shopModifiers.AddNode("RestrictMultiAirpConn", "Y");
                    }
                    else
                    {
                        shopModifiers.AddNode("RestrictMultiAirpConn");
                    }
                }
            }

            // SuperBBMods holds every fare-level modifier of the search. Its children are appended
            // in this order when present: class preference, passenger types, general fare
            // preferences, private fares, quote info, plating carrier, tax exemptions and the two
            // Optimize blocks.
            XmlNode sbbModifiers = rootNode.AddNode("SuperBBMods");

            // A search-wide preferred class wins over per-sector preferences and produces one
            // ODPair with ODNum 00. Per-sector preferences are used only when no global class is
            // set.
            if (lowCostFareSearch.PreferredClassOfService != ClassOfService.Unknown)
            {
                XmlNode classPreference = sbbModifiers.AddNode("ClassPreference");
                XmlNode oDPairAry = classPreference.AddNode("ODPairAry");
                XmlNode oDPair = oDPairAry.AddNode("ODPair");

                oDPair.AddNode("ODNum", "00");
                oDPair.AddNode("ClassPref", lowCostFareSearch.PreferredClassOfService.ToCode());
            }
            else if (lowCostFareSearch.PreferredClassOfServicePerSector.Count > 0)
            {
                // Per-sector branch: each dictionary key becomes the ODNum as an unpadded
                // invariant string, so sector 2 is written as 2, while the global branch writes
                // 00. Entries whose class is Unknown are skipped, so ODPairAry stays empty when
                // every sector is Unknown.
                XmlNode classPreference = sbbModifiers.AddNode("ClassPreference");
                XmlNode oDPairAry = classPreference.AddNode("ODPairAry");

                foreach (KeyValuePair<int, ClassOfService> preferredClass in lowCostFareSearch.PreferredClassOfServicePerSector)
                {
                    if (preferredClass.Value != ClassOfService.Unknown)
                    {
                        XmlNode oDPair = oDPairAry.AddNode("ODPair");

                        oDPair.AddNode("ODNum", preferredClass.Key.ToString(CultureInfo.InvariantCulture));
                        oDPair.AddNode("ClassPref", preferredClass.Value.ToCode());
                    }
                }
            }

            XmlNode passengerType = sbbModifiers.AddNode("PassengerType");
            XmlNode psgrArrayNode = passengerType.AddNode("PsgrAry");

            // When any passenger asks for an accompanying adult, an extra Psgr entry with all
            // three numbers 0 is placed first in the array, ahead of the real passengers. Its PTC
            // is ITX if any passenger carries one of the codes INN, ITF or ITS (case-insensitive),
            // otherwise ADT, and it is priced for that PTC only. AddPassengerType repeats the same
            // logic for the quote transactions.
            bool hasAccompanyingAdult = lowCostFareSearch.Passengers.Where(p => p.AddAccompanyingAdult).Count() > 0;

            if (hasAccompanyingAdult)
            {
                XmlNode psgrNode = psgrArrayNode.AddNode("Psgr");

                psgrNode.AddNode("PsgrNum", "0");
                psgrNode.AddNode("LNameNum", "0");
                psgrNode.AddNode("AbsNameNum", "0");

                bool isInfantPassenger = lowCostFareSearch.Passengers.Any(p => p.SpecificPassengerTypeCode != null &&
                                                                                     (p.SpecificPassengerTypeCode.Equals("INN", StringComparison.OrdinalIgnoreCase) ||
                                                                                      p.SpecificPassengerTypeCode.Equals("ITF", StringComparison.OrdinalIgnoreCase) ||
                                                                                      p.SpecificPassengerTypeCode.Equals("ITS", StringComparison.OrdinalIgnoreCase)));

                if (isInfantPassenger)
                {
                    psgrNode.AddNode("PTC", "ITX");
                }
                else
                {
                    psgrNode.AddNode("PTC", "ADT");
                }

                psgrNode.AddNode("PricePTCOnly", true);
            }

            // Real passengers follow any accompanying-adult entry; on Elsavan this call may also
            // rewrite a passenger's DiscountCode on the Person itself.
            AddPassengerRequest(lowCostFareSearch.Passengers, psgrArrayNode, lowCostFareSearch.Gds);

            // GenFarePrefs is created only when at least one restriction option is set.
            // DisallowFaresWithRestrictions overrides the other flags and writes penalty 00 plus N
            // for minimum stay, maximum stay and advance purchase. Otherwise each flag adds only
            // its own element, in the order penalty, maximum stay, minimum stay, advance purchase.
            if ((lowCostFareSearch.AllowedFarePenaltyPercentage.HasValue) ||
                (lowCostFareSearch.DisallowFaresWithRestrictions) ||
                (lowCostFareSearch.DisallowMaximumStayRestrictions) ||
                (lowCostFareSearch.DisallowMinimumStayRestrictions) ||
                (lowCostFareSearch.DisallowAdvancePurchaseRestrictions))
            {
                XmlNode genFarePrefs = sbbModifiers.AddNode("GenFarePrefs");

                if (lowCostFareSearch.DisallowFaresWithRestrictions)
                {
                    genFarePrefs.AddNode("Pen", "00");
                    genFarePrefs.AddNode(NonLocalizableResources.MINIMUM_STAY, "N");
                    genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "N");
                    genFarePrefs.AddNode(NonLocalizableResources.ADVANCE_PURCHASE, "N");
                }
                else
                {
                    if (lowCostFareSearch.AllowedFarePenaltyPercentage.HasValue)
                    {
                        // The nullable penalty is turned into text and left padded to two
                        // characters, so 5 is sent as 05 and 25 stays 25.
                        genFarePrefs.AddNode("Pen",
                            lowCostFareSearch.AllowedFarePenaltyPercentage.ToString().PadLeft(2, '0'));
                    }

                    if (lowCostFareSearch.DisallowMaximumStayRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "N");
                    }

                    if (lowCostFareSearch.DisallowMinimumStayRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MINIMUM_STAY, "N");
                    }

                    if (lowCostFareSearch.DisallowAdvancePurchaseRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.ADVANCE_PURCHASE, "N");
                    }
                }
            }

            // The private fare block is written when agency or airline private fares are
            // requested. ReqAirVPFs Y comes first, then AddPrivateFaresRequest appends one PF
            // entry with OD range 00 to 00 under PFAry.
            if ((lowCostFareSearch.IncludeAgencyPrivateFares) || (lowCostFareSearch.IncludeAirlinePrivateFares))
            {
                XmlNode privateFareInformation = sbbModifiers.AddNode("PFInfo");
                privateFareInformation.AddNode("ReqAirVPFs", "Y");
                XmlNode privateFaresArray = privateFareInformation.AddNode("PFAry");

                AddPrivateFaresRequest(lowCostFareSearch,
                                       lowCostFareSearch.PrivateFarePcc,
                                       lowCostFareSearch.PrivateFareAccountCode,
                                       lowCostFareSearch.PrivateFareContractCode,
                                       privateFaresArray);
            }

            // GenQuoteInfo is always added, even when it stays empty. Net-only fares take
            // precedence: IncludeNetFaresOnly writes Y, and A is written only when that flag is
            // off and IncludeAllFaresInclusiveNetFares is on.
            XmlNode genQuoteInfo = sbbModifiers.AddNode("GenQuoteInfo");

            if (lowCostFareSearch.Currency != null)
            {
                genQuoteInfo.AddNode("EquivCurrency", lowCostFareSearch.Currency.Code);
            }
            if (lowCostFareSearch.IncludeNetFaresOnly || lowCostFareSearch.IncludeAllFaresInclusiveNetFares)
            {
                if (lowCostFareSearch.IncludeNetFaresOnly)
                {
                    genQuoteInfo.AddNode("NetFaresOnly", "Y");
                }
                else if(lowCostFareSearch.IncludeAllFaresInclusiveNetFares)
                {
                    genQuoteInfo.AddNode("NetFaresOnly", "A");
                }
            }

            // Same plating carrier element as AddPlatingCarrier writes for the quote transactions,
            // placed here under SuperBBMods.
            if (lowCostFareSearch.PlatingCarrier != null)
            {
                var carrierModifier = sbbModifiers.AddNode("PlatingAirVMods");

                carrierModifier.AddNode("PlatingAirV", lowCostFareSearch.PlatingCarrier.Code);
            }

            // The node passed here is SuperBBMods, not StorePriceMods, so the Apollo-only
            // TaxExemptMod element is never added for this request.
            AddTaxExemptions(sbbModifiers, lowCostFareSearch);

            // Two Optimize blocks are always appended. The first has RecType 1001 with one KlrID,
            // and the second has RecType 1425 with eleven KlrIDs. The values are sent as literals.
            XmlNode optimize = sbbModifiers.AddNode("Optimize");
            optimize.AddNode("RecType", "1001");
            XmlNode keyNode = optimize.AddNode("KlrIDAry");
            keyNode.AddNode("KlrID", "AAFI");

            //Attempt to optimize based on quote number.
            optimize = sbbModifiers.AddNode("Optimize");
            optimize.AddNode("RecType", "1425");
            keyNode = optimize.AddNode("KlrIDAry");
            keyNode.AddNode("KlrID", "EROR");
            keyNode.AddNode("KlrID", "GFEQ");
            keyNode.AddNode("KlrID", "GFGQ");
            keyNode.AddNode("KlrID", "GFPI");
            keyNode.AddNode("KlrID", "GFXI");
            keyNode.AddNode("KlrID", "GFSR");
            keyNode.AddNode("KlrID", "GFRI");
            keyNode.AddNode("KlrID", "GFFC");
            keyNode.AddNode("KlrID", "GFMM");
            keyNode.AddNode("KlrID", "GFOM");
            keyNode.AddNode("KlrID", "GFPX");
        }

        /// <summary>
        /// Creates the low fare itinerary fare quote request XML segment for the given search
        /// </summary>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">list of segments</param>
        /// <param name="preferredClass">Class of service</param>
        /// <param name="version">rootNode version</param>
        /// <returns>FareQuoteFlightSpecificInt root node</returns>
        internal static XmlNode CreateLowestItineraryFareRequest(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass, string version)
        {
            // Flight specific quote: the root is FareQuoteFlightSpecificInt with the caller's
            // version, and every modifier goes under FlightSpecificBestBuyMods in the order of the
            // calls below.
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("FareQuoteFlightSpecificInt", version);
            XmlNode flightSpecificBestBuyMods = rootNode.AddNode("FlightSpecificBestBuyMods");

            AddPassengerType(flightSpecificBestBuyMods, searchCriteria);
            AddGeneralFarePreferences(flightSpecificBestBuyMods, searchCriteria);
            AddPlatingCarrier(flightSpecificBestBuyMods, searchCriteria);
            AddGenericQuoteInfo(flightSpecificBestBuyMods, searchCriteria);
            // AddSegmentSelection looks for a FlightSpecificBestBuyMods child of its parent's
            // parent. flightSpecificBestBuyMods is already attached to rootNode, so the check is
            // true here: the request is treated like a dollar saver, and fare basis codes do not
            // switch FareType to B.
            AddSegmentSelection(flightSpecificBestBuyMods, searchCriteria, segments);
            // SegInfo lists each segment with its class preference, flight details, booked class
            // and connection flag. A preferredClass of Unknown or AsBooked falls back to the
            // per-sector class of a LowCostFareSearch.
            AddSegmentInfo(flightSpecificBestBuyMods, searchCriteria, segments, preferredClass);
            AddBrandedBagModifier(flightSpecificBestBuyMods, searchCriteria);
            // ClassPreference is added on top of the per-segment ClassPref in SegInfo. Unknown
            // adds nothing, and Upper adds a First pair and a Business pair.
            AddClassPreference(flightSpecificBestBuyMods, preferredClass);
            AddTaxExemptions(flightSpecificBestBuyMods, searchCriteria);
            // OB fees here use the default eight-digit card prefix, unlike the standard and dollar
            // saver builders.
            AddOBFees(flightSpecificBestBuyMods, searchCriteria, searchCriteria.Gds);
            GeneralHelper.AddSccDataNode(searchCriteria, flightSpecificBestBuyMods);

            return rootNode;
        }

        /// <summary>
        /// Check if the incoming segment has any connections
        /// </summary>
        /// <param name="segments">Segments to check</param>
        /// <param name="segment">Segment to check against</param>
        /// <returns>boolean value</returns>
        internal static bool IsFlightConnected(Collection<AirSegment> segments, AirSegment segment)
        {
            // Finds the segment that directly follows segment in collection order. SkipWhile drops
            // everything before the first element equal to segment, and Skip(1) drops segment
            // itself. If segment is last, or not in the collection, nextSegment is null.
            AirSegment nextSegment = segments.SkipWhile(x => !x.Equals(segment)).Skip(1).FirstOrDefault();

            // All three conditions must hold: the segment has Connection set, it names a
            // ConnectingToSegment, and that target equals the next segment in list order. For A,
            // B, C where A names C as its connection, A is not reported as connected, because B
            // comes next.
            return nextSegment != null && segment.Connection && segment.ConnectingToSegment != null && segment.ConnectingToSegment.Equals(nextSegment);
        }

        /// <summary>
        /// Creates the low fare itinerary by class quote request XML segment for the given search
        /// </summary>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segments</param>
        /// <param name="preferredClass">Class of service</param>
        /// <returns>FareQuoteClassSpecific root node</returns>
        internal static XmlNode CreateLowestItineraryFareByClassRequest(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            // Uses the same helper sequence as the flight specific request, without the branded
            // bag, class preference, OB fee and SCC nodes. The root name and version come from the
            // class constants instead of a parameter.
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode(RootNodeFareQuoteClassSpecificTrans, RootNodeFareQuoteClassSpecificTransVersion);
            XmlNode classSpecificMods = rootNode.AddNode("ClassSpecificMods");

            AddPassengerType(classSpecificMods, searchCriteria);
            AddGeneralFarePreferences(classSpecificMods, searchCriteria);
            AddPlatingCarrier(classSpecificMods, searchCriteria);
            AddGenericQuoteInfo(classSpecificMods, searchCriteria);
            // ClassSpecificMods is not one of the dollar saver parent names, so segments that
            // carry a fare basis get FareType B and a FIC element here.
            AddSegmentSelection(classSpecificMods, searchCriteria, segments);
            AddSegmentInfo(classSpecificMods, searchCriteria, segments, preferredClass);
            AddTaxExemptions(classSpecificMods, searchCriteria);

            return rootNode;
        }

        /// <summary>
        /// Create the FareQuoteStandard transaction
        /// </summary>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segments</param>
        /// <param name="version">rootNode version</param>
        /// <returns>FareQuoteStandardInt root node</returns>
        internal static XmlNode CreateFareQuoteStandardRequest(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, string version)
        {
            // Standard quote: modifiers go under FareQuoteMods in the order of the calls below.
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("FareQuoteStandardInt", version);
            XmlNode fareQuoteMods = rootNode.AddNode("FareQuoteMods");

            AddPassengerType(fareQuoteMods, searchCriteria);
            AddGeneralFarePreferences(fareQuoteMods, searchCriteria);
            // Only the standard quote adds the controlling carrier override (CtrlAirVMods), and it
            // comes before the plating carrier.
            AddOverrideWithCarrier(fareQuoteMods, searchCriteria);
            AddPlatingCarrier(fareQuoteMods, searchCriteria);
            AddGenericQuoteInfo(fareQuoteMods, searchCriteria);
            // FareQuoteMods is not one of the dollar saver parent names, so segments with a fare
            // basis get FareType B and a FIC element.
            AddSegmentSelection(fareQuoteMods, searchCriteria, segments);
            AddTaxExemptions(fareQuoteMods, searchCriteria);
            // Branded fare info follows the tax exemptions, so BrandModifier comes after them
            // among the FareQuoteMods children.
            AddBrandedFareInfo(fareQuoteMods, searchCriteria);

            // To accommodate card number of length 6
            _minimumCardDigitNeededForFOPFees = 6;
            // AddOBFees reads the static prefix length, which is lowered just for this call and
            // set back to the default 8 on the next line. With a 12-digit card, BINNum carries its
            // first 6 digits here and its first 8 in the other builders.
            AddOBFees(fareQuoteMods, searchCriteria, searchCriteria.Gds);
            _minimumCardDigitNeededForFOPFees = 8;

            return rootNode;
        }

        /// <summary>
        /// Create the FareQuoteDollarSaver transaction XML
        /// </summary>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segments</param>
        /// <param name="preferredClass">Class of service</param>
        /// <param name="version">rootNode version</param>
        /// <returns>FareQuoteDollarSaverInt node</returns>
        internal static XmlNode CreateFareQuoteDollarSaverRequest(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass, string version)
        {
            // Dollar saver quote: it sends ClassPreference instead of the SegInfo block used by
            // the class and flight specific requests, and it adds the SCC data last.
            searchCriteria.ValidateSearchParameters();

            XmlNode rootNode = GeneralHelper.CreateRootNode("FareQuoteDollarSaverInt", version);
            XmlNode dollarSaverMods = rootNode.AddNode("DollarSaverMods");

            AddPassengerType(dollarSaverMods, searchCriteria);
            AddGeneralFarePreferences(dollarSaverMods, searchCriteria);
            AddPlatingCarrier(dollarSaverMods, searchCriteria);
            AddGenericQuoteInfo(dollarSaverMods, searchCriteria);
            // Under DollarSaverMods, SetSegRange keeps FareType N or P even when a segment has a
            // fare basis, so no FIC is sent.
            AddSegmentSelection(dollarSaverMods, searchCriteria, segments);
            AddClassPreference(dollarSaverMods, preferredClass);
            AddTaxExemptions(dollarSaverMods, searchCriteria);
            AddBrandedFareInfo(dollarSaverMods, searchCriteria);

            // To accommodate card number of length 6
            _minimumCardDigitNeededForFOPFees = 6;
            // Same six-digit prefix handling as in the standard quote builder.
            AddOBFees(dollarSaverMods, searchCriteria, searchCriteria.Gds);
            _minimumCardDigitNeededForFOPFees = 8;

            GeneralHelper.AddSccDataNode(searchCriteria, dollarSaverMods);

            return rootNode;
        }

        /// <summary>
        /// Parse the Low Fare Response in the XML and convert it into an easy to use class
        /// </summary>
        /// <param name="response">XML Response Node</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="externalHelper">Helper to parse response</param>
        /// <returns>LowCostFareResponse class instance</returns>
        internal static LowCostFareResponse ParseLowFareResponse(XmlNode response, AirfareSearchCriteria searchCriteria, Func<XmlNode, Airfare, object> externalHelper)
        {
            // The response is read in two passes: availability first, building routings and the
            // carrier blacklist, then fare groups, which reference those routings.
            LowCostFareResponse returnValue = new LowCostFareResponse();

            // The // path collects AirAvail nodes anywhere in the response. Each one becomes a
            // routing, a list of candidate segments, and its position in document order is what
            // the ODNum values of later FlightItemCrossRef nodes index into.
            XmlNodeList availabilityNodeList = response.SelectNodes("//AirAvail");
            List<List<AirSegment>> routings = new List<List<AirSegment>>();
            var blacklistedCarriers = new List<AirVendor>();

            foreach (XmlNode availabilityNode in availabilityNodeList)
            {
                List<AirSegment> segments = AvailabilityHelper.ParseAvailabilityResponse(availabilityNode, null).SegmentList;
                routings.Add(segments);

                // Blacklisted carriers from all AirAvail nodes go into one list, and duplicates
                // across nodes are kept.
                foreach (XmlNode carrierNode in availabilityNode.SelectNodes("AirBlackList/AirVAry/AirV"))
                {
                    blacklistedCarriers.Add(new AirVendor(carrierNode.InnerText));
                }
            }

            // Routings on the result is a read-only wrapper over the same list that is changed
            // below, so a sponsored routing removed there is also absent from
            // returnValue.Routings.
            returnValue.Routings = routings.AsReadOnly();
            returnValue.BlacklistedCarriers = blacklistedCarriers.AsReadOnly();

            // FareInfo nodes are taken from anywhere in the response, and their position in this
            // list is compared with the sponsored routing index.
            XmlNodeList priceQuoteNodeList = response.SelectNodes("//FareInfo");

            var airfareQuotes = new List<AirfareQuote>();

            // The first routing that holds a sponsored segment is taken out of the shared list.
            // The FareInfo at that routing's old index is parsed against a one-element list
            // holding only that routing, and every other FareInfo against the remaining routings.
            // Example: routings R0, R1, R2 with a sponsored flight in R1 give FareInfo 1 the list
            // [R1] and FareInfos 0 and 2 the list [R0, R2].
            var prioritySegmentRouting = routings.FindIndex(x => x.Any(seg => seg.IsSponsoredFlight));
            List<List<AirSegment>> prioritySegmentRoutings = null;
            if (prioritySegmentRouting > -1)
            {
                prioritySegmentRoutings = new List<List<AirSegment>> { routings[prioritySegmentRouting] };
                routings.RemoveAt(prioritySegmentRouting);
            }

            for (var index = 0; index < priceQuoteNodeList.Count; index++)
            {
                var fareInfoNode = priceQuoteNodeList.Item(index);
                // Empty FareInfo nodes, and those whose first child is ErrorCode or RespHeader,
                // are skipped. The index still advances, so the sponsored match stays tied to each
                // node's position in the full list.
                if (fareInfoNode != null && fareInfoNode.FirstChild != null && !fareInfoNode.FirstChild.Name.Equals("ErrorCode", StringComparison.OrdinalIgnoreCase)
                    && !fareInfoNode.FirstChild.Name.Equals("RespHeader", StringComparison.OrdinalIgnoreCase))
                {
                    airfareQuotes.Add(prioritySegmentRoutings != null ? ParseFareQuoteResponse(fareInfoNode, index == prioritySegmentRouting ? prioritySegmentRoutings : routings, searchCriteria, externalHelper) : ParseFareQuoteResponse(fareInfoNode, routings, searchCriteria, externalHelper));
                }
            }

            returnValue.FareQuotes = airfareQuotes.AsReadOnly();

            //Get the warning message/info messages not linked with a specific fare.
            returnValue.WarningMessage = GeneralHelper.GetWarningMessage(response);

            return returnValue;
        }

        /// <summary>
        /// Parse response for Lowest itinerary fare
        /// </summary>
        /// <param name="response">XML Response Node</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segements</param>
        /// <param name="classOfService">class of service</param>
        /// <param name="isBestBuy">true if best buy</param>
        /// <returns>Airfare Quote object</returns>
        internal static AirfareQuote ParseLowestItineraryFareResponse(XmlNode response, AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService classOfService = ClassOfService.Unknown, bool isBestBuy = false)
        {
            XmlNodeList bookingCabinClsSegNodeList = null;
            // Only a direct FareInfo child of response is read. Without one, all fare parsing is
            // skipped, only a HostApplicationError text is looked for, and a fresh empty quote is
            // returned.
            XmlNode fareInfoNode = response.SelectSingleNode("FareInfo");
            AirfareQuote airFareQuote = new AirfareQuote();

            if (fareInfoNode != null)
            {
                // ParseFareQuote builds the fares, fees and approximate total, and also writes
                // fare basis and baggage links back into the passed segments.
                airFareQuote = ParseFareQuote(fareInfoNode, searchCriteria.Passengers.ToList(), segments);

                // The origin/destination list is rebuilt from the ItinSeg nodes of the response,
                // independently of the passed segments.
                ParseOriginDestination(airFareQuote, fareInfoNode);

                // Error checks run after the fares are parsed, so a quote can hold fares and still
                // end with Successful false when OutputMsg or TransactionErrorCode text is found.
                ParseErrorNodeResponse("OutputMsg", response, airFareQuote);

                ParseTransactionErrorNodeResponse("TransactionErrorCode", "FareInfo", response, airFareQuote);

                // For best buy responses, booking classes offered by the host overwrite those in
                // segments, including connected partners, before the cabins are read.
                if (isBestBuy)
                {
                    SetNewSegmentsBookingClass(response, searchCriteria, segments);
                }

                // With AsBooked, the cabins from the response are fed back into searchCriteria,
                // which only has an effect when it is a LowCostFareSearch.
                if (classOfService == ClassOfService.AsBooked)
                {
                    ParseCabinPreference(response, searchCriteria);
                }

                // Only non-empty BookingCabinClsSeg values are selected, and they are matched to
                // segments by position: the i-th value goes to segments[i]. Anything beyond the
                // shorter of the two lists is left untouched, and an unrecognised code sets
                // ClassOfService to Unknown.
                bookingCabinClsSegNodeList = response.SelectNodes(".//ItinSeg/BookingCabinClsSeg[string-length(text()) > 0]");

                if (bookingCabinClsSegNodeList != null)
                {
                    for (int i = 0; i < segments.Count && i < bookingCabinClsSegNodeList.Count; i++)
                    {
                        string cabinClassification = bookingCabinClsSegNodeList[i].InnerXml;
                        segments[i].ClassOfService = GetClassOfService(cabinClassification);
                    }
                }

                // Brand tier, fare reference and BrandFound are filled per segment number, and
                // AreBrandsAvailable is then true if any segment has BrandFound set.
                ParsePriceByBrandModifier(response, segments);

                airFareQuote.AreBrandsAvailable = segments.Any(x => x.BrandFound);

                return airFareQuote;
            }

            // Reached only when FareInfo is missing: the host error text, if any, becomes the
            // quote's error.
            ParseErrorNodeResponse("HostApplicationError", response, airFareQuote);
            return airFareQuote;
        }

        /// <summary>
        /// Add the passenger type node
        /// </summary>
        /// <param name="baseNode">Parent Xml node</param>
        /// <param name="searchCriteria">Search criteria</param>
        internal static void AddPassengerType(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // Nothing is written when the criteria are null or hold no passengers, so
            // PassengerType is then absent rather than empty. Otherwise the accompanying-adult
            // entry and the real passengers are built as in CreateLowFareRequest.
            if (searchCriteria != null && searchCriteria.Passengers.Any())
            {
                XmlNode passengerType = baseNode.AddNode("PassengerType");

                XmlNode psgrArrayNode = passengerType.AddNode("PsgrAry");

                bool hasAccompanyingAdult = searchCriteria.Passengers.Where(p => p.AddAccompanyingAdult).Count() > 0;

                if (hasAccompanyingAdult)
                {
                    XmlNode psgrNode = psgrArrayNode.AddNode("Psgr");

                    psgrNode.AddNode("PsgrNum", "0");
                    psgrNode.AddNode("LNameNum", "0");
                    psgrNode.AddNode("AbsNameNum", "0");

                    bool isInfantPassenger = searchCriteria.Passengers.Any(p => p.SpecificPassengerTypeCode != null &&
                                                                                          (p.SpecificPassengerTypeCode.Equals("INN", StringComparison.OrdinalIgnoreCase) ||
                                                                                           p.SpecificPassengerTypeCode.Equals("ITF", StringComparison.OrdinalIgnoreCase) ||
                                                                                           p.SpecificPassengerTypeCode.Equals("ITS", StringComparison.OrdinalIgnoreCase)));

                    if (isInfantPassenger)
                    {
                        psgrNode.AddNode("PTC", "ITX");
                    }
                    else
                    {
                        psgrNode.AddNode("PTC", "ADT");
                    }

                    psgrNode.AddNode("PricePTCOnly", true);
                }

                // Real passengers are always appended after the optional accompanying-adult entry.
                AddPassengerRequest(searchCriteria.Passengers, psgrArrayNode, searchCriteria.Gds);
            }
        }

        /// <summary>
        /// Add the GeneralFarePreferences node and its subnodes
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="baseNode">Parent node to hold this node</param>
        internal static void AddGeneralFarePreferences(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // Uses the same trigger as the low fare builder, but the unrestricted branch differs.
            // When a penalty percentage is set, minimum stay, maximum stay and advance purchase
            // are all written as Y and their Disallow flags are ignored. Example: a penalty of 10
            // together with DisallowMinimumStayRestrictions gives penalty 10 and minimum stay Y,
            // not N.
            if ((searchCriteria.AllowedFarePenaltyPercentage.HasValue) ||
                (searchCriteria.DisallowFaresWithRestrictions) ||
                (searchCriteria.DisallowMaximumStayRestrictions) ||
                (searchCriteria.DisallowMinimumStayRestrictions) ||
                (searchCriteria.DisallowAdvancePurchaseRestrictions))
            {
                XmlNode genFarePrefs = baseNode.AddNode("GenFarePrefs");

                // For fully restricted fares the same four values as in CreateLowFareRequest are
                // written, whatever the penalty percentage is.
                if (searchCriteria.DisallowFaresWithRestrictions)
                {
                    genFarePrefs.AddNode("Pen", "00");
                    genFarePrefs.AddNode(NonLocalizableResources.MINIMUM_STAY, "N");
                    genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "N");
                    genFarePrefs.AddNode(NonLocalizableResources.ADVANCE_PURCHASE, "N");
                }
                else
                {
                    // Element order in this branch is penalty, minimum stay, maximum stay, advance
                    // purchase; minimum comes before maximum, the reverse of the low fare builder.
                    if (searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                    {
                        genFarePrefs.AddNode("Pen", searchCriteria.AllowedFarePenaltyPercentage.ToString().PadLeft(2, '0'));
                    }

                    if (searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MINIMUM_STAY, "Y");
                    }
                    else if (searchCriteria.DisallowMinimumStayRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MINIMUM_STAY, "N");
                    }

                    if (searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "Y");
                    }
                    else if (searchCriteria.DisallowMaximumStayRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "N");
                    }

                    if (searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.ADVANCE_PURCHASE, "Y");
                    }
                    else if (searchCriteria.DisallowAdvancePurchaseRestrictions)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.ADVANCE_PURCHASE, "N");
                    }
                }
            }
        }

        /// <summary>
        /// Add the OverrideWithCarrier node and its subnodes
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="baseNode">Parent node to hold this node</param>
        internal static void AddOverrideWithCarrier(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // Only the carrier code is sent; with no override, CtrlAirVMods is omitted.
            if (searchCriteria.OverrideWithCarrier != null)
            {
                XmlNode carrierModifier = baseNode.AddNode("CtrlAirVMods");

                carrierModifier.AddNode("CtrlAirV", searchCriteria.OverrideWithCarrier.Code);
            }
        }

        /// <summary>
        /// Add the PlatingCarrier node and its subnodes
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="baseNode">Parent node to hold this node</param>
        internal static void AddPlatingCarrier(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // Only the carrier code is sent; with no plating carrier, PlatingAirVMods is omitted.
            if (searchCriteria.PlatingCarrier != null)
            {
                XmlNode carrierModifier = baseNode.AddNode("PlatingAirVMods");

                carrierModifier.AddNode("PlatingAirV", searchCriteria.PlatingCarrier.Code);
            }
        }

        /// <summary>
        /// Adds the GenericQuoteInfo node.
        /// </summary>
        /// <param name="baseNode">Parent node to hold this node</param>
        /// <param name="searchCriteria">Search criteria</param>
        internal static void AddGenericQuoteInfo(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // GenQuoteInfo is always created, so quote requests carry it even when none of the
            // options below apply.
            XmlNode genericQuoteNode = baseNode.AddNode("GenQuoteInfo");

            if (searchCriteria.Currency != null)
            {
                genericQuoteNode.AddNode("EquivCurrency", searchCriteria.Currency.Code);
            }

            // Decontented Y is sent only when unbundled economy fares are to be excluded.
            if (searchCriteria.ExcludeEconomyUnbundledFares)
            {
                genericQuoteNode.AddNode("Decontented", "Y");
            }

            // The private fare flags alone add nothing here. Only IncludeNetFaresOnly gives
            // NetFaresOnly Y; the low fare builder can also send A.
            if ((searchCriteria.IncludeAgencyPrivateFares) ||
                (searchCriteria.IncludeAirlinePrivateFares) ||
                (searchCriteria.IncludeNetFaresOnly))
            {
                if (searchCriteria.IncludeNetFaresOnly)
                {
                    genericQuoteNode.AddNode("NetFaresOnly", "Y");
                }
            }
        }

        /// <summary>
        /// Adds the SegmentSelection node
        /// </summary>
        /// <param name="baseNode">Parent node to hold this node</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segments</param>
        internal static void AddSegmentSelection(XmlNode baseNode, AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments)
        {
            // ReqAirVPFs is appended after SegRangeAry, so it follows the range array inside
            // SegSelection.
            XmlNode segmentSelection = baseNode.AddNode("SegSelection");
            XmlNode segmentArrayNode = segmentSelection.AddNode("SegRangeAry");

            if ((searchCriteria.IncludeAgencyPrivateFares) || (searchCriteria.IncludeAirlinePrivateFares) || (searchCriteria.IncludeNetFaresOnly))
            {
                segmentSelection.AddNode("ReqAirVPFs", "Y");
            }

            // A dollar saver or flight specific transaction is recognised by looking for those mod
            // nodes under baseNode's parent, so baseNode must already be attached to its root for
            // this to be true.
            bool isDollarSaverTransaction = baseNode.ParentNode != null && (baseNode.ParentNode.SelectNodes("DollarSaverMods").Count > 0 || baseNode.ParentNode.SelectNodes("FlightSpecificBestBuyMods").Count > 0);
            if (segments.Any())
            {
                // When every segment has number 0, a single SegRange is written from the first
                // segment, reading 00 to 00. Otherwise one range is written per segment. An empty
                // collection writes none and leaves SegRangeAry empty.
                if (segments.All(x => x.SegmentNumber == 0))
                {
                    SetSegRange(isDollarSaverTransaction, searchCriteria, segmentArrayNode, segments.FirstOrDefault());
                    return;
                }
            }
            foreach (AirSegment segment in segments)
            {
                SetSegRange(isDollarSaverTransaction, searchCriteria, segmentArrayNode, segment);
            }
        }

        /// <summary>
        /// Adds the SegmentInfo node.
        /// </summary>
        /// <param name="baseNode">Parent node to hold this node</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of segments</param>
        /// <param name="preferredClass">Class of service</param>
        internal static void AddSegmentInfo(XmlNode baseNode, AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            // One FltSeg per segment, in collection order, each holding ClassPref when known,
            // flight details, the booked class and a Conx flag.
            XmlNode segmentInfo = baseNode.AddNode("SegInfo");
            XmlNode flightSegmentArrayNode = segmentInfo.AddNode("FltSegAry");

            foreach (AirSegment segment in segments)
            {
                XmlNode flightSegmentNode = flightSegmentArrayNode.AddNode("FltSeg");
                switch (preferredClass)
                {
                    // With no explicit class for the whole request, a LowCostFareSearch's
                    // per-sector preference is looked up by SegmentNumber. If that is also Unknown
                    // or AsBooked, no ClassPref element is written.
                    case ClassOfService.Unknown:
                    case ClassOfService.AsBooked:
                        {
                            ClassOfService segmentPreferredClass = GetPreferredClassOnSegment(searchCriteria, segment);
                            switch (segmentPreferredClass)
                            {
                                case ClassOfService.Unknown:
                                case ClassOfService.AsBooked:
                                    break;
                                default:
                                    flightSegmentNode.AddNode("ClassPref", segmentPreferredClass.ToCode());
                                    break;
                            }
                        }
                        break;

                    // Any other preferred class is written for every segment through ToCode.
                    default:
                        flightSegmentNode.AddNode("ClassPref", preferredClass.ToCode());
                        break;
                }

                // Carrier, flight number, date, airports, day change and times come next,
                // formatted by AddBasicSegmentInformation.
                AddBasicSegmentInformation(flightSegmentNode, segment);

                if (segment.BookingClass != null)
                {
                    flightSegmentNode.AddNode("AsBookedBIC", segment.BookingClass);
                }

                // Conx records whether this segment connects to the next one in the list, as
                // IsFlightConnected decides.
                bool connectingFlights = IsFlightConnected(segments, segment);

                flightSegmentNode.AddNode("Conx", connectingFlights);
            }
        }

        /// <summary>
        /// Adds the BrandedBagModifier node
        /// </summary>
        /// <param name="baseNode">Parent node to hold this node</param>
        /// <param name="searchCriteria">Search criteria</param>
        internal static void AddBrandedBagModifier(XmlNode baseNode, AirfareSearchCriteria searchCriteria)
        {
            // Only one attribute is ever requested: tag 0001 with Free Y, Chargeable N and
            // NotOffered N. Without IncludeFreeCheckedBaggage nothing is written.
            if (searchCriteria.IncludeFreeCheckedBaggage)
            {
                XmlNode brandmodifierNode = baseNode.AddNode("BrandedBagModifier");
                XmlNode brandmodifierAry = brandmodifierNode.AddNode("BrandAttributeAry");

                XmlNode brandmodifierInfo = brandmodifierAry.AddNode("BrandAttribute");
                brandmodifierInfo.AddNode("AttributeTag", "0001");
                brandmodifierInfo.AddNode("Free", "Y");
                brandmodifierInfo.AddNode("Chargeable", "N");
                brandmodifierInfo.AddNode("NotOffered", "N");
            }
        }

        /// <summary>
        /// Adds the ClassPreference node
        /// </summary>
        /// <param name="baseNode">Parent node to hold this node</param>
        /// <param name="preferredClass">Class of service</param>
        internal static void AddClassPreference(XmlNode baseNode, ClassOfService preferredClass)
        {
            // Upper expands into two ODPair entries, First then Business, both with ODNum 00.
            // Unknown writes nothing, and any other class writes a single pair.
            if (preferredClass.Equals(ClassOfService.Upper))
            {
                XmlNode classPreference = baseNode.AddNode("ClassPreference");
                XmlNode odPairAryPreference = classPreference.AddNode("ODPairAry");

                XmlNode odPairFirstCabin = odPairAryPreference.AddNode("ODPair");
                odPairFirstCabin.AddNode("ODNum", "00");
                odPairFirstCabin.AddNode("ClassPref", ClassOfService.First.ToCode());

                XmlNode odPairBusinessCabin = odPairAryPreference.AddNode("ODPair");
                odPairBusinessCabin.AddNode("ODNum", "00");
                odPairBusinessCabin.AddNode("ClassPref", ClassOfService.Business.ToCode());
            }
            else if (preferredClass != ClassOfService.Unknown)
            {
                XmlNode classPreference = baseNode.AddNode("ClassPreference");
                XmlNode oDPairAry = classPreference.AddNode("ODPairAry");
                XmlNode oDPair = oDPairAry.AddNode("ODPair");

                oDPair.AddNode("ODNum", "00");
                oDPair.AddNode("ClassPref", preferredClass.ToCode());
            }
        }

        /// <summary>
        /// Adds the TaxExemptions node
        /// </summary>
        /// <param name="rootNode">Root node for the transaction</param>
        /// <param name="searchCriteria">Search criteria </param>
        internal static void AddTaxExemptions(XmlNode rootNode, AirfareSearchCriteria searchCriteria)
        {
            // ExemptAllTaxes writes an empty TaxExemptMods element and ignores the country and tax
            // code lists.
            if (searchCriteria.ExemptAllTaxes)
            {
                // For Apollo, a parent named StorePriceMods also gets a TaxExemptMod element
                // before TaxExemptMods; no parent built in this class has that name.
                if (searchCriteria.Gds == Gds.Apollo)
                {
                    if (rootNode.Name.Equals("StorePriceMods"))
                    {
                        rootNode.AddNode("TaxExemptMod");
                    }
                }

                rootNode.AddNode("TaxExemptMods");
            }
            else if (searchCriteria.ExemptTaxCountryCodes.Count > 0 || searchCriteria.ExemptTaxCodes.Count > 0)
            {
                // Each entry of ExemptTaxCodes becomes an ExemptCountry with ExemptAllTaxes false,
                // written first. Each entry of ExemptTaxCountryCodes follows with ExemptAllTaxes
                // true. Either list may be empty as long as the other is not.
                XmlNode taxExemptNode = rootNode.AddNode("TaxExemptMods");
                XmlNode exemptCountryAry = taxExemptNode.AddNode("ExemptCountryAry");

                foreach (string countryCode in searchCriteria.ExemptTaxCodes)
                {
                    var exemptCountry = exemptCountryAry.AddNode("ExemptCountry");
                    exemptCountry.AddNode("ExemptAllTaxes", false);
                    exemptCountry.AddNode("Country", countryCode);
                }

                foreach (string taxCode in searchCriteria.ExemptTaxCountryCodes)
                {
                    var exemptCountry = exemptCountryAry.AddNode("ExemptCountry");
                    exemptCountry.AddNode("ExemptAllTaxes", true);
                    exemptCountry.AddNode("Country", taxCode);
                }
            }
        }

        /// <summary>
        /// Adds the BrandedFareInfo node
        /// </summary>
        /// <param name="rootNode">Root node for the transaction</param>
        /// <param name="searchCriteria">Search criteria</param>
        internal static void AddBrandedFareInfo(XmlNode rootNode, AirfareSearchCriteria searchCriteria)
        {
            // A BrandModifier is written if the request-level modifier is set or any segment has
            // one. The request-level value wins and gives one BrandElement for range 00 to 00, and
            // segment values are then ignored. Otherwise each segment with a modifier gets an
            // element whose start and end are its unpadded SegmentNumber, such as 3 to 3.
            if ((searchCriteria.AirSegments != null && searchCriteria.AirSegments.Count() > 0
                    && searchCriteria.AirSegments.Any(s => !string.IsNullOrEmpty(s.PriceByBrandModifier)))
                || !string.IsNullOrEmpty(searchCriteria.PriceByBrandModifier))
            {
                XmlNode brandModifierNode = rootNode.AddNode("BrandModifier");
                XmlNode brand = brandModifierNode.AddNode("Brand");

                // Add item level brand or request level brand
                if (!string.IsNullOrEmpty(searchCriteria.PriceByBrandModifier))
                {
                    BuildBrandElementNode(brand, "00", "00", searchCriteria.PriceByBrandModifier);
                }
                else
                {
                    foreach (var segment in searchCriteria.AirSegments.Where(s => !string.IsNullOrEmpty(s.PriceByBrandModifier)))
                    {
                        BuildBrandElementNode(brand, segment.SegmentNumber.ToString(), segment.SegmentNumber.ToString(), segment.PriceByBrandModifier);
                    }
                }
            }
        }

        /// <summary>
        /// Build Brand Element node for BrandModifier
        /// </summary>
        /// <param name="brand">brand element under which node needs to add</param>
        /// <param name="startSegment">starting segment value</param>
        /// <param name="endSegment">ending segment value</param>
        /// <param name="priceByBrandModifier">Brand modifier for segment information if exist</param>
        internal static void BuildBrandElementNode(XmlNode brand, string startSegment, string endSegment, string priceByBrandModifier)
        {
            // Appends one BrandElement under brand; repeated calls list several ranges under the
            // same Brand parent.
            XmlNode brandElement = brand.AddNode("BrandElement");
            brandElement.AddNode("StartSeg", startSegment);
            brandElement.AddNode("EndSeg", endSegment);
            brandElement.AddNode("PricebyBrandModifier", priceByBrandModifier);
        }

        /// <summary>
        /// Add the PrivateFare Restriction node and sub nodes
        /// </summary>
        /// <param name="privateFareNode">Xml node </param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="currentSegment">Air segment </param>
        internal static void AddPrivateFareRestrictions(XmlNode privateFareNode, AirfareSearchCriteria searchCriteria, AirSegment currentSegment)
        {
            // The CRS indicator depends only on the GDS: 1V for Apollo and 1G for anything else.
            if (searchCriteria.Gds == Gds.Apollo)
            {
                privateFareNode.AddNode("CRSInd", "1V");
            }
            else
            {
                privateFareNode.AddNode("CRSInd", "1G");
            }

            // The PCC is written from the search criteria for every segment, whatever its value.
            privateFareNode.AddNode("PCC", searchCriteria.PrivateFarePcc);

            // A segment's own account code overrides the search-wide one, so at most one Acct
            // element is written.
            if (!string.IsNullOrEmpty(currentSegment.PrivateFareAccountCode))
            {
                privateFareNode.AddNode("Acct", currentSegment.PrivateFareAccountCode);
            }
            else if (!string.IsNullOrEmpty(searchCriteria.PrivateFareAccountCode))
            {
                privateFareNode.AddNode("Acct", searchCriteria.PrivateFareAccountCode);
            }

            if (!string.IsNullOrEmpty(searchCriteria.PrivateFareContractCode))
            {
                privateFareNode.AddNode("Contract", searchCriteria.PrivateFareContractCode);
            }

            if (searchCriteria.IncludePublishedFares)
            {
                privateFareNode.AddNode("PublishedFaresInd", "Y");
            }
            else
            {
                privateFareNode.AddNode("PublishedFaresInd", "N");
            }

            // Type is always A. A PFTypeRestrict entry is added for each private fare kind that
            // was not requested, so a search with only net fares requested gets both A and G.
            privateFareNode.AddNode("Type", "A");

            if (!searchCriteria.IncludeAgencyPrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "A");
            }

            if (!searchCriteria.IncludeAirlinePrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "G");
            }

            // AcctCodeRestrict Y is added only when fares must match the account code; otherwise
            // the element is left out.
            if (searchCriteria.IncludeOnlyFaresWithAccountCodeMatch)
            {
                privateFareNode.AddNode("AcctCodeRestrict", "Y");
            }
        }

        /// <summary>
        /// Add the passenger request information
        /// </summary>
        /// <param name="passengers">List of passenger information</param>
        /// <param name="passengerArrayNode">Xml node where passenger request node for each passenger will get added</param>
        /// <param name="gds">Value indicating whether it is Apollo/Elsavan/Worlspan</param>
        internal static void AddPassengerRequest(IEnumerable<Person> passengers, XmlNode passengerArrayNode, Gds gds)
        {
            // passengerNumber counts from 1 in enumeration order and fills LNameNum and AbsNameNum
            // for passengers without numbers of their own, while PsgrNum falls back to a fixed 1.
            // Example: a third passenger with no numbers gets PsgrNum 1, LNameNum 3 and AbsNameNum
            // 3.
            var passengerNumber = 1;
            foreach (var passenger in passengers)
            {
                var passengerNode = passengerArrayNode.AddNode("Psgr");

                if (passenger.FirstNameNumber > 0)
                {
                    passengerNode.AddNode("PsgrNum", passenger.FirstNameNumber);
                }
                else
                {
                   passengerNode.AddNode("PsgrNum", "1");
                }

                if (passenger.LastNameNumber > 0)
                {
                    passengerNode.AddNode("LNameNum", passenger.LastNameNumber.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    passengerNode.AddNode("LNameNum", Convert.ToString(passengerNumber, CultureInfo.InvariantCulture));                   
                }

                if (passenger.PassengerNumber > 0)
                {
                    passengerNode.AddNode("AbsNameNum", passenger.PassengerNumber.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    passengerNode.AddNode("AbsNameNum", Convert.ToString(passengerNumber, CultureInfo.InvariantCulture));
                }

                // PTC and the optional Age follow the three name numbers.
                AddPassengerPTCRequest(passenger, passengerNode);

                // A PersonalGeography object takes precedence over the loose GeographyType and
                // GeographyData fields, and its type is sent as the enum's integer value.
                if (passenger.PersonalGeography != null)
                {
                    string perGeoType = Convert.ToString((int)passenger.PersonalGeography.PersonalGeographyType,
                        CultureInfo.InvariantCulture);
                    passengerNode.AddNode("PersonalGeoType", perGeoType);
                    passengerNode.AddNode("PersonalGeoData", passenger.PersonalGeography.Code);
                }
                else
                {
                    // Geography
                    if (!passenger.GeographyType.Equals(PersonalGeographyType.None))
                    {
                        // In this fallback, type and data are independent: either can be sent
                        // without the other, and type None is left out.
                        string geoType = ((int)passenger.GeographyType).ToString(CultureInfo.InvariantCulture);
                        passengerNode.AddNode("PersonalGeoType", geoType);
                    }

                    if (!string.IsNullOrEmpty(passenger.GeographyData))
                    {
                        passengerNode.AddNode("PersonalGeoData", passenger.GeographyData);
                    }
                }

                if (passenger.OnlyPriceThisPassengerTypeCode)
                {
                    passengerNode.AddNode("PricePTCOnly", true);
                }

                if (!string.IsNullOrEmpty(passenger.DiscountCode))
                {
                    // On Apollo, DF and DFT (any case) are sent as DB and DT without changing the
                    // Person; AddDiscountPriceModifierRequest maps DB and DT the other way.
                    if ((gds == Gds.Apollo) && (string.Compare(passenger.DiscountCode, "DF", StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        passengerNode.AddNode("DiscOrIncrInd", "DB");
                    }
                    else if ((gds == Gds.Apollo) && (string.Compare(passenger.DiscountCode, "DFT", StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        passengerNode.AddNode("DiscOrIncrInd", "DT");
                    }
                    else
                    {
                        // The rewritten code is stored back on the Person, so it persists beyond
                        // this request. On Elsavan, RP becomes DP and FA becomes DB. Other codes
                        // pass through unchanged.
                        passenger.DiscountCode = gds == Gds.Elsavan && string.Compare(passenger.DiscountCode, "RP", StringComparison.OrdinalIgnoreCase) == 0 ? "DP" : (gds == Gds.Elsavan && string.Compare(passenger.DiscountCode, "FA", StringComparison.OrdinalIgnoreCase) == 0 ? "DB" : passenger.DiscountCode);
                        passengerNode.AddNode("DiscOrIncrInd", passenger.DiscountCode);
                    }
                }

                if (!string.IsNullOrEmpty(passenger.AmountOrPercent))
                {
                    // AmountOrPercent is left padded with zeros to nine characters, so 15 is sent
                    // as 000000015; longer values are sent unchanged.
                    string amountOrPercent = passenger.AmountOrPercent.PadLeft(9, '0');
                    passengerNode.AddNode("AmtOrPercent", amountOrPercent);
                }

                if (!string.IsNullOrEmpty(passenger.TicketCode))
                {
                    passengerNode.AddNode("TkCode", passenger.TicketCode);
                }

                passengerNumber ++;
            }
        }

        /// <summary>
        /// Adds the passenger PTC request node.
        /// </summary>
        /// <param name="passenger">The passenger.</param>
        /// <param name="passengerNode">The passenger node.</param>
        internal static void AddPassengerPTCRequest(Person passenger, XmlNode passengerNode)
        {
            // The code starts empty and is filled for child, infant, inclusive tour and
            // explicit-code passengers. An empty result, including an explicit-code passenger
            // without a code, falls back to PassengerTypeConverter.
            string passengerTypeCode = string.Empty;

            switch (passenger.PassengerType)
            {
                case PassengerType.Child:
                    // A child with a known age is sent as CNN, one without an age as CHD.
                    passengerTypeCode = passenger.Age.HasValue ? "CNN" : "CHD";
                    break;

                case PassengerType.Infant:
                    // An infant's specific code, such as INS, replaces INF when present.
                    passengerTypeCode = string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode) ? "INF" : passenger.SpecificPassengerTypeCode;
                    break;
                case PassengerType.InclusiveTourType:
                    passengerTypeCode = "ITX";
                    break;
                case PassengerType.PassengerTypeCode:
                    passengerTypeCode = passenger.SpecificPassengerTypeCode;
                    break;
            }

            passengerTypeCode = string.IsNullOrEmpty(passengerTypeCode)
                                    ? PassengerTypeConverter.ToCode(passenger.PassengerType)
                                    : passengerTypeCode;
            passengerNode.AddNode("PTC", passengerTypeCode);

            // Age is sent only for children, adults and explicit-code passengers, as two digits,
            // so 7 becomes 07. Infants and other types never carry Age, even when it is known.
            if (passenger.Age.HasValue)
            {
                if (passenger.PassengerType == PassengerType.Child ||
                    passenger.PassengerType == PassengerType.PassengerTypeCode ||
                    passenger.PassengerType == PassengerType.Adult)
                {
                    passengerNode.AddNode("Age",
                        passenger.Age.Value.ToString("00", NumberFormatInfo.InvariantInfo));
                }
            }
        }

        /// <summary>
        /// Add the associated passenger request information
        /// </summary>
        /// <param name="passengers">List of passengers</param>
        /// <param name="storePriceNode">Xml node where passenger request node will get added</param>
        internal static void AddAssociatedPassengerRequest(IEnumerable<Person> passengers, XmlNode storePriceNode)
        {
            // For each passenger, a separate AssocPsgrs block with a single Psgr is appended,
            // followed by that passenger's PIC modifier and discount modifier, so these elements
            // interleave passenger by passenger. Numbers fall back the same way as in
            // AddPassengerRequest.
            int passengerNumber = 1;
            foreach (Person passenger in passengers)
            {
                XmlNode assocPsgrsNode = storePriceNode.AddNode("AssocPsgrs");
                XmlNode psgrAryNode = assocPsgrsNode.AddNode("PsgrAry");
                XmlNode psgrNode = psgrAryNode.AddNode("Psgr");

                psgrNode.AddNode("PsgrNum", passenger.FirstNameNumber > 0  ? passenger.FirstNameNumber.ToString(CultureInfo.InvariantCulture) : "1");
                psgrNode.AddNode("LNameNum", passenger.LastNameNumber > 0 ? passenger.LastNameNumber.ToString(CultureInfo.InvariantCulture) : passengerNumber.ToString(CultureInfo.InvariantCulture));
                psgrNode.AddNode("AbsNameNum", passenger.PassengerNumber > 0 ? passenger.PassengerNumber.ToString(CultureInfo.InvariantCulture) : passengerNumber.ToString(CultureInfo.InvariantCulture));

                // Passengers priced for their PTC only get a PICOnlyMod wrapper; all others get
                // PICOptMod.
                AddPicNodeRequest(passenger, storePriceNode, passenger.OnlyPriceThisPassengerTypeCode ? "PICOnlyMod" : "PICOptMod");

                AddDiscountPriceModifierRequest(passenger, storePriceNode);

                passengerNumber++;
            }
        }

        /// <summary>
        /// Add the OB fee request information
        /// </summary>
        /// <param name="storePriceNode">Xml node where the fee request node will get added</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="gds">Value indicating Apollo/Elsavan/Worlspan</param>
        internal static void AddOBFees(XmlNode storePriceNode, AirfareSearchCriteria searchCriteria, Gds gds)
        {
            // CheckOBFees maps FOPOnly to T, TicketingOnly to F and None to X. Any other non-empty
            // text leaves the indicator empty, and a fee block is then written only if payment
            // methods exist.
            if (!string.IsNullOrEmpty(searchCriteria.CheckOBFees))
            {
                string exemptIndicator = string.Empty;

                switch (searchCriteria.CheckOBFees)
                {
                    case "FOPOnly":
                        exemptIndicator = "T";
                        break;

                    case "TicketingOnly":
                        exemptIndicator = "F";
                        break;

                    case "None":
                        exemptIndicator = "X";
                        break;
                }

                if (!string.IsNullOrEmpty(exemptIndicator) || (searchCriteria.PaymentMethods != null && searchCriteria.PaymentMethods.Any()))
                {
                    XmlNode ticketFeeInfo = storePriceNode.AddNode("TktFeeInfo");
                    XmlNode feeArray = ticketFeeInfo.AddNode("OBTKtFeeArray");
                    XmlNode feeInfo = feeArray.AddNode("OBTKtFeeInfo");

                    // Exactly one fee entry is written, for PassengerId 00.
                    feeInfo.AddNode("PassengerId", "00");

                    if (!string.IsNullOrEmpty(exemptIndicator))
                    {
                        feeInfo.AddNode("OBExemptInd", exemptIndicator);
                    }

                    // A card prefix is sent only with indicator T or with no indicator. Only the
                    // first payment method is used, and only the Debit and Credit types yield a
                    // card number.
                    if (string.IsNullOrEmpty(exemptIndicator) || exemptIndicator.Equals("T"))
                    {
                        if (searchCriteria.PaymentMethods != null && searchCriteria.PaymentMethods.Any())
                        {
                            PaymentMethod paymentMethod = searchCriteria.PaymentMethods.FirstOrDefault();
                            string cardNumber = string.Empty;

                            if (paymentMethod != null)
                            {
                                switch (paymentMethod.Type)
                                {
                                    case "Debit":
                                        cardNumber = paymentMethod.DebitCard.CardNumber;
                                        break;

                                    case "Credit":
                                        cardNumber = paymentMethod.CreditCard.CardNumber;
                                        break;
                                }
                            }

                            // Cards shorter than the current prefix length get no BINNum. Example:
                            // for the card 123456789012, BINNum is 12345678 by default and 123456
                            // inside the standard and dollar saver builders.
                            if (!string.IsNullOrEmpty(cardNumber) && cardNumber.Length >= _minimumCardDigitNeededForFOPFees)
                            {
                                feeInfo.AddNode("BINNum", cardNumber.Substring(0, _minimumCardDigitNeededForFOPFees));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add the fare restrictions based on the search criteria.
        /// </summary>
        /// <param name="storePriceNode">Xml node holding all fare search restrictions</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="gds">Value indicating Apollo/Elsavan/Worlspan</param>
        internal static void AddFareRestrictions(XmlNode storePriceNode, AirfareSearchCriteria searchCriteria, Gds gds)
        {
            // GenFarePrefs is always created under storePriceNode, even if no restriction ends up
            // in it.
            XmlNode genFarePrefs = storePriceNode.AddNode("GenFarePrefs");

            // The penalty goes into both GenFarePrefs, padded to two digits, and PenMod, unpadded.
            // Elsavan also adds a maximum stay of N here.
            if (searchCriteria.PenaltyConditionsExist)
            {
                // Example: a penalty of 5 gives Pen 05 under GenFarePrefs and Pen 5 under PenMod.
                if (searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                {
                    genFarePrefs.AddNode("Pen", searchCriteria.AllowedFarePenaltyPercentage.Value.ToString(CultureInfo.InvariantCulture).PadLeft(2, '0'));
                    XmlNode penMod = storePriceNode.AddNode("PenMod");
                    penMod.AddNode("Pen", searchCriteria.AllowedFarePenaltyPercentage.Value.ToString(CultureInfo.InvariantCulture));

                    if (gds == Gds.Elsavan)
                    {
                        genFarePrefs.AddNode(NonLocalizableResources.MAXIMUM_STAY, "N");
                    }
                }
            }

            // The Disallow flags are applied for Apollo only; for other systems, only the penalty
            // part above can appear.
            if (gds == Gds.Apollo)
            {
                // With no penalty percentage, penalty 00 is added. The stay and purchase elements
                // are set through AssignNodeValue, so later flags that name the same element, such
                // as DisallowMaximumStayRestrictions, update it rather than append a second copy.
                if (searchCriteria.DisallowFaresWithRestrictions)
                {
                    if (!searchCriteria.AllowedFarePenaltyPercentage.HasValue)
                    {
                        genFarePrefs.AddNode("Pen", "00");
                    }

                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MINIMUM_STAY, !searchCriteria.DisallowFaresWithRestrictions);
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MAXIMUM_STAY, !searchCriteria.DisallowFaresWithRestrictions);
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.ADVANCE_PURCHASE, !searchCriteria.DisallowFaresWithRestrictions);
                    AssignNodeValue(storePriceNode, "NoRestrictionsMod", searchCriteria.DisallowFaresWithRestrictions);
                }

                // Inside each branch the flag is known to be true, so the GenFarePrefs element is
                // set to false (N when it already exists) and the matching storePriceNode modifier
                // to true.
                if (searchCriteria.DisallowMaximumStayRestrictions)
                {
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MAXIMUM_STAY, !searchCriteria.DisallowMaximumStayRestrictions);
                    AssignNodeValue(storePriceNode, "NoMaxStayMod", searchCriteria.DisallowMaximumStayRestrictions);
                }

                if (searchCriteria.DisallowMinimumStayRestrictions)
                {
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MINIMUM_STAY, !searchCriteria.DisallowMinimumStayRestrictions);
                    AssignNodeValue(storePriceNode, "NoMinStayMod", searchCriteria.DisallowMinimumStayRestrictions);
                }

                if (searchCriteria.DisallowAdvancePurchaseRestrictions)
                {
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.ADVANCE_PURCHASE, !searchCriteria.DisallowAdvancePurchaseRestrictions);
                    AssignNodeValue(storePriceNode, "NoAdvPurchMod", searchCriteria.DisallowAdvancePurchaseRestrictions);
                }

                // The combined minimum/maximum flag sets both stay elements and adds
                // NoMinOrMaxStayMod.
                if (searchCriteria.DisallowMiniMaxStayRestrictions)
                {
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MINIMUM_STAY, !searchCriteria.DisallowMiniMaxStayRestrictions);
                    AssignNodeValue(genFarePrefs, NonLocalizableResources.MAXIMUM_STAY, !searchCriteria.DisallowMiniMaxStayRestrictions);
                    AssignNodeValue(storePriceNode, "NoMinOrMaxStayMod", searchCriteria.DisallowMiniMaxStayRestrictions);
                }
            }
        }

        /// <summary>
        /// Parses the price by brand modifier.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="segments">The segments.</param>
        private static void ParsePriceByBrandModifier(XmlNode response, Collection<AirSegment> segments)
        {
            // Brand data for each segment is found in three steps: the QuoteNum of the first
            // PNRFareDetail for its SegmentNumber, then the FareComponentNum for that segment and
            // quote, then the first BrandingInfo whose QuoteNum and FareQuoteNum match. Any step
            // that finds nothing, or a non-integer, leaves the segment unchanged.
            foreach (var segment in segments)
            {
                var quoteNum = response.SelectSingleNode("//FareInfo/PNRFareDetail[SegNum='" + segment.SegmentNumber.ToString() + "'][1]/QuoteNum")?.InnerText;
                // Normalizing keeps the width of the text read, so a QuoteNum of 01 is matched as
                // 01 in the next query.
                var quoteNumberString = GetValidatedIntegerString(quoteNum);

                if (!string.IsNullOrEmpty(quoteNumberString))
                {
                    var fareComponentNum = response.SelectSingleNode("//FareInfo/PNRFareDetail[SegNum='" + segment.SegmentNumber.ToString() + "' and QuoteNum='" + quoteNumberString + "']/FareComponentNum")?.InnerText;
                    var fareComponentNumberString = GetValidatedIntegerString(fareComponentNum);

                    if (!string.IsNullOrEmpty(fareComponentNumberString))
                    {
                        var brandNode = response.SelectSingleNode("//FareInfo/BrandingInfo[QuoteNum='" + quoteNumberString + "' and FareQuoteNum='" + fareComponentNumberString + "'][1]");

                        if (brandNode != null)
                        {
                            segment.BrandTier = brandNode.SelectSingleNode("PricebyBrandModifier")?.InnerText;
                            // FareInfoReference stores the normalized fare component number even
                            // when BrandFound is missing.
                            segment.FareInfoReference = fareComponentNumberString;

                            var brandFound = brandNode.SelectSingleNode("BrandFound")?.InnerText;

                            // BrandFound is overwritten only when the response has a non-blank
                            // value: Y in any case means true, and anything else means false.
                            if (!string.IsNullOrWhiteSpace(brandFound))
                            {
                                segment.BrandFound = string.Compare(brandFound, "Y", StringComparison.OrdinalIgnoreCase) == 0;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// add the SegInfo Segemnet Booking Node
        /// </summary>
        /// <param name="isDollarSaverTransaction">A value indicating whether the transaction is dollar savers.</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segmentArrayNode">Segment array node</param>
        /// <param name="currentSegment">Air segment </param>
        private static void SetSegRange(bool isDollarSaverTransaction, AirfareSearchCriteria searchCriteria, XmlNode segmentArrayNode, AirSegment currentSegment)
        {
            // Start and end name the same segment, padded to two digits, so segment 3 is sent as
            // 03 to 03.
            XmlNode segmentRange = segmentArrayNode.AddNode("SegRange");

            segmentRange.AddNode("StartSeg", currentSegment.SegmentNumber.ToString("D2"));
            segmentRange.AddNode("EndSeg", currentSegment.SegmentNumber.ToString("D2"));

            // Private or net-only searches mark the range with FareType P and a PFQual holding the
            // private fare restrictions; otherwise FareType is N.
            if ((searchCriteria.IncludeAgencyPrivateFares) || (searchCriteria.IncludeAirlinePrivateFares) || searchCriteria.IncludeNetFaresOnly)
            {
                segmentRange.AddNode("FareType", "P");

                XmlNode privateFareNode = segmentRange.AddNode("PFQual");
                AddPrivateFareRestrictions(privateFareNode, searchCriteria, currentSegment);
            }
            else
            {
                segmentRange.AddNode("FareType", "N");
            }

            // A fare basis on the segment changes FareType to B and adds FIC, except in dollar
            // saver and flight specific transactions, where the basis is not sent. Since B
            // replaces P, any PFQual stays while the range is typed B.
            if (!string.IsNullOrEmpty(currentSegment.FareBasis))
            {
                XmlNode fareType = segmentRange.SelectSingleNode("FareType");

                if (fareType != null && !isDollarSaverTransaction)
                {
                    fareType.InnerText = "B";

                    segmentRange.AddNode("FIC", currentSegment.FareBasis);
                }
            }
        }

        /// <summary>
        /// Add the Passenger Type Code node
        /// </summary>
        /// <param name="passenger">Passenger type of adult/child/infant</param>
        /// <param name="storePriceNode">Xml node where PTC node will be added</param>
        /// <param name="rootPicNode">Root pic node indicating if to price only this PIC or price this pic plus ADT </param>
        private static void AddPicNodeRequest(Person passenger, XmlNode storePriceNode, string rootPicNode)
        {
            // age holds the two-digit age for positive ages only; zero, negative or missing ages
            // give an empty string, so codes get no suffix.
            string age = (passenger.Age.HasValue && passenger.Age.Value > 0) ? passenger.Age.Value.ToString().PadLeft(2, '0') : string.Empty;
            XmlNode picNode = storePriceNode.AddNode(rootPicNode);

            // A child with an age gets C plus the age, so age 7 gives C07; an age of 0 still takes
            // this branch and yields just C. Without an age, the Child description is used.
            if (passenger.PassengerType == PassengerType.Child)
            {
                picNode.AddNode("PIC",
                                passenger.Age.HasValue
                                    ? "C" + age
                                    : PassengerType.Child.ToDescription());
            }
            else if (passenger.PassengerType == PassengerType.Infant)
            {
                picNode.AddNode("PIC",
                                string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode)
                                    ? PassengerType.Infant.ToDescription()
                                    : passenger.SpecificPassengerTypeCode);
            }
            else if (passenger.PassengerType != PassengerType.PassengerTypeCode && passenger.PassengerType != PassengerType.Unknown)
            {
                // Other typed passengers get their type description followed by the age suffix, if
                // any; an Unknown passenger leaves the wrapper element empty.
                picNode.AddNode("PIC", passenger.PassengerType.ToDescription() + age);
            }
            else if (passenger.PassengerType == PassengerType.PassengerTypeCode)
            {
                //Do not add if the PassengerTypeCode is not specified.
                if (!string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode))
                {
                    // An explicit code equal to the Child description behaves like a child. A
                    // letter followed by NN, with a known age, keeps only the letter, so JNN at
                    // age 5 becomes J05. Any other code gets the age suffix appended as it is.
                    if (passenger.SpecificPassengerTypeCode.Equals(PassengerType.Child.ToDescription()))
                    {
                        picNode.AddNode("PIC", passenger.Age.HasValue ? "C" + age : passenger.SpecificPassengerTypeCode);
                    }
                    else if (Regex.IsMatch(passenger.SpecificPassengerTypeCode, @"^[A-Z]NN$", RegexOptions.IgnoreCase) && !string.IsNullOrEmpty(age))
                    {
                        picNode.AddNode("PIC", passenger.SpecificPassengerTypeCode.Substring(0, 1) + age);
                    }
                    else
                    {
                        picNode.AddNode("PIC", passenger.SpecificPassengerTypeCode + age);
                    }
                }
            }
        }

        /// <summary>
        /// Parse the Cabin Preference information
        /// </summary>
        /// <param name="response">Response</param>
        /// <param name="searchCriteria">Search Criteria</param>
        private static void ParseCabinPreference(XmlNode response, AirfareSearchCriteria searchCriteria)
        {
            // Reads the non-empty cabin code of every itinerary segment. Each code is recorded per
            // sector, keyed by the parent's UniqueKey parsed as an integer, and also in a list of
            // distinct codes.
            XmlNodeList bookingCabinClsSegNodeList = response.SelectNodes(".//ItinSeg/BookingCabinClsSeg[string-length(text()) > 0]");
            if (bookingCabinClsSegNodeList != null && bookingCabinClsSegNodeList.Count > 0)
            {
                var cabinPreferences = new List<string>();
                var sectorCabinPreferences = new Dictionary<int, string>();

                foreach (XmlNode bookingCabinClsSeg in bookingCabinClsSegNodeList)
                {
                    string odNum = bookingCabinClsSeg.ParentNode != null ? bookingCabinClsSeg.ParentNode.SelectSingleNode("UniqueKey").InnerText : string.Empty;
                    if (!string.IsNullOrEmpty(odNum))
                    {
                        sectorCabinPreferences.Add(int.Parse(odNum), bookingCabinClsSeg.InnerText);
                    }
                    if (!cabinPreferences.Contains(bookingCabinClsSeg.InnerText))
                    {
                        cabinPreferences.Add(bookingCabinClsSeg.InnerText);
                    }
                }

                // Cabins are ranked by their position in this list, from Y at 0 up to P at 4; only
                // the lowest and highest rank are used below.
                var classes = new List<string> { EconomyClassCode, EconomyPremiumClassCode, BusinessClassCode, FirstClassCode, PremiumFirstClassCode };
                var classesDictionary = new Dictionary<int, string>();

                cabinPreferences.ForEach(p =>
                {
                    var index = classes.IndexOf(p);
                    classesDictionary.Add(index, p);
                });

                // If every segment shares one cabin, that cabin becomes the global preference and
                // each routing's own class is reset to Unknown. If cabins differ, the global
                // preference is cleared and each routing, numbered from 1, gets the class of its
                // sector. A routing without a sector entry reuses the class assigned to the one
                // before it, starting from the highest cabin seen. Example: sectors {1: Y, 2: C}
                // give Economy for sector 1 and Business for sector 2.
                var max = classesDictionary.Keys.Max();
                var min = classesDictionary.Keys.Min();

                // Results are stored only on a LowCostFareSearch; for other criteria this analysis
                // changes nothing.
                var lowCostSearchCriteria = searchCriteria as LowCostFareSearch;
                if (lowCostSearchCriteria != null)
                {
                    var classOfService = GetClassOfService(classes[max]);
                    if (max == min)
                    {
                        lowCostSearchCriteria.PreferredClassOfService = classOfService;

                        foreach (AirAvailabilitySearch item in lowCostSearchCriteria.Routing)
                        {
                            item.ClassOfService = ClassOfService.Unknown;
                        }
                    }
                    else
                    {
                        lowCostSearchCriteria.PreferredClassOfService = ClassOfService.Unknown;

                        foreach (AirAvailabilitySearch item in lowCostSearchCriteria.Routing)
                        {
                            int sectorNumber = lowCostSearchCriteria.Routing.IndexOf(item) + 1;
                            if (sectorCabinPreferences.ContainsKey(sectorNumber))
                            {
                                classOfService = GetClassOfService(sectorCabinPreferences[sectorNumber]);
                            }

                            // Entries are added with Add, so the per-sector dictionary must not
                            // already hold these sector numbers.
                            lowCostSearchCriteria.PreferredClassOfServicePerSector.Add(sectorNumber, classOfService);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determine the cabin preference from the XML response
        /// </summary>
        /// <param name="myclassOfService">Class detected in the XML Response</param>
        /// <returns>Class Of Service for the given cabin preference</returns>
        private static ClassOfService GetClassOfService(string myclassOfService)
        {
            // Maps the five cabin codes defined at the top of the class (Y, W, C, F, P) to classes
            // of service. The match is exact and case sensitive, and any other value, including
            // null, returns Unknown.
            ClassOfService classOfService = ClassOfService.Unknown;

            switch (myclassOfService)
            {
                case EconomyClassCode:
                    classOfService = ClassOfService.Economy;
                    break;

                case EconomyPremiumClassCode:
                    classOfService = ClassOfService.PremiumEconomy;
                    break;

                case BusinessClassCode:
                    classOfService = ClassOfService.Business;
                    break;

                case FirstClassCode:
                    classOfService = ClassOfService.First;
                    break;

                case PremiumFirstClassCode:
                    classOfService = ClassOfService.PremiumFirst;
                    break;
            }

            return classOfService;
        }

        /// <summary>
        /// Parse the fare quote response XML and convert it into an easy to use class
        /// </summary>
        /// <param name="fareInfoNode">fareinfo node from the response</param>
        /// <param name="routings">Routings for which an airfare quote was requested</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="externalHelper">Helper method to process that custom data</param>
        /// <returns>Airfarequote Class holding the fares for all passengers in this search</returns>
        private static AirfareQuote ParseFareQuoteResponse(XmlNode fareInfoNode, List<List<AirSegment>> routings, AirfareSearchCriteria searchCriteria, Func<XmlNode, Airfare, object> externalHelper)
        {
            // Builds one Airfare per GenQuoteDetails child. Each is paired with the
            // ExtendedQuoteInformation, FareConstruction, InfoMsg and PsgrTypes nodes that
            // SpecificSibling returns, and with the RulesInfo nodes that share its QuoteNum.
            AirfareQuote returnValue = new AirfareQuote();

            foreach (XmlNode generalFareInfoNode in fareInfoNode.SelectNodes("GenQuoteDetails"))
            {
                Airfare airFare = new Airfare();

                // Add fare level information
                GeneralHelper.ParseFareQuoteInfo(airFare, generalFareInfoNode, searchCriteria.Passengers.ToList());

                // The quote number is used exactly as read, without normalization, in the
                // RulesInfo lookup below.
                string quoteNumber = generalFareInfoNode.ToString("QuoteNum");

                XmlNode extendedQuoteInformation = generalFareInfoNode.SpecificSibling("ExtendedQuoteInformation", "GenQuoteDetails");
                if (extendedQuoteInformation != null)
                {
                    airFare.Category35FareQuoted = extendedQuoteInformation.ToBool("DataRetQuote");
                }

                XmlNode fareConstructNode = generalFareInfoNode.SpecificSibling("FareConstruction", "GenQuoteDetails");
                // Each GenQuoteDetails must be followed by a FareConstruction with a
                // FareConstructText child, and a PsgrTypes node is needed further down; both are
                // read without a null check.
                airFare.FareConstruction = fareConstructNode.SelectSingleNode("FareConstructText").InnerText;

                XmlNode infoNode = generalFareInfoNode.SpecificSibling("InfoMsg", "GenQuoteDetails");
                List<string> fareInformationMessages = new List<string>();

                // InfoMsg siblings are collected one after another until SpecificSibling returns
                // null.
                while (infoNode != null)
                {
                    fareInformationMessages.Add(infoNode.SelectSingleNode("Text").InnerText);
                    
                    infoNode = infoNode.SpecificSibling("InfoMsg", "GenQuoteDetails");
                }

                airFare.Information = fareInformationMessages.AsReadOnly();

                XmlNode passengerTypeNode = generalFareInfoNode.SpecificSibling("PsgrTypes", "GenQuoteDetails");
                airFare.PrivateFareQuoted = generalFareInfoNode.ToBool("PrivFQd");

                XmlNodeList passengerNodeList = passengerTypeNode.SelectNodes("PsgrNumAry/PsgrNum");
                airFare.NumberOfPassengers = passengerNodeList != null ? passengerNodeList.Count : 1;

                string rspPIC = passengerTypeNode.ToString("RespPIC");

                // The response PIC is mapped to a broad type. ADT, AD and a few adult codes give
                // Adult, CNN and the listed child codes give Child, INF and the listed infant
                // codes give Infant, and anything else gives PassengerTypeCode. Plain ADT, CNN and
                // INF leave SpecificPassengerTypeCode untouched, AD stores ADT, and every other
                // code is stored as received.
                switch (rspPIC)
                {
                    case "ADT":
                        airFare.PassengerType = PassengerType.Adult;
                        break;

                    case "AD":
                        airFare.PassengerType = PassengerType.Adult;
                        airFare.SpecificPassengerTypeCode = "ADT";
                        break;

                    case "ADR":
                    case "CMA":
                    case "FIF":
                    case "ITX":
                        airFare.PassengerType = PassengerType.Adult;
                        airFare.SpecificPassengerTypeCode = rspPIC;
                        break;

                    case "CNN":
                        airFare.PassengerType = PassengerType.Child;
                        break;

                    case "APC":
                    case "CCA":
                    case "CHR":
                    case "CSB":
                    case "DNN":
                    case "ECH":
                    case "ENN":
                    case "FBC":
                    case "FGC":
                    case "FHC":
                    case "FNN":
                    case "GNN":
                    case "INN":
                    case "JNN":
                    case "LNN":
                    case "MDP":
                    case "MIC":
                    case "MNN":
                    case "PNN":
                    case "SAC":
                    case "SUC":
                    case "TNN":
                    case "UNN":
                    case "UNR":
                    case "VNN":
                    case "WNN":
                    case "XNN":
                    case "YNN":
                    case "ZCO":
                    case "ZCU":
                    case "ZEC":
                    case "ZNN":
                        airFare.PassengerType = PassengerType.Child;
                        airFare.SpecificPassengerTypeCode = rspPIC;
                        break;

                    case "INF":
                        airFare.PassengerType = PassengerType.Infant;
                        break;

                    case "API":
                    case "APS":
                    case "ENF":
                    case "FBI":
                    case "FGI":
                    case "FNF":
                    case "GIF":
                    case "GIS":
                    case "INR":
                    case "INS":
                    case "INX":
                    case "INY":
                    case "ISR":
                    case "ITF":
                    case "ITS":
                    case "JNF":
                    case "JNS":
                    case "LIF":
                    case "MIF":
                    case "MNF":
                    case "MNS":
                    case "MSS":
                    case "SNF":
                    case "SNS":
                    case "TNF":
                    case "WBI":
                    case "WBS":
                    case "ZEI":
                    case "ZUI":
                        airFare.PassengerType = PassengerType.Infant;
                        airFare.SpecificPassengerTypeCode = rspPIC;
                        break;

                    default:
                        airFare.PassengerType = PassengerType.PassengerTypeCode;
                        airFare.SpecificPassengerTypeCode = rspPIC;
                        break;
                }

                // The requested PIC goes through the same table and fills the Requested properties
                // instead.
                var requestedPIC = passengerTypeNode.ToString("PICReq");

                switch (requestedPIC)
                {
                    case "ADT":
                        airFare.RequestedPassengerType = PassengerType.Adult;
                        break;

                    case "AD":
                        airFare.RequestedPassengerType = PassengerType.Adult;
                        airFare.RequestedSpecificPassengerTypeCode = "ADT";
                        break;

                    case "ADR":
                    case "CMA":
                    case "FIF":
                    case "ITX":
                        airFare.RequestedPassengerType = PassengerType.Adult;
                        airFare.RequestedSpecificPassengerTypeCode = requestedPIC;
                        break;

                    case "CNN":
                        airFare.RequestedPassengerType = PassengerType.Child;
                        break;

                    case "APC":
                    case "CCA":
                    case "CHR":
                    case "CSB":
                    case "DNN":
                    case "ECH":
                    case "ENN":
                    case "FBC":
                    case "FGC":
                    case "FHC":
                    case "FNN":
                    case "GNN":
                    case "INN":
                    case "JNN":
                    case "LNN":
                    case "MDP":
                    case "MIC":
                    case "MNN":
                    case "PNN":
                    case "SAC":
                    case "SUC":
                    case "TNN":
                    case "UNN":
                    case "UNR":
                    case "VNN":
                    case "WNN":
                    case "XNN":
                    case "YNN":
                    case "ZCO":
                    case "ZCU":
                    case "ZEC":
                    case "ZNN":
                        airFare.RequestedPassengerType = PassengerType.Child;
                        airFare.RequestedSpecificPassengerTypeCode = requestedPIC;
                        break;

                    case "INF":
                        airFare.RequestedPassengerType = PassengerType.Infant;
                        break;

                    case "API":
                    case "APS":
                    case "ENF":
                    case "FBI":
                    case "FGI":
                    case "FNF":
                    case "GIF":
                    case "GIS":
                    case "INR":
                    case "INS":
                    case "INX":
                    case "INY":
                    case "ISR":
                    case "ITF":
                    case "ITS":
                    case "JNF":
                    case "JNS":
                    case "LIF":
                    case "MIF":
                    case "MNF":
                    case "MNS":
                    case "MSS":
                    case "SNF":
                    case "SNS":
                    case "TNF":
                    case "WBI":
                    case "WBS":
                    case "ZEI":
                    case "ZUI":
                        airFare.RequestedPassengerType = PassengerType.Infant;
                        airFare.RequestedSpecificPassengerTypeCode = requestedPIC;
                        break;

                    default:
                        airFare.RequestedPassengerType = PassengerType.PassengerTypeCode;
                        airFare.RequestedSpecificPassengerTypeCode = requestedPIC;
                        break;
                }

                // Get the rules information
                XmlNodeList rulesInfo = fareInfoNode.SelectNodes("RulesInfo[QuoteNum='" + quoteNumber + "']");

                // Each RulesInfo for this quote becomes one fare component that keeps its raw
                // inner XML as rules identifiers. An EnhancedPrivateFare with the same normalized
                // FareNum adds the private rule XML and the account code.
                List<AirfareComponent> fareComponents = new List<AirfareComponent>();

                foreach (XmlNode nodeRuleInfo in rulesInfo)
                {
                    AirfareComponent fareComponent = new AirfareComponent();
                    fareComponent.StartLocation = new IataLocation(nodeRuleInfo.ToString("StartPt"), LocationType.AirportOrCityAirportPreferred);
                    fareComponent.EndLocation = new IataLocation(nodeRuleInfo.ToString("EndPt"), LocationType.AirportOrCityAirportPreferred);
                    fareComponent.Carrier = new AirVendor(nodeRuleInfo.ToString("AirV"));
                    fareComponent.FareBasis = nodeRuleInfo.ToString("FIC");
                    fareComponent.RulesApply = nodeRuleInfo.ToBool("RulesApply");
                    fareComponent.RoutingApplies = nodeRuleInfo.ToBool("RtesApply");
                    fareComponent.NetFareQuoted = nodeRuleInfo.ToBool("NetFare");
                    fareComponent.PrivateFareQuoted = nodeRuleInfo.ToBool("PFQuoted");
                    fareComponent.AccountCodeFareQuoted = nodeRuleInfo.ToBool("FareRestricted");
                    fareComponent.RulesIdentifiers = nodeRuleInfo.InnerXml;

                    XmlNode enhancedPrivateFare = fareInfoNode.SelectSingleNode("EnhancedPrivateFare[FareNum='" + GetValidatedIntegerString(nodeRuleInfo.ToString("FareNum")) + "']");

                    if (enhancedPrivateFare != null)
                    {
                        fareComponent.PrivateFareRulesIdentifiers = enhancedPrivateFare.InnerXml;
                        fareComponent.AccountCode = enhancedPrivateFare.ToString("Acct");
                    }

                    fareComponents.Add(fareComponent);
                }

                airFare.FareComponents = fareComponents.AsReadOnly();

                // The optional external helper receives the GenQuoteDetails node and the fare
                // filled so far, and its result is stored as the fare's extra data.
                if (externalHelper != null)
                {
                    airFare.ExtraDataContainer = externalHelper(generalFareInfoNode, airFare);
                }

                // Non-adult passengers are numbered in sequence from the PsgrNum in PsgrTypes, so
                // a child fare with PsgrNum 3 and two passengers yields 3 and 4. Adults are not
                // numbered here.
                int startPsgrDescNum = passengerTypeNode.ToInt("PsgrNum");

                airFare.PassengerList = new List<Person>(airFare.NumberOfPassengers);

                for (int i = 0; i < airFare.NumberOfPassengers; i++)
                {
                    Person psgr = new Person(airFare.PassengerType);

                    if (airFare.PassengerType != PassengerType.Adult)
                    {
                        psgr.PassengerNumber = startPsgrDescNum + i;
                    }

                    airFare.PassengerList.Add(psgr);
                }

                returnValue.FareList.Add(airFare);
            }

            foreach (XmlNode infoMsgNode in fareInfoNode.SelectNodes("InfoMsg"))
            {
                // InfoMsg children of FareInfo with MsgType 3 are treated as errors; every other
                // type goes to the information list.
                int msgType = infoMsgNode.ToInt("MsgType");
                string infoMsg = infoMsgNode.ToString("Text");

                if (msgType == 3)
                {
                    returnValue.ErrorMessageList.Add(infoMsg);
                }
                else
                {
                    returnValue.InformationMessageList.Add(infoMsg);
                }
            }
            // Origin/destination parsing needs the finished fare list, because segment fare links
            // point at fares by QuoteNum.
            returnValue.OriginDestinationList = GetOriginDestinations(fareInfoNode, routings, returnValue.FareList);

            // Check if this fare quote has pseudo or actual multi passenger fares
            int maxPassengerNumber = returnValue.Fares.Sum(f => f.NumberOfPassengers);
            // Adult passengers still at number 0 fill the gaps the non-adult numbering left.
            // Example: an adult fare with two passengers and a child fare with one passenger
            // numbered 3 give a total of 3; numbers 1 and 2 are free, so the two adults get 1 and
            // 2. This runs only when at least one fare is not adult.
            if (returnValue.Fares.Any(f => f.PassengerType != PassengerType.Adult))
            {
                // Related fare groups found 
                // Make sure all passengers in the group are assigned a different passenger number if more than one in the group
                for (int passNum = 1; passNum <= maxPassengerNumber; passNum++)
                {
                    if (returnValue.Fares.Any(f => f.PassengerList.Any(p => p.PassengerNumber == passNum)))
                    {
                        continue;
                    }

                    // Find an adult type fare group with pass num 0
                    var adultFare = returnValue.Fares.FirstOrDefault(f => f.PassengerType == PassengerType.Adult && f.PassengerList.Any(p => p.PassengerNumber == 0));

                    // Adjust other empty pass in the collection for a proper number
                    if (adultFare != null)
                    {
                        var sameAdultGroup = adultFare.PassengerList.First(p => p.PassengerNumber == 0);
                        sameAdultGroup.PassengerNumber = passNum;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Validate if the input is an Integer
        /// If it is integer, output the 0-prefixed string
        /// otherwise empty string is returned.
        /// </summary>
        /// <param name="input">Input to be validated as an integer</param>
        /// <returns>Result of the validation parsing</returns>
        private static string GetValidatedIntegerString(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            int validatedInput;

            // Non-numeric text, or a number outside the int range, returns an empty string, which
            // callers treat as not found or place in XPath as an empty literal.
            if (!int.TryParse(input, out validatedInput))
            {
                return string.Empty;
            }

            // The format width is the input's length, so leading zeros are kept: 007 stays 007,
            // while " 7" with a leading space comes back as 07. A sign counts toward the width, so
            // -5 becomes -05.
            var formatString = new StringBuilder("{0:D").Append(input.Length).Append("}").ToString();

            return String.Format(formatString, validatedInput);
        }

        /// <summary>
        /// add origin Destination information to the packate based on the input available availability and fare info nodes
        /// </summary>
        /// <param name="fareInfoNode">fareinfo node from the response</param>
        /// <param name="routings">Routings</param>
        /// <param name="fares">All fares found in this quote</param>
        /// <returns>List of all origin destinations with a solution list</returns>
        private static List<AirOriginDestination> GetOriginDestinations(XmlNode fareInfoNode, List<List<AirSegment>> routings, List<Airfare> fares)
        {
            // One AirOriginDestination per FlightItemCrossRef, in document order.
            // segmentIndexOffset carries the running leg count across them, so absolute segment
            // numbers continue from one origin/destination to the next.
            XmlNodeList flightItemCrossRef = fareInfoNode.SelectNodes("FlightItemCrossRef");

            List<AirOriginDestination> originDestinationList = new List<AirOriginDestination>();
            int segmentIndexOffset = 0;

            foreach (XmlNode crossRefNode in flightItemCrossRef)
            {
                originDestinationList.Add(OriginDestinationResponse(crossRefNode, routings, fares, ref segmentIndexOffset));
            }

            return originDestinationList;
        }

        /// <summary>
        /// add origin Destination information to the packate based on the input availability and fare info crossref node only.
        /// </summary>
        /// <param name="crossRefNode">Cross ref node</param>
        /// <param name="routings">Routing with all segments found in the earlier availability</param>
        /// <param name="fares">All fares for this originDestination</param>
        /// <param name="segmentIndexOffset">Running total of the Fare Component segment order in FlightItemCrossRef</param>
        /// <returns>Single OriginDestination for given input</returns>
        private static AirOriginDestination OriginDestinationResponse(XmlNode crossRefNode, List<List<AirSegment>> routings, List<Airfare> fares, ref int segmentIndexOffset)
        {
            // ODNum selects the routing (ODNum 1 is routings[0]), and ODNumLegs says how many
            // consecutive FltItems form one solution.
            AirOriginDestination originDestination = new AirOriginDestination(crossRefNode.ToInt("ODNum"));

            int routingLength = crossRefNode.ToInt("ODNumLegs");

            List<AirSegment> segmentList = new List<AirSegment>();

            List<AirOriginDestinationSolution> solutionList = new List<AirOriginDestinationSolution>();

            XmlNodeList fltItemNodes = crossRefNode.SelectNodes("FltItemAry/FltItem");

            int counter = 1;

            foreach (XmlNode fltItem in fltItemNodes)
            {
                // IndexNum picks the availability segment within that routing, counting from 1.
                // Fare data is written to the segment returned by Clone, not to the routing's
                // entry.
                List<AirSegment> routing = routings[originDestination.OriginDestinationNumber - 1];
                int indexNumber = fltItem.ToInt("IndexNum");

                AirSegment baseSegment = routing[indexNumber - 1].Clone() as AirSegment;

                XmlNodeList bookingCodeNodes = fltItem.SelectNodes("BICAry/BICInfo");

                if (baseSegment != null)
                {
                    // The first BICInfo gives the segment's default booking class; later entries
                    // can override it per fare link in AddFareSpecificInformation.
                    baseSegment.BookingClass = bookingCodeNodes[0].ToString("BIC");

                    // relSegNum on FareComponents and index in SEG_INFO_SEGMENT_BOOKING_BUCKET_AIR_FARE_LINK, both base1 index
                    int absoluteSegementNumber = segmentList.Count + segmentIndexOffset + 1;

                    AddFareSpecificInformation(crossRefNode, fares, absoluteSegementNumber, baseSegment, bookingCodeNodes);

                    segmentList.Add(baseSegment);

                    // Every routingLength items close one solution. Because segmentList is reset,
                    // each solution maps to the same absolute numbers. Example: ODNumLegs 2 with
                    // four FltItems gives two solutions of two segments, both using offset+1 and
                    // offset+2. Items left over after the last full group go into no solution.
                    if ((counter % routingLength) == 0)
                    {
                        AirOriginDestinationSolution originDestinationSolution = new AirOriginDestinationSolution();
                        originDestinationSolution.SegmentList = segmentList;
                        solutionList.Add(originDestinationSolution);
                        segmentList = new List<AirSegment>();
                    }

                    counter++;
                }
            }

            // The offset grows by the leg count, not by the item count. Example: a two-leg
            // outbound followed by a one-leg return uses RelSegNum 1 and 2, then 3.
            segmentIndexOffset += routingLength;
            originDestination.SolutionList = solutionList;
            return originDestination;
        }

        /// <summary>
        /// Method to create a segment link for the per fare specific into a given availability segment
        /// </summary>
        /// <param name="crossRefNode">Cross ref node</param>
        /// <param name="fares">All fares in this packet</param>
        /// <param name="absoluteSegmentNumber">segment number (relative to start of journey)</param>
        /// <param name="segment">the segment holding the fare(s)(there might be seperate booking codes per fare)</param>
        /// <param name="bookingCodeNodes">All booking codes for this segment</param>
        private static void AddFareSpecificInformation(XmlNode crossRefNode, List<Airfare> fares, int absoluteSegmentNumber, AirSegment segment, XmlNodeList bookingCodeNodes)
        {
            // Get information for this flight from the FareInfo
            XmlNodeList segRelatedInfoNodes = crossRefNode.ParentNode.SelectNodes("SegRelatedInfo[RelSegNum=" + absoluteSegmentNumber.ToString(NumberFormatInfo.InvariantInfo) + "]");

            // SegRelatedInfo nodes with this absolute RelSegNum are read from the FareInfo that
            // holds the cross reference, and each adds one fare link in document order.
            foreach (XmlNode relatedInfoNode in segRelatedInfoNodes)
            {
                // Get additional segment-level information for this fare link
                // These should be the same between multiple links (ex. multiple paxtypes with different booking codes)
                // the fareline node
                if (string.IsNullOrEmpty(segment.FareBasis))
                {
                    // Only the first related entry sets the fare basis; later entries leave it
                    // alone.
                    segment.FareBasis = relatedInfoNode.ToString("FIC");
                }

                // This cabin code uses a different alphabet from GetClassOfService: E, W, B, F and
                // R. An unmatched code leaves ClassOfService null, so the next related entry gets
                // another try.
                if (segment.ClassOfService == null)
                {
                    ClassOfService? classOfService = null;

                    switch (relatedInfoNode.ToString("FareCabinClsSeg"))
                    {
                        case "E":
                            classOfService = ClassOfService.Economy;
                            break;

                        case "W":
                            classOfService = ClassOfService.PremiumEconomy;
                            break;

                        case "B":
                            classOfService = ClassOfService.Business;
                            break;

                        case "F":
                            classOfService = ClassOfService.First;
                            break;

                        case "R":
                            classOfService = ClassOfService.PremiumFirst;
                            break;
                    }

                    segment.ClassOfService = classOfService;
                }

                // A segment without a number takes the absolute RelSegNum.
                if (segment.SegmentNumber == 0)
                {
                    segment.SegmentNumber = relatedInfoNode.ToInt("RelSegNum");
                }

                AirSegmentFareLink link = new AirSegmentFareLink();

                link.FareBasis = relatedInfoNode.ToString("FIC");
                link.TicketDesignator = relatedInfoNode.ToString("TkDesignator");
                link.BaggageAllowance = relatedInfoNode.ToString("BagInfo");
                // QuoteNum counts from 1 into the fares list, so quote 2 links to fares[1]; fares
                // must be in quote order.
                link.Fare = fares[relatedInfoNode.ToInt("QuoteNum") - 1];
                link.BookingClass = segment.BookingClass;

                segment.FareLinkList.Add(link);
            }

            // Get the booking code information for this fare
            foreach (XmlNode bookingCodeNode in bookingCodeNodes)
            {
                // Each booking code lists passenger description numbers that are used, counting
                // from 1, as indexes into the segment's fare links, so links must have been added
                // in the same order. Any code that differs from the default booking class marks
                // the segment as having multiple booking classes.
                XmlNodeList psgrDescNums = bookingCodeNode.SelectNodes("PsgrDescNumAry/Num");
                foreach (XmlNode num in psgrDescNums)
                {
                    string bookingClass = bookingCodeNode.ToString("BIC");

                    if (!bookingClass.Equals(segment.BookingClass, StringComparison.OrdinalIgnoreCase))
                    {
                        segment.MultipleBookingClasses = true;
                    }

                    AirSegmentFareLink link =
                        segment.FareLinkList[int.Parse(num.InnerText, NumberFormatInfo.InvariantInfo) - 1];

                    link.BookingClass = bookingClass;
                }
            }
        }

        /// <summary>
        /// Add or update the Private fare node and its subnodes
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="privateFarePcc">Private Fare PCC</param>
        /// <param name="privateFareAccountCode">Private Fare Account Code</param>
        /// <param name="privateFareContractCode">Private Fare Contract Code</param>
        /// <param name="privateFareArrayNode">Parent node to hold this node</param>
        private static void AddPrivateFaresRequest(AirfareSearchCriteria searchCriteria, string privateFarePcc, string privateFareAccountCode, string privateFareContractCode, XmlNode privateFareArrayNode)
        {
            // Writes one PF entry under PFAry for OD range 00 to 00 with the PCC, account and
            // contract codes. Type is always A, and each private fare kind not requested adds a
            // PFTypeRestrict.
            XmlNode privateFareNode = privateFareArrayNode.AddNode("PF");

            privateFareNode.AddNode("StartODRange", "00");
            privateFareNode.AddNode("EndODRange", "00");

            privateFareNode.AddNode("PCC", privateFarePcc);

            if (!string.IsNullOrEmpty(searchCriteria.PrivateFareAccountCode))
            {
                privateFareNode.AddNode("Acct", privateFareAccountCode);
            }

            if (!string.IsNullOrEmpty(searchCriteria.PrivateFareContractCode))
            {
                privateFareNode.AddNode("Contract", privateFareContractCode);
            }

            if (searchCriteria.IncludePublishedFares)
            {
                privateFareNode.AddNode("PublishedFaresInd", "Y");
            }
            else
            {
                privateFareNode.AddNode("PublishedFaresInd", "N");
            }

            privateFareNode.AddNode("Type", "A");

            if (!searchCriteria.IncludeAgencyPrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "A");
            }

            if (!searchCriteria.IncludeAirlinePrivateFares)
            {
                privateFareNode.AddNode("PFTypeRestrict", "G");
            }

            if (searchCriteria.IncludeOnlyFaresWithAccountCodeMatch)
            {
                privateFareNode.AddNode("AcctCodeRestrict", "Y");
            }
        }

        /// <summary>
        /// Add or update the basic segment information
        /// </summary>
        /// <param name="segmentNode">Xml node into which the data needs to be added </param>
        /// <param name="segment">Segment for which the node will be created </param>
        private static void AddBasicSegmentInformation(XmlNode segmentNode, AirSegment segment)
        {
            // Flight numbers are zero padded to four digits (123 becomes 0123). The date uses the
            // shared web service date format, and times are 24-hour HHmm.
            segmentNode.AddNode("AirV", segment.Carrier.Code);
            segmentNode.AddNode("FltNum", segment.FlightNumber.ToString("0000", NumberFormatInfo.InvariantInfo));
            segmentNode.AddNode("Dt", segment.StartDateTime.ToWebServiceDateString());
            segmentNode.AddNode("StartAirp", segment.Origin.Code);
            segmentNode.AddNode("EndAirp", segment.Destination.Code);
            double dayDifference = 0;

            // DayChgInd counts calendar days between the departure and arrival dates, ignoring
            // times. Departing 23:30 and arriving 06:10 the next day gives 01; arriving the day
            // before gives -1 (the 0 format keeps the sign and one digit); the same day gives 00.
            if (segment.StartDateTime.DayOfYear != segment.EndDateTime.DayOfYear)
            {
                DateTime startDateTime = new DateTime(segment.StartDateTime.Year, segment.StartDateTime.Month, segment.StartDateTime.Day);
                DateTime endDateTime = new DateTime(segment.EndDateTime.Year, segment.EndDateTime.Month, segment.EndDateTime.Day);
                dayDifference = (endDateTime - startDateTime).TotalDays;
            }

            string dayChangeFormat = (dayDifference < 0 ? "0" : "00");

            segmentNode.AddNode("DayChgInd", dayDifference.ToString(dayChangeFormat, NumberFormatInfo.InvariantInfo));
            segmentNode.AddNode("StartTm", segment.StartDateTime.ToString("HHmm", DateTimeFormatInfo.InvariantInfo));
            segmentNode.AddNode("EndTm", segment.EndDateTime.ToString("HHmm", DateTimeFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Returns whether the fee code and sub code are supported OB fees.
        /// </summary>
        /// <param name="feeCode">fee code. </param>
        /// <param name="subCode">fee element identifier.</param>
        /// <returns>boolean value</returns>
        private static bool OBFeesSubCodesSupported(string feeCode, string subCode)
        {
            // The fee type must be OB in any case, and the sub code must start with an uppercase T
            // or F.
            return feeCode.ToUpper() == "OB" && (subCode.StartsWith("T") || subCode.StartsWith("F"));
        }

        /// <summary>
        /// Add the fees information.
        /// </summary>
        /// <param name="airFare">The air fare.</param>
        /// <param name="generalFareInfoNode">The general fare info node.</param>
        /// <param name="uniqueKey">The unique key.</param>
        private static void AddFeesInformation(Airfare airFare, XmlNode generalFareInfoNode, int uniqueKey)
        {
            List<FeeInfo> feeInfoCollection = new List<FeeInfo>();
            // Walks the BookingFeeInfo siblings given by SpecificSibling, with AssocPsgrs as its
            // second argument. Only supported OB fees whose UniqueKey, read with HexToInt, equals
            // the quote's key are kept.
            for (XmlNode bookingFeeNode = generalFareInfoNode.SpecificSibling("BookingFeeInfo", "AssocPsgrs"); bookingFeeNode != null; bookingFeeNode = bookingFeeNode.SpecificSibling("BookingFeeInfo", "AssocPsgrs"))
            {
                if (uniqueKey == bookingFeeNode.HexToInt("UniqueKey"))
                {
                    FeeInfo feeInfo = ParseOBFees(bookingFeeNode, uniqueKey);
                    if (feeInfo != null)
                    {
                        feeInfoCollection.Add(feeInfo);
                    }
                }
            }

            // FeeInfos is always replaced, with an empty list when nothing matches; ParseFareQuote
            // calls Any on it afterwards.
            airFare.FeeInfos = feeInfoCollection;
        }

        /// <summary>
        /// Method the returns the OB fee node values as FeeInfo class instance
        /// </summary>
        /// <param name="bookingFeeNode">Booking fee node</param>
        /// <param name="uniqueKey">The unique key.</param>
        /// <returns>Returns instance of FeeInfo class</returns>
        internal static FeeInfo ParseOBFees(XmlNode bookingFeeNode, int uniqueKey)
        {
            // Returns null unless the key matches and the fee type and sub code are supported.
            var feeType = bookingFeeNode.ToString("FeeType");
            var subCode = bookingFeeNode.ToString("ServiceSubCode");
            int generatedUniqueKey = bookingFeeNode.HexToInt("UniqueKey");

            if ((uniqueKey == generatedUniqueKey) && OBFeesSubCodesSupported(feeType, subCode))
            {
                // Amounts are read with DecPos decimals and become Amount objects with the same
                // decimal count. TotAmt becomes the fee's main amount, Fee its BaseAmount and Amt
                // its TaxAmount.
                double rawFee = bookingFeeNode.ToDouble("Fee", "DecPos");
                double fareAmount = bookingFeeNode.ToDouble("Amt", "DecPos");
                double totalFareAmount = bookingFeeNode.ToDouble("TotAmt", "DecPos");
                string currencyCode = bookingFeeNode.ToString("Crncy");
                int decimalPlace = bookingFeeNode.ToInt("DecPos");

                var totalAmount = new Amount(currencyCode, Convert.ToDecimal(totalFareAmount, CultureInfo.InvariantCulture)) { DecimalDigits = decimalPlace };
                var fareTotalAmount = new Amount(currencyCode, Convert.ToDecimal(fareAmount, CultureInfo.InvariantCulture)) { DecimalDigits = decimalPlace };
                var feeAmount = new Amount(currencyCode, Convert.ToDecimal(rawFee, CultureInfo.InvariantCulture)) { DecimalDigits = decimalPlace };
                var description = bookingFeeNode.ToString("FeeDesc");

                var fees = new FeeInfo(totalAmount, feeType, generatedUniqueKey.ToString())
                {
                    Description = description,
                    SubCode = subCode,
                    PassengerTypeCode = bookingFeeNode.ToString("PTC"),
                    BaseAmount = feeAmount,
                    TaxAmount = fareTotalAmount
                };

                return fees;
            }

            return null;
        }

        /// <summary>
        /// retrieve the grand total fee information
        /// </summary>
        /// <param name="grandFeeNode">Grand total fee node</param>
        /// <param name="uniqueKey">Unique key</param>
        /// <returns>Returns an instance of GrandFeeTotal class</returns>
        private static GrandFeeTotal ParseGrandTotalFees(XmlNode grandFeeNode, int uniqueKey)
        {
            // Returns null when the key differs; otherwise it copies the totals, currency, plating
            // carrier and both exclusion flags.
            int generatedUniqueKey = grandFeeNode.HexToInt("UniqueKey");

            if (uniqueKey == generatedUniqueKey)
            {
                double calculatedFees = grandFeeNode.ToDouble("TotFeeAmt", "DecPos");
                int decimalPlace = grandFeeNode.ToInt("DecPos");
                double grandTotal = grandFeeNode.ToDouble("GrandTotAmt", "DecPos");
                double subTotal = grandFeeNode.ToDouble("SubTotAmt", "DecPos");
                string plattingCarrierCode = grandFeeNode.ToString("PlatingAirV");
                string currencyCode = grandFeeNode.ToString("Crncy");
                bool ticketingFeesExcluded = grandFeeNode.ToBool("TKTFeesExcludedInd");
                bool formOfPaymentFeesExcluded = grandFeeNode.ToBool("CCFeesExcludedInd");

                var grandFees = new GrandFeeTotal
                {
                    FeeTotal = calculatedFees,
                    ExcludeFOPFeesIndicator = formOfPaymentFeesExcluded,
                    ExcludeTicketingFeesIndicator = ticketingFeesExcluded,
                    DecimalPlaces = decimalPlace,
                    Total = grandTotal,
                    SubTotal = subTotal,
                    CurrencyCode = currencyCode,
                    CarrierCode = plattingCarrierCode
                };
                return grandFees;
            }

            return null;
        }

        /// <summary>
        /// Add the Total fees information.
        /// </summary>
        /// <param name="airFare">The air fare.</param>
        /// <param name="generalFareInfoNode">The general fare info node.</param>
        /// <param name="uniqueKey">The unique key.</param>
        internal static void AddGrandFeeInfo(Airfare airFare, XmlNode generalFareInfoNode, int uniqueKey)
        {
            // With no GrandFeeTotal sibling, GrandFeeTotalInfo is not assigned here, and
            // ParseFareQuote then falls back to the plain fare total. If siblings exist but none
            // matches the key, an empty GrandFeeTotal is stored instead.
            XmlNode grandFeeTotalInfo = generalFareInfoNode.SpecificSibling("GrandFeeTotal", "AssocPsgrs");
            if (grandFeeTotalInfo != null)
            {
                GrandFeeTotal grandFeeTotal = new GrandFeeTotal();
                while (grandFeeTotalInfo != null)
                {
                    if (uniqueKey == grandFeeTotalInfo.HexToInt("UniqueKey"))
                    {
                        GrandFeeTotal grandFee = ParseGrandTotalFees(grandFeeTotalInfo, uniqueKey);
                        if (grandFee != null)
                        {
                            grandFeeTotal = grandFee;
                            // The first matching sibling wins.
                            break;
                        }
                    }

                    grandFeeTotalInfo = grandFeeTotalInfo.SpecificSibling("GrandFeeTotal", "AssocPsgrs");
                }

                airFare.GrandFeeTotalInfo = grandFeeTotal;
            }
        }

        /// <summary>
        /// Get Airfare Quote from the response.
        /// Applied for Standard, best buy, lowest ITIN fare and lowest ITIN fare by class.
        /// </summary>
        /// <param name="response">Lowest ITIN fare transaction response.</param>
        /// <param name="passengers">All passengers types with paasenger counts.</param>
        /// <param name="segments">All flight segments.</param>
        /// <returns>Airfare quote with fares, errors, information and origin destination.</returns>
        private static AirfareQuote ParseFareQuote(XmlNode response, List<Person> passengers, Collection<AirSegment> segments)
        {
            // Used by the lowest itinerary parser. Unlike ParseFareQuoteResponse, it matches fare
            // construction, messages and passenger types by quote number or key instead of by
            // sibling position, and it adds fee and grand total data.
            AirfareQuote airFareQuote = new AirfareQuote();

            foreach (XmlNode generalFareInfoNode in response.SelectNodes("GenQuoteDetails"))
            {
                Airfare airFare = new Airfare();

                // Add fare level information
                GeneralHelper.ParseFareQuoteInfo(airFare, generalFareInfoNode, passengers);

                string quoteNumber = generalFareInfoNode.ToString("QuoteNum");
                // The quote number must parse as a 16-bit integer; it is the key that fee and
                // grand total nodes are matched against.
                short generatedUniqueKey = Convert.ToInt16(quoteNumber);
                AddGrandFeeInfo(airFare, generalFareInfoNode, generatedUniqueKey);
                AddFeesInformation(airFare, generalFareInfoNode, generatedUniqueKey);

                // Check for child fare note
                XmlNode fareConstructionNode = response.SelectSingleNode("FareConstruction[QuoteNum='" + GetValidatedIntegerString(quoteNumber) + "']");
                // The fare construction text is optional here, unlike in ParseFareQuoteResponse.
                if (fareConstructionNode != null)
                {
                    airFare.FareConstruction = fareConstructionNode.SelectSingleNode("FareConstructText").InnerText;
                }

                // Get any additional fare information
                XmlNodeList infoNodes = response.SelectNodes("InfoMsg[QuoteNum='" + GetValidatedIntegerString(quoteNumber) + "']");

                List<string> fareInformationMessages = new List<string>();

                foreach (XmlNode infoNode in infoNodes)
                {
                    fareInformationMessages.Add(infoNode.SelectSingleNode("Text").InnerText);
                }

                airFare.Information = fareInformationMessages.AsReadOnly();

                // Determine passenger type and # of passengers
                string generatedUniqueKeyString = int.Parse(quoteNumber, NumberFormatInfo.InvariantInfo).ToString("0000", NumberFormatInfo.InvariantInfo);

                // PsgrTypes is matched on a four-digit UniqueKey, so quote 1 looks for 0001; that
                // node must exist, because it is read directly.
                XmlNode passengerTypeNode = response.SelectSingleNode("PsgrTypes[UniqueKey='" + generatedUniqueKeyString + "']");
                XmlNodeList psgrNodeList = passengerTypeNode.SelectNodes("PsgrNumAry/PsgrNum");

                if (psgrNodeList != null)
                {
                    airFare.NumberOfPassengers = psgrNodeList.Count;
                }

                // Request PTC
                string picReq = passengerTypeNode.ToString("PICReq");
                // SetPassengerType fills the requested PTC and then the response PTC from a
                // shorter table than ParseFareQuoteResponse uses.
                SetPassengerType(airFare, picReq, true);

                // Response PTC
                string respPic = passengerTypeNode.ToString("RespPIC");
                SetPassengerType(airFare, respPic, false);

                // Add fare components
                airFare.FareComponents = ParseFareComponents(response, quoteNumber, segments, airFare).AsReadOnly();

                airFareQuote.FareList.Add(airFare);

                // Add total fee information
                if (airFare.FeeInfos.Any())
                {
                    // Fees from every fare are also collected on the quote.
                    airFareQuote.FeeInfos.AddRange(airFare.FeeInfos);
                }
            }
            // Calculate approximate total over all passenegers
            if (airFareQuote.Fares.Any(fare => fare.GrandFeeTotalInfo == null))
            {
                // If any fare lacks grand total data, the approximate total is the quote's plain
                // fare total. Otherwise it is the sum of each fare's grand total times its
                // passenger count: a 250 adult total for two adults plus a 120 child total for one
                // child gives 620.
                airFareQuote.ApproximateTotal = airFareQuote.TotalFareAmount;
            }
            else
            {
                airFareQuote.ApproximateTotal = airFareQuote.Fares.Sum(fare => fare.GrandFeeTotalInfo.Total * fare.NumberOfPassengers);
            }

            return airFareQuote;
        }

        /// <summary>
        /// Set the Passenger Information
        /// </summary>
        /// <param name="fare">Airfare</param>
        /// <param name="passengerType">Passenger Type</param>
        /// <param name="isReqPTC">if true request PTC otherwise response PTC</param>
        private static void SetPassengerType(Airfare fare, string passengerType, bool isReqPTC)
        {
            // AD and ADT both map to Adult, and only CNN, INF and ITX are mapped besides. The
            // specific code is left empty for these five codes and set to the received code
            // otherwise, which also replaces any earlier value.
            string code = string.Empty;
            PassengerType psgrType;
            switch (passengerType)
            {
                case "AD":
                case "ADT":
                    psgrType = PassengerType.Adult;
                    break;

                case "CNN":
                    psgrType = PassengerType.Child;
                    break;

                case "INF":
                    psgrType = PassengerType.Infant;
                    break;

                case "ITX":
                    psgrType = PassengerType.InclusiveTourType;
                    break;

                default:
                    psgrType = PassengerType.PassengerTypeCode;
                    code = passengerType;
                    break;
            }

            if (isReqPTC)
            {
                fare.RequestedPassengerType = psgrType;
                fare.RequestedSpecificPassengerTypeCode = code;
            }
            else
            {
                fare.PassengerType = psgrType;
                fare.SpecificPassengerTypeCode = code;
            }
        }

        /// <summary>
        /// Parse the fare components (input for diagnostic purpose)
        /// </summary>
        /// <param name="response">Transaction response node</param>
        /// <param name="quoteNumber">quote number</param>
        /// <param name="segments">segments collection</param>
        /// <param name="fare">Air fare</param>
        /// <returns>A collection of fare components</returns>
        private static List<AirfareComponent> ParseFareComponents(XmlNode response, string quoteNumber, Collection<AirSegment> segments, Airfare fare)
        {
            // Returns null when the response is missing or the quote number is not an integer.
            var validQuoteNumber = GetValidatedIntegerString(quoteNumber);
            if (response == null || string.IsNullOrEmpty(validQuoteNumber))
            {
                return null;
            }

            // Get the rules information
            XmlNodeList rulesInfo = response.SelectNodes("RulesInfo[QuoteNum='" + validQuoteNumber + "']");

            List<AirfareComponent> fareComponents = new List<AirfareComponent>();

            foreach (XmlNode nodeRuleInfo in rulesInfo)
            {
                AirfareComponent fareComponent = new AirfareComponent();
                fareComponent.StartLocation = new IataLocation(nodeRuleInfo.ToString("StartPt"), LocationType.AirportOrCityAirportPreferred);
                fareComponent.EndLocation = new IataLocation(nodeRuleInfo.ToString("EndPt"), LocationType.AirportOrCityAirportPreferred);
                fareComponent.Carrier = new AirVendor(nodeRuleInfo.ToString("AirV"));
                fareComponent.FareBasis = nodeRuleInfo.ToString("FIC");
                fareComponent.RulesApply = nodeRuleInfo.ToBool("RulesApply");
                fareComponent.RoutingApplies = nodeRuleInfo.ToBool("RtesApply");
                fareComponent.RulesIdentifiers = nodeRuleInfo.InnerXml;
                fareComponent.NetFareQuoted = nodeRuleInfo.ToBool("NetFare");
                fareComponent.PrivateFareQuoted = nodeRuleInfo.ToBool("PFQuoted");
                fareComponent.AccountCodeFareQuoted = nodeRuleInfo.ToBool("FareRestricted");

                XmlNode enhancedPrivateFare = response.SelectSingleNode("EnhancedPrivateFare[FareNum='" + GetValidatedIntegerString(nodeRuleInfo.ToString("FareNum")) + "']");

                if (enhancedPrivateFare != null)
                {
                    fareComponent.PrivateFareRulesIdentifiers = enhancedPrivateFare.InnerXml;
                    fareComponent.AccountCode = enhancedPrivateFare.ToString("Acct");
                }

                fareComponents.Add(fareComponent);
            }

            // SegRelatedInfo entries for the quote write their fare basis onto a segment by
            // position, so RelSegNum 2 updates segments[1]. Values that do not parse, are below 1
            // or exceed the segment count are ignored.
            XmlNodeList relInfoNodes = response.SelectNodes("SegRelatedInfo[QuoteNum='" + validQuoteNumber + "']");

            if (relInfoNodes != null)
            {
                foreach (XmlNode relInfoNode in relInfoNodes)
                {
                    string sectorNumber = relInfoNode.ToString("RelSegNum");
                    string fareBasis = relInfoNode.ToString("FIC");

                    if (!string.IsNullOrEmpty(fareBasis) && !string.IsNullOrEmpty(sectorNumber) && segments != null)
                    {
                        AirSegment segment = null;
                        int sector = -1;
                        if (int.TryParse(sectorNumber, out sector) && sector > 0 && sector <= segments.Count)
                        {
                            segment = segments[sector - 1];
                        }

                        if (segment != null)
                        {
                            segment.FareBasis = fareBasis;

                            // Baggage for this entry is attached to the segment as a generic fare
                            // link for this fare.
                            FillBagaggeInfo(relInfoNode, segment, fare);
                        }
                    }
                }
            }

            return fareComponents;
        }

        /// <summary>
        /// Get Baggage Information from the Segment
        /// </summary>
        /// <param name="segmentInfo">Segement fare info node</param>
        /// <param name="segment">Segment</param>
        /// <param name="fare">Air fare</param>
        private static void FillBagaggeInfo(XmlNode segmentInfo, AirSegment segment, Airfare fare)
        {
            if (segmentInfo == null)
            {
                return;
            }

            BaggageAllowance baggageAllowance = null;
            int numericOfPieces;
            var baggageInfo = segmentInfo.ToString("BagInfo");

            // Baggage text is read as pieces or kilograms: 2PC gives 2 pieces and 23K a 23
            // kilogram maximum. PC is tried first, and text that does not reduce to an integer
            // gives no allowance.
            if (baggageInfo != null && baggageInfo.Contains("PC") && int.TryParse(baggageInfo.Replace("PC", string.Empty), out numericOfPieces))
            {
                baggageAllowance = new BaggageAllowance(new BaggageAllowanceInfo()) { NumberOfPieces = numericOfPieces };
            }
            else if (baggageInfo != null && baggageInfo.Contains("K") && int.TryParse(baggageInfo.Replace("K", string.Empty), out numericOfPieces))
            {
                baggageAllowance = new BaggageAllowance(new BaggageAllowanceInfo()) { MaxWeight = new Weight(numericOfPieces, WeightUnitType.Kilograms) };
            }

            if ((baggageAllowance != null) && (segment != null) && (segment.FareLinkList != null))
            {
                // The generic link is added only when none of the segment's links has a
                // BaggageAllowance. The allowance is held on the new link's FareInfo, which gets a
                // newly generated key.
                if (segment.FareLinkList.All(b => b.BaggageAllowance == null))
                {
                    var fareInfo = new FareInfo(KeyGenerationHelper.GetUniqueKey(), segment.FareBasis, PassengerType.Unknown, segment.Origin, segment.Destination, DateTime.MinValue)
                    {
                        BaggageAllowance = baggageAllowance
                    };

                    // When no bag information is specified, the following FareLink will be
                    // added with baggage info created above and apply for all passenger types for this booking code.
                    segment.FareLinkList.Add(new AirSegmentFareLink() { Fare = fare, FareBasis = segment.FareBasis, FareInfo = fareInfo });
                }
            }
        }

        /// <summary>
        /// Parse the Error Node and get the necessary information
        /// </summary>
        /// <param name="nameParentNode">Name of the parent node</param>
        /// <param name="node">The base node on which we need to run our XPATH</param>
        /// <param name="fareQuote">Airfare Quote object of that is to be populated</param>
        private static void ParseErrorNodeResponse(string nameParentNode, XmlNode node, AirfareQuote fareQuote)
        {
            if (node == null)
            {
                return;
            }

            // The // prefix makes the lookup search the whole document that node belongs to, not
            // just its children.
            if (!nameParentNode.StartsWith("//", StringComparison.OrdinalIgnoreCase))
            {
                nameParentNode = "//" + nameParentNode;
            }

            // Check to see if the error node is present
            if (node.ChildNodes.Count == 0)
            {
                // A node without children counts as a success.
                fareQuote.Successful = true;
                return; // no error node, result must be successful
            }

            XmlNode errorNode = node.SelectSingleNode(nameParentNode);

            // Only an error node with non-empty Text marks the quote as failed and adds the
            // trimmed text; otherwise Successful keeps its current value.
            if (errorNode != null && !string.IsNullOrEmpty(errorNode.ToString("Text")))
            {
                fareQuote.ErrorMessageList.Add(errorNode.ToString("Text").Trim());
                fareQuote.Successful = false;
            }
        }

        /// <summary>
        /// Parse the Transaction Error Code Node and get the necessary information
        /// </summary>
        /// <param name="nameParentNode">Name of the parent node</param>
        /// <param name="nameInfoNode">Name of the info node</param>
        /// <param name="node">The base node on which we need to run our XPATH</param>
        /// <param name="fareQuote">Airfare Quote object of that is to be populated</param>
        private static void ParseTransactionErrorNodeResponse(string nameParentNode, string nameInfoNode, XmlNode node, AirfareQuote fareQuote)
        {
            if (node == null)
            {
                return;
            }

            if (!nameParentNode.StartsWith("//", StringComparison.OrdinalIgnoreCase))
            {
                nameParentNode = "//" + nameParentNode;
            }

            // Check to see if the error node is present
            if (node.ChildNodes.Count == 0)
            {
                fareQuote.Successful = true;
                return; // no error node, result must be successful
            }
            // The error code node only signals that an error exists; the message comes from the
            // info node, which is FareInfo in this class. ErrText's Text is used if ErrText is
            // present, otherwise a Text node. These paths start with //, so they are evaluated
            // from the document root.
            XmlNode errorNode = node.SelectSingleNode(nameParentNode);

            if (errorNode != null)
            {
                XmlNode infoNode = node.SelectSingleNode(nameInfoNode.StartsWith("//", StringComparison.OrdinalIgnoreCase) ? nameInfoNode : "//" + nameInfoNode);

                if (infoNode != null)
                {
                    XmlNode errorText = infoNode.SelectSingleNode("//ErrText");

                    if (errorText != null)
                    {
                        errorText = errorText.SelectSingleNode("//Text");
                    }
                    else
                    {
                        errorText = infoNode.SelectSingleNode("//Text");
                    }

                    if (errorText != null)
                    {
                        fareQuote.ErrorMessageList.Add(errorText.InnerText.Trim());
                        fareQuote.Successful = false;
                    }
                }
            }
        }

        /// <summary>
        /// Parse the Origin and Destination Information
        /// </summary>
        /// <param name="fareQuote">Airfare Quote object of that is to be populated</param>
        /// <param name="fareNode">The base node on which we need to run our XPATH</param>
        private static void ParseOriginDestination(AirfareQuote fareQuote, XmlNode fareNode)
        {
            // Builds one origin/destination with a single solution from the ItinSeg nodes; OW true
            // gives number 1, anything else gives 2.
            XmlNode journeyNode = fareNode.SelectSingleNode("JrnyType");
            bool isOW = journeyNode.ToBool("OW");
            AirOriginDestination origin = new AirOriginDestination(isOW ? 1 : 2);
            origin.SolutionList = new List<AirOriginDestinationSolution>();
            
            AirOriginDestinationSolution solution = new AirOriginDestinationSolution();
            solution.SegmentList = new List<AirSegment>();

            XmlNodeList itinNodeList = fareNode.SelectNodes("ItinSeg");

            if (itinNodeList != null)
            {
                foreach (XmlNode segNode in itinNodeList)
                {
                    // SegType 2 items are skipped, and SegType 3 items only move the previous
                    // segment's destination to their EndPt, so a SegType 3 must come after at
                    // least one regular segment.
                    if (!(segNode.ToString("SegType") == "2"))
                    {
                        if (segNode.ToString("SegType") == "3")
                        {
                            solution.SegmentList[solution.SegmentList.Count - 1].Destination = new IataLocation(segNode.ToString("EndPt"), LocationType.AirportOrCityAirportPreferred);
                        }
                        else
                        {
                            AirSegment segment = new AirSegment();
                            int dayDifferential = segNode.ToInt("DayDifferential");

                            segment.Carrier = new AirVendor(segNode.ToString("AirV"));
                            segment.FlightNumber = int.Parse(segNode.ToString("FltNum"));
                            segment.StartDateTime = segNode.ToDateTime("StartDt", "StartTm");
                            segment.Origin = new IataLocation(segNode.ToString("StartPt"), LocationType.AirportOrCityAirportPreferred);
                            segment.Destination = new IataLocation(segNode.ToString("EndPt"), LocationType.AirportOrCityAirportPreferred);
                            // Both ends are built from StartDt, so the arrival starts on the
                            // departure date and is then moved by DayDifferential.
                            segment.EndDateTime = segNode.ToDateTime("StartDt", "EndTm");
                            segment.BookingClass = segNode.ToString("BIC");

                            // A DayDifferential of 3 moves the arrival back one day; any other
                            // nonzero value is added as that many days.
                            if (dayDifferential != 0)
                            {
                                segment.EndDateTime = dayDifferential == 3 ?
                                    segment.EndDateTime.AddDays(-1) : segment.EndDateTime.AddDays(dayDifferential);
                            }

                            solution.SegmentList.Add(segment);
                        }
                    }
                }
            }
            origin.SolutionList.Add(solution);
            fareQuote.OriginDestinationList = new List<AirOriginDestination>() { origin };
        }

        /// <summary>
        /// Get preferred cabin class of service for the given segemnt
        /// </summary>
        /// <param name="searchCriteria">Search Criteria</param>
        /// <param name="segment">Air segment</param>
        /// <returns>Preferred class of service</returns>
        private static ClassOfService GetPreferredClassOnSegment(AirfareSearchCriteria searchCriteria, AirSegment segment)
        {
            // Only LowCostFareSearch criteria carry per-sector classes. For other criteria, or
            // when no entry has a key equal to the segment's SegmentNumber, Unknown is returned.
            var lowFareSearchCriteria = searchCriteria as LowCostFareSearch;
            ClassOfService segmentPreferredClass = ClassOfService.Unknown;

            if (lowFareSearchCriteria != null && lowFareSearchCriteria.PreferredClassOfServicePerSector != null &&
                lowFareSearchCriteria.PreferredClassOfServicePerSector.Any(p => p.Key == segment.SegmentNumber))
            {
                segmentPreferredClass = lowFareSearchCriteria.PreferredClassOfServicePerSector.First(p => p.Key == segment.SegmentNumber).Value;
            }

            return segmentPreferredClass;
        }

        /// <summary>
        /// Set the value of the provided node
        /// on an XmlNode
        /// </summary>
        /// <param name="xmlNode">xml node</param>
        /// <param name="nodeName">Node name</param>
        /// <param name="nodeValue">Node value</param>
        private static void AssignNodeValue(XmlNode xmlNode, string nodeName, bool nodeValue)
        {
            // Looks for a direct child by name. A missing child is added through AddNode with the
            // bool value, and an existing one has its text set to Y or N, so repeated restriction
            // flags never duplicate an element.
            XmlNode currentNode = xmlNode.SelectSingleNode(nodeName);

            // Add it if it does not exist
            if (currentNode == null)
            {
                xmlNode.AddNode(nodeName, nodeValue);
            }
            else
            {
                currentNode.InnerText = nodeValue ? "Y" : "N";
            }
        }

        /// <summary>
        /// Set new segments booking class for the given segment when there is indicator NewBooKingClassInd
        /// </summary>
        /// <param name="response">BEST BUY fare response</param>
        /// <param name="searchCriteria">Search criteria</param>
        /// <param name="segments">List of air segments</param>
        private static void SetNewSegmentsBookingClass(XmlNode response, AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments)
        {
            // Each BICInfo under NewBICSegMapping carries AppliesToSegN flags for N from 1 to the
            // smaller of 16 and the segment count, counted by position in segments rather than by
            // SegmentNumber. Example: a true AppliesToSeg2 with BIC Q sets segments[1] and its
            // connection partner to Q. Later BICInfo entries overwrite earlier ones for the same
            // segment.
            XmlNodeList bicInfoNodeList = response.SelectNodes("//FareInfo/NewBICSegMapping/BICInfoAry/BICInfo");

            if (bicInfoNodeList != null && bicInfoNodeList.Count > 0)
            {
                foreach (XmlNode bicInfoNode in bicInfoNodeList)
                {
                    string bookingClass = bicInfoNode.ToString("BIC");

                    for (int bookingCounter = 1; bookingCounter <= Math.Min(16, segments.Count); bookingCounter++)
                    {
                        if (bicInfoNode.ToBool("AppliesToSeg" + bookingCounter.ToString(CultureInfo.InvariantCulture)))
                        {
                            segments[bookingCounter - 1].BookingClass = bookingClass;
                            UpdateBookingClassForConnectingSegments(segments, segments[bookingCounter - 1].SegmentNumber, bookingClass);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Update the booking class for connecting segments
        /// </summary>
        /// <param name="segments">List of segments</param>
        /// <param name="segmentNumber">Air segment</param>
        /// <param name="bookingCode">Booking class</param>
        private static void UpdateBookingClassForConnectingSegments(Collection<AirSegment> segments, int segmentNumber, string bookingCode)
        {
            // First looks for the segment whose ConnectingFromSegment has the given number and
            // sets its booking class. Only if there is none does it look for the segment whose
            // ConnectingToSegment has that number, so at most one partner is updated per call.
            AirSegment connectingFromSegment = segments.FirstOrDefault(segment => segment.ConnectingFromSegment != null && segment.ConnectingFromSegment.SegmentNumber == segmentNumber);
            if (connectingFromSegment != null)
            {
                var connectedSegmentAfter = segments.FirstOrDefault(seg => seg.Equals(connectingFromSegment));
                connectedSegmentAfter.BookingClass = bookingCode;
            }
            else
            {
                AirSegment connectingToSegment = segments.FirstOrDefault(segment => segment.ConnectingToSegment != null && segment.ConnectingToSegment.SegmentNumber == segmentNumber);
                if (connectingToSegment != null)
                {
                    var connectedSegmentBefore = segments.FirstOrDefault(segment => segment.Equals(connectingToSegment));
                    connectedSegmentBefore.BookingClass = bookingCode;
                }
            }
        }

        /// <summary>
        /// Add Discount Price Modifier Request
        /// </summary>
        /// <param name="passenger">Passenger information</param>
        /// <param name="storePriceNode">Store price node</param>
        private static void AddDiscountPriceModifierRequest(Person passenger, XmlNode storePriceNode)
        {
            // DB and DT (any case) are rewritten on the Person as DF and DFT before use, the
            // reverse of the Apollo mapping in AddPassengerRequest. The modifier code is the
            // discount code followed directly by the unpadded AmountOrPercent, so DF with 10 gives
            // DF10.
            if (!string.IsNullOrEmpty(passenger.DiscountCode))
            {
                if (string.Compare(passenger.DiscountCode, "DB", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    passenger.DiscountCode = "DF";
                }
                else if (string.Compare(passenger.DiscountCode, "DT", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    passenger.DiscountCode = "DFT";
                }

                XmlNode discPriceModifier = storePriceNode.AddNode("DiscPriceModifier");
                discPriceModifier.AddNode("PriceModifierCode", passenger.DiscountCode + passenger.AmountOrPercent);
            }
        }

        /// <summary>
        /// Number of leading card digits that AddOBFees sends as BINNum. It is static and shared: 8
        /// by default and 6 only around the AddOBFees calls of the standard and dollar saver
        /// builders.
        /// </summary>
        private static int _minimumCardDigitNeededForFOPFees = 8;
    }
}
