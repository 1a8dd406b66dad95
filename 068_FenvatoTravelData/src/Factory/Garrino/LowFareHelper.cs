/*
 * Builds a low-fare pricing request as XML and turns the pricing reply into an AirfareQuote.
 * CreateLowestItineraryFareRequest returns the root of a new PRCQ document that carries a
 * fixed-width fare format field and a low-fare field. ParseLowestItineraryFareResponse handles a
 * reply that has no ERR child. It builds one Airfare per PP node, writes fare bases and booking
 * classes back into the caller's segments, adds advisory messages, and then clones the segments
 * into a single origin-destination solution. The clones are taken only after both segment updates,
 * so the copied FareBasis reflects them. The static helpers add tax exemption and fare restriction
 * nodes to a request node that is passed in.
 */
#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Search;
using Fenvato.TravelData.Helpers;

#endregion

namespace Fenvato.TravelData.Factory.Garrino
{
    internal class LowFareHelper
    {
        #region Methods

        /// <summary>
        /// Produces the same request whatever arguments are passed, because the body reads none of
        /// them: an F node with a 38-character string and an LF node with two characters.
        /// </summary>
        internal XmlNode CreateLowestItineraryFareRequest(AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService preferredClass)
        {
            XmlNode rootNode = CreateRootNode("PRCQ");
            // Each value below is one positional field, with widths 6, 1, 1, 1, 1, 3, 3, 7, 1, 1,
            // 3, 2, 2 and six single characters. Changing the length of any value shifts every
            // later field.
            string k1 = "      ";
            string k2 = "A";
            string k3 = "A";
            string k4 = "B";
            string k5 = "B";

            string k7 = "   ";
            string k8 = "   ";
            string k9 = "       ";
            string k10 = "B";
            string k11 = "B";
            string k12 = "   ";
            string k13 = "  ";
            string k14 = "  ";
            string k15 = "B";
            string k16 = "B";
            string k17 = "B";
            string k18 = "B";
            string k19 = "B";
            string k20 = "B";

            //Fare Format
            StringBuilder fareformat = new StringBuilder();
            // Only the append order sets each field's position; the variable names do not.
            fareformat.Append(k1);
            fareformat.Append(k2);
            fareformat.Append(k3);
            fareformat.Append(k4);
            fareformat.Append(k5);
            fareformat.Append(k7);
            fareformat.Append(k8);
            fareformat.Append(k9);
            fareformat.Append(k10);
            fareformat.Append(k11);
            fareformat.Append(k12);
            fareformat.Append(k13);
            fareformat.Append(k14);
            fareformat.Append(k15);
            fareformat.Append(k16);
            fareformat.Append(k17);
            fareformat.Append(k18);
            fareformat.Append(k19);
            fareformat.Append(k20);

            rootNode.AddNode("F", fareformat.ToString());

            //Low Fare Format
            string q1 = "B";
            string q2 = "A";
            // The LF value is the two-character string "BA".
            rootNode.AddNode("LF", q1 + q2);

            // The node belongs to the XmlDocument created in CreateRootNode, so a caller adding it
            // to another document must import it first.
            return rootNode;
        }

        /// <summary>
        /// Returns a new quote on both paths. The caller's segments are changed only on the success
        /// path, where FareBasis and BookingClass are written onto them.
        /// </summary>
        internal AirfareQuote ParseLowestItineraryFareResponse(XmlNode response, AirfareSearchCriteria searchCriteria, Collection<AirSegment> segments, ClassOfService classOfService = ClassOfService.Unknown)
        {
            var fareQuote = new AirfareQuote();
            // The ERR check looks only for a direct child of the response, not for one nested
            // deeper.
            if (response != null && response.SelectSingleNode("ERR") == null)
            {
                // Runs before the rebooking step and before PopulateOriginDestination, so the fare
                // bases it sets on segments are present when the segments are cloned.
                PopulateAirFareQuote(response, fareQuote, segments);

                //Update the Segments Booking Class. Because the LFQReply was not giving the booking class correctly when we provide specific class of service
                UpdateSegmentsReBookInformation(response, segments);

                PopulateGeneralAdvisoryMessageText(fareQuote, response);
                // Must stay last, because it snapshots the segments after both update steps.
                PopulateOriginDestination(fareQuote, segments);
                return fareQuote;
            }
            else
            {
                // On a null response nothing is recorded, and the quote is returned with no error
                // message.
                ParseErrorNodeResponse(response, fareQuote);
                return fareQuote;
            }
        }

