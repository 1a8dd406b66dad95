/*
 * Builds the XML request bodies for fare display, fare rules, currency conversion, OB fee and
 * stored fare manipulation messages, and turns the matching XML responses back into tariffs, fees,
 * ticket numbers, filed fare quotes and text lines. Each request starts from a root made by
 * GeneralHelper.CreateRootNode with the caller's version. Private helpers then append child
 * elements in a fixed sequence, so moving a call moves its element in the output. On the
 * manipulation path one AirFareManipulation object is shared by all helpers: SetUpdateFareDetails
 * rewrites its fare list, segments, messages, commission and unique key for each passenger before
 * the shared Set* helpers read them. The parsers read by XPath from the response and by stepping
 * through the following siblings of a quote node with SpecificSibling.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Air;
using Fenvato.TravelData.Converters;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Holds only static methods and no fields. Each method works on its arguments and on the nodes
    /// it builds or reads; the only shared state is the AirFareManipulation object the manipulation
    /// helpers change while they write.
    /// </summary>
    internal static class FaresHelper
    {
        #region "FQMD Request"

        /// <summary>
        /// Creates the fare display request, use it for fare display scenarios
        /// </summary>
        /// <param name="airfareSearch">The airfare search.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        internal static XmlNode CreateFareDisplayRequest(AirfareSearch airfareSearch, string version)
        {
            // Runs the search object's own validation before any node is built, so no part of the
            // request exists yet when it runs.
            airfareSearch.ValidateSearchParameters();
            // The FareQuoteMultiDisplay builders in this class all share one shape: a root from
            // CreateRootNode with the given version and a single FareDisplayMods child that every
            // modifier hangs from.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");
            // FareDisplayMods gets its children in this order: QueryHeader, TravConstraints, the
            // optional PenaltyMods, up to three PFMods, the optional PsgrTypes, and finally
            // whatever AddSccDataNode appends.
            AddQueryHeader(fareDisplayModsNode, airfareSearch);
            AddTravelConstraints(fareDisplayModsNode, airfareSearch);
            // PenaltyMods is written only when the search reports penalty conditions; otherwise no
            // penalty element appears at all, not even an empty one.
            if (airfareSearch.PenaltyConditionsExist)
            {
                AddPenaltyToleranceNode(fareDisplayModsNode, airfareSearch);
            }

            if (airfareSearch.AddPrivateFareModifiers)
            {
                // The first PFMods block takes the PCC, account and contract from the search's own
                // private fare fields.
                AddPFModsNode(
                              fareDisplayModsNode, 
                              airfareSearch.PrivateFarePcc, 
                              airfareSearch.PrivateFareAccountCode, 
                              airfareSearch.PrivateFareContractCode, 
                              airfareSearch.IncludeOnlyFaresWithAccountCodeMatch, 
                              airfareSearch.IncludeAgencyPrivateFares, 
                              airfareSearch.IncludeAirlinePrivateFares);
                // The second and third criteria are checked independently, so a third block is
                // still sent when the second criteria are null. All blocks reuse the same three
                // include flags; only the PCC, account and contract can differ between them.
                if (airfareSearch.PrivateFareCriteria2 != null)
                {
                    AddPFModsNode(
                                  fareDisplayModsNode, 
                                  airfareSearch.PrivateFareCriteria2.Pcc, 
                                  airfareSearch.PrivateFareCriteria2.AccountCode, 
                                  airfareSearch.PrivateFareCriteria2.ContractCode, 
                                  airfareSearch.IncludeOnlyFaresWithAccountCodeMatch, 
                                  airfareSearch.IncludeAgencyPrivateFares, 
                                  airfareSearch.IncludeAirlinePrivateFares);
                }
                if (airfareSearch.PrivateFareCriteria3 != null)
                {
                    AddPFModsNode(
                                  fareDisplayModsNode, 
                                  airfareSearch.PrivateFareCriteria3.Pcc, 
                                  airfareSearch.PrivateFareCriteria3.AccountCode, 
                                  airfareSearch.PrivateFareCriteria3.ContractCode, 
                                  airfareSearch.IncludeOnlyFaresWithAccountCodeMatch, 
                                  airfareSearch.IncludeAgencyPrivateFares, 
                                  airfareSearch.IncludeAirlinePrivateFares);
                }
            }

            // An empty code list writes no PsgrTypes; otherwise each code gets its own element
            // with a 1-based key.
            if (airfareSearch.PassengerTypeCodes.Count > 0)
            {
                AddPassengerTypeCodeNode(fareDisplayModsNode, airfareSearch);
            }

            // The SCC data is added after every other modifier, for both plain and private fare
            // searches.
            GeneralHelper.AddSccDataNode(airfareSearch, fareDisplayModsNode);

            // The caller receives the root node, with FareDisplayMods and everything added above
            // already attached beneath it.
            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Creates the currency exchange rate request.
        /// </summary>
        /// <param name="fromCurrency">The from currency.</param>
        /// <param name="toCurrency">To currency.</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        internal static XmlNode CreateCurrencyExchangeRateRequest(Currency fromCurrency, Currency toCurrency, string version)
        {
            // Reuses the fare display root and a QueryHeader, but the body is only a
            // CurrencyConversion block; no search object is involved, so no validation runs.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            // This header carries its own action code and a CurrencyQual block, unlike the fare
            // display header.
            AddCurrencyConversionQueryHeader(fareDisplayModsNode);

            XmlNode currencyConversionNode = fareDisplayModsNode.AddNode("CurrencyConversion");

            // UniqueKey and LineNum are fixed at "000" and every Y/N flag below is a constant;
            // only the two currency codes differ from call to call.
            currencyConversionNode.AddNode("UniqueKey", "000");
            currencyConversionNode.AddNode("LineNum", "000");
            currencyConversionNode.AddNode("CountryRateTables", "N");
            currencyConversionNode.AddNode("AgainstCRTLocation", "N");
            currencyConversionNode.AddNode("CityCurrency", "N");
            currencyConversionNode.AddNode("RateBetweenToFrom", "Y");
            currencyConversionNode.AddNode("IATAFZC", "N");
            currencyConversionNode.AddNode("IATAFZI", "N");
            currencyConversionNode.AddNode("UseIATARates", "N");
            currencyConversionNode.AddNode("SellersTableFZS", "N");
            currencyConversionNode.AddNode("FZNoRounding", "N");
            currencyConversionNode.AddNode("MultFactorPresent", "N");
            currencyConversionNode.AddNode("DivFactorPresent", "N");
            currencyConversionNode.AddNode("FZIAllEntry", "N");
            currencyConversionNode.AddNode("FZBuyersTable", "N");
            currencyConversionNode.AddNode("FZAuditTrail", "N");
            currencyConversionNode.AddNode("RateBetweenCurrencies", "Y");
            // Codes are upper-cased with the invariant culture, so "gbp" goes out as "GBP"
            // whatever the thread culture is; a null Code throws NullReferenceException here.
            currencyConversionNode.AddNode("FromCurrency", fromCurrency.Code.ToUpper(CultureInfo.InvariantCulture));
            currencyConversionNode.AddNode("ToCurrency", toCurrency.Code.ToUpper(CultureInfo.InvariantCulture));
            // Amt, SpecBankRate, DispDt and AuditTrailDispDt are sent as CDATA sections of eight
            // spaces, which keeps each element present but blank.
            currencyConversionNode.AddCDataNode("Amt", "        ");
            currencyConversionNode.AddNode("City", "N");
            currencyConversionNode.AddCDataNode("SpecBankRate", "        ");
            currencyConversionNode.AddCDataNode("DispDt", "        ");
            currencyConversionNode.AddCDataNode("AuditTrailDispDt", "        ");

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Creates the fare quote component list request.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        internal static XmlNode CreateFareQuoteComponentListRequest(string version)
        {
            // Header-only request: the QueryHeader with its fixed action code and flags is the
            // whole body, and no fare or segment data is sent.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            XmlNode queryHeader = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeader.AddNode("UniqueKey", "000");
            queryHeader.AddNode("LangNum", "00");
            queryHeader.AddNode("Action", "020");
            queryHeader.AddNode("RetCRTOutput", "N");
            queryHeader.AddNode("NoTrunc", "Y");
            queryHeader.AddNode("ActionOnlyInd", "Y");
            queryHeader.AddNode("TranslatePeriod", "N");
            queryHeader.AddNode("SmartParsed", "Y");

            // DispFullTextQual is nested inside the QueryHeader, not under FareDisplayMods, and
            // takes a boolean that the AddNode overload turns into text.
            XmlNode displayFullTextQualifierNode = queryHeader.AddNode("DispFullTextQual");
            displayFullTextQualifierNode.AddNode("DispFullTextInd", true);

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Creates the fare quote rules request.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <param name="componentNumber">The component number.</param>
        /// <param name="categoryNumber">The category number.</param>
        /// <param name="summaryOnly">if set to <c>true</c> [summary only].</param>
        /// <returns></returns>
        internal static XmlNode CreateFareQuoteRulesRequest(string version, int componentNumber, int categoryNumber, bool summaryOnly)
        {
            // Combines a full-text QueryHeader with a FollowUpEntries block that names the quote
            // line and the rule category to show.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            // this is a request to display full text in a single transaction
            XmlNode queryHeader = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeader.AddNode("UniqueKey", "000");
            queryHeader.AddNode("LangNum", "00");
            queryHeader.AddNode("Action", "031");
            queryHeader.AddNode("RetCRTOutput", "Y");
            queryHeader.AddNode("NoTrunc", "Y");
            queryHeader.AddNode("IntFrame1", "Y");
            queryHeader.AddNode("SmartParsed", "Y");

            XmlNode displayFullTextQualifierNode = queryHeader.AddNode("DispFullTextQual");
            displayFullTextQualifierNode.AddNode("DispFullTextInd", true);

            // FollowUpEntries holds the selection; componentNumber is written in invariant digits
            // with no padding, so 3 becomes "3".
            XmlNode followUpEntriesNode = fareDisplayModsNode.AddNode("FollowUpEntries");
            followUpEntriesNode.AddNode("UniqueKey", "000");
            followUpEntriesNode.AddNode("QuoteNum", componentNumber.ToString(NumberFormatInfo.InvariantInfo));
            // AllParaReqind is true only when every category is requested outside summary mode,
            // and SumRuleReqInd simply mirrors summaryOnly, so the two are never true together.
            followUpEntriesNode.AddNode("AllParaReqind", categoryNumber == RuleSections.All && !summaryOnly);
            followUpEntriesNode.AddNode("SumRuleReqInd", summaryOnly);

            // add the sub category number
            if (categoryNumber > 0)
            {
                // Only a positive category adds Text, left-padded to three digits: 16 becomes
                // "016" and 5 becomes "005"; zero or negative values leave Text out.
                followUpEntriesNode.AddNode("Text", categoryNumber.ToString(NumberFormatInfo.InvariantInfo).PadLeft(3, '0'));
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Creates the fare rules follow up request.
        /// </summary>
        /// <param name="lineNumber">The line number.</param>
        /// <param name="version">The version.</param>
        /// <param name="paragraphNumber">The paragraph number.</param>
        /// <returns></returns>
        internal static XmlNode CreateFareRulesFollowUpRequest(int lineNumber, string version, int paragraphNumber = 0)
        {
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            // The action code and SmartParsed flag are fixed. The keys here use four zeros, while
            // the two display builders above use three.
            XmlNode queryHeaderNode = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeaderNode.AddNode("UniqueKey", "0000");
            queryHeaderNode.AddNode("LangNum", "00");
            queryHeaderNode.AddNode("Action", "023");
            queryHeaderNode.AddNode("SmartParsed", "Y");

            XmlNode rulesDisplayNode = fareDisplayModsNode.AddNode("RulesDisplay");
            rulesDisplayNode.AddNode("UniqueKey", "0000");
            // The line number is written in invariant digits with no padding.
            rulesDisplayNode.AddNode("LineNum", lineNumber.ToString(NumberFormatInfo.InvariantInfo));
            // Paragraph 0 asks for all paragraphs without full text. Any other value asks for that
            // single paragraph with full text: 4 gives AllParagraphsInd N, FullTextInd Y and
            // RuleParagraphNums "4".
            rulesDisplayNode.AddNode("AllParagraphsInd", paragraphNumber == 0 ? "Y" : "N");
            rulesDisplayNode.AddNode("SumRuleDispInd", "N");
            rulesDisplayNode.AddNode("FullTextInd", paragraphNumber == 0 ? "N" : "Y");
            if (paragraphNumber != 0)
            {
                rulesDisplayNode.AddNode("RuleParagraphNums", paragraphNumber.ToString());
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Creates the fare rules follow up request.
        /// </summary>
        /// <param name="fareRulesRequest">The fare rules request.</param>
        /// <param name="fqmdVersion">The fqmd version.</param>
        /// <returns></returns>
        internal static XmlNode CreateFareRulesFollowUpRequest(FareRulesRequest fareRulesRequest, string fqmdVersion)
        {
            // Same envelope as the paragraph overload, but SmartParsed is N, the indicators come
            // from the FareRulesRequest, and FullTextInd is always N.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", fqmdVersion);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            XmlNode queryHeaderNode = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeaderNode.AddNode("UniqueKey", "0000");
            queryHeaderNode.AddNode("LangNum", "00");
            queryHeaderNode.AddNode("Action", "023");
            queryHeaderNode.AddNode("SmartParsed", "N");

            XmlNode rulesDisplayNode = fareDisplayModsNode.AddNode("RulesDisplay");
            rulesDisplayNode.AddNode("UniqueKey", "0000");
            // LineNumber is passed through as the request holds it, with no formatting here.
            rulesDisplayNode.AddNode("LineNum", fareRulesRequest.LineNumber);
            rulesDisplayNode.AddNode("AllParagraphsInd", fareRulesRequest.AllParagraphRequested ? "Y" : "N");
            rulesDisplayNode.AddNode("SumRuleDispInd", fareRulesRequest.SummaryRuleDisplayRequested ? "Y" : "N");
            rulesDisplayNode.AddNode("FullTextInd", "N");
            // Categories are sent only when present, with letters stripped first: "C16,C31" goes
            // out as "16,31".
            if (!string.IsNullOrEmpty(fareRulesRequest.Categories))
            {
                rulesDisplayNode.AddNode("RuleParagraphNums", RemoveAlphabets(fareRulesRequest.Categories));
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Deletes every ASCII letter of either case and keeps all other characters, so digits,
        /// commas and spaces survive. Letters outside A-Z, such as accented ones, are not matched
        /// and stay.
        /// </summary>
        internal static string RemoveAlphabets(string input)
        {
            return Regex.Replace(input, "[A-Za-z]", "");
        }

        /// <summary>
        /// Creates the fare rules request.
        /// </summary>
        /// <param name="fareComponent">The fare component.</param>
        /// <param name="summaryOnly">if set to <c>true</c> [summary only].</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        internal static XmlNode CreateFareRulesRequest(AirfareComponent fareComponent, bool summaryOnly, string version)
        {
            // Asks for the rules of one fare component by sending back the rule identifiers that
            // came with it. QuoteNum is always "1".
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");

            // Set the Query Header values
            XmlNode queryHeaderNode = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeaderNode.AddNode("UniqueKey", "0000");
            queryHeaderNode.AddNode("LangNum", "00");
            // This QueryHeader uses a four-digit key and its own fixed action code, and omits
            // SmartParsed support by sending N.
            queryHeaderNode.AddNode("Action", "135");
            queryHeaderNode.AddNode("RetCRTOutput", "N");
            queryHeaderNode.AddNode("IntFrame1", "Y");
            queryHeaderNode.AddNode("SmartParsed", "N");

            // Set the Follow Up Entries values
            XmlNode followUpEntries = fareDisplayModsNode.AddNode("FollowUpEntries");
            followUpEntries.AddNode("UniqueKey", "0000");
            followUpEntries.AddNode("QuoteNum", "1");
            followUpEntries.AddNode("Spare1", "N");
            // summaryOnly switches the two indicators as a pair, so exactly one of AllParaReqind
            // and SumRuleReqInd is Y.
            if (summaryOnly)
            {
                followUpEntries.AddNode("AllParaReqind", "N");
                followUpEntries.AddNode("SumRuleReqInd", "Y");
            }
            else
            {
                followUpEntries.AddNode("AllParaReqind", "Y");
                followUpEntries.AddNode("SumRuleReqInd", "N");
            }

            // FulltextoptInd and the two spare fields are constants sent on every rules request.
            followUpEntries.AddNode("FulltextoptInd", "N");
            followUpEntries.AddNode("Spare2", "NNNN");

            XmlNode rulesInfo = fareDisplayModsNode.AddNode("RulesInfo");
            // RulesIdentifiers is assigned as raw XML, so it must be a well-formed fragment;
            // setting InnerXml throws XmlException otherwise.
            rulesInfo.InnerXml = fareComponent.RulesIdentifiers;

            // EnhancedPrivateFare is added only for components that carry private fare
            // identifiers, and it also takes the string as raw XML.
            if (!string.IsNullOrEmpty(fareComponent.PrivateFareRulesIdentifiers))
            {
                XmlNode privateFareRulesInfo = fareDisplayModsNode.AddNode("EnhancedPrivateFare");
                privateFareRulesInfo.InnerXml = fareComponent.PrivateFareRulesIdentifiers;
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Create an OBFee Request
        /// </summary>
        /// <param name="segments">airsements related to airfares</param>
        /// <param name="airfareQuote">airfare quote details</param>
        /// <param name="dispLocn">IATA location</param>
        /// <param name="platingAirV">airline carrier code</param>
        /// <param name="version">FQMD api version</param>
        /// <returns></returns>
        internal static XmlNode CreateFareAdditionalFeeRequest(Collection<AirSegment> segments, AirfareQuote airfareQuote, IataLocation dispLocn, AirVendor platingAirV, string version)
        {
            // Writes an OBFeesInfo header, then one OBFeesPsgrInfo block per fare in the quote.
            // Each block carries the fare amounts as scaled integers and the full segment list.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");
            AddQueryHeader(fareDisplayModsNode);
            XmlNode obFeesInfo = fareDisplayModsNode.AddNode("OBFeesInfo");

            // Plating carrier should only be passed if fares are part of the same plating carrier.
            if (platingAirV != null)
            {
                // A null platingAirV leaves PlatingAirV out entirely.
                obFeesInfo.AddNode("PlatingAirV", platingAirV.Code);
            }

            // The date starts at MinValue and the check below always replaces it with
            // DateTime.Now, so this overload always sends the current local date. The filed-fare
            // overload takes the first fare's filing date instead.
            DateTime ticketingDate = DateTime.MinValue;
            if (ticketingDate == DateTime.MinValue)
            {
                ticketingDate = DateTime.Now;
            }

            obFeesInfo.AddNode("TktDt", ticketingDate.ToWebServiceDateString());
            // DispLocn reads dispLocn.Code directly, so the location must not be null.
            obFeesInfo.AddNode("DispLocn", dispLocn.Code);

            // Block keys are numbered from 1 in four digits ("0001", "0002", ...). They count
            // fares, not travellers, since one block covers NumberOfPassengers people.
            var passengerCount = 1;
            foreach (Airfare fare in airfareQuote.Fares)
            {
                XmlNode addFeesPassengerInfo = fareDisplayModsNode.AddNode("OBFeesPsgrInfo");
                addFeesPassengerInfo.AddNode("UniqueKey", passengerCount.ToString("0000", NumberFormatInfo.InvariantInfo));
                addFeesPassengerInfo.AddNode("ServiceCode", "OB");
                addFeesPassengerInfo.AddNode("PsgrType", fare.PassengerType.ToCode(fare.SpecificPassengerTypeCode));
                // PsgrCnt has at least two digits: 3 becomes "03" and 12 stays "12".
                addFeesPassengerInfo.AddNode("PsgrCnt", fare.NumberOfPassengers.ToString("00", NumberFormatInfo.InvariantInfo));
                int equivAmt;
                // The equivalent amount is used when present; otherwise the base amount, currency
                // and decimal count fill the same Equiv* elements, so one equivalent figure is
                // always sent.
                if (fare.EquivalentAmount != null)
                {
                    // The equivalent amount is scaled by its own decimal place count, which is the
                    // count sent with it.
                    equivAmt = (int)Math.Round(fare.EquivalentAmount.Value * Math.Pow(10, fare.EquivalentAmountDecimalPlaces), fare.EquivalentAmountDecimalPlaces);
                    addFeesPassengerInfo.AddNode("EquivCrncyCD", fare.EquivalentAmountCurrency);
                    addFeesPassengerInfo.AddNode("EquivFareAmt", equivAmt.ToString());
                    addFeesPassengerInfo.AddNode("EquivFareDecPos", fare.EquivalentAmountDecimalPlaces.ToString());
                }
                else
                {
                    // Scaling gives whole minor units. 123.45 with 2 places is 12344.999... after
                    // the multiplication; rounding to 2 places gives 12345.0, and the int cast
                    // gives 12345.
                    equivAmt = (int)Math.Round(fare.BaseAmount * Math.Pow(10, fare.BaseAmountDecimalPlaces), fare.BaseAmountDecimalPlaces);
                    addFeesPassengerInfo.AddNode("EquivCrncyCD", fare.BaseAmountCurrency);
                    addFeesPassengerInfo.AddNode("EquivFareAmt", equivAmt.ToString());
                    addFeesPassengerInfo.AddNode("EquivFareDecPos", fare.BaseAmountDecimalPlaces.ToString());
                }

                // The total is always sent, scaled by its own decimal count: 250.5 with 2 places
                // becomes 25050.
                int totalAmt = (int)Math.Round(fare.TotalAmount * Math.Pow(10, fare.TotalAmountDecimalPlaces), fare.TotalAmountDecimalPlaces);
                addFeesPassengerInfo.AddNode("TotCrncyCD", fare.TotalAmountCurrency);
                addFeesPassengerInfo.AddNode("TotFareAmt", totalAmt.ToString());
                addFeesPassengerInfo.AddNode("TotFareDecPos", fare.TotalAmountDecimalPlaces.ToString());
                // Each passenger block gets the same full segment list appended by
                // BookingFileCreationHelper.
                BookingFileCreationHelper.AppendAirSegmentsRequest(segments, addFeesPassengerInfo);
                passengerCount++;
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Create an OBFee Request
        /// </summary>
        /// <param name="segments">airsements related to airfares</param>
        /// <param name="airfiledfarequote">airfare quote details</param>
        /// <param name="dispLocn">IATA location</param>
        /// <param name="version">FQMD api version</param>
        /// <returns></returns>
        internal static XmlNode CreateFareAdditionalFeeRequest(Collection<AirSegment> segments, AirFiledFareQuote airfiledfarequote, IataLocation dispLocn, string version)
        {
            // Filed-fare variant: passenger counts come from each fare's Passengers collection,
            // and the ticketing date comes from the first fare.
            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("FareQuoteMultiDisplay", version);
            XmlNode fareDisplayModsNode = airfareSearchRequestRootNode.AddNode("FareDisplayMods");
            AddQueryHeader(fareDisplayModsNode);
            // PlatingCarrier itself is dereferenced without a null check, so a quote must always
            // carry one. A null Code just leaves PlatingAirV out.
            XmlNode obFeesInfo = fareDisplayModsNode.AddNode("OBFeesInfo");

            // Plating carrier should only be passed if fares are part of the same plating carrier.
            if (airfiledfarequote.PlatingCarrier.Code != null)
            {
                obFeesInfo.AddNode("PlatingAirV", airfiledfarequote.PlatingCarrier.Code);
            }

            DateTime ticketingDate = DateTime.MinValue;
            // The first fare's filing date becomes the ticketing date. With no fares, or a filing
            // date left at MinValue, the current local time is used instead.
            if (airfiledfarequote.Fares.Count > 0)
            {
                ticketingDate = airfiledfarequote.Fares[0].FilingDate;
            }

            if (ticketingDate == DateTime.MinValue)
            {
                ticketingDate = DateTime.Now;
            }

            // TktDt is formatted with the same ToWebServiceDateString helper as the fare display
            // dates.
            obFeesInfo.AddNode("TktDt", ticketingDate.ToWebServiceDateString());
            obFeesInfo.AddNode("DispLocn", dispLocn.Code);

            var passengerCount = 1;
            foreach (AirFiledFare fare in airfiledfarequote.Fares)
            {
                XmlNode addFeesPassengerInfo = fareDisplayModsNode.AddNode("OBFeesPsgrInfo");
                addFeesPassengerInfo.AddNode("UniqueKey", passengerCount.ToString("0000", NumberFormatInfo.InvariantInfo));
                addFeesPassengerInfo.AddNode("ServiceCode", "OB");
                addFeesPassengerInfo.AddNode("PsgrType", fare.PassengerType.ToCode(fare.SpecificPassengerTypeCode));
                // The count is the size of the fare's Passengers collection, at least two digits,
                // so a fare with one passenger sends "01".
                addFeesPassengerInfo.AddNode("PsgrCnt", fare.Passengers.Count.ToString("00", NumberFormatInfo.InvariantInfo));

                int equivAmt;
                if (fare.EquivalentAmount != null)
                {
                    // Same scaling as the other overload: 99.9 with 1 place becomes 999.
                    equivAmt = (int)Math.Round(fare.EquivalentAmount.Value * Math.Pow(10, fare.EquivalentAmountDecimalPlaces), fare.EquivalentAmountDecimalPlaces);
                    addFeesPassengerInfo.AddNode("EquivCrncyCD", fare.EquivalentAmountCurrency);
                    addFeesPassengerInfo.AddNode("EquivFareAmt", equivAmt.ToString());
                    addFeesPassengerInfo.AddNode("EquivFareDecPos", fare.EquivalentAmountDecimalPlaces.ToString());
                }
                else
                {
                    equivAmt = (int)Math.Round(fare.BaseAmount * Math.Pow(10, fare.BaseAmountDecimalPlaces), fare.BaseAmountDecimalPlaces);
                    addFeesPassengerInfo.AddNode("EquivCrncyCD", fare.BaseAmountCurrency);
                    addFeesPassengerInfo.AddNode("EquivFareAmt", equivAmt.ToString());
                    addFeesPassengerInfo.AddNode("EquivFareDecPos", fare.BaseAmountDecimalPlaces.ToString());
                }

                int totalAmt = (int)Math.Round(fare.TotalAmount * Math.Pow(10, fare.TotalAmountDecimalPlaces), fare.TotalAmountDecimalPlaces);
                addFeesPassengerInfo.AddNode("TotCrncyCD", fare.TotalAmountCurrency);
                addFeesPassengerInfo.AddNode("TotFareAmt", totalAmt.ToString());
                addFeesPassengerInfo.AddNode("TotFareDecPos", fare.TotalAmountDecimalPlaces.ToString());
                // As in the other overload, every block repeats the whole segment list passed in,
                // not only the segments of that fare.
                BookingFileCreationHelper.AppendAirSegmentsRequest(segments, addFeesPassengerInfo);
                passengerCount++;
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// Adds the query header.
        /// </summary>
        /// <param name="additionalFeeModsNode">The additional fee mods node.</param>
        private static void AddQueryHeader(XmlNode additionalFeeModsNode)
        {
            // Header used only by the two OB fee builders; each calls it right after creating
            // FareDisplayMods, so QueryHeader is the first child there.
            XmlNode queryHeaderNode = additionalFeeModsNode.AddNode("QueryHeader");
            queryHeaderNode.AddNode("UniqueKey", "0000");
            queryHeaderNode.AddNode("LangNum", "00");
            queryHeaderNode.AddNode("Action", "44");
        }

        #endregion

        #region Fare Manipulation Request

        /// <summary>
        /// Creates the fare manipulation request.
        /// </summary>
        /// <param name="airFareManipulation">The air fare manipulation.</param>
        /// <param name="isApollo">if set to <c>true</c> [is apollo].</param>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">airFareManipulation</exception>
        internal static XmlNode CreateFareManipulationRequest(AirFareManipulation airFareManipulation, bool isApollo, string version)
        {
            // A null manipulation is rejected before anything is built, with ArgumentException
            // whose message is the parameter name.
            if (airFareManipulation == null)
            {
                throw new ArgumentException("airFareManipulation");
            }

            XmlNode airfareSearchRequestRootNode = GeneralHelper.CreateRootNode("DocProdFareManipulation", version);
            // Assisted ticketing is never chosen when isApollo is set. Otherwise any one of the
            // four mod flags sends the whole request through CreateAssistedTicketingRequests, and
            // none of the manual fare update elements below are written.
            bool isAssistedTicketing = !isApollo && (airFareManipulation.IsTicketNumbersMods || airFareManipulation.IsCancelStoredFareMods || airFareManipulation.IsTicketingMods || airFareManipulation.IsFiledFareDetailsMods);
            if (isAssistedTicketing)
            {
                CreateAssistedTicketingRequests(airFareManipulation, airfareSearchRequestRootNode);
            }
            else
            {
                // Manual update path. Under ManualFareUpdateSaveMods the order is FareNumInfo,
                // TicketDesignator, SegMapping, the new or updated fare details, AssocPsgrs,
                // AssocSegs, CommissionMod and EndorsementBox; TicketingMods is appended to the
                // root afterwards.
                XmlNode manualFareUpdateSaveModsNode = airfareSearchRequestRootNode.AddNode("ManualFareUpdateSaveMods");
                XmlNode fareNumInfoNode = manualFareUpdateSaveModsNode.AddNode("FareNumInfo");
                XmlNode fareNumAry = fareNumInfoNode.AddNode("FareNumAry");
                // FareNumAry always gets a FareNum, even for 0, which marks a new fare below.
                fareNumAry.AddNode("FareNum", airFareManipulation.FareNumber);
                // The designator goes on each segment from SegmentsRelatedInfo when it has
                // entries, and otherwise on the segments of every non-null fare. If neither source
                // has entries, the SegNumAry stays empty.
                if (!string.IsNullOrWhiteSpace(airFareManipulation.TicketDesignator))
                {
                    XmlNode tktDesignatorNode = manualFareUpdateSaveModsNode.AddNode("TicketDesignator");
                    XmlNode tktDesignatorSegNumArrayNode = tktDesignatorNode.AddNode("SegNumAry");

                    if (airFareManipulation.SegmentsRelatedInfo != null && airFareManipulation.SegmentsRelatedInfo.Count > 0)
                    {
                        foreach (AirFiledFareSegment airFiledFareSegment in airFareManipulation.SegmentsRelatedInfo)
                        {
                            SetTicketDesignator(airFareManipulation, tktDesignatorSegNumArrayNode, airFiledFareSegment);
                        }
                    }
                    else if (airFareManipulation.FareList != null && airFareManipulation.FareList.Count > 0)
                    {
                        foreach (Airfare fare in airFareManipulation.FareList)
                        {
                            if (fare != null)
                            {
                                // SegmentInformationList is iterated without a null check, so
                                // every non-null fare used here needs a list.
                                foreach (AirFiledFareSegment airFiledFareSegment in fare.SegmentInformationList)
                                {
                                    SetTicketDesignator(airFareManipulation, tktDesignatorSegNumArrayNode, airFiledFareSegment);
                                }
                            }
                        }
                    }
                }

                // SegMapping reads SegmentsRelatedInfo before SetUpdateFareDetails runs. That
                // method can replace those segments, so this block and the later AssocSegs block
                // can list different segments.
                if ((airFareManipulation.SegmentsRelatedInfo != null) && (airFareManipulation.SegmentsRelatedInfo.Count > 0))
                {
                    XmlNode segMappingNode = manualFareUpdateSaveModsNode.AddNode("SegMapping");
                    XmlNode segAryNode = segMappingNode.AddNode("SegAry");
                    foreach (AirFiledFareSegment airFiledFareSegment in airFareManipulation.SegmentsRelatedInfo)
                    {
                        // FIC is Y for a segment with a fare basis and N for one whose basis is
                        // null or empty.
                        bool isFareConstruct = !string.IsNullOrEmpty(airFiledFareSegment.FareBasis);
                        XmlNode segInfoNode = segAryNode.AddNode("SegInfo");
                        segInfoNode.AddNode("Seg", airFiledFareSegment.SegmentNumber);
                        segInfoNode.AddNode("FIC", isFareConstruct ? "Y" : "N");
                    }
                }

                // Fare number 0 means a new fare; any other number updates that stored fare. The
                // update path rewrites fields of airFareManipulation, so the AssocSegs, commission
                // and ticketing blocks after this line see the values left by the last passenger
                // processed.
                if (airFareManipulation.FareNumber.Equals(0))
                {
                    SetNewFareDetails(airFareManipulation, isApollo, manualFareUpdateSaveModsNode);
                }
                else
                {
                    SetUpdateFareDetails(airFareManipulation, isApollo, manualFareUpdateSaveModsNode);
                } 

                if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.Passengers))
                {
                    // Each passenger appears once. LNameNum takes LastNameNumber, and both PsgrNum
                    // and AbsNameNum take PassengerNumber.
                    XmlNode assocPsgrsNode = manualFareUpdateSaveModsNode.AddNode("AssocPsgrs");
                    XmlNode psgrAryNode = assocPsgrsNode.AddNode("PsgrAry");

                    foreach (Person passenger in airFareManipulation.Passengers)
                    {
                        XmlNode psgrNode = psgrAryNode.AddNode("Psgr");
                        psgrNode.AddNode("LNameNum", passenger.LastNameNumber);
                        psgrNode.AddNode("PsgrNum", passenger.PassengerNumber);
                        psgrNode.AddNode("AbsNameNum", passenger.PassengerNumber);
                    }
                }

                if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.SegmentsRelatedInfo))
                {
                   // AssocSegs lists every segment number in SegmentsRelatedInfo as the fare
                   // details left it, including segments SetUpdateFareDetails restored from the
                   // first fare.
                   XmlNode assocSegsNode = manualFareUpdateSaveModsNode.AddNode("AssocSegs");
                   XmlNode SegNumAry = assocSegsNode.AddNode("SegNumAry");

                   foreach (AirFiledFareSegment airFiledFareSegment in airFareManipulation.SegmentsRelatedInfo)
                   {
                       SegNumAry.AddNode("SegNum", airFiledFareSegment.SegmentNumber);
                   }
                }

                // CommissionValue is sent as Percent when CommissionPercentageSpecified is set,
                // and as Amt otherwise. An empty value writes no CommissionMod. ToString on a
                // string returns it unchanged, so the value goes out as stored.
                if (airFareManipulation.CommissionPercentageSpecified && !string.IsNullOrEmpty(airFareManipulation.CommissionValue))
                {
                    XmlNode commssionMod = manualFareUpdateSaveModsNode.AddNode("CommissionMod");
                    commssionMod.AddNode("Percent", airFareManipulation.CommissionValue.ToString(CultureInfo.InvariantCulture));
                }
                else if (!airFareManipulation.CommissionPercentageSpecified && !string.IsNullOrEmpty(airFareManipulation.CommissionValue))
                {
                    XmlNode commssionMod = manualFareUpdateSaveModsNode.AddNode("CommissionMod");
                    commssionMod.AddNode("Amt", airFareManipulation.CommissionValue.ToString(CultureInfo.InvariantCulture));
                }

                if (!string.IsNullOrEmpty(airFareManipulation.Endorsement1))
                {
                    XmlNode endorsementMod = manualFareUpdateSaveModsNode.AddNode("EndorsementBox");
                    endorsementMod.AddNode("Endors1", isApollo ? airFareManipulation.Endorsement1.Replace(' ', '@') : airFareManipulation.Endorsement1);
                    if (!string.IsNullOrEmpty(airFareManipulation.Endorsement2))
                    {
                        endorsementMod.AddNode("Endors2", isApollo ? airFareManipulation.Endorsement2.Replace(' ', '@') : airFareManipulation.Endorsement2);
                    }

                    if (!string.IsNullOrEmpty(airFareManipulation.Endorsement3))
                    {
                        endorsementMod.AddNode("Endors3", isApollo ? airFareManipulation.Endorsement3.Replace(' ', '@') : airFareManipulation.Endorsement3);
                    }
                }

                // Send TicketingMods to override the default fare construction message of Pricing with validating values.
                if (!string.IsNullOrEmpty(airFareManipulation.TicketNumber))
                {
                    // TicketingMods hangs from the root, not from ManualFareUpdateSaveMods. MaxLen
                    // is the text length in four digits: a 12-character value gives "0012".
                    XmlNode ticketingModsNode = airfareSearchRequestRootNode.AddNode("TicketingMods");
                    XmlNode tktFareConstructionNode = ticketingModsNode.AddNode("TktFareConstruction");
                    tktFareConstructionNode.AddNode("MaxLen", airFareManipulation.TicketNumber.Length.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0'));
                    tktFareConstructionNode.AddNode("FareConstructionText", airFareManipulation.TicketNumber);

                    // Each segment gets a SegNumInfo with its number padded to three digits (4
                    // becomes "004") and the same text as designator. SegmentsRelatedInfo is
                    // iterated without a null check, so it must exist whenever TicketNumber is
                    // set.
                    XmlNode tktDesignatorSegNumArrayNode = ticketingModsNode.AddNode("TicketDesignator").AddNode("SegNumAry");
                    foreach (AirFiledFareSegment airFiledFareSegment in airFareManipulation.SegmentsRelatedInfo)
                    {
                        XmlNode segNumInfo = tktDesignatorSegNumArrayNode.AddNode("SegNumInfo");
                        segNumInfo.AddNode("SegNum", airFiledFareSegment.SegmentNumber.ToString(CultureInfo.InvariantCulture).PadLeft(3, '0'));
                        segNumInfo.AddNode("TkDesignator", airFareManipulation.TicketNumber);
                    }

                    // The same text also goes out as FreeFormTicket, so it appears in three places
                    // in TicketingMods.
                    ticketingModsNode.AddNode("FreeFormTicket", airFareManipulation.TicketNumber);
                }
            }

            return airfareSearchRequestRootNode;
        }

        /// <summary>
        /// To set the ticket designator internal structure
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="tdSegNumArray">Doc XML Node for ticket designator</param>
        /// <param name="airFiledFareSegment">airFiledFareSegment object</param>
        private static void SetTicketDesignator(AirFareManipulation airFareManipulation, XmlNode tdSegNumArray, AirFiledFareSegment airFiledFareSegment)
        {
            // Appends one SegNumInfo to the given array. The designator always comes from the
            // manipulation, so every segment gets the same value.
            XmlNode segNumInfoNode = tdSegNumArray.AddNode("SegNumInfo");
            segNumInfoNode.AddNode("SegNum", airFiledFareSegment.SegmentNumber);
            segNumInfoNode.AddNode("TkDesignator", airFareManipulation.TicketDesignator);
        }

        /// <summary>
        /// Adds the assisted ticketing modifiers to the fare manipulation message
        /// </summary>
        /// <param name="airFareManipulation"></param>
        /// <param name="request"></param>
        private static void CreateAssistedTicketingRequests(AirFareManipulation airFareManipulation, XmlNode request)
        {
            // Each flag adds its own block directly under the root, and several can be set at
            // once. Blocks are appended in the order TicketNumbersMods, CancelStoredFareMods,
            // TicketingMods, FareRedisplayMods. TicketNumbersMods is an empty element.
            if (airFareManipulation.IsTicketNumbersMods)
            {
                request.AddNode("TicketNumbersMods");
            }

            if (airFareManipulation.IsCancelStoredFareMods)
            {
                XmlNode cancelStoredFareMods = request.AddNode("CancelStoredFareMods");
                XmlNode cancelFareNumInfoNode = cancelStoredFareMods.AddNode("FareNumInfo");
                XmlNode cancelFareNumAryNode = cancelFareNumInfoNode.AddNode("FareNumAry");
                // A null FareNumbers list leaves FareNumAry empty instead of throwing; otherwise
                // each number becomes its own FareNum.
                airFareManipulation.FareNumbers?.ForEach(fareNumber => cancelFareNumAryNode.AddNode("FareNum", fareNumber));
            }

            if (airFareManipulation.IsTicketingMods)
            {
                XmlNode ticketingModsNode = request.AddNode("TicketingMods");
                // ElectronicTicketFailed always carries CancelInd Y and three empty elements.
                XmlNode electronicTicketFailedNode = ticketingModsNode.AddNode("ElectronicTicketFailed");
                electronicTicketFailedNode.AddNode("CancelInd", "Y");
                electronicTicketFailedNode.AddNode("IssuePaperTkInd");
                electronicTicketFailedNode.AddNode("IssuePaperTkToSTP");
                electronicTicketFailedNode.AddNode("STPlocation");

                XmlNode ticketingModsfareNumInfoNode = ticketingModsNode.AddNode("FareNumInfo");
                XmlNode fareNumAryNode = ticketingModsfareNumInfoNode.AddNode("FareNumAry");
                // This FareNumAry is filled from the same FareNumbers list as the cancel block,
                // again left empty when the list is null.
                airFareManipulation.FareNumbers?.ForEach(fareNumber => fareNumAryNode.AddNode("FareNum", fareNumber));

                XmlNode ticketingControlNode = ticketingModsNode.AddNode("TicketingControl");
                // TransType TK is fixed for every ticketing mod.
                ticketingControlNode.AddNode("TransType", "TK");
            }

            if (airFareManipulation.IsFiledFareDetailsMods)
            {
                // FareRedisplayMods takes QuoteNumber, not the FareNumbers list, and always uses
                // display action D.
                XmlNode fareRedisplayModsNode = request.AddNode("FareRedisplayMods");
                XmlNode displayActionNode = fareRedisplayModsNode.AddNode("DisplayAction");
                displayActionNode.AddNode("Action", "D");
                XmlNode fareNumInfoNode = fareRedisplayModsNode.AddNode("FareNumInfo");
                XmlNode fareNumAryNode = fareNumInfoNode.AddNode("FareNumAry");
                fareNumAryNode.AddNode("FareNum", airFareManipulation.QuoteNumber);
            }
        }
        
        /// <summary>
        /// Setting the fare details for the first time( when fare number is 0)
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="isApollo">Apollo system check</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node </param>
        private static void SetNewFareDetails(AirFareManipulation airFareManipulation, bool isApollo, XmlNode manualFareUpdateSaveModsNode)
        {
            // New fare: quote amounts, one shared passenger description and the segment details
            // are each written once, in that order, from the manipulation as the caller filled it.
            SetGeneralQuoteDetails(airFareManipulation, isApollo, manualFareUpdateSaveModsNode);
            SetAgentEnteredPassengerDescription(airFareManipulation, manualFareUpdateSaveModsNode);
            SetSegmentRelatedInformation(airFareManipulation, manualFareUpdateSaveModsNode);
        }

        /// <summary>
        /// Setting the fare details for modification of existing fares.
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="isApollo">Apollo system check</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node </param>
        private static void SetUpdateFareDetails(AirFareManipulation airFareManipulation, bool isApollo, XmlNode manualFareUpdateSaveModsNode)
        {
            // Writes the fare details once per passenger. FareList is copied first because the
            // loop empties it and refills it with one fare per passenger. Segments, messages,
            // PFCs, tour code and commission are overwritten from that fare before the shared Set*
            // helpers read them. UniqueKey is saved here and restored at the end; every other
            // field keeps the last passenger's values.
            string curuniqueKey = airFareManipulation.UniqueKey;
            var totalfarelist = new Collection<Airfare>();
            bool? passengerofsametype = null;
            int fareListIndex = 0;
            bool isUpdateToBeDone = true;

            foreach (Airfare fare in airFareManipulation.FareList)
            {
                totalfarelist.Add(fare);
            }

            // True when every passenger's specific type code equals the first one's, false when
            // any differs, and null when Passengers is null.
            passengerofsametype = airFareManipulation.Passengers?.All(person => person.SpecificPassengerTypeCode.Equals(airFareManipulation.Passengers?.FirstOrDefault()?.SpecificPassengerTypeCode));

            // Passengers is iterated without a null check, so the update path needs a non-null
            // passenger list.
            foreach (Person passenger in airFareManipulation.Passengers)
            {
                // With several fares, passenger n gets fare n, so FareList must hold at least as
                // many fares as there are passengers. With a single fare, only the first passenger
                // sees it; from the second passenger on the list is cleared and the reset branch
                // below runs.
                if (totalfarelist.Count > 1)
                {
                    airFareManipulation.FareList.Clear();
                    airFareManipulation.FareList.Add(totalfarelist[fareListIndex]);
                }
                else if (!fareListIndex.Equals(0))
                {
                    airFareManipulation.FareList?.Clear();
                }

                Airfare fare = airFareManipulation.FareList?.FirstOrDefault();

                if (fare != null)
                {
                    // SegmentsRelatedInfo is rebuilt only when the fare has a segment list;
                    // otherwise the previous passenger's segments stay in place.
                    if (fare?.SegmentInformationList != null)
                    {
                        airFareManipulation.SegmentsRelatedInfo?.Clear();
                        foreach (AirFiledFareSegment segment in fare?.SegmentInformationList)
                        {
                            airFareManipulation.AddSegmentRelatedInfo(segment);
                        }
                    }

                    // Blank construction text and indicator become empty strings, so
                    // SetSegmentRelatedInformation always writes a string.
                    airFareManipulation.FareConstructText = !string.IsNullOrWhiteSpace(fare?.FareConstruction) ? fare.FareConstruction : string.Empty;
                    airFareManipulation.FareConstructInd = !string.IsNullOrWhiteSpace(fare?.FareConstructInd) ? fare.FareConstructInd : string.Empty;

                    // Messages are cleared even when the fare has none, so they never carry over
                    // from one passenger to the next.
                    airFareManipulation.InformationMessages?.Clear();
                    if (fare?.InformationMessages != null)
                    {
                        foreach (InformationMessage informationmessage in fare?.InformationMessages)
                        {
                            airFareManipulation.AddInformationMessage(informationmessage);
                        }
                    }

                    airFareManipulation.PlantingCarrier = !string.IsNullOrWhiteSpace(fare?.PlatingCarrier) ? fare.PlatingCarrier : string.Empty;
                    airFareManipulation.TourCode = !string.IsNullOrWhiteSpace(fare?.TourCode) ? fare.TourCode : string.Empty;
                    // The commission is copied only when the fare has a value, together with its
                    // percent or amount kind; a fare without one leaves the previous commission
                    // settings as they were.
                    if (!string.IsNullOrEmpty(fare.CommissionValue) && fare.CommissionIsPercent)
                    {
                        airFareManipulation.CommissionValue = fare.CommissionValue.ToString(CultureInfo.InvariantCulture);
                        airFareManipulation.CommissionPercentageSpecified = true;
                    }
                    else if (!string.IsNullOrEmpty(fare.CommissionValue) && !fare.CommissionIsPercent)
                    {
                        airFareManipulation.CommissionValue = fare.CommissionValue.ToString(CultureInfo.InvariantCulture);
                        airFareManipulation.CommissionPercentageSpecified = false;
                    }

                    airFareManipulation.TicketFareType = !string.IsNullOrWhiteSpace(fare?.TicketFareType) ? fare.TicketFareType : string.Empty;

                    // The PFC list is cleared and refilled from this fare, so
                    // SetGeneralQuoteDetails writes only this passenger's charges.
                    airFareManipulation.Pfcs?.Clear();
                    if (fare?.Pfcs != null)
                    {
                        foreach (TicketPFC pfc in fare?.Pfcs)
                        {
                            airFareManipulation.AddPFC(pfc);
                        }
                    }

                    // PfcApplies is reset first, so it ends true only when this fare's flag is
                    // true.
                    airFareManipulation.PfcApplies = false;
                    if (fare?.PfcApplies == true)
                    {
                        airFareManipulation.PfcApplies = fare?.PfcApplies == true;
                    }
                }
                else
                {
                    // No fare for this passenger: every fare-derived field is blanked and both
                    // commission figures are set to NaN. SetGeneralQuoteDetails then writes
                    // nothing for the empty FareList, and the segment helper writes only an empty
                    // FareConstruction.
                    airFareManipulation.SegmentsRelatedInfo?.Clear();
                    airFareManipulation.FareConstructText = string.Empty;
                    airFareManipulation.FareConstructInd = string.Empty;
                    airFareManipulation.InformationMessages?.Clear();
                    airFareManipulation.PlantingCarrier = string.Empty;
                    airFareManipulation.TourCode = string.Empty;
                    airFareManipulation.TicketFareType = string.Empty;
                    airFareManipulation.Pfcs?.Clear();
                    airFareManipulation.PfcApplies = false;
                    airFareManipulation.CommissionPercentageSpecified = false;
                    airFareManipulation.CommissionAmount = double.NaN;
                    airFareManipulation.CommissionPercentage = double.NaN;
                }
                                
                // Quote details are written with the current per-passenger UniqueKey, so they line
                // up with this passenger's description and segments.
                SetGeneralQuoteDetails(airFareManipulation, isApollo, manualFareUpdateSaveModsNode);
                // With one fare and every passenger sharing a type, the first pass writes a single
                // description covering all passengers and turns off per-passenger descriptions for
                // the rest of the loop. In every other case, each passenger with a type code gets
                // its own description.
                if (passengerofsametype == true && totalfarelist.Count.Equals(1))
                {
                    SetAgentEnteredPassengerDescription(airFareManipulation, manualFareUpdateSaveModsNode);
                    passengerofsametype = false;
                    isUpdateToBeDone = false;
                }

                if (isUpdateToBeDone)
                {
                    UpdateAgentEnteredPassengerDescription(passenger, airFareManipulation.UniqueKey, airFareManipulation.PfcApplies, manualFareUpdateSaveModsNode);
                }

                // Segment details come last for each passenger, after the quote and description,
                // under the same key.
                SetSegmentRelatedInformation(airFareManipulation, manualFareUpdateSaveModsNode);

                // Increments the unique key by one for every passenger.
                int.TryParse(airFareManipulation.UniqueKey, NumberStyles.None, CultureInfo.CurrentCulture, out int value);
                // The key is read as plain decimal digits, so "0009" becomes "0010". A key that
                // does not parse (sign, space or hex letter) counts as 0, and the next key is
                // "0001". Past 9999 the key simply grows beyond four digits.
                airFareManipulation.UniqueKey = (Convert.ToString(value + 1)).PadLeft(4, '0');
                fareListIndex++;
            }

            // Restore the Original UniqueKey after the passenger level updates
            airFareManipulation.UniqueKey = curuniqueKey;
            // If the last passenger left SegmentsRelatedInfo empty, for example through the reset
            // branch with one shared fare, it is refilled from the first original fare's segments.
            // AssocSegs and TicketingMods in the caller then still have segments to list.
            if (airFareManipulation.SegmentsRelatedInfo != null)
            {
                if (airFareManipulation.SegmentsRelatedInfo.Count.Equals(0) && totalfarelist != null)
                {
                    if (totalfarelist.Any() && totalfarelist.FirstOrDefault() != null)
                    {
                        foreach (AirFiledFareSegment segment in totalfarelist.FirstOrDefault().SegmentInformationList)
                        {
                            airFareManipulation.AddSegmentRelatedInfo(segment);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set the segment related information details
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node</param>
        private static void SetSegmentRelatedInformation(AirFareManipulation airFareManipulation, XmlNode manualFareUpdateSaveModsNode)
        {
            // FareConstruction is written on every call, even with empty text, under the current
            // UniqueKey, so each passenger's block can be matched to its quote.
            XmlNode fareConstructNode = manualFareUpdateSaveModsNode.AddNode("FareConstruction");
            fareConstructNode.AddNode("UniqueKey", airFareManipulation.UniqueKey);
            fareConstructNode.AddNode("FareConstructText", airFareManipulation.FareConstructText);

            if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.SegmentsRelatedInfo))
            {
                foreach (AirFiledFareSegment airFiledFareSegment in airFareManipulation.SegmentsRelatedInfo)
                {
                    // One SegRelatedInfo per segment, all sharing the current key.
                    XmlNode segmentAry = manualFareUpdateSaveModsNode.AddNode("SegRelatedInfo");
                    segmentAry.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                    segmentAry.AddNode("RelSegNum", airFiledFareSegment.RelativeSegmentNumber);
                    // Each validity date is formatted yyyyMMdd with the invariant culture and left
                    // out when it is null or MinValue.
                    if (airFiledFareSegment.NotValidBeforeDate != null)
                    {
                        if (!airFiledFareSegment.NotValidBeforeDate.Equals(DateTime.MinValue))
                        {
                            string showValidBeforeDate = airFiledFareSegment.NotValidBeforeDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture);
                            segmentAry.AddNode("NotValidBeforeDt", showValidBeforeDate);
                        }
                    }

                    if (airFiledFareSegment.NotValidAfterDate != null)
                    {
                        if (!airFiledFareSegment.NotValidAfterDate.Equals(DateTime.MinValue))
                        {
                            string showValidAfterDate = airFiledFareSegment.NotValidAfterDate.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture);
                            segmentAry.AddNode("NotValidAfterDt", showValidAfterDate);
                        }
                    }

                    // Basis and designator are joined and re-split at eight characters: the first
                    // eight go to FIC and the rest to TkDesignator. "YLXAP14N" with "CH" gives FIC
                    // "YLXAP14N" and TkDesignator "CH", while "YAP" with "CH" is sent as FIC
                    // "YAPCH" with an empty designator.
                    string fare = airFiledFareSegment.FareBasis + airFiledFareSegment.TicketDesignator;
                    segmentAry.AddNode("FIC", fare.Length <= 8 ? fare : fare.Remove(8));           

                    segmentAry.AddNode("TkDesignator", fare.Length <= 8 ? string.Empty : fare.Substring(8));
                    // Baggage and stopover values are passed through as the segment holds them.
                    segmentAry.AddNode("BagInfo", airFiledFareSegment.BaggageAllowance);
                    segmentAry.AddNode("Stopover", airFiledFareSegment.StopOver);
                }
            }

            // Every message is written with the current UniqueKey rather than a key of its own, so
            // the messages are grouped with the passenger being written.
            if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.InformationMessages))
            {
                foreach (InformationMessage informationMessage in airFareManipulation.InformationMessages)
                {
                    XmlNode infoMessages = manualFareUpdateSaveModsNode.AddNode("InfoMsg");
                    infoMessages.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                    infoMessages.AddNode("MsgNum", informationMessage.MessageNumber);
                    infoMessages.AddNode("AppNum", informationMessage.AppicationNumber);
                    infoMessages.AddNode("MsgType", informationMessage.MessageType);
                    infoMessages.AddNode("Lang", informationMessage.Language);
                    infoMessages.AddNode("Text", informationMessage.Text);
                }
            }

            // PlatingAirVMod is written only for a non-empty carrier, and TourCode likewise only
            // when one is set.
            if (!string.IsNullOrEmpty(airFareManipulation.PlantingCarrier))
            {
                XmlNode plantingCarrier = manualFareUpdateSaveModsNode.AddNode("PlatingAirVMod");
                plantingCarrier.AddNode("AirV", airFareManipulation.PlantingCarrier);
            }

            if (!string.IsNullOrEmpty(airFareManipulation.TourCode))
            {
                XmlNode tourCode = manualFareUpdateSaveModsNode.AddNode("TourCode");
                tourCode.AddNode("Rules", airFareManipulation.TourCode);
            }

            // Only ticket fare types IT and BT produce an element, each carrying FareConstructInd;
            // any other value writes nothing. ParseFareType reads these back and maps an indicator
            // of S to the same two types.
            if (!string.IsNullOrEmpty(airFareManipulation.TicketFareType))
            {
                switch (airFareManipulation.TicketFareType)
                {
                    case "IT":
                        XmlNode groupTour = manualFareUpdateSaveModsNode.AddNode("GroupTour");
                        groupTour.AddNode("FareConstructInd", airFareManipulation.FareConstructInd);
                        break;
                    case "BT":
                        XmlNode historicalTicket = manualFareUpdateSaveModsNode.AddNode("BulkTicket");
                        historicalTicket.AddNode("FareConstructInd", airFareManipulation.FareConstructInd);
                        break;
                }
            }
        }

        /// <summary>
        /// Set the agent entered passenger description details
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node</param>
        private static void SetAgentEnteredPassengerDescription(AirFareManipulation airFareManipulation, XmlNode manualFareUpdateSaveModsNode)
        {
            // Writes one description for the whole list using the first passenger's type code.
            // Nothing is written when the list is empty or that first code is empty, even if later
            // passengers have one.
            if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.Passengers))
            {
                var firstPassenger = airFareManipulation.Passengers.FirstOrDefault();
                if ((firstPassenger != null) && (!string.IsNullOrEmpty(firstPassenger.SpecificPassengerTypeCode)))
                {
                    XmlNode agentEnteredPsgrDescInfo = manualFareUpdateSaveModsNode.AddNode("AgntEnteredPsgrDescInfo");
                    agentEnteredPsgrDescInfo.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                    agentEnteredPsgrDescInfo.AddNode("AgntEnteredPsgrDesc", firstPassenger.SpecificPassengerTypeCode);
                    // PFCApplies takes the manipulation's flag, which the update path has already
                    // reset from the current fare.
                    agentEnteredPsgrDescInfo.AddNode("PFCApplies", airFareManipulation.PfcApplies);

                    // ApplesToAry is also the element name SetFiledFareDetails and
                    // ParsePassengerInfo read back, so both sides must keep the same spelling.
                    XmlNode appliesToAry = agentEnteredPsgrDescInfo.AddNode("ApplesToAry");
                    foreach (Person passenger in airFareManipulation.Passengers)
                    {
                        XmlNode applyesToNode = appliesToAry.AddNode("AppliesTo");
                        applyesToNode.AddNode("LNameNum", passenger.LastNameNumber);
                        applyesToNode.AddNode("FNameNum", passenger.FirstNameNumber);
                        applyesToNode.AddNode("AbsNameNum", passenger.PassengerNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Update the agent entered passenger description details
        /// </summary>
        /// <param name="passenger">passenger object</param>
        /// <param name="uniqueKey">unique key</param>
        /// <param name="pfcApplies">flag pfcapplies</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node</param>
        private static void UpdateAgentEnteredPassengerDescription(Person passenger, string uniqueKey, bool pfcApplies, XmlNode manualFareUpdateSaveModsNode)
        {
            // Per-passenger form of SetAgentEnteredPassengerDescription: the same element with a
            // single AppliesTo entry, written only when the passenger has a specific type code.
            if ((passenger != null) && (!string.IsNullOrEmpty(passenger.SpecificPassengerTypeCode)))
            {
                XmlNode agentEnteredPsgrDescInfo = manualFareUpdateSaveModsNode.AddNode("AgntEnteredPsgrDescInfo");
                agentEnteredPsgrDescInfo.AddNode("UniqueKey", uniqueKey);
                agentEnteredPsgrDescInfo.AddNode("AgntEnteredPsgrDesc", passenger.SpecificPassengerTypeCode);
                agentEnteredPsgrDescInfo.AddNode("PFCApplies", pfcApplies);

                XmlNode appliesToAry = agentEnteredPsgrDescInfo.AddNode("ApplesToAry");
                
                XmlNode applyesToNode = appliesToAry.AddNode("AppliesTo");
                applyesToNode.AddNode("LNameNum", passenger.LastNameNumber);
                applyesToNode.AddNode("FNameNum", passenger.FirstNameNumber);
                applyesToNode.AddNode("AbsNameNum", passenger.PassengerNumber);
            }
        }

        /// <summary>
        /// Setting the general quote details
        /// </summary>
        /// <param name="airFareManipulation">airFareManipulation object</param>
        /// <param name="isApollo">Apollo system check</param>
        /// <param name="manualFareUpdateSaveModsNode">doc XML node</param>
        private static void SetGeneralQuoteDetails(AirFareManipulation airFareManipulation, bool isApollo, XmlNode manualFareUpdateSaveModsNode)
        {
            // Writes one GenQuoteDetails per fare in FareList, all under the same UniqueKey. In
            // the update path FareList has already been cut to the current passenger's fare, so
            // each call there writes at most one block.
            if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(airFareManipulation.FareList))
            {
                // Do a loop for each fare, and try to add a new structure each time
                foreach (Airfare fare in airFareManipulation.FareList)
                {
                    XmlNode genQuoteDetailsNode = manualFareUpdateSaveModsNode.AddNode("GenQuoteDetails");
                    genQuoteDetailsNode.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                    // QuoteType is M when isApollo is set and B otherwise.
                    genQuoteDetailsNode.AddNode("QuoteType", isApollo ? "M" : "B");

                    // Base and total go out as whole minor units: 123.45 with 2 places becomes
                    // "12345". Rounding to that many places removes the floating error left by the
                    // multiplication before the value becomes text.
                    string basefareAmount = Convert.ToString(Math.Round(fare.BaseAmount * Math.Pow(10, fare.BaseAmountDecimalPlaces), fare.BaseAmountDecimalPlaces), CultureInfo.InvariantCulture);
                    genQuoteDetailsNode.AddNode("BaseFareCurrency", fare.BaseAmountCurrency);
                    genQuoteDetailsNode.AddNode("BaseFareAmt", basefareAmount);
                    genQuoteDetailsNode.AddNode("BaseDecPos", fare.BaseAmountDecimalPlaces);

                    string totalAmount = Convert.ToString(Math.Round(fare.TotalAmount * Math.Pow(10, fare.TotalAmountDecimalPlaces), fare.TotalAmountDecimalPlaces), CultureInfo.InvariantCulture);
                    genQuoteDetailsNode.AddNode("TotCurrency", fare.TotalAmountCurrency);
                    genQuoteDetailsNode.AddNode("TotAmt", totalAmount);
                    genQuoteDetailsNode.AddNode("TotDecPos", fare.TotalAmountDecimalPlaces);

                    // The equivalent amount is sent only when both its currency and its value
                    // exist. It is scaled the same way and cast to int, so 80.5 with 2 places
                    // becomes 8050.
                    if (!string.IsNullOrEmpty(fare.EquivalentAmountCurrency))
                    {
                        if (fare.EquivalentAmount != null)
                        {
                            double.TryParse(fare.EquivalentAmount.ToString(), out double equivalentAmount);
                            var roundedEquivalentAmount = (int)Math.Round(equivalentAmount * Math.Pow(10, fare.EquivalentAmountDecimalPlaces), fare.EquivalentAmountDecimalPlaces);

                            genQuoteDetailsNode.AddNode("EquivCurrency", fare.EquivalentAmountCurrency);
                            genQuoteDetailsNode.AddNode("EquivAmt", roundedEquivalentAmount);
                            genQuoteDetailsNode.AddNode("EquivDecPos", fare.EquivalentAmountDecimalPlaces);
                        }
                    }

                    // Each tax adds a TaxData with its code. The amount is added only when
                    // positive, so a zero tax is sent as a code alone.
                    if (!Fenvato.TravelData.Helpers.Extensions.IsEmptyCollection(fare.Taxes))
                    {
                        bool zpTaxExists = false;
                        XmlNode taxDataAry = genQuoteDetailsNode.AddNode("TaxDataAry");
                        foreach (AirTax tax in fare.Taxes)
                        {
                            XmlNode taxData = taxDataAry.AddNode("TaxData");
                            taxData.AddNode("Country", tax.Code);
                            if (tax.Amount > 0)
                            {
                                string taxPadDecimals = string.Empty;
                                taxPadDecimals = Convert.ToString(tax.Amount, CultureInfo.InvariantCulture);
                                // Decimals follow the equivalent amount when it has any, otherwise
                                // the total. SetDecimals pads to eight characters: 12.5 with 2
                                // places gives "00012.50". An unsupported count such as 4 gives an
                                // empty string, which PadLeft turns into "00000000". With no
                                // decimals at all, 12.5 is sent as "000012.5".
                                if (fare.EquivalentAmountDecimalPlaces > 0)
                                {
                                    taxPadDecimals = SetDecimals(tax.Amount, fare.EquivalentAmountDecimalPlaces);
                                }
                                else if (fare.TotalAmountDecimalPlaces > 0)
                                {
                                    taxPadDecimals = SetDecimals(tax.Amount, fare.TotalAmountDecimalPlaces);
                                }

                                taxData.AddNode("Amt", taxPadDecimals.PadLeft(8, '0'));

                                // Records whether any positive tax has code ZP, compared without
                                // regard to case.
                                if (!zpTaxExists && tax.Code.Equals("ZP", StringComparison.OrdinalIgnoreCase))
                                {
                                    zpTaxExists = true;
                                }
                            }
                        }

                        // The breakdown is built from the fare's ordinary taxes only when the fare
                        // has no Zptaxes list. When that list has entries, the block below writes
                        // the breakdown from it instead, so at most one of the two is written.
                        if (zpTaxExists && fare.Zptaxes == null)
                        {
                            XmlNode taxBreakDownNode = manualFareUpdateSaveModsNode.AddNode("TaxBreakdown");
                            taxBreakDownNode.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                            taxBreakDownNode.AddNode("TaxCode", fare.Taxes.Where(tax => tax.Code.Equals("ZP")).First().Code);
                            taxBreakDownNode.AddNode("TaxCurrency", fare.TaxCurrency);
                            taxBreakDownNode.AddNode("DecPos", fare.TotalAmountDecimalPlaces);
                            XmlNode taxArrayNode = taxBreakDownNode.AddNode("TaxAry");

                            // Every ZP tax in the fare's list becomes a Tax entry with its city
                            // and amount.
                            foreach (AirTax airTax in fare.Taxes)
                            {
                                if (airTax.Code.Equals("ZP", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    XmlNode taxNode = taxArrayNode.AddNode("Tax");
                                    taxNode.AddNode("City", airTax.City);
                                    taxNode.AddNode("Amt", airTax.Amount.ToStringWithPoint());
                                }
                            }
                        }
                    }

                    // A separate Zptaxes list supplies the breakdown. TaxCode is the first entry
                    // coded exactly ZP, or null when there is none.
                    if ((fare.Zptaxes != null) && (fare.Zptaxes.Count > 0))
                    {
                        XmlNode taxBreakDownNode = manualFareUpdateSaveModsNode.AddNode("TaxBreakdown");
                        taxBreakDownNode.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                        taxBreakDownNode.AddNode("TaxCode", fare.Zptaxes.FirstOrDefault(tax => tax.Code.Equals("ZP"))?.Code);
                        taxBreakDownNode.AddNode("TaxCurrency", fare.TaxCurrency);
                        taxBreakDownNode.AddNode("DecPos", fare.TotalAmountDecimalPlaces);
                        XmlNode taxArrayNode = taxBreakDownNode.AddNode("TaxAry");

                        foreach (AirTax airTax in fare.Zptaxes)
                        {
                            if (airTax.Code.Equals("ZP", StringComparison.InvariantCultureIgnoreCase))
                            {
                                XmlNode taxNode = taxArrayNode.AddNode("Tax");
                                taxNode.AddNode("City", airTax.City);
                                taxNode.AddNode("Amt", airTax.Amount.ToString().PadRight(3, '0'));
                            }
                        }
                    }

                    // ITNum repeats the tour code inside GenQuoteDetails, in addition to the
                    // TourCode element SetSegmentRelatedInformation writes.
                    if (!string.IsNullOrEmpty(airFareManipulation.TourCode))
                    {
                        genQuoteDetailsNode.AddNode("ITNum", airFareManipulation.TourCode);
                    }

                    // Written inside the fare loop but from the manipulation's PFC list, so each
                    // fare in FareList repeats the same PsgrFacilityCharge block.
                    if ((airFareManipulation.Pfcs != null) && (airFareManipulation.Pfcs.Any()))
                    {
                        XmlNode pfcAry = manualFareUpdateSaveModsNode.AddNode("PsgrFacilityCharge");
                        pfcAry.AddNode("UniqueKey", airFareManipulation.UniqueKey);
                        XmlNode pfcNode = pfcAry.AddNode("PFCAry");
                        foreach (TicketPFC pfc in airFareManipulation.Pfcs)
                        {
                            XmlNode itemNode = pfcNode.AddNode("PFC");
                            itemNode.AddNode("Airp", pfc.Airp);
                            // Amounts use invariant text with any comma turned into a point,
                            // padded to eight characters: 4.5 becomes "000004.5".
                            itemNode.AddNode("Amt", Convert.ToString(pfc.Amount, CultureInfo.InvariantCulture).Replace(',', '.').PadLeft(8, '0'));
                            itemNode.AddNode("Currency", pfc.Currency);
                        }
                    }
                }
            }
        }

        #endregion

        #region FQMD Response

        /// <summary>
        /// Parses the fare quote segment list.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<string> ParseFareQuoteSegmentList(XmlNode response)
        {
            // Reads only the first OutputMsg/Text anywhere in the response. If there is none, an
            // empty list is returned.
            XmlNode outputMessageTextNode = response.SelectSingleNode(@"//OutputMsg/Text");

            if (outputMessageTextNode == null)
            {
                return new System.Collections.Generic.List<string>();
            }

            // Splits at carriage returns and drops empty pieces, so two lines with a blank line
            // between them give two entries.
            string[] fareQuoteDescription = outputMessageTextNode.InnerText.Split(new[] { '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
            var descriptionList = new System.Collections.Generic.List<string>(fareQuoteDescription);

            return descriptionList;
        }

        /// <summary>
        /// Parses the fare quote rules.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<string> ParseFareQuoteRules(XmlNode response)
        {
            // Every OutputMsg/Text is split into lines at carriage returns. After all of those
            // lines, each RulesData/RulesText is appended whole, without splitting.
            XmlNodeList outputMessageTextNodeList = response.SelectNodes(@"//OutputMsg/Text");
            var fareqouteRulesTextList = new System.Collections.Generic.List<string>();
            foreach (XmlNode outputMessageNode in outputMessageTextNodeList)
            {
                string[] fareRulesText = outputMessageNode.InnerText.Split(new[] { '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
                fareqouteRulesTextList.AddRange(fareRulesText);
            }

            outputMessageTextNodeList = response.SelectNodes(@"//RulesData/RulesText");
            foreach (XmlNode outputMessageTextNode in outputMessageTextNodeList)
            {
                fareqouteRulesTextList.Add(outputMessageTextNode.InnerText);
            }

            return fareqouteRulesTextList;
        }

        /// <summary>
        /// Parses the air fare response.
        /// </summary>
        /// <param name="rootNode">The root node.</param>
        /// <returns></returns>
        internal static AirfareResponse ParseAirFareResponse(XmlNode rootNode)
        {
            // Info messages hold InfoMsg texts first and OutputMsg texts after them. The same
            // InfoMsg nodes are also split into header and footer lists by
            // ParseAirFareInfoMessages. A tariff that fails to parse does not throw out of this
            // method; it becomes a FARE ERROR line, and parsing goes on with the next tariff.
            AirfareResponse airfareResponse = new AirfareResponse();
            var airTariffs = new System.Collections.Generic.List<AirTariff>();
            var infoMessages = new System.Collections.Generic.List<string>();
            var errorMessages = new System.Collections.Generic.List<string>();

            XmlNodeList infoMessageNodeList = rootNode.SelectNodes(@"//InfoMsg");
            if (infoMessageNodeList != null)
            {
                foreach (XmlNode infoMessageNode in infoMessageNodeList)
                {
                    XmlNode messageNode = infoMessageNode.SelectSingleNode("Text");
                    if (messageNode != null && !string.IsNullOrEmpty(messageNode.InnerText))
                    {
                        infoMessages.Add(messageNode.InnerText);
                    }
                }

                // Sets HeaderInfoMessages and FooterInfoMessages on the response directly. It runs
                // only when SelectNodes returned a list.
                ParseAirFareInfoMessages(infoMessageNodeList, airfareResponse); 
            }

            XmlNodeList responseMessageList = rootNode.SelectNodes(@"//OutputMsg/Text");
            foreach (XmlNode responseMessage in responseMessageList)
            {
                // OutputMsg texts are added after every InfoMsg text; empty ones are skipped.
                if (!string.IsNullOrEmpty(responseMessage.InnerText))
                {
                    infoMessages.Add(responseMessage.InnerText);
                }
            }

            // InfoMessages is fixed here, before the currency line is searched, and that search
            // uses the same list.
            airfareResponse.InfoMessages = infoMessages.AsReadOnly();

            XmlNodeList errorMessgaeNodeList = rootNode.SelectNodes(@"//FareInfo/ErrText/Text");
            foreach (XmlNode errorMessageNode in errorMessgaeNodeList)
            {
                if (!string.IsNullOrEmpty(errorMessageNode.InnerText))
                {
                    errorMessages.Add(errorMessageNode.InnerText);
                }
            }

            // Tariff nodes are parsed in document order because continuation lines (Type1 or Type9
            // with a repeated line number, Type6, Type7) change the last tariff already in the
            // list.
            XmlNodeList tariffNodeList = rootNode.SelectNodes(@"//FareInfo/Tariff");
            foreach (XmlNode tariffNode in tariffNodeList)
            {
                try
                {
                    ParseSingleTariff(tariffNode, airTariffs);
                }
                catch (Exception exception)
                {
                    // The message is upper-cased invariantly, so "Index was out of range" is
                    // stored as "FARE ERROR: INDEX WAS OUT OF RANGE". Such errors occur, for
                    // example, when a Type6 or Type7 line comes before any tariff.
                    errorMessages.Add("FARE ERROR: " + exception.Message.ToUpper(CultureInfo.InvariantCulture));
                }
            }

            // The fares of a display are in the currency its header line names ("GBP FARE MIN ..."
            // or "USD BASIS MAX", the line the fare display screen links to the change of currency).
            Match currencyLine = infoMessages.Select(message => Regex.Match(message, @"^\s*([A-Z]{3})\s*(FARE\s*MIN|BASIS\s*MAX)", RegexOptions.IgnoreCase)).FirstOrDefault(match => match.Success);
            // Only the first matching message counts, and its three-letter code goes to every
            // tariff: for "USD BASIS MAX" each FareCurrency becomes USD. With no match, the
            // tariffs keep the FareCurrency a new AirTariff starts with.
            if (currencyLine != null)
            {
                foreach (AirTariff tariff in airTariffs)
                {
                    tariff.FareCurrency = new Currency(currencyLine.Groups[1].Value);
                }
            }

            // Errors include both the FareInfo/ErrText lines and the FARE ERROR lines from failed
            // tariffs, in that order.
            airfareResponse.ErrorAndWarningMessages = errorMessages.AsReadOnly();
            airfareResponse.Tariffs = airTariffs.AsReadOnly();

            return airfareResponse;
        }

        /// <summary>
        /// Parses the air fare rules response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<string> ParseAirFareRulesResponse(XmlNode response)
        {
            // Text is collected in a fixed order: InfoMsg texts, RulesText, OutputMsg texts, then
            // error texts. Only error texts are filtered for emptiness, so empty info, rules or
            // output nodes add empty strings.
            var responseText = new System.Collections.Generic.List<string>();
            XmlNodeList responseNodeList = response.SelectNodes(@"//InfoMsg/Text");
            foreach (XmlNode responseNode in responseNodeList)
            {
                responseText.Add(responseNode.InnerText);
            }

            responseNodeList = response.SelectNodes(@"//RulesData/RulesText");
            foreach (XmlNode responseNode in responseNodeList)
            {
                responseText.Add(responseNode.InnerText);
            }

            responseNodeList = response.SelectNodes(@"//OutputMsg/Text");
            foreach (XmlNode responseNode in responseNodeList)
            {
                responseText.Add(responseNode.InnerText);
            }

            XmlNodeList errorMessageNodeList = response.SelectNodes(@"//FareInfo/ErrText/Text");
            foreach (XmlNode responseNode in errorMessageNodeList)
            {
                if (!string.IsNullOrEmpty(responseNode.InnerText))
                {
                    responseText.Add(responseNode.InnerText);
                }
            }

            return responseText;
        }

        /// <summary>
        /// Parses the additional fare response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="errorText">The error text.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<OBFees> ParseAdditionalFareResponse(XmlNode response, out string errorText)
        {
            // Gives either fees or error text. With no OBFeesResp nodes, the Text of every
            // FareInfo/OutputMsg is joined into errorText and an empty list is returned. Joining
            // onto the initial null yields just the text. errorText stays null when there are
            // neither.
            var obFee = new System.Collections.Generic.List<OBFees>();
            errorText = null;
            XmlNodeList obFeesRespList = response.SelectNodes(@"//FareInfo/OBFeesResp");
            if (obFeesRespList.Count <= 0)
            {
                XmlNodeList outPutList = response.SelectNodes(@"//FareInfo/OutputMsg");
                foreach (XmlNode output in outPutList)
                {
                    errorText = errorText + output.ToString("Text");
                }
            }
            else
            {
                foreach (XmlNode responseNode in obFeesRespList)
                {
                    // Each OBFeesResp node becomes one OBFees entry, in document order.
                    obFee.Add(ParseSingleOBFee(responseNode));
                }
            }

            return obFee;
        }

        /// <summary>
        /// The decimal count is read first because the total and every fee item are scaled by it.
        /// </summary>
        private static OBFees ParseSingleOBFee(XmlNode obFeeNode)
        {
            OBFees obFees;
            obFees = new OBFees();
            obFees.DecPos = obFeeNode.ToInt("DecPos");
            obFees.PassengerNum = obFeeNode.ToInt("PsgrNum");
            obFees.PassengerType = obFeeNode.ToString("PsgrType");
            obFees.ServiceCode = obFeeNode.ToString("ServiceCode");
            obFees.TotalFees = Extensions.ToDouble(obFeeNode, "TotAmt", obFees.DecPos);
            obFees.CurrencyCode = obFeeNode.ToString("CrncyCode");
            obFees.Carrier = obFeeNode.ToString("PlatingAirV");
            XmlNodeList feesItemAryList = obFeeNode.SelectNodes(@"FeesItemAry/FeesItem");
            foreach (XmlNode feeItemNode in feesItemAryList)
            {
                // Items are added to the FeesItems collection the OBFees object already holds; no
                // list is created here.
                obFees.FeesItems.Add(ParseSingleFeesItem(feeItemNode, obFees.DecPos));
            }

            return obFees;
        }

        private static FeesItem ParseSingleFeesItem(XmlNode feeItemNode, int decPos)
        {
            var feesItem = new FeesItem();
            // Fee, OB fee total and OB tax total are all scaled by the decimal count of their
            // parent response.
            feesItem.FeeAmt = Extensions.ToDouble(feeItemNode, "FeeAmt", decPos);
            feesItem.FeeDescription = feeItemNode.ToString("FeeDesc");
            feesItem.ServiceSubCode = feeItemNode.ToString("ServiceSubCode");
            feesItem.TotalOBFee = Extensions.ToDouble(feeItemNode, "TotOBFee", decPos);
            feesItem.TotalOBTax = Extensions.ToDouble(feeItemNode, "TotOBTax", decPos);
            return feesItem;
        }

        /// <summary>
        /// Parses the air fare rules summary response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<string> ParseAirFareRulesSummaryResponse(XmlNode response)
        {
            // Returns each OutputMsg/Text as one entry, unsplit and in document order; unlike the
            // rules parsers above, it neither splits nor adds other nodes.
            var responseText = new System.Collections.Generic.List<string>();
            XmlNodeList responseNodeList = response.SelectNodes(@"//OutputMsg/Text");
            foreach (XmlNode responseNode in responseNodeList)
            {
                responseText.Add(responseNode.InnerText);
            }

            return responseText;
        }

        /// <summary>
        /// Parses the currency exchange rate.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static double ParseCurrencyExchangeRate(XmlNode response)
        {
            // Returns 0.0 when there is no output text, the pattern does not match, or the number
            // fails to parse. For "BANK SELLING RATE 1USD EQUALS 0.79GBP" the captured rate is
            // 0.79. The pattern allows only a single digit before the first currency code.
            var exchangeRate = 0.0;
            XmlNode outputTextNode = response.SelectSingleNode(@"//FareInfo/OutputMsg/Text");

            if (outputTextNode != null)
            {
                var bankRateRegX = new Regex(@"BANK SELLING RATE\s+[0-9]{1}[a-z]{3}\s+EQUALS\s+([0-9\.]+){1}[a-z]{3}", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                Match match = bankRateRegX.Match(outputTextNode.InnerText);

                if (match.Success)
                {
                    string currentExachangeRate = match.Groups[1].ToString();
                    if (!string.IsNullOrEmpty(currentExachangeRate))
                    {
                        // AllowDecimalPoint with invariant info reads "0.79" but rejects signs and
                        // thousands separators. On failure TryParse sets the rate to 0.
                        double.TryParse(currentExachangeRate, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out exchangeRate);
                    }
                }
            }

            return exchangeRate;
        }

        /// <summary>
        /// Parses the fare manipulation.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static Collection<int> ParseFareManipulation(XmlNode response)
        {
            // Each FareNumAry node's whole inner text goes through int.Parse, so non-numeric text
            // throws FormatException rather than being skipped. No nodes give an empty collection.
            XmlNodeList fareNumbersList = response.SelectNodes(@"//ManualFareUpdate/FareNumInfo/FareNumAry");
            var fareNumberData = new Collection<int>();
            if (fareNumbersList != null && fareNumbersList.Count > 0)
            {
                foreach (XmlNode fareNode in fareNumbersList)
                {
                    fareNumberData.Add(int.Parse(fareNode.InnerText));
                }
            }

            return fareNumberData;
        }

        /// <summary>
        /// Parses the air fare information messages.
        /// </summary>
        /// <param name="infoMessageNodeList">The information message node list.</param>
        /// <param name="airfareResponse">The airfare response.</param>
        internal static void ParseAirFareInfoMessages(XmlNodeList infoMessageNodeList, AirfareResponse airfareResponse)
        {
            // Messages count as header lines until an InfoMsg with text is followed by a sibling
            // of another name; that message is still a header, and every later one is a footer.
            // For InfoMsg, InfoMsg, Tariff, ..., InfoMsg, the first two are headers and the last
            // is a footer. Messages without text are skipped and never change the state.
            bool isFooter = false;
            var infoMessages = new System.Collections.Generic.List<string>();
            var footerMessages = new System.Collections.Generic.List<string>();

            foreach (XmlNode infoMessageNode in infoMessageNodeList)
            {
                XmlNode messageNode = infoMessageNode.SelectSingleNode("Text");
                if (messageNode != null && !string.IsNullOrEmpty(messageNode.InnerText))
                {
                    if (isFooter)
                    {
                        footerMessages.Add(messageNode.InnerText);
                    }
                    else
                    {
                        infoMessages.Add(messageNode.InnerText);
                        if (infoMessageNode.NextSibling != null && !infoMessageNode.NextSibling.Name.Equals("InfoMsg"))
                        {
                            isFooter = true;
                        }
                    }
                }
            }

            // Both lists are read-only wrappers set on the response passed in; nothing is
            // returned.
            airfareResponse.HeaderInfoMessages = infoMessages.AsReadOnly();
            airfareResponse.FooterInfoMessages = footerMessages.AsReadOnly();
        }

        /// <summary>
        /// Parses the ticket number data.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns></returns>
        internal static System.Collections.Generic.List<TicketData> ParseTicketNumberData(XmlNode response)
        {
            // Each ETicketNum node is parsed on its own. An exception is logged through
            // TraveldataTracing, and only that node is skipped.
            XmlNodeList ticketNumberDataList = response.SelectNodes(@"//TicketNumberData/ETicketNum");
            var ticketNumberDatas = new System.Collections.Generic.List<TicketData>();
            if (ticketNumberDataList != null)
            {
                foreach (XmlNode ticketNumberData in ticketNumberDataList)
                {
                    try
                    {
                        var ticketNumberInitialData = ticketNumberData["Name"]?.InnerText;
                        // Name is split at '/': the part before the first slash is the last name
                        // and the next part the first name, so "LAST/FIRST" gives those two. A
                        // name without a slash leaves both empty but keeps FullName.
                        var rawTicketNumberData = ticketNumberInitialData?.Split('/');
                        var passengerFirstName = rawTicketNumberData != null && rawTicketNumberData.Length > 1 ? rawTicketNumberData[1] : string.Empty;
                        var passengerLastName = rawTicketNumberData != null && rawTicketNumberData.Length > 1 ? rawTicketNumberData[0] : string.Empty;
                        // A missing or non-numeric FirstTkNum parses to 0.
                        long.TryParse(ticketNumberData["FirstTkNum"]?.InnerText, out long firstTicketNumber);
                        ticketNumberData["LastTkNum"].InnerText = string.Empty;
                        long lastTicketNumber;
                        if (ticketNumberData["LastTkNum"]?.InnerText.Length > 0)
                        {
                            long.TryParse(ticketNumberData["FirstTkNum"]?.InnerText.Substring(0, ticketNumberData["FirstTkNum"].InnerText.Length - ticketNumberData["LastTkNum"].InnerText.Length) + ticketNumberData["LastTkNum"]?.InnerText, out lastTicketNumber);
                            if (lastTicketNumber < firstTicketNumber)
                            {
                                lastTicketNumber = firstTicketNumber;
                            }
                        }
                        else
                        {
                            lastTicketNumber = firstTicketNumber;
                        }

                        // One TicketData is produced per number from first to last, inclusive.
                        // TicketNumber uses "D" with the length of FirstTkNum, so leading zeros
                        // lost by the long parse come back: a 13-digit number starting with 0 is
                        // written with its zero.
                        for (long i = firstTicketNumber; i <= lastTicketNumber; i++)
                        {
                            ticketNumberDatas.Add(new TicketData
                            {
                                FirstName = passengerFirstName,
                                LastName = passengerLastName,
                                FullName = ticketNumberInitialData,
                                AirlineCode = ticketNumberData["AirV"]?.InnerText,
                                TicketNumber = i.ToString("D" + ticketNumberData["FirstTkNum"]?.InnerText.Length),
                                Currency = ticketNumberData["Currency"]?.InnerText,
                                TotalFare = ticketNumberData["Fare"]?.InnerText
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is logged under this method's name, and the loop moves on to
                        // the next ticket node.
                        TraveldataTracing.WriteFactoryError(nameof(ParseTicketNumberData), ex.Message, "");
                    }
                }
            }

            return ticketNumberDatas;
        }

        /// <summary>
        /// Parses the AirFiled fare information
        /// </summary>
        /// <param name="response">The response.</param>
        /// <returns>The filed fare quotes.</returns>
        internal static System.Collections.Generic.List<AirFiledFareQuote> SetFiledFareDetails(XmlNode response)
        {
            // Builds one AirFiledFareQuote per GenQuoteDetails in the stored quote display, all
            // numbered with the first FareNum. Endorsements, ticket designator, NDC flag and
            // commission are read from document-wide nodes, so every quote in one response gets
            // the same values for them.
            var airFiledFareQuote = new System.Collections.Generic.List<AirFiledFareQuote>();
            var fareNumberList = response.SelectNodes(@"//DocProdDisplayStoredQuote/FareNumInfo/FareNumAry/FareNum");
            if (fareNumberList != null)
            {
                // Only the first FareNum is used, parsed invariantly; with no FareNum the number
                // is 0.
                int number = fareNumberList.Count > 0 ? int.Parse(fareNumberList[0].InnerText, NumberFormatInfo.InvariantInfo) : 0;
                var endorsementNode = response.SelectSingleNode(@"//DocProdDisplayStoredQuote/EndorsementBox");
                var generalQuoteDetails = response.SelectNodes(@"//DocProdDisplayStoredQuote/GenQuoteDetails");
                if (generalQuoteDetails != null)
                {
                    foreach (XmlNode generalQuoteDetailsNode in generalQuoteDetails)
                    {
                        var af = new AirFiledFareQuote();
                        var airFiledfare = new AirFiledFare();
                        af.Number = number;
                        // TourCode, PlatingAirVMod and AssocSegs are looked up through
                        // SpecificSibling from this quote's node, each with FareNumInfo as the
                        // last argument.
                        af.TourCode = generalQuoteDetailsNode.SpecificSiblingToString("TourCode", "Rules", "FareNumInfo");

                        var platingAirVMod = generalQuoteDetailsNode.SpecificSibling("PlatingAirVMod", "FareNumInfo");
                        if (platingAirVMod != null)
                        {
                            string token = platingAirVMod.ToString("AirV");
                            af.PlatingCarrier = new AirVendor(token);
                        }

                        // ParseFiledFare fills amounts, taxes, segments, passengers and notes from
                        // the same node and its siblings.
                        ParseFiledFare(generalQuoteDetailsNode, airFiledfare);

                        af.FareList.Add(airFiledfare);
                        var associateSegmentsNode = generalQuoteDetailsNode.SpecificSibling("AssocSegs", "FareNumInfo");
                        // Steps from one AssocSegs sibling to the next until SpecificSibling
                        // returns null, adding the first SegNum of each; int.Parse throws for
                        // non-numeric text.
                        while (associateSegmentsNode != null)
                        {
                            var segmentNumber = int.Parse(associateSegmentsNode.ToString("SegNumAry/SegNum"), NumberFormatInfo.InvariantInfo);
                            af.SegmentNumbersList.Add(segmentNumber);
                            associateSegmentsNode = associateSegmentsNode.SpecificSibling("AssocSegs", "FareNumInfo");
                        }

                        var passengerTypeNode = generalQuoteDetailsNode.SpecificSibling("AgntEnteredPsgrDescInfo", "FareNumInfo");
                        af.Passengers = new System.Collections.Generic.List<Person>();
                        // Each description block reached this way adds one Person per AbsNameNum,
                        // tagged with that block's type code, so a block covering three passengers
                        // adds three entries.
                        while (passengerTypeNode != null)
                        {
                            var eptc = passengerTypeNode.ToString("AgntEnteredPsgrDesc");
                            var fares = passengerTypeNode.SelectSingleNode("ApplesToAry");
                            if (fares != null)
                            {
                                var farenumbersList = fares.SelectNodes("AppliesTo/AbsNameNum");
                                if (farenumbersList != null)
                                {
                                    foreach (XmlNode farenumberNode in farenumbersList)
                                    {
                                        var person = new Person();
                                        person.PassengerNumber = int.Parse(farenumberNode.InnerText, NumberFormatInfo.InvariantInfo);
                                        person.SpecificPassengerTypeCode = eptc;
                                        af.Passengers.Add(person);
                                    }
                                }
                            }

                            passengerTypeNode = passengerTypeNode.SpecificSibling("AgntEnteredPsgrDescInfo", "FareNumInfo");
                        }

                        // Each passenger of the quote, as the filed fare displays and the OB fee
                        // details look them up by number; the guarantee code is none of the parts
                        // read here, so it stays empty.
                        af.AdditionalPassengerInformation = af.Passengers.Select(p => new AirFiledFarePassenger { Passenger = p, FareGuaranteeCode = string.Empty }).ToList().AsReadOnly();

                        if (endorsementNode != null)
                        {
                            // The three endorsement lines come from the single EndorsementBox of
                            // the display.
                            af.EndorsementLine1 = endorsementNode.ToString("Endors1");
                            af.EndorsementLine2 = endorsementNode.ToString("Endors2");
                            af.EndorsementLine3 = endorsementNode.ToString("Endors3");
                        }

                        // Only the first SegNumInfo's designator is read; null is stored when
                        // there is none.
                        var ticketDesignatorNode = response.SelectSingleNode(@"//DocProdDisplayStoredQuote/TicketDesignator");
                        var tkDesignatorSegNumAryNode = ticketDesignatorNode?.SelectSingleNode("SegNumAry/SegNumInfo");
                        af.TicketDesignator = tkDesignatorSegNumAryNode != null ? tkDesignatorSegNumAryNode.ToString("TkDesignator") : null;

                        // The NDC flag is set by the element's presence alone; its content is not
                        // read.
                        var flight = response.SelectSingleNode(@"//DocProdDisplayStoredQuote/NDCRequestIdentifier");
                        if (flight != null)
                        {
                            af.NDCRequestIdentifier = true;
                        }

                        var commissionMod = response.SelectSingleNode(@"//DocProdDisplayStoredQuote/CommissionMod");
                        if (commissionMod != null)
                        {
                            if (commissionMod.ToString("Percent") != null)
                            {
                                af.CommissionValue = commissionMod.ToString("Percent").ToString(CultureInfo.InvariantCulture);
                                af.CommissionIsPercent = true;
                            }

                            if (commissionMod.ToString("Amt") != null)
                            {
                                af.CommissionValue = commissionMod.ToString("Amt").ToString(CultureInfo.InvariantCulture);
                                af.CommissionIsPercent = false;
                            }

                            if (commissionMod.ToString("CommCappedAmt") != null)
                            {
                                af.CommissionCappedAmount = Convert.ToDouble(commissionMod.ToString("CommCappedAmt"), CultureInfo.InvariantCulture);
                                af.CommissionValue = commissionMod.ToString("CommCappedAmt").ToString(CultureInfo.InvariantCulture);
                            }
                        }

                        airFiledFareQuote.Add(af);
                    }
                }
            }

            return airFiledFareQuote;
        }

        /// <summary>
        /// Parses the filed fare.
        /// </summary>
        /// <param name="fareNode">The fare node.</param>
        /// <param name="airFare">The air fare.</param>
        private static void ParseFiledFare(XmlNode fareNode, AirFiledFare airFare)
        {
            // ParseFare runs first, reading amounts and taxes from the GenQuoteDetails node
            // itself. The later steps read its following siblings: construction text, notes, fare
            // type, PFCs, ZP taxes, segments, passengers and net fare data.
            ParseFare(airFare, fareNode);
            airFare.FareConstruction = fareNode.SpecificSibling("FareConstruction")?.ToString("FareConstructText");
            ParseEndorsement(fareNode, airFare);
            ParseFareType(airFare, fareNode);
            var airFareManipulation = fareNode.SpecificSibling("PsgrFacilityCharge", "FareNumInfo");
            if (airFareManipulation != null)
            {
                XmlNodeList pfcList = airFareManipulation.SelectNodes("PFCAry/PFC");
                // PFC entries are parsed by the shared GeneralHelper routine and stored read-only.
                airFare.PassengerFacilityCharges = GeneralHelper.ParsePassengerFacilityCharge(pfcList).AsReadOnly();
            }

            ParseZpTaxes(fareNode, airFare);
            var segmentRelatedNode = fareNode.SpecificSibling("SegRelatedInfo", "InfoMsg");
            ParseSegmentRelatedInfo(segmentRelatedNode, airFare);
            var passengerTypeNode = fareNode.SpecificSibling("AgntEnteredPsgrDescInfo");
            ParsePassengerInfo(passengerTypeNode, airFare);

            // Net fare data is read only when an ExtendedQuoteInformation sibling is found; the
            // amount is scaled by NetFareNumDecs.
            var extQuoteNode = fareNode.SpecificSibling("ExtendedQuoteInformation", "AgntEnteredPsgrDescInfo");
            if (extQuoteNode != null)
            {
                airFare.IsNetFare = Extensions.ToBool(extQuoteNode, "NetFareInd");
                airFare.NetFareAmount = Extensions.ToDouble(extQuoteNode, "NetFareAmt", "NetFareNumDecs");
                airFare.NetFareCurrency = extQuoteNode.ToString("NetFareCrncy");
                airFare.NetFareAmountDecimalPlaces = extQuoteNode.ToInt("NetFareNumDecs");
            }
        }

        /// <summary>
        /// Parses the zp taxes.
        /// </summary>
        /// <param name="fareNumNode">The fare number node.</param>
        /// <param name="airFare">The air fare.</param>
        private static void ParseZpTaxes(XmlNode fareNumNode, AirFiledFare airFare)
        {
            // Only a breakdown whose TaxCode is exactly ZP is read; any other code leaves ZpTaxes
            // unset.
            var taxBreakdownNode = fareNumNode.SpecificSibling("TaxBreakdown", "fareNumInfo");
            if (taxBreakdownNode != null)
            {
                var taxType = taxBreakdownNode.ToString("TaxCode");
                if (taxType.Equals("ZP"))
                {
                    var zpTaxes = new System.Collections.Generic.List<AirTax>();
                    var decimalPlaces = taxBreakdownNode.ToInt("DecPos");
                    var taxCurrency = taxBreakdownNode.ToString("TaxCurrency");
                    var taxNodes = taxBreakdownNode.SelectNodes("TaxAry/Tax");
                    if (taxNodes != null)
                    {
                        foreach (XmlNode taxNode in taxNodes)
                        {
                            // Each amount is scaled by the breakdown's DecPos and tagged with its
                            // TaxCurrency.
                            var airTax = new AirTax
                            {
                                City = taxNode.ToString("City"),
                                Amount = taxNode.ToDouble("Amt", decimalPlaces),
                                TaxCurrency = taxCurrency
                            };
                            zpTaxes.Add(airTax);
                        }
                    }

                    airFare.ZpTaxes = zpTaxes.AsReadOnly();
                }
            }
        }

        private static void ParseFareType(AirFiledFare airFare, XmlNode fareNode)
        {
            // Only an indicator of S sets a type: GroupTour gives IT and BulkTicket gives BT. If
            // both are present with S, the BulkTicket check runs second and BT wins.
            var tourConductorIndicatorNode = fareNode.SpecificSibling("GroupTour", "FareNumInfo");
            if (tourConductorIndicatorNode != null)
            {
                var tcInd = tourConductorIndicatorNode.ToString("FareConstructInd");
                if (tcInd != null && tcInd.Equals("S"))
                {
                    airFare.TicketFareType = "IT";
                }
            }

            var bulkTicketIndicatorNode = fareNode.SpecificSibling("BulkTicket", "FareNumInfo");
            if (bulkTicketIndicatorNode != null)
            {
                var tcInd = bulkTicketIndicatorNode.ToString("FareConstructInd");
                if (tcInd != null && tcInd.Equals("S"))
                {
                    airFare.TicketFareType = "BT";
                }
            }
        }

        /// <summary>
        /// Parses the endorsement.
        /// </summary>
        /// <param name="fareNode">The fare node.</param>
        /// <param name="airFare">The air fare.</param>
        private static void ParseEndorsement(XmlNode fareNode, AirFiledFare airFare)
        {
            // Collects the text of each InfoMsg sibling whose UniqueKey, read through HexToInt,
            // equals this fare's key. Messages for other keys are skipped without ending the walk.
            var currentNode = fareNode.SpecificSibling("InfoMsg", "AssocPsgrs");
            string endorsementText;
            var curfareKey = fareNode.HexToInt("UniqueKey");
            var endorsementList = new System.Collections.Generic.List<string>();
            while (currentNode != null)
            {
                if (curfareKey == currentNode.HexToInt("UniqueKey"))
                {
                    endorsementText = currentNode.ToString("Text");
                    endorsementList.Add(endorsementText);
                }

                currentNode = currentNode.SpecificSibling("InfoMsg", "AssocPsgrs");
            }

            // Every matching text is kept, so the notes keep the order in which the messages
            // appear.
            airFare.FareNotes = endorsementList.AsReadOnly();
        }

        /// <summary>
        /// Parses the passenger information.
        /// </summary>
        /// <param name="passengerTypeNode">The passenger type node.</param>
        /// <param name="airFare">The air fare.</param>
        private static void ParsePassengerInfo(XmlNode passengerTypeNode, AirFiledFare airFare)
        {
            // Adds one Person per AppliesTo entry with its last-name, first-name and absolute name
            // numbers; the passenger type then comes from the same node's AgntEnteredPsgrDesc.
            if (passengerTypeNode != null)
            {
                XmlNodeList passengerNodeList = passengerTypeNode.SelectNodes("ApplesToAry/AppliesTo");

                foreach (XmlNode passengerNode in passengerNodeList)
                {
                    var lastNameNumber = passengerNode.ToInt("LNameNum");
                    var firstNameNumber = passengerNode.ToInt("FNameNum");
                    var nameNumber = passengerNode.ToInt("AbsNameNum");
                    var person = new Person
                    {
                        PassengerNumber = nameNumber,
                        FirstNameNumber = firstNameNumber,
                        LastNameNumber = lastNameNumber
                    };
                    airFare.PassengerList.Add(person);
                }
            }

            var eptc = passengerTypeNode.ToString("AgntEnteredPsgrDesc");
            // A code PassengerTypeConverter does not know becomes the generic PassengerTypeCode
            // type, with the raw code kept in SpecificPassengerTypeCode; a known code sets only
            // the type.
            var passengerType = PassengerTypeConverter.ToPassengerType(eptc);
            if (passengerType == PassengerType.Unknown)
            {
                airFare.PassengerType = PassengerType.PassengerTypeCode;
                airFare.SpecificPassengerTypeCode = eptc;
            }
            else
            {
                airFare.PassengerType = passengerType;
            }
        }

        /// <summary>
        /// Parses the segment related information.
        /// </summary>
        /// <param name="segmentRelatedNode">The segment related node.</param>
        /// <param name="airFare">The air fare.</param>
        private static void ParseSegmentRelatedInfo(XmlNode segmentRelatedNode, AirFiledFare airFare)
        {
            var airFiledFareSegments = new System.Collections.Generic.List<AirFiledFareSegment>();
            // Walks SegRelatedInfo siblings, with GenQuoteDetails as SpecificSibling's last
            // argument, adding one segment per node in order. A null start gives an empty list.
            while (segmentRelatedNode != null)
            {
                ParseSegmentForFare(segmentRelatedNode, airFiledFareSegments);
                segmentRelatedNode = segmentRelatedNode.SpecificSibling("SegRelatedInfo", "GenQuoteDetails");
            }

            airFare.SegmentInformationList = airFiledFareSegments;
        }

        /// <summary>
        /// Parses the fare.
        /// </summary>
        /// <param name="airFare">The air fare.</param>
        /// <param name="fareNode">The fare node.</param>
        private static void ParseFare(AirFiledFare airFare, XmlNode fareNode)
        {
            // Amounts are read together with their decimal-place elements.
            airFare.PrivateFareQuoted = fareNode.ToBool("PrivFQd");
            airFare.LastDateToTicket = fareNode.ToDate("LastTkDt");
            airFare.TrueLastDateToTicket = fareNode.ToDate("TrueLastDtToTckt");
            airFare.FilingDate = fareNode.ToDate("QuoteDt");
            airFare.BaseAmount = fareNode.ToDouble("BaseFareAmt", "BaseDecPos");
            airFare.BaseAmountCurrency = fareNode.ToString("BaseFareCurrency");
            airFare.BaseAmountDecimalPlaces = fareNode.ToInt("BaseDecPos");
            airFare.TotalAmount = fareNode.ToDouble("TotAmt", "TotDecPos");
            airFare.TotalAmountCurrency = fareNode.ToString("TotCurrency");
            airFare.TotalAmountDecimalPlaces = fareNode.ToInt("TotDecPos");
            // The equivalent fields are cleared when EquivCurrency is empty, so later code can
            // test EquivalentAmount for null.
            if (string.IsNullOrEmpty(fareNode.ToString("EquivCurrency")))
            {
                airFare.EquivalentAmount = null;
                airFare.EquivalentAmountCurrency = null;
                airFare.EquivalentAmountDecimalPlaces = 0;
            }
            else
            {
                airFare.EquivalentAmount = fareNode.ToDouble("EquivAmt", "EquivDecPos");
                airFare.EquivalentAmountCurrency = fareNode.ToString("EquivCurrency");
                airFare.EquivalentAmountDecimalPlaces = fareNode.ToInt("EquivDecPos");
            }

            var baseFare = airFare.BaseAmount;
            if (airFare.EquivalentAmount != null)
            {
                baseFare = airFare.EquivalentAmount.Value;
            }

            // Tax is the total minus the equivalent amount when there is one, otherwise minus the
            // base: total 123.45 with base 100.00 and no equivalent gives 23.45.
            airFare.TaxAmount = airFare.TotalAmount - baseFare;

            var taxNodeList = fareNode.SelectNodes("TaxDataAry/TaxData");
            // Tax amounts use the equivalent decimal count when an equivalent currency exists,
            // otherwise the base count.
            var decimals = !string.IsNullOrEmpty(airFare.EquivalentAmountCurrency) ? airFare.EquivalentAmountDecimalPlaces : airFare.BaseAmountDecimalPlaces;
            airFare.Taxes = GeneralHelper.ParseTaxes(taxNodeList, decimals).AsReadOnly();
        }

        /// <summary>
        /// Parses the segment for fare.
        /// </summary>
        /// <param name="segmentRelatedNode">The segment related node.</param>
        /// <param name="segments">The segments.</param>
        private static void ParseSegmentForFare(XmlNode segmentRelatedNode, System.Collections.Generic.List<AirFiledFareSegment> segments)
        {
            var filedFareSegment = new AirFiledFareSegment();
            filedFareSegment.RelativeSegmentNumber = segmentRelatedNode.ToInt("RelSegNum");
            // Validity dates are set only when their text is non-empty; otherwise they keep the
            // segment's defaults.
            if (!string.IsNullOrEmpty(segmentRelatedNode.ToString("NotValidBeforeDt")))
            {
                filedFareSegment.NotValidBeforeDate = segmentRelatedNode.ToDate("NotValidBeforeDt");
            }

            if (!string.IsNullOrEmpty(segmentRelatedNode.ToString("NotValidAfterDt")))
            {
                filedFareSegment.NotValidAfterDate = segmentRelatedNode.ToDate("NotValidAfterDt");
            }

            filedFareSegment.NetFareBasis = segmentRelatedNode.ToString("NetFareFIC");
            // FIC and TkDesignator are joined first so a basis holding a slash splits there:
            // "YAP14/CH25" gives basis "YAP14" and designator "CH25". Without a slash the two
            // elements are kept as read, which reverses the eight-character split
            // SetSegmentRelatedInformation applies when writing.
            filedFareSegment.FareBasis = segmentRelatedNode.ToString("FIC") + segmentRelatedNode.ToString("TkDesignator");
            if (filedFareSegment.FareBasis != null)
            {
                if (filedFareSegment.FareBasis.Contains("/"))
                {
                    filedFareSegment.TicketDesignator = filedFareSegment.FareBasis.Substring(filedFareSegment.FareBasis.IndexOf("/", StringComparison.OrdinalIgnoreCase) + 1);
                    filedFareSegment.FareBasis = filedFareSegment.FareBasis.Substring(0, filedFareSegment.FareBasis.IndexOf("/", StringComparison.OrdinalIgnoreCase));
                }
                else
                {
                    filedFareSegment.FareBasis = segmentRelatedNode.ToString("FIC");
                    filedFareSegment.TicketDesignator = segmentRelatedNode.ToString("TkDesignator");
                }
            }

            // Baggage text and the private fare flag are copied as read, then the segment is
            // appended to the caller's list.
            filedFareSegment.BaggageAllowance = segmentRelatedNode.ToString("BagInfo");
            filedFareSegment.PFQuoted = segmentRelatedNode.ToBool("PFQuoted");
            segments.Add(filedFareSegment);
        }

        #endregion

        #region "Private Methods - Request"

        /// <summary>
        /// Adds the passenger type code node.
        /// </summary>
        /// <param name="fareDisplayModsNode">The fare display mods node.</param>
        /// <param name="airfareSearch">The airfare search.</param>
        private static void AddPassengerTypeCodeNode(XmlNode fareDisplayModsNode, AirfareSearch airfareSearch)
        {
            // Keys are 1-based and four digits: the third code gets "0003".
            for (var i = 1; i <= airfareSearch.PassengerTypeCodes.Count; i++)
            {
                var ptcName = airfareSearch.PassengerTypeCodes[i - 1];
                // Matches any code holding a letter followed by one or two digits. When that
                // letter is C, the whole code is replaced by CNN, so "C05" is sent as "CNN" while
                // "A05" is kept. Every code goes out upper-cased invariantly.
                string pattern = @"(([a-z]{1})([0-9]{1,2}))";
                var regX = new Regex(pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
                Match match = regX.Match(ptcName);

                if (match.Success)
                {
                    string passengerTypeCode = match.Groups[2].ToString();

                    if (passengerTypeCode == "C")
                    {
                        ptcName = "CNN";
                    }
                }

                XmlNode psgrTypesNode = fareDisplayModsNode.AddNode("PsgrTypes");
                psgrTypesNode.AddNode("UniqueKey", i.ToString().PadLeft(4, '0'));
                psgrTypesNode.AddNode("PICReq", ptcName.ToUpper(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Adds the private fare modifiers
        /// </summary>
        /// <param name="fareDisplayModsNode">The fare display mods node.</param>
        /// <param name="pcc">The PCC.</param>
        /// <param name="accountCode">The account code.</param>
        /// <param name="contractCode">The contract code.</param>
        /// <param name="includeOnlyFaresWithAccountCodeMatch">if set to <c>true</c> [include only fares with account code match].</param>
        /// <param name="includeAgencyPrivateFares">if set to <c>true</c> [include agency private fares].</param>
        /// <param name="includeAirlinePrivateFares">if set to <c>true</c> [include airline private fares].</param>
        private static void AddPFModsNode(XmlNode fareDisplayModsNode, string pcc, string accountCode, string contractCode, bool includeOnlyFaresWithAccountCodeMatch, bool includeAgencyPrivateFares, bool includeAirlinePrivateFares)
        {
            // Each call appends a new PFMods block, so the display request can carry up to three;
            // the key is always "0".
            XmlNode pfModsNode = fareDisplayModsNode.AddNode("PFMods");
            pfModsNode.AddNode("UniqueKey", "0");

            if (!string.IsNullOrEmpty(pcc))
            {
                // PCC is added only when non-empty, while Acct and Contract are always handed to
                // AddNode, null or not.
                pfModsNode.AddNode("PCC", pcc);
            }

            // Validate if agency private or airline private
            pfModsNode.AddNode("Acct", accountCode);
            pfModsNode.AddNode("Contract", contractCode);
            
            // The agency and airline indicators each need a non-null account code as well as their
            // flag, and both can be Y together.
            if (null != accountCode & includeAgencyPrivateFares)
            {
                pfModsNode.AddNode("AgencyPvtFareInd", "Y");
            }
            
            if (null != accountCode & includeAirlinePrivateFares)
            {
                pfModsNode.AddNode("AirlinePvtFareInd", "Y");
            }

            // AcctCodeInd is always written, from the match-only flag.
            pfModsNode.AddNode("AcctCodeInd", includeOnlyFaresWithAccountCodeMatch);
        }

        /// <summary>
        /// Adds the query header.
        /// </summary>
        /// <param name="fareDisplayModsNode">The fare display mods node.</param>
        /// <param name="airfareSearch">The airfare search.</param>
        private static void AddQueryHeader(XmlNode fareDisplayModsNode, AirfareSearch airfareSearch)
        {
            // Display header with a two-digit action code and smart parsing on.
            XmlNode queryHeader = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeader.AddNode("UniqueKey", "0000");
            queryHeader.AddNode("LangNum", "00");
            queryHeader.AddNode("Action", "02");
            queryHeader.AddNode("SmartParsed", "Y");

            // PFPWInd and PRIInd both mirror AddPrivateFareModifiers, so they always agree;
            // ExcTaxes is always Y.
            queryHeader.AddNode("PFPWInd", airfareSearch.AddPrivateFareModifiers);

            XmlNode tariffQualifierNode = queryHeader.AddNode("TariffQual");

            if (airfareSearch.HighLowDisplay)
            {
                tariffQualifierNode.AddNode("HiLo", "Y");
            }

            tariffQualifierNode.AddNode("ExcTaxes", "Y");
            tariffQualifierNode.AddNode("PRIInd", airfareSearch.AddPrivateFareModifiers);

            // NonIntegratedDisp is set only when published, agency private and airline private
            // fares are all excluded, and NetFaresOnly can be sent only in that case.
            if (!airfareSearch.IncludePublishedFares &&
                !airfareSearch.IncludeAgencyPrivateFares && !airfareSearch.IncludeAirlinePrivateFares)
            {
                tariffQualifierNode.AddNode("NonIntegratedDisp", "Y");

                if (airfareSearch.IncludeNetFaresOnly)
                {
                    tariffQualifierNode.AddNode("NetFaresOnly", "Y");
                }
            }
        }

        /// <summary>
        /// Adds the currency conversion query header.
        /// </summary>
        /// <param name="fareDisplayModsNode">The fare display mods node.</param>
        private static void AddCurrencyConversionQueryHeader(XmlNode fareDisplayModsNode)
        {
            XmlNode queryHeader = fareDisplayModsNode.AddNode("QueryHeader");
            queryHeader.AddNode("UniqueKey", "0000");
            queryHeader.AddNode("LangNum", "00");
            queryHeader.AddNode("Action", "25");
            queryHeader.AddNode("SmartParsed", "N");

            // CurrencyQual asks for the table display with the NUC calculation flag off.
            XmlNode currencyQualifierNode = queryHeader.AddNode("CurrencyQual");
            currencyQualifierNode.AddNode("CalcFZINUCInd", "N");
            currencyQualifierNode.AddNode("TableDispInd", "Y");
        }

        /// <summary>
        /// Adds the travel constraints.
        /// </summary>
        /// <param name="fareDisplayModsNode">The fare display mods node.</param>
        /// <param name="airfareSearch">The airfare search input object.</param>
        private static void AddTravelConstraints(XmlNode fareDisplayModsNode, AirfareSearch airfareSearch)
        {
            // Origin and Destination must be non-null, since their codes are read directly.
            XmlNode travelConstraintNode = fareDisplayModsNode.AddNode("TravConstraints");
            travelConstraintNode.AddNode("UniqueKey", "0000");
            travelConstraintNode.AddNode("StartPt", airfareSearch.Origin.Code);
            travelConstraintNode.AddNode("EndPt", airfareSearch.Destination.Code);

            // Dates left at DateTime.MinValue are left out rather than sent.
            if (airfareSearch.OutboundDate != DateTime.MinValue)
            {
                travelConstraintNode.AddNode("StartDt", airfareSearch.OutboundDate.ToWebServiceDateString());
            }

            if (airfareSearch.InboundDate != DateTime.MinValue)
            {
                travelConstraintNode.AddNode("EndDt", airfareSearch.InboundDate.ToWebServiceDateString());
            }

            // OW and RT are always written from their flags; the options below appear only when
            // enabled.
            travelConstraintNode.AddNode("OW", airfareSearch.OneWayFaresOnly);
            travelConstraintNode.AddNode("RT", airfareSearch.ReturnFaresOnly);
            if (airfareSearch.IncludeSurcharge)
            {
                travelConstraintNode.AddNode("Surcharges", "Y");
            }

            if (airfareSearch.ValidateSearch)
            {
                travelConstraintNode.AddNode("ValidatingDispInd", "Y");
            }

            if (airfareSearch.DisplayInNucs)
            {
                travelConstraintNode.AddNode("NUCInd", "Y");
            }

            if (airfareSearch.LongDisplay)
            {
                travelConstraintNode.AddNode("LongDispInd", "Y");
            }

            if (airfareSearch.BaseFaresOnly)
            {
                travelConstraintNode.AddNode("BaseFares", "Y");
            }

            if (airfareSearch.IncEstTax)
            {
                travelConstraintNode.AddNode("IncEstTax", "Y");
            }

            if (airfareSearch.IncludeTaxes)
            {
                travelConstraintNode.AddNode("IncDomTax", "Y");
            }

            if (airfareSearch.TicketDate != DateTime.MinValue)
            {
                travelConstraintNode.AddNode("TkDt", airfareSearch.TicketDate.ToWebServiceDateString());
            }

            // Currency and SellCurrency are checked for null objects here, while AddNodeIfNotNull
            // handles a null code.
            if (!(airfareSearch.Currency == null))
            {
                travelConstraintNode.AddNodeIfNotNull("Currency", airfareSearch.Currency.Code);
            }

            if (!(airfareSearch.SellCurrency == null))
            {
                travelConstraintNode.AddNodeIfNotNull("SellCurrency", airfareSearch.SellCurrency.Code);
            }

            if (airfareSearch.RoundTheWorldSearch)
            {
                travelConstraintNode.AddNode("RndWorld", "Y");
            }

            if (airfareSearch.CircleTripSearch)
            {
                travelConstraintNode.AddNode("CircTrip", "Y");
            }

            // A fare basis takes precedence over a booking class in both FQSFareType and FareType:
            // with both set, FQSFareType is N and FareType holds the fare basis.
            if (!string.IsNullOrEmpty(airfareSearch.FareBasis))
            {
                travelConstraintNode.AddNode("FQSFareType", "N");
            }
            else if (!string.IsNullOrEmpty(airfareSearch.BookingClass))
            {
                travelConstraintNode.AddNode("FQSFareType", "Y");
            }

            if (airfareSearch.HalfRoundtripSearch)
            {
                travelConstraintNode.AddNode("HalfRT", "Y");
            }

            if (!string.IsNullOrEmpty(airfareSearch.GlobalIndicatorSearch))
            {
                travelConstraintNode.AddNode("GlobDir", airfareSearch.GlobalIndicatorSearch);
            }

            // Carriers become numbered elements AirV1, AirV2 and so on, in list order.
            var index = 1;
            foreach (AirVendor carrier in airfareSearch.Carriers)
            {
                travelConstraintNode.AddNode("AirV" + index.ToString(NumberFormatInfo.InvariantInfo), carrier.Code);
                index++;
            }

            if (!string.IsNullOrEmpty(airfareSearch.FareBasis))
            {
                travelConstraintNode.AddNode("FareType", airfareSearch.FareBasis);
            }
            else if (!string.IsNullOrEmpty(airfareSearch.BookingClass))
            {
                travelConstraintNode.AddNode("FareType", airfareSearch.BookingClass);
            }

            // These flags are used only when no account code is set, which complements
            // AddPFModsNode writing its indicators only with an account code. Agency comes first,
            // so AirlinePvtFare is sent only when agency private fares are not included.
            if (airfareSearch.IncludeAgencyPrivateFares && airfareSearch.PrivateFareAccountCode == null)
            {
                travelConstraintNode.AddNode("AgencyPvtFare", "Y");
            }
            else if (airfareSearch.IncludeAirlinePrivateFares && airfareSearch.PrivateFareAccountCode == null)
            {
                travelConstraintNode.AddNode("AirlinePvtFare", "Y");
            }
        }

        /// <summary>
        /// Add the penalty tolerance node
        /// </summary>
        /// <param name="fareDisplayModsNode">fare Display Mods Node reference</param>
        /// <param name="airfareSearch">The airfare search input object.</param>
        private static void AddPenaltyToleranceNode(XmlNode fareDisplayModsNode, AirfareSearch airfareSearch)
        {
            // Each restriction flag adds its own element.
            XmlNode penaltyModsNode = fareDisplayModsNode.AddNode("PenaltyMods");
            penaltyModsNode.AddNode("UniqueKey", "0000");

            if (airfareSearch.DisallowAdvancePurchaseRestrictions)
            {
                penaltyModsNode.AddNode("NoAP", "Y");
            }

            if (airfareSearch.DisallowMinimumStayRestrictions)
            {
                penaltyModsNode.AddNode("NoMinStayRests", "Y");
            }

            if (airfareSearch.DisallowMaximumStayRestrictions)
            {
                penaltyModsNode.AddNode("NoMaxStayRests", "Y");
            }

            if (airfareSearch.DisallowMiniMaxStayRestrictions)
            {
                penaltyModsNode.AddNode("NoMinMaxStay", "Y");
            }

            if (airfareSearch.DisallowFaresWithRestrictions)
            {
                penaltyModsNode.AddNode("NoRests", "Y");
            }

            if (airfareSearch.AllowedFarePenaltyPercentage != null)
            {
                // The percentage, when set, is padded to two characters: 5 becomes "05" and 25
                // stays "25".
                penaltyModsNode.AddNode("Amt", airfareSearch.AllowedFarePenaltyPercentage.ToString().PadLeft(2, '0'));
            }
        }

        /// <summary>
        /// Parses a single tariff node into the tariff list
        /// </summary>
        /// <param name="tariffNode">The source.</param>
        /// <param name="tariffs">The target.</param>
        private static void ParseSingleTariff(XmlNode tariffNode, System.Collections.Generic.List<AirTariff> tariffs)
        {
            // Each Tariff node is one display line. Type1, Type2 and a Type9 with a new line
            // number start a tariff; Type1 or Type9 with the last line number, Type6 and Type7 add
            // to the last one. Nodes with none of these flags are ignored.
            var tariff = new AirTariff();
            XmlNode airfareQualifierNode;

            var stringLineNumber = tariffNode.ToString("UniqueKey");
            var lineNumber = int.Parse(stringLineNumber, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo);

            // Get type 1 and type 7 node of the tariff
            if (tariffNode.ToBool("Type1"))
            {
                airfareQualifierNode = tariffNode.SelectSingleNode("Type1Qual");
                // A Type1 line repeating the last tariff's number only adds another season rule to
                // that tariff.
                if (tariffs.Count() > 0)
                {
                    var previousTariff = tariffs[tariffs.Count() - 1];
                    if (previousTariff.LineNumber == lineNumber)
                    {
                        previousTariff.SeasonsRules.Add(airfareQualifierNode.ToString("Seasons"));
                        return;
                    }
                }

                tariff.NorthAmericanTariffDisplay = false;
                tariff.SpecialFareIndicator = airfareQualifierNode.ToString("SpclCondInd");
                // The fare is private when PFInd is either "-" or "/", and the raw indicator is
                // kept too.
                tariff.PrivateFare = airfareQualifierNode.ToBool("PFInd", "-") || airfareQualifierNode.ToBool("PFInd", "/");
                tariff.PrivateFareIndicator = airfareQualifierNode.ToString("PFInd");

                // Pass ClassCode directly not as ClassOfService
                tariff.BookingClass = airfareQualifierNode.ToString("Class");

                // Validity holds the minimum and maximum stay split at the first slash: "7/30"
                // gives minimum "7" and maximum "30", while text with no slash sets only the
                // minimum.
                var minimumAndMaximumDaysOfStayRules = airfareQualifierNode.ToString("Validity");
                if (!string.IsNullOrEmpty(minimumAndMaximumDaysOfStayRules))
                {
                    if (minimumAndMaximumDaysOfStayRules.Contains("/"))
                    {
                        tariff.MinimumStayRule = minimumAndMaximumDaysOfStayRules.Substring(0, minimumAndMaximumDaysOfStayRules.IndexOf("/", StringComparison.OrdinalIgnoreCase));
                        tariff.MaximumStayRule = minimumAndMaximumDaysOfStayRules.Substring(minimumAndMaximumDaysOfStayRules.IndexOf("/", StringComparison.OrdinalIgnoreCase) + 1);
                    }
                    else
                    {
                        tariff.MinimumStayRule = minimumAndMaximumDaysOfStayRules;
                    }
                }

                // The first season rule of a new tariff; continuation lines append further ones
                // above.
                tariff.SeasonsRules.Add(airfareQualifierNode.ToString("Seasons"));

                // An empty OutInInd applies the seasons to both directions; otherwise at most one
                // of the two flags is set.
                if (string.IsNullOrEmpty(airfareQualifierNode.ToString("OutInInd")))
                {
                    tariff.SeasonsApplyToInboundTravel = true;
                    tariff.SeasonsApplyToOutboundTravel = true;
                }
                else if (airfareQualifierNode.ToString("OutInInd").Equals("I", StringComparison.OrdinalIgnoreCase))
                {
                    tariff.SeasonsApplyToOutboundTravel = true;
                }
                else if (airfareQualifierNode.ToString("OutInInd").Equals("O", StringComparison.OrdinalIgnoreCase))
                {
                    tariff.SeasonsApplyToInboundTravel = true;
                }

                var dayTimeRestrictions = airfareQualifierNode.ToString("DayTmRests");
                if (!string.IsNullOrEmpty(dayTimeRestrictions))
                {
                    // The trimmed text is searched for D and T independently, so "DT" sets both
                    // flags.
                    dayTimeRestrictions = dayTimeRestrictions.Trim();

                    if (dayTimeRestrictions.Contains("D"))
                    {
                        tariff.DayOfWeekRestrictions = true;
                    }

                    if (dayTimeRestrictions.Contains("T"))
                    {
                        tariff.FlightTimeOfDayRestrictions = true;
                    }
                }

                // The tooltip stays unless MileOrRte is empty. M marks mileage, R marks routing,
                // and any other value marks both.
                tariff.MileageRoutingToolTip = "Click to view Mileage and/or Routing info";
                var routingInfo = airfareQualifierNode.ToString("MileOrRte");
                if (string.IsNullOrEmpty(routingInfo))
                {
                    tariff.MileageRoutingToolTip = null;
                }
                else if (routingInfo.Trim().Equals("M", StringComparison.OrdinalIgnoreCase))
                {
                    tariff.MileageBasedFare = true;
                }
                else if (routingInfo.Trim().Equals("R", StringComparison.OrdinalIgnoreCase))
                {
                    tariff.RouteBasedFare = true;
                }
                else
                {
                    tariff.MileageBasedFare = true;
                    tariff.RouteBasedFare = true;
                }

                // GlobalIndicator defaults to Unknown and is converted only for a non-empty
                // GlobInd.
                tariff.GlobalIndicator = GlobalIndicator.Unknown;
                if (!string.IsNullOrEmpty(airfareQualifierNode.ToString("GlobInd")))
                {
                    tariff.GlobalIndicator = EnumHelper.ConvertToGlobalIndicator(airfareQualifierNode.ToString("GlobInd"));
                }

                // A Type5 line directly before this tariff supplies its CitiesHeading.
                if (tariffNode.PreviousSibling != null && tariffNode.PreviousSibling.ToBool("Type5"))
                {
                    tariff.CitiesHeading = tariffNode.PreviousSibling.ToString("CitiesHeading");
                }
            }
            else if (tariffNode.ToBool("Type2"))
            {
                // Type2 lines set NorthAmericanTariffDisplay and carry stay rules, direction and
                // travel and ticket dates in their own qualifier.
                tariff.NorthAmericanTariffDisplay = true;
                airfareQualifierNode = tariffNode.SelectSingleNode("Type2Qual");

                tariff.PrivateFare = airfareQualifierNode.ToBool("SpclCondInd", "-") || airfareQualifierNode.ToBool("SpclCondInd", "/");
                tariff.PrivateFareIndicator = airfareQualifierNode.ToString("SpclCondInd");
                tariff.MinimumStayRule = airfareQualifierNode.ToString("MinStay");
                tariff.MaximumStayRule = airfareQualifierNode.ToString("MaxStay");

                tariff.FareApplyToOutboundTravel = airfareQualifierNode.ToBool("DirInd", "I");
                tariff.FareApplyToInboundTravel = airfareQualifierNode.ToBool("DirInd", "O");

                // A DirInd matching neither value sets both direction flags.
                if (!tariff.FareApplyToInboundTravel && !tariff.FareApplyToOutboundTravel)
                {
                    tariff.FareApplyToInboundTravel = true;
                    tariff.FareApplyToOutboundTravel = true;
                }

                tariff.FirstTravelDateText = airfareQualifierNode.ToString("FirstTravDt");
                tariff.LastTravelDateText = airfareQualifierNode.ToString("LastTravDt");
                tariff.TravelMustBeCompleteByLastTravelDate = airfareQualifierNode.ToBool("FootnoteType", "C");
                tariff.FirstTicketDateText = airfareQualifierNode.ToString("FirstTkDt");
                tariff.LastTicketDateText = airfareQualifierNode.ToString("LastTkDt");
                tariff.PenaltyInformation = airfareQualifierNode.ToString("Pens").EmptyIfNull() == "||" ? "++" : airfareQualifierNode.ToString("Pens").EmptyIfNull();
                tariff.PenaltyInformation = airfareQualifierNode.ToString("Pens");
                // RteInfo is read as an integer route number.
                tariff.RouteNumber = airfareQualifierNode.ToInt("RteInfo");

                if (tariffNode.PreviousSibling != null && tariffNode.PreviousSibling.ToBool("Type5"))
                {
                    tariff.CitiesHeading = tariffNode.PreviousSibling.ToString("CitiesHeading");
                }
            }
            else if (tariffNode.ToBool("Type9"))
            {
                // Type9 adds an estimated base fare and tax to the last tariff. With a different
                // line number it falls through, and the common code below builds a new tariff from
                // the Type9 qualifier. An empty list throws, which ParseAirFareResponse records as
                // a FARE ERROR.
                airfareQualifierNode = tariffNode.SelectSingleNode("Type9Qual");
                var previousTariff = tariffs[tariffs.Count() - 1];
                if (previousTariff.LineNumber == lineNumber)
                {
                    previousTariff.EstimatedBaseFareAmount = airfareQualifierNode.ToDouble("BaseFare");
                    previousTariff.EstimatedTax = airfareQualifierNode.ToDouble("EstTax");
                    return;
                }
            }
            else if (tariffNode.ToBool("Type7"))
            {
                // Type7 fills private fare details on the last tariff; AP, GF and GD set the
                // airline, agency and agency discounted flags, and nothing new is added.
                tariff = tariffs[tariffs.Count() - 1];
                tariff.AirlinePrivateFare = tariffNode.ToBool("PFQual/Type", "AP");
                tariff.AgencyPrivateFare = tariffNode.ToBool("PFQual/Type", "GF");
                tariff.AgencyDiscountedPrivateFare = tariffNode.ToBool("PFQual/Type", "GD");
                tariff.PrivateFareAccountCode = tariffNode.ToString("PFQual/Acct");
                tariff.PrivateFareContractCode = tariffNode.ToString("PFQual/Contract");
                tariff.PrivateFareBookingCode1 = tariffNode.ToString("PFQual/BIC1");
                tariff.PrivateFareBookingCode2 = tariffNode.ToString("PFQual/BIC2");
                tariff.PrivateFareBookingCode3 = tariffNode.ToString("PFQual/BIC3");
                tariff.PrivateFareBookingCode4 = tariffNode.ToString("PFQual/BIC4");
                tariff.PrivateFarePcc = tariffNode.ToString("PFQual/PCC");
                return;
            }
            else if (tariffNode.ToBool("Type6"))
            {
                // Type6 appends free text to the last tariff; a match of the PTC pattern sets that
                // tariff's specific passenger type code from the captured text.
                tariff = tariffs[tariffs.Count() - 1];
                var freeFormText = tariffNode.ToString("FreeForm");
                tariff.FreeFormTextData.Add(freeFormText);
                Match match = Regex.Match(freeFormText, @".s*PTC:.s*(.*)");
                if (match.Success)
                {
                    tariff.SpecificPassengerTypeCode = match.Groups[1].Value;
                }

                return;
            }
            else
            {
                return;
            }
            // Shared tail for tariffs started above. It runs for Type1, Type2 and the Type9
            // fall-through, each of which leaves airfareQualifierNode set.
            tariff.LineNumber = lineNumber;
            // RuleDataAvailable is false when SpclCondInd is X.
            tariff.RuleDataAvailable = !airfareQualifierNode.ToBool("SpclCondInd", "X");
            tariff.Carrier = new AirVendor(airfareQualifierNode.ToString("AirV"));
            tariff.FareAmount = airfareQualifierNode.ToDouble("Fare");
            var fareAmount = airfareQualifierNode.ToString("Fare");
            // Decimal places are counted after the last point of the raw fare text: "123.45" gives
            // 2, and "250" gives 0.
            tariff.FareAmountDecimalPlaces = fareAmount.LastIndexOf('.') > -1 ? fareAmount.Length - fareAmount.LastIndexOf('.') - 1 : 0;
            // The fare is marked round trip when RTInd is R, and FurtherAdvancePurchaseRulesApply
            // is set by a "|" end item.
            tariff.RoundtripFare = airfareQualifierNode.ToBool("RTInd", "R");
            tariff.AdvancePurchaseRule = airfareQualifierNode.ToString("AP");
            tariff.FurtherAdvancePurchaseRulesApply = airfareQualifierNode.ToBool("APEndItem", "|");

            // This is required since Kilo throws PTC along with type 6 and Apollo does not
            if (tariff.SpecificPassengerTypeCode == null)
            {
                tariff.SpecificPassengerTypeCode = tariffNode.ToString("PIC");
            }

            tariff.FareBasis = airfareQualifierNode.ToString("FIC");

            // CabinClass is converted only when FareCabinClsSeg is present.
            if (!string.IsNullOrEmpty(airfareQualifierNode.ToString("FareCabinClsSeg")))
            {
                tariff.CabinClass = EnumHelper.ConvertToClassOfService(airfareQualifierNode.ToString("FareCabinClsSeg"));
            }

            tariff.Is1JEnabled = false;

            // This is the only place a tariff is added; every early return above leaves the list
            // length unchanged.
            tariffs.Add(tariff);
        }

        /// <summary>
        /// Formats a tax amount with the given number of decimal places
        /// </summary>
        /// <param name="taxAmount">The tax amount.</param>
        /// <param name="decimalPlaces">The number of decimal places.</param>
        /// <returns>The formatted tax amount, or an empty string for unsupported decimal places</returns>
        private static string SetDecimals(double taxAmount, int decimalPlaces)
        {
            // Formats to a fixed eight characters, point included, padded with zeros: 12.5 gives
            // "000012.5" with 1 place, "00012.50" with 2 and "0012.500" with 3. Amounts too large
            // for the width keep all their integer digits, so the text grows longer. Any other
            // count returns an empty string.
            var taxPadDecimals = string.Empty;
            if (decimalPlaces.Equals(1))
            {
                taxPadDecimals = taxAmount.ToString("000000.0", CultureInfo.InvariantCulture);
            }

            if (decimalPlaces.Equals(2))
            {
                taxPadDecimals = taxAmount.ToString("00000.00", CultureInfo.InvariantCulture);
            }

            if (decimalPlaces.Equals(3))
            {
                taxPadDecimals = taxAmount.ToString("0000.000", CultureInfo.InvariantCulture);
            }

            return taxPadDecimals;
        }
        #endregion
    }
}
