/*
 * Builds fare-display XML requests as strings and sends them through the inherited XmlRequest
 * machinery. Each public method sets CurrentRequest to a payload wrapped in the element named by
 * the transaction field, then calls Execute and returns its XmlDocument. CurrentRequest is
 * assigned just before Execute, so every call replaces the previous request. The three requests
 * are a currency conversion, a fare list for a city pair, and the rules for one line of a fare
 * list. Caller values are placed into the XML as given.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Text;

namespace Fenvato.GDTools
{

    internal class FareRulesXmlRequest : XmlRequest
    {

        /// <summary>
        /// Root element name for every request. It is fixed in the constructor and used for both
        /// the opening and the closing tag.
        /// </summary>
        private string transaction;

        /// <summary>
        /// The identity is stored on the base class before any request is built.
        /// </summary>
        public FareRulesXmlRequest(XmlIdentity id)
        {
            this.Identity = id;
            this.transaction = "FareQuoteMultiDisplay_10";
        }

        /// <summary>
        /// Wraps the conversion block in the transaction element and executes it. For example,
        /// fromCode "USD", toCode "EUR" and amount 12.5 send FromCurrency USD, ToCurrency EUR and
        /// Amt 12.50.
        /// </summary>
        public XmlDocument GetCurrencyConversionXml(string fromCode, string toCode, double amount)
        {
            this.CurrentRequest =
                "<" + transaction + ">" +
                getCurrencyConversionModsXml(fromCode, toCode, amount) +
                "</" + transaction + ">";

            return Execute();
        }

        /// <summary>
        /// Returns a fixed FareDisplayMods block with Action 025 and a CurrencyConversion section.
        /// Only FromCurrency, ToCurrency and Amt vary with the arguments; every other flag is
        /// constant.
        /// </summary>
        private string getCurrencyConversionModsXml(string fromCode, string toCode, double amount)
        {
            // Amt uses en-US number formatting with "0.00", so the decimal separator is always a
            // dot whatever the thread culture is. The value is rounded to two places with no
            // grouping: 1234.567 becomes "1234.57" and -5 becomes "-5.00".
            return
                "<FareDisplayMods>" +
                "	<QueryHeader>" +
                "		<UniqueKey>0000</UniqueKey>" +
                "		<LangNum>00</LangNum>" +
                "		<Action>025</Action>" +
                "		<RetCRTOutput>Y</RetCRTOutput>" +
                "		<NoMsg>N</NoMsg>" +
                "		<NoTrunc>N</NoTrunc>" +
                "		<IMInd>N</IMInd>" +
                "		<FIPlus>N</FIPlus>" +
                "		<PEInd>N</PEInd>" +
                "		<PVInd></PVInd>" +
                "		<NBInd>N</NBInd>" +
                "		<ActionOnlyInd>N</ActionOnlyInd>" +
                "		<TranslatePeriod>N</TranslatePeriod>" +
                "		<PIInd>N</PIInd>" +
                "		<IntFrame1>N</IntFrame1>" +
                "		<SmartParsed>N</SmartParsed>" +
                "		<PDCodes>N</PDCodes>" +
                "		<BkDtOverride>N</BkDtOverride>" +
                "		<HostUse25>N</HostUse25>" +
                "		<DefCurrency>N</DefCurrency>" +
                "		<PFPWInd>N</PFPWInd>" +
                "		<PFPQInd>N</PFPQInd>" +
                "		<HostUse29>N</HostUse29>" +
                "		<HostUse30>N</HostUse30>" +
                "		<HostUse31>N</HostUse31>" +
                "		<HostUse32>N</HostUse32>" +
                "		<HostUse33>N</HostUse33>" +
                "		<CurrencyQual>" +
                "		    <CalcFZINUCInd>N</CalcFZINUCInd>" +
                "		    <Spare6>NNNN</Spare6>" +
                "		    <TableDispInd>Y</TableDispInd>" +
                "		    <Spare7>NN</Spare7>" +
                "		    <Spare8>NNNNNNNN</Spare8>" +
                "		</CurrencyQual>" +
                "	</QueryHeader>" +
                "	<CurrencyConversion>" +
                "	    <UniqueKey>0000</UniqueKey>" +
                "	    <LineNum>000</LineNum>" +
                "	    <CountryRateTables>N</CountryRateTables>" +
                "	    <AgainstCRTLocation>N</AgainstCRTLocation>" +
                "	    <CityCurrency>N</CityCurrency>" +
                "	    <RateBetweenToFrom>N</RateBetweenToFrom>" +
                "	    <IATAFZC>N</IATAFZC>" +
                "	    <IATAFZI>N</IATAFZI>" +
                "	    <UseIATARates>N</UseIATARates>" +
                "	    <Spare>N</Spare>" +
                "	    <SellersTableFZS>Y</SellersTableFZS>" +
                "	    <FZNoRounding>N</FZNoRounding>" +
                "	    <MultFactorPresent>N</MultFactorPresent>" +
                "	    <DivFactorPresent>N</DivFactorPresent>" +
                "	    <FZIAllEntry>N</FZIAllEntry>" +
                "	    <FZBuyersTable>N</FZBuyersTable>" +
                "	    <FZAuditTrail>N</FZAuditTrail>" +
                "	    <RateBetweenCurrencies>N</RateBetweenCurrencies>" +
                "	    <Country/>" +
                "	    <FromCurrency>" + fromCode + "</FromCurrency>" +
                "	    <ToCurrency>" + toCode + "</ToCurrency>" +
                "	    <CRTCurrency/>" +
                "	    <Amt>" + string.Format(new CultureInfo("en-US", false).NumberFormat, "{0:0.00}", amount) + "</Amt>" +
                "	    <City>N</City>" +
                "	    <SpecBankRate><![CDATA[        ]]></SpecBankRate>" +
                "	    <DispDt><![CDATA[        ]]></DispDt>" +
                "	    <AuditTrailDispDt><![CDATA[        ]]></AuditTrailDispDt> </CurrencyConversion></FareDisplayMods>";

        }

        /// <summary>
        /// Get a list of fares for a specified route (City-pair).
        /// </summary>
        public XmlDocument GetFareRulesList1(string startAirport, string endAirport, DateTime startDate, 
            DateTime endDate, string pcc, string vendorCode, string fareBasis)
        {
            // Sends the fare-list request built by GetFareDisplayMods inside the transaction
            // element.
            this.CurrentRequest = "<" + transaction + ">" +
                GetFareDisplayMods(startAirport, endAirport, startDate, endDate, pcc, vendorCode, fareBasis) + 
                "</" + transaction + ">";
            return this.Execute();
        }

        /// <summary>
        /// Get rules for a specific fare.
        /// </summary>
        public XmlDocument GetSpecificFareRules(string lineNumber, bool includeCat31, bool summary)
        {
            // Sends the rules request built by GetFareRules. The line number normally refers to a
            // line in an earlier fare-list result.
            this.CurrentRequest = "<" + transaction + ">" + GetFareRules(lineNumber, includeCat31, summary) + 
                "</" + transaction + ">";
            return this.Execute();
        }

        /// <summary>
        /// Builds a FareDisplayMods block with Action 02 for one city pair, one carrier and one
        /// fare type. The query is always for the passenger type ADT under the given PCC.
        /// AppendLine puts a newline after each element, so whitespace separates the tags.
        /// </summary>
        private string GetFareDisplayMods(string startAirport, string endAirport, DateTime startDate, DateTime endDate, 
            string pcc, string vendorCode, string fareBasis)
        {
            StringBuilder xml = new StringBuilder();

            xml.AppendLine("<FareDisplayMods>");
            xml.AppendLine("<QueryHeader>");
            xml.AppendLine("<UniqueKey>0000</UniqueKey>");
            xml.AppendLine("<LangNum>00</LangNum>");
            xml.AppendLine("<Action>02</Action>");
            xml.AppendLine("<SmartParsed>Y</SmartParsed>");
            xml.AppendLine("<PFPWInd>Y</PFPWInd>");
            xml.AppendLine("<TariffQual>");
            xml.AppendLine("<ExcTaxes>Y</ExcTaxes>");
            xml.AppendLine("</TariffQual>");
            xml.AppendLine("</QueryHeader>");
            xml.AppendLine("<TravConstraints>");
            xml.AppendLine("<UniqueKey>0000</UniqueKey>");
            xml.AppendLine("<StartPt>" + startAirport + "</StartPt>");
            xml.AppendLine("<EndPt>" + endAirport + "</EndPt>");
            // StartDt is eight digits: the year, then the zero-padded month and day.
            xml.AppendLine("<StartDt>" + startDate.ToString("yyyyMMdd") + "</StartDt>");
            xml.AppendLine("<OW>N</OW>");
            xml.AppendLine("<RT>N</RT>");
            xml.AppendLine("<FQSFareType>N</FQSFareType>");
            // A null or empty vendor code gives an empty AirV1 element. Any other value is
            // inserted as given.
            if(!string.IsNullOrEmpty(vendorCode))
                xml.AppendLine("<AirV1>" + vendorCode + "</AirV1>");
            else
                xml.AppendLine("<AirV1/>");
            // A null fareBasis concatenates as an empty string, giving an empty FareType element.
            xml.AppendLine("<FareType>" + fareBasis + "</FareType>");
            xml.AppendLine("</TravConstraints>");
            xml.AppendLine("<PFMods>");
            xml.AppendLine("<UniqueKey>0000</UniqueKey>");
            xml.AppendLine("<PCC>" + pcc + "</PCC>");
            xml.AppendLine("<Acct/>");
            xml.AppendLine("<Contract/>");
            xml.AppendLine("</PFMods>");
            // There is a single passenger-type entry, with its own UniqueKey of 0001.
            xml.AppendLine("<PsgrTypes>");
            xml.AppendLine("<UniqueKey>0001</UniqueKey>");
            xml.AppendLine("<PICReq>ADT</PICReq>");
            xml.AppendLine("</PsgrTypes>   ");
            xml.AppendLine("</FareDisplayMods>");

            return xml.ToString();
        }

        /// <summary>
        /// Builds a FareDisplayMods block with Action 023 that asks for the rules of one fare line.
        /// The two flags choose which RulesDisplay indicators are sent. FullTextInd is N in every
        /// combination.
        /// </summary>
        private string GetFareRules(string lineNumber, bool includeCat31, bool summary)
        {
            StringBuilder xml = new StringBuilder();
            xml.AppendLine("<FareDisplayMods>");
            xml.AppendLine("<QueryHeader>");
            xml.AppendLine("<UniqueKey>0000</UniqueKey>");
            xml.AppendLine("<LangNum>00</LangNum>");
            xml.AppendLine("<Action>023</Action>");
            xml.AppendLine("<SmartParsed>Y</SmartParsed>");
            xml.AppendLine("</QueryHeader>");
            xml.AppendLine("<RulesDisplay>");
            xml.AppendLine("<UniqueKey>0000</UniqueKey>");

            if (!string.IsNullOrEmpty(lineNumber))
            {
                xml.AppendLine("<LineNum>" + lineNumber.ToString() + "</LineNum>");
            }
            else
            {
                xml.AppendLine("<LineNum>1</LineNum>");
            }

            // With includeCat31, only paragraph 31 is requested: AllParagraphsInd is N and
            // RuleParagraphNums is 31. SumRuleDispInd follows summary. For example, includeCat31
            // true with summary false sends AllParagraphsInd N, SumRuleDispInd N, FullTextInd N
            // and RuleParagraphNums 31.
            if (includeCat31)
            {
                xml.AppendLine("<AllParagraphsInd>N</AllParagraphsInd>");

                // Both branches send FullTextInd N; only SumRuleDispInd differs.
                if (summary)
                {
                    xml.AppendLine("<SumRuleDispInd>Y</SumRuleDispInd>");
                    xml.AppendLine("<FullTextInd>N</FullTextInd>");
                }
                else
                {
                    xml.AppendLine("<SumRuleDispInd>N</SumRuleDispInd>");
                    xml.AppendLine("<FullTextInd>N</FullTextInd>");
                }

                xml.AppendLine("<RuleParagraphNums>31</RuleParagraphNums>");
            }
            else
            {
                // Without cat 31, no paragraph number is sent. A summary request sends
                // AllParagraphsInd N with SumRuleDispInd Y; otherwise it sends AllParagraphsInd Y
                // with SumRuleDispInd N.
                if (summary)
                {
                    xml.AppendLine("<AllParagraphsInd>N</AllParagraphsInd>");
                    xml.AppendLine("<SumRuleDispInd>Y</SumRuleDispInd>");
                }
                else
                {
                    xml.AppendLine("<AllParagraphsInd>Y</AllParagraphsInd>");
                    xml.AppendLine("<SumRuleDispInd>N</SumRuleDispInd>");
                }

                xml.AppendLine("<FullTextInd>N</FullTextInd>");

            }
            xml.AppendLine("</RulesDisplay>");
            xml.AppendLine("</FareDisplayMods>");

            return xml.ToString();
        }
    }
}