        /// <summary>
        /// Adds the trimmed RC value to the error list and clears Successful only when ERR has a
        /// non-empty RC. An ERR without RC leaves the quote unchanged.
        /// </summary>
        private void ParseErrorNodeResponse(XmlNode response, AirfareQuote airfareQuote)
        {
            if (response != null)
            {
                XmlNode errors = response.SelectSingleNode("ERR");
                if (errors != null && !String.IsNullOrEmpty(errors.ToString("RC")))
                {
                    airfareQuote.ErrorMessageList.Add(errors.ToString("RC").Trim());
                    airfareQuote.Successful = false;
                }
            }
        }

        /// <summary>
        /// Reads the three currency codes once from the reply header and applies them to every
        /// fare. It then adds one Airfare per PP node, in document order, and finally sets
        /// ApproximateTotal.
        /// </summary>
        private void PopulateAirFareQuote(XmlNode response, AirfareQuote airfareQuote, Collection<AirSegment> segments)
        {
            //First we need to populate the global information for all airfares in the fare quote
            //Get the Base Fare currency code from the main response
            string priceBaseCurrency = GetAirPricingBaseFareCurrency(response);

            //Get the Equivalent Fare currency code from the main response
            string priceEquivalentCurrency = GetAirPricingEquivalentFareCurrency(response);

            //Both Tax and Total will be using the same currency, so lets get it once here.
            string taxAndTotalCurrency = GetTaxAndTotalCurrency(response);

            //Now lets build a airFare object for one single type of passenger.
            XmlNodeList priceByPtcNodeList = response.SelectNodes("//PA//P//PPA//PP");
            if (priceByPtcNodeList != null)
            {
                foreach (XmlNode priceByPtc in priceByPtcNodeList)
                {
                    // Amounts come from this PP node alone, so each Airfare holds the
                    // per-passenger-type figures and is not a sum across passenger types.
                    Airfare airFare = new Airfare
                    {
                        FareConstruction = priceByPtc.ToString("TX"),
                        BaseAmount = priceByPtc.ToDouble("BA"),
                        BaseAmountCurrency = priceBaseCurrency,
                        EquivalentAmountCurrency = priceEquivalentCurrency,
                        TotalTaxAmount = priceByPtc.ToDouble("TTX"),
                        TotalAmountCurrency = taxAndTotalCurrency,
                        TotalAmount = priceByPtc.ToDouble("T"),
                        TotalTaxAmountCurrency = taxAndTotalCurrency
                    };

                    //Next we need to get the passenger information for this airfare only.
                    PopulatePassengerInformation(priceByPtc, airFare);

                    // Populate Equivalent Base amount
                    XmlNode equivRateNode = priceByPtc.SelectSingleNode("EBA");

                    // A missing EBA node, or text that fails double.TryParse under the current
                    // culture, leaves EquivalentAmount at its initial value.
                    if (equivRateNode != null)
                    {
                        string stringEquivBaseAmt = equivRateNode.InnerText;
                        double equivBaseAmtValue;

                        if (double.TryParse(stringEquivBaseAmt, out equivBaseAmtValue))
                        {
                            airFare.EquivalentAmount = equivBaseAmtValue;
                        }
                    }

                    // Besides building components, this assigns fare bases to segments that have
                    // none yet. When several passenger types share a segment, the first PP node
                    // processed decides its basis.
                    PopulateAirFareComponents(priceByPtc, airFare, segments);


                    //Populate the Advisory Messages for this Airfare object
                    PopulateAdvisoryMessageTextSpecificToPrice(airFare, response);

                    //Get Taxes for this airfare object.
                    PopulateTaxes(priceByPtc, airFare);

                    //Finally ... Add this airfare object to the FareQuote list.
                    airfareQuote.FareList.Add(airFare);
                }
            }

            //If we couldn't retrieve the Grand Fee total from the Airfare Data (026 Response)
            if (airfareQuote.Fares.Any(fare => fare.GrandFeeTotalInfo == null))
            {
                // Calulate the Approximate Total
                airfareQuote.ApproximateTotal = airfareQuote.TotalFareAmount;
            }
            else
            {
                // Reached only when every fare has GrandFeeTotalInfo, and also when there are no
                // fares, because Any is then false and the Sum is 0. For example, a 250.00 total
                // for 2 adults plus 120.00 for 1 child gives 620.00.
                airfareQuote.ApproximateTotal = airfareQuote.Fares.Sum(fare => fare.GrandFeeTotalInfo.Total * fare.NumberOfPassengers);
            }
        }

