/*
 * Builds a FareQuoteRulesDisplay XML request from a FareRulesRequest and turns the host reply into
 * rule text lines grouped by paragraph number. CreateFareQuoteRulesDisplayRequest creates the root
 * node, adds a FareDisplayMods node, and fills it with a QueryHeader and then TariffMods.
 * ParseFareRulesResponse gathers text from rules, output messages and info messages in that order,
 * splits it into lines, and passes the combined list to GroupRules. GroupRules keys each line by
 * the number that starts its paragraph heading.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
    /// <summary>
    /// Returns Fare Quote Rules Display request and response object.
    /// </summary>
    public static class FareQuoteRulesDisplayHelper
    {
        /// <summary>
        /// Returns fare quote rules display request object.
        /// </summary>
        /// <param name="fareRulesRequest">FareRulesRequest</param>
        /// <returns>XmlNode</returns>
        internal static XmlNode CreateFareQuoteRulesDisplayRequest(FareRulesRequest fareRulesRequest)
        {
            // The root is named FareQuoteRulesDisplay and carries the "8_0" version string; every
            // later element is added beneath it with AddNode.
            var rootNode = GeneralHelper.CreateRootNode("FareQuoteRulesDisplay", "8_0");
            var fareDisplayMods = rootNode.AddNode("FareDisplayMods");
            // QueryHeader is added before TariffMods, so it comes first inside FareDisplayMods.
            AddQueryHeader(fareDisplayMods, fareRulesRequest);
            AddTariffModifiers(fareDisplayMods, fareRulesRequest);
            return rootNode;
        }

        /// <summary>
        /// Parses the fare quote rules display response.
        /// </summary>
        /// <param name="response">XmlNode</param>
        /// <returns>Dictionary</returns>
        internal static Dictionary<int, List<string>> ParseFareRulesResponse(XmlNode response)
        {
            // This stays null when no text line is found, so callers receive null rather than an
            // empty dictionary.
            Dictionary<int, List<string>> fareRulesDictionary = null;

            var fareRules = new List<string>();
            // The "//" prefix searches the whole document, so matching nodes are found wherever
            // they sit in the reply.
            var rulesDataNodes = response.SelectNodes("//RulesData/RulesText");
            if (rulesDataNodes != null && rulesDataNodes.Count > 0)
            {
                foreach (XmlNode fareRulesNode in rulesDataNodes)
                {
                    // The split is on carriage returns only, and RemoveEmptyEntries drops the
                    // empty pieces between consecutive '\r' characters.
                    string[] rules = fareRulesNode.InnerText.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    fareRules.AddRange(rules);
                }
            }

            // Message lines are appended after the rule lines, so in GroupRules an unnumbered
            // message line joins the last numbered paragraph; if the rules ended under "16.", the
            // message lines are added to key 16.
            rulesDataNodes = response.SelectNodes("//OutputMsg/Text");
            if (rulesDataNodes != null && rulesDataNodes.Count > 0)
            {
                foreach (XmlNode fareRulesNode in rulesDataNodes)
                {
                    string[] rules = fareRulesNode.InnerText.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    fareRules.AddRange(rules);
                }
            }

            rulesDataNodes = response.SelectNodes("//InfoMsg/Text");
            if (rulesDataNodes != null && rulesDataNodes.Count > 0)
            {
                foreach (XmlNode fareRulesNode in rulesDataNodes)
                {
                    string[] rules = fareRulesNode.InnerText.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    fareRules.AddRange(rules);
                }
            }

            // GroupRules is only called when at least one line was collected.
            if (fareRules.Count > 0)
            {
                fareRulesDictionary = GroupRules(fareRules);
            }

            return fareRulesDictionary;
        }

        /// <summary>
        /// Add Query Header to FareQuoteRulesDisplay request.
        /// </summary>
        /// <param name="hostRequest">XmlNode</param>
        /// <param name="fareRulesRequest">FareRulesRequest</param>
        private static void AddQueryHeader(XmlNode hostRequest, FareRulesRequest fareRulesRequest)
        {
            XmlNode queryHeader = hostRequest.AddNode("QueryHeader");
            // Apart from Action, which comes from the request, every header flag is a fixed value.
            queryHeader.AddNode("UniqueKey", "0000");
            queryHeader.AddNode("LangNum", "00");
            queryHeader.AddNode("Action", fareRulesRequest.ActionCode);
            queryHeader.AddNode("RetCRTOutput", "N");
            queryHeader.AddNode("NoMsg", "N");
            queryHeader.AddNode("NoTrunc", "Y");
            queryHeader.AddNode("IMInd", "N");
            queryHeader.AddNode("FIPlus", "N");
            queryHeader.AddNode("PEInd", "N");
            queryHeader.AddNode("HostUse16", "N");
            queryHeader.AddNode("NBInd", "N");
            queryHeader.AddNode("ActionOnlyInd", "N");
            queryHeader.AddNode("TranslatePeriod", "N");
            queryHeader.AddNode("GFYInd", "N");
            queryHeader.AddNode("IntFrame1", "Y");
            queryHeader.AddNode("SmartParsed", "N");
            queryHeader.AddNode("PDCodes", "N");
            queryHeader.AddNode("BkDtOverride", "N");
            queryHeader.AddNode("HostUse25", "N");
            queryHeader.AddNode("PFPWInd", "N");
            queryHeader.AddNode("HostUse28", "N");
            queryHeader.AddNode("HostUse29", "N");
            queryHeader.AddNode("HostUse30", "N");
            queryHeader.AddNode("HostUse31", "N");
            queryHeader.AddNode("Spare14", "NNNNNNNNNNNNNNNN");
        }

        /// <summary>
        /// Add Tariff Modifiers to FareQuoteRulesDisplay request.
        /// </summary>
        /// <param name="hostRequest">XmlNode</param>
        /// <param name="fareRulesRequest">FareRulesRequest</param>
        private static void AddTariffModifiers(XmlNode hostRequest, FareRulesRequest fareRulesRequest)
        {
            XmlNode tariffMods = hostRequest.AddNode("TariffMods");
            tariffMods.AddNode("UniqueKey", "0000");
            tariffMods.AddNode("StartCity", fareRulesRequest.Origin.CityCode);
            tariffMods.AddNode("EndCity", fareRulesRequest.Destination.CityCode);
            // The departure date is written as eight digits: year, month and day, with month and
            // day padded to two digits.
            tariffMods.AddNode("Dt", fareRulesRequest.DepartureDate.ToString("yyyyMMdd"));
            tariffMods.AddNode("FIC", fareRulesRequest.FareBasis);
            tariffMods.AddNode("AirV1", fareRulesRequest.CarrierCode.Code);
            // AirV2 is added with no value argument, unlike AirV1, which takes the carrier code.
            tariffMods.AddNode("AirV2");
            tariffMods.AddNode("ReverseDispRequested", "N");
            // Each boolean request option becomes "Y" or "N".
            tariffMods.AddNode("AllParagraphsRequested", fareRulesRequest.AllParagraphRequested ? "Y" : "N");
            tariffMods.AddNode("SummaryRuleDispRequested", fareRulesRequest.SummaryRuleDisplayRequested ? "Y" : "N");
            tariffMods.AddNode("Spare1", "N");
            tariffMods.AddNode("HistReq", "N");
            tariffMods.AddNode("OutCalendar", "N");
            tariffMods.AddNode("InCalendar", "N");
            tariffMods.AddNode("Spare2", "N");
        }

        /// <summary>
        /// Groups the fare rules.
        /// </summary>
        /// <param name="fareRules">List string</param>
        /// <returns>Dictionary</returns>
        private static Dictionary<int, List<string>> GroupRules(List<string> fareRules)
        {
            // Null or empty input gives null, the same result ParseFareRulesResponse returns when
            // it finds nothing.
            if (fareRules == null || fareRules.Count == 0)
            {
                return null;
            }

            var fareRulesDictionary = new Dictionary<int, List<string>>();
            // A heading is a line that starts with one or two digits, a period and whitespace, so
            // "16. PENALTIES" gives key 16. "100. X" does not match, because the third digit
            // appears where the period is required.
            var rulesRegularExpression = new Regex("^([0-9]{1,2})\\.\\s", RegexOptions.IgnoreCase);

            // Key -1 means no heading has been seen yet, so lines before the first numbered
            // heading are dropped.
            int key = -1;

            foreach (string fareRule in fareRules)
            {
                Match match = rulesRegularExpression.Match(fareRule);
                if (match.Success)
                {
                    // The digits are parsed as an integer, so "05." and "5." share key 5.
                    key = Convert.ToInt32(match.Groups[1].ToString());
                }

                // Each unnumbered line goes under the most recent heading's key.
                if (key >= 0)
                {
                    List<string> fareRulesList;
                    // A heading number that appears again appends to its existing list instead of
                    // replacing it.
                    if (fareRulesDictionary.ContainsKey(key))
                    {
                        fareRulesList = fareRulesDictionary[key];
                    }
                    else
                    {
                        fareRulesList = new List<string>();
                        fareRulesDictionary.Add(key, fareRulesList);
                    }

                    fareRulesList.Add(fareRule);
                }
            }

            return fareRulesDictionary;
        }
    }
}