        /// <summary>
        /// The F value starts with a three-letter passenger type followed by a two-digit count. For
        /// example, "ADT02" gives Adult with 2 passengers. A value shorter than five characters
        /// makes Substring throw, and non-digit count characters make Convert.ToInt32 throw.
        /// </summary>
        private void PopulatePassengerInformation(XmlNode priceByPtc, Airfare airFare)
        {
            //Find the number of passengers for this fare...
            string passengerCountAndType = priceByPtc.ToString("F");

            airFare.NumberOfPassengers = Convert.ToInt32(passengerCountAndType.Substring(3, 2));

            //Set the Passenger Type
            string passengerType = passengerCountAndType.Substring(0, 3);

            switch (passengerType)
            {
                case "ADT":
                    airFare.PassengerType = PassengerType.Adult;
                    break;
                case "CNN":
                    airFare.PassengerType = PassengerType.Child;
                    break;
                case "INF":
                    airFare.PassengerType = PassengerType.Infant;
                    break;
                // Any other code, such as "MIL", is kept verbatim in SpecificPassengerTypeCode.
                default:
                    airFare.PassengerType = PassengerType.PassengerTypeCode;
                    airFare.SpecificPassengerTypeCode = passengerType;
                    break;
            }
        }

        /// <summary>
        /// Each FC node under PUA//PU becomes one AirfareComponent built from its LA//L legs. The
        /// start location and carrier come from the first leg. FareBasis ends up with the last
        /// leg's value, and EndLocation comes from the last leg that had a fare basis.
        /// </summary>
        private void PopulateAirFareComponents(XmlNode priceByPtc, Airfare airFare, Collection<AirSegment> segments)
        {
            XmlNodeList fareListNodes = priceByPtc.SelectNodes("PUA//PU");
            if (fareListNodes != null)
            {
                // Climbs to the topmost ancestor so that the carrier lookup can search the whole
                // reply rather than only this PP subtree.
                XmlNode rootElement = priceByPtc;
                while (rootElement.ParentNode != null)
                    rootElement = rootElement.ParentNode;

                List<AirfareComponent> airfareComponentList = new List<AirfareComponent>();
                foreach (XmlNode fareNode in fareListNodes)
                {
                    XmlNodeList componentListNodes = fareNode.SelectNodes("FCA//FC");
                    if (componentListNodes != null)
                    {
                        foreach (XmlNode componentNode in componentListNodes)
                        {
                            var fareComponent = new AirfareComponent();

                            XmlNodeList segmentListNodes = componentNode.SelectNodes("LA//L");
                            if (segmentListNodes != null)
                            {
                                // Collects every leg number seen so far in this component, so a
                                // leg without its own fare basis receives the basis of a later leg
                                // in the same component.
                                List<int> legNos = new List<int>();
                                foreach (XmlNode segmentNode in segmentListNodes)
                                {

                                    string fareFormatString = segmentNode.ToString("F");

                                    // For example, "01AA 123Y JFKLAXA" yields segment 01, vendor
                                    // AA, flight 123, class Y, origin JFK and destination LAX. The
                                    // pattern is anchored only at the start.
                                    Match match = Regex.Match(fareFormatString,
                                                              @"^(?<SegmentNumber>\d\d)(?<VendorCode>[\w]{2})\s*(?<FlightNumber>\d{1,4})(?<COS>[A-Z]{1})\s*(?<Origin>[A-Z]{3})(?<Destination>[A-Z]{3})(?<SurchargeIndicator>[A|B])");

                                    legNos.Add(match.GetGroupContentAsInt("SegmentNumber"));

                                    //If the start location and end location are not populated, then populate them
                                    fareComponent.StartLocation = fareComponent.StartLocation ?? new IataLocation(match.GetGroupContent("Origin"), LocationType.AirportOrCityCityPreferred);

                                    //If the carrier is not specified, then populate it.
                                    fareComponent.Carrier = fareComponent.Carrier ?? new AirVendor(match.GetGroupContent("VendorCode"));

                                    // Get Fare Basis for fare Component
                                    string[] strFareBasis = segmentNode.ToString("FBC")?.Split('/');
                                    // Keeps the text before the first slash, so "YOW/CH" gives
                                    // "YOW". A missing FBC gives a null FareBasis.
                                    fareComponent.FareBasis = strFareBasis?[0];

                                    // A leg without a fare basis sets neither the end location nor
                                    // any segment. It only adds its number to legNos.
                                    if (!string.IsNullOrEmpty(fareComponent.FareBasis))
                                    {
                                        fareComponent.EndLocation = new IataLocation(match.GetGroupContent("Destination"), LocationType.AirportOrCityCityPreferred);

                                        // Mapping fare basis with segment based on the leg numbers
                                        if(segments != null)
                                        {
                                            // Only segments that have no FareBasis yet are
                                            // matched, so the first basis assigned wins. For
                                            // example, with legs 01 (no FBC) and 02 (FBC "YOW"),
                                            // segments 1 and 2 both get YOW when leg 02 is read.
                                            var tempSegments =
                                                    segments.Where(seg => string.IsNullOrEmpty(seg.FareBasis) &&
                                                                            legNos.Contains(seg.SegmentNumber))
                                                            .OrderBy(seg => seg.SegmentNumber);

                                            foreach (var segment in tempSegments)
                                            {
                                                // JourneyDate is taken from the lowest-numbered
                                                // segment assigned first and is not replaced
                                                // afterwards.
                                                fareComponent.JourneyDate = fareComponent.JourneyDate ?? segment.StartDateTime;
                                                segment.FareBasis = fareComponent.FareBasis;
                                            }
                                        }
                                    }
                                }

                                // Look for the carrier code in the 025 data and update the fare component carrier code
                                UpdateQcpCarrierCode(rootElement, fareComponent);
                                // The carrier check runs before the component is stored, so the
                                // stored carrier already reflects any override from the trip data.
                                airfareComponentList.Add(fareComponent);
                            }
                        }
                    }
                }

                // When no PU nodes exist, the list is empty, and FareComponents is still replaced.
                airFare.FareComponents = airfareComponentList.AsReadOnly();
            }
        }

        /// <summary>
        /// Each RI text such as "03 Y" sets segment 3's BookingClass to Y, overwriting any earlier
        /// value. Segment numbers with no matching segment are ignored.
        /// </summary>
        private void UpdateSegmentsReBookInformation(XmlNode response, Collection<AirSegment> segments)
        {
            XmlNodeList rebookInformationNodes = response.SelectNodes("//PA//P//RA//RI");

            if (rebookInformationNodes != null)
            {
                foreach (XmlNode re in rebookInformationNodes)
                {
                    // The pattern is not anchored, so the first two digits followed by a letter
                    // anywhere in the text are used.
                    Match match = Regex.Match(re.InnerText, @"(?<SegNo>\d\d)\s*(?<COS>[A-Z]{1})");

                    int segmentNo = match.GetGroupContentAsInt("SegNo");
                    string bookingClass = match.GetGroupContent("COS");

                    //We found the node. Now update the segment booking class accordingly
                    AirSegment cachedSegment = segments?.FirstOrDefault(seg => seg.SegmentNumber == segmentNo);

                    if (cachedSegment != null)
                        cachedSegment.BookingClass = bookingClass;
                }
            }
        }

        /// <summary>
        /// Each non-empty TI text is a two-character code followed by an amount. For example,
        /// "US25.60" gives code US and amount 25.60. The amount is parsed with double.Parse under
        /// the current culture, so non-numeric text throws, and text of one character makes
        /// Substring throw.
        /// </summary>
        private void PopulateTaxes(XmlNode priceByPtc, Airfare airFare)
        {
            XmlNodeList taxNodes = priceByPtc.SelectNodes("TIA//TI");

            if (taxNodes != null)
            {
                List<AirTax> airTaxes = new List<AirTax>();
                foreach (XmlNode taxNode in taxNodes)
                {
                    string taxInformation = taxNode.InnerText;
                    if (!String.IsNullOrEmpty(taxInformation))
                    {
                        //Get the taxcode.
                        string taxCode = taxInformation.Substring(0, 2);

                        //Next get the amount for that tax
                        double taxAmount = double.Parse(taxInformation.Substring(2));

                        var airTax = new AirTax
                                         {
                                             Code = taxCode,
                                             Amount = taxAmount
                                         };
                        airTaxes.Add(airTax);
                    }
                }

                airFare.Taxes = airTaxes.AsReadOnly();
            }
        }

        /// <summary>
        /// Wraps all segments, in their existing order, into a single solution inside a single
        /// origin-destination. A null segment collection produces an empty segment list.
        /// </summary>
        private void PopulateOriginDestination(AirfareQuote fareQuote, Collection<AirSegment> segments)
        {
            var od = new AirOriginDestination(2)
                    {
                        SolutionList = new List<AirOriginDestinationSolution>()
                    };
            var sol = new AirOriginDestinationSolution
                           {
                               SegmentList = new List<AirSegment>()
                           };

            if (segments != null)
            {
                foreach (AirSegment seg in segments)
                {
                    var s = (AirSegment)seg.Clone();
                    // FareBasis is assigned explicitly from the original segment after cloning.
                    s.FareBasis = seg.FareBasis;
                    sol.SegmentList.Add(s);
                }
            }

            od.SolutionList.Add(sol);
            fareQuote.OriginDestinationList = new List<AirOriginDestination>() { od };
        }

        /// <summary>
        /// The leading // searches the whole document, so every AD message under PA//P//ADA is
        /// added to the quote-level list.
        /// </summary>
        private void PopulateGeneralAdvisoryMessageText(AirfareQuote airFareQuote, XmlNode response)
        {
            //Retrieve the Advisory Message Texts in this airFareQuote
            XmlNodeList advisoryMessageNodes = response.SelectNodes("//PA//P//ADA//AD");

            if (advisoryMessageNodes != null)
            {
                foreach (XmlNode message in advisoryMessageNodes)
                {
                    airFareQuote.InformationMessageList.Add(message.InnerText);
                }
            }
        }

        private void PopulateAdvisoryMessageTextSpecificToPrice(Airfare airfare, XmlNode response)
        {
            if (response != null)
            {
                // This path is relative to the response, so every fare receives the same list of
                // messages, each in its own new read-only list that replaces Information.
                XmlNodeList advisoryNodes = response.SelectNodes("PA//P//ADA//AD");
                if (advisoryNodes != null)
                {
                    List<string> advisoryNodesStr = (from XmlNode advisory in advisoryNodes select advisory.InnerText).ToList();
                    airfare.Information = advisoryNodesStr.AsReadOnly();
                }
            }
        }

        /// <summary>
        /// BaseFareCurrency occupies characters 16 to 18 of the F text, after the 6-character
        /// field, seven indicators and the 3-character vendor code. Text that fails the
        /// 53-character pattern gives null.
        /// </summary>
        private string GetAirPricingBaseFareCurrency(XmlNode response)
        {
            XmlNode airPricingNode = response.SelectSingleNode("F");

            if (airPricingNode != null)
            {
                string pricingFixedNodePattern = GetAirFarePricingFixedNodePattern();

                Match pricingFixedNodeMatch = Regex.Match(airPricingNode.InnerText, pricingFixedNodePattern);

                if (!pricingFixedNodeMatch.Success)
                    return null;

                return pricingFixedNodeMatch.GetGroupContent("BaseFareCurrency");
            }

            return null;
        }

        /// <summary>
        /// EquivalentFareCurrency is read from characters 19 to 21 of the same F text, under the
        /// same pattern and null rules as the base currency.
        /// </summary>
        private string GetAirPricingEquivalentFareCurrency(XmlNode response)
        {
            XmlNode airPricingNode = response.SelectSingleNode("F");

            if (airPricingNode != null)
            {
                string pricingFixedNodePattern = GetAirFarePricingFixedNodePattern();

                Match pricingFixedNodeMatch = Regex.Match(airPricingNode.InnerText, pricingFixedNodePattern);

                if (!pricingFixedNodeMatch.Success)
                    return null;

                return pricingFixedNodeMatch.GetGroupContent("EquivalentFareCurrency");
            }

            return null;
        }

        /// <summary>
        /// CUR holds three 3-letter codes: base, equivalent, then tax and total. Only the third is
        /// returned, so "USDEURGBP" gives "GBP". The pattern is unanchored, so the first nine
        /// matching characters are used.
        /// </summary>
        private string GetTaxAndTotalCurrency(XmlNode response)
        {
            XmlNode pnrPricingNode = response.SelectSingleNode("//PA//P//TTL");
            string pnrPricingString = pnrPricingNode.ToString("CUR");

            Match pnrPricingMatch = Regex.Match(pnrPricingString, @"(?<BaseFareCurrency>[A-Z ]{3})(?<EquivalentBaseFareCurrency>[A-Z ]{3})(?<TaxAndTotalCurrency>[A-Z ]{3})");

            if (!pnrPricingMatch.Success)
                return null;

            return pnrPricingMatch.GetGroupContent("TaxAndTotalCurrency");
        }

        /// <summary>
        /// Fields total 53 characters. The pattern is anchored only at the start, so longer text
        /// still matches.
        /// </summary>
        private string GetAirFarePricingFixedNodePattern()
        {
            string pricingFareFormatFixed =
                @"^(?<PNRSymAddress>[\w\s]{6})"
                + "(?<PricingTypeIndicator>[AB]{1})"
                + "(?<LowPriceIndicator>[AB]{1})"
                + "(?<PricingPseucoErrorIndicator>[AB]{1})"
                + "(?<LowFareFoundIndicator>[AB]{1})"
                + "(?<PenaltyAppliesIndicator>[AB]{1})"
                + "(?<DiscountAppliesIndicator>[AB]{1})"
                + "(?<DomesticInternationalIndicator>[AB]{1})"
                + "(?<ValidatingVendorCode>[A-Z0-9 ]{3})"
                + "(?<BaseFareCurrency>[A-Z ]{3})"
                + "(?<EquivalentFareCurrency>[A-Z ]{3})"
                + "(?<PNRPricedDate>[\\w ]{7})"
                + "(?<PrePriceIndicator>[AB]{1})"
                + "(?<PreTicketIndicator>[AB]{1})"
                + "(?<TicketingOnDate>[\\w ]{7})"
                + "(?<DepartureDate>[\\w ]{7})"
                + "(?<LastDateToTicket>[\\w ]{7})"
                + "(?<UnUsed>[\\w ]{1})";

            return pricingFareFormatFixed;
        }

        /// <summary>
        /// Describes a 13-character prefix: a 6-character city pair, a 3-character carrier that may
        /// contain spaces, a 2-digit trip number and a 2-digit city count.
        /// </summary>
        private string GetTripDataPattern()
        {
            string pricingFareFormatFixed =
                @"^(?<QCPCityPair>[\w]{6})"
                + "(?<QCPCarrier>[\\w\\s]{3})"
                + "(?<TripNumber>[0-9]{2})"
                + "(?<NumberofCities>[0-9]{2})";

            return pricingFareFormatFixed;
        }

        /// <summary>
        /// Compares each TD trip record with this component's start and end codes and replaces the
        /// carrier on a city-pair match. If several records match, the last one decides.
        /// </summary>
        private void UpdateQcpCarrierCode(XmlNode response, AirfareComponent fareComponent)
        {
            string tripDataPattern = GetTripDataPattern();

            XmlNodeList tripDetailsNodes = response.SelectNodes("//TKN//TA//TD");

            if (tripDetailsNodes == null)
                return;

            // Needs both StartLocation and EndLocation to be set. EndLocation is set only when
            // some leg had a fare basis. For example, JFK and LAX give "JFKLAX".
            string legCityPair = fareComponent.StartLocation.Code + fareComponent.EndLocation.Code;

            foreach (XmlNode td in tripDetailsNodes)
            {
                XmlNode tripDataNode = td.SelectSingleNode("F");

                if (tripDataNode != null)
                {
                    Match tripDataFixedNodeMatch = Regex.Match(tripDataNode.InnerText, tripDataPattern);

                    if (tripDataFixedNodeMatch.Success)
                    {
                        string cityPair = tripDataFixedNodeMatch.GetGroupContent("QCPCityPair");

                        string qcpCarrier = tripDataFixedNodeMatch.GetGroupContent("QCPCarrier");

                        if (legCityPair == cityPair)
                        {
                            // A new AirVendor is created only when the codes differ, so a matching
                            // carrier object is kept as it is.
                            if (qcpCarrier != fareComponent.Carrier.Code)
                            {
                                fareComponent.Carrier = new AirVendor(qcpCarrier);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This function is used to create the root node.
        /// </summary>
        /// <param name="transactionName">element name of the xml to create</param>
        /// <returns>XML node</returns>
        private XmlNode CreateRootNode(string transactionName)
        {
            // Every call creates a separate document, so each root node is independent.
            var xmlDoc = new XmlDocument();
            XmlNode node = xmlDoc.CreateElement(transactionName);
            xmlDoc.AppendChild(node);
            return node;
        }

        /// <summary>
        /// Treats ExemptTaxCountryCodes as parallel to ExemptTaxCodes, so it must have at least as
        /// many entries. Each exemption gets its own AAP/TOA/TO chain with the country code first,
        /// so "US" and "AY" give "USAY".
        /// </summary>
        internal static void AddTaxExemptions(XmlNode rootNode, AirfareSearchCriteria searchCriteria)
        {
            for (int i = 0; i < searchCriteria.ExemptTaxCodes.Count; i++)
            {
                string taxCode = searchCriteria.ExemptTaxCodes[i];
                string countryCode = searchCriteria.ExemptTaxCountryCodes[i];

                rootNode.AddNode("AAP").
                    AddNode("TOA").
                    AddNode("TO", $"{countryCode}{taxCode}");
            }
        }

        /// <summary>
        /// The three checks are independent, so up to three separate FRA nodes may be added. Each
        /// FR code is three characters including a trailing space.
        /// </summary>
        internal static void AddFareRestrictions(XmlNode storePriceNode, AirfareSearchCriteria searchCriteria, Gds gds)
        {
            if (searchCriteria.PenaltyConditionsExist)
            {
                // NP is added only when penalty conditions exist and a percentage is set. The
                // percentage value itself is not written.
                if (searchCriteria.AllowedFarePenaltyPercentage != null)
                {
                    storePriceNode.AddNode("FRA")
                         .AddNode("FR", "NP ");
                }
            }

            if (searchCriteria.DisallowMinimumStayRestrictions)
            {
                storePriceNode.AddNode("FRA")
                    .AddNode("FR", "NN ");
            }

            if (searchCriteria.DisallowAdvancePurchaseRestrictions)
            {
                storePriceNode.AddNode("FRA")
                    .AddNode("FR", "NA ");
            }
        }
        #endregion
    }
}
