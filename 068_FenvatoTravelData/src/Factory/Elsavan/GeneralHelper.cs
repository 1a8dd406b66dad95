/*
 * Builds request XML for agency, work-area, local time, e-ticket retrieval, ticket info and ticket
 * revalidation transactions, and turns the matching XML responses into the library's agency,
 * session, fare, tax, ticket and form-of-payment objects. Each request builder except the local
 * time one starts from CreateRootNode, which makes a fresh XmlDocument whose root element is named
 * transaction_version. It then nests children beneath that root through AddNode. The response
 * parsers read child values through the XmlNode helper extensions, many of them by XPath paths
 * that begin with // and so take the first match anywhere in the response. Warning codes in a
 * response map to a WarningMessage value and from there to display text, and two helpers tidy
 * terminal request text and drop lines a terminal response repeats from the previous one. The
 * class keeps no state, so its methods need no particular call order.
 */
namespace Fenvato.TravelData.Factory.Elsavan
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Fenvato.CommonLibrary.Helpers;
    using Fenvato.TravelData.Air;
    using Fenvato.TravelData.Air.Request;
    using Fenvato.TravelData.Air.Response;
    using Fenvato.TravelData.Converters;
    using Fenvato.TravelData.Helpers;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Holds no fields; each method works only on its arguments, and several add to a node, list or
    /// object that the caller passes in rather than returning a new one.
    /// </summary>
    internal static class GeneralHelper
    {
        /// <summary>
        /// Builds the local date and time request by joining strings and loading them, unlike the
        /// other builders that use CreateRootNode. The root name has no separate version argument,
        /// and the result is the whole XmlDocument, not its root element. The city code from
        /// location becomes the text of ReqCity.
        /// </summary>
        internal static XmlDocument CreateLocalDateTimeRequest(IataLocation location)
        {
            string xmlFragment = "<LocalDateTimeCT_6_0>" + "<LocalDateTimeMods>";
            xmlFragment += "<ReqCity>" + location.Code + "</ReqCity>";
            xmlFragment += "</LocalDateTimeMods>" + "</LocalDateTimeCT_6_0>";

            // With XmlResolver set to null, LoadXml resolves no external resource referenced by
            // the text. LoadXml throws XmlException if the joined text is not well-formed XML.
            XmlDocument requestDocument = new XmlDocument { XmlResolver = null };
            requestDocument.LoadXml(xmlFragment);

            return requestDocument;
        }

        /// <summary>
        /// Builds an agency information request for one PCC identifier under a root made by
        /// CreateRootNode, with an empty AAAandAATInfoReq added after the AgncyInfoMods branch.
        /// </summary>
        internal static XmlNode CreateAgencyInfoRequest(string identifier, string transactionVersion)
        {
            XmlNode rootNode = CreateRootNode("AgencyInfoDisplay", transactionVersion);

            // Each AddNode result becomes the parent of the next level, giving AgncyInfoMods, then
            // PCCAry, then PCC holding the identifier.
            XmlNode agncyInfoModsNode = rootNode.AddNode("AgncyInfoMods");
            XmlNode pccAryNode = agncyInfoModsNode.AddNode("PCCAry");
            pccAryNode.AddNode("PCC", identifier);

            // AAAandAATInfoReq is added straight to the root after AgncyInfoMods, so it is a
            // sibling of that branch and carries no children.
            rootNode.AddNode("AAAandAATInfoReq");

            return rootNode;
        }

        /// <summary>
        /// Builds a work-area change request whose root gets two separate SessionMods children. The
        /// first carries ChangeWorkArea with the new area and an optional duty, and the second
        /// carries only AreaInfoReq.
        /// </summary>
        internal static XmlNode CreateChangeWorkAreaRequest(string areaCode, string dutyCode, string transactionVersion)
        {
            XmlNode sessionWorkAreaNode = CreateRootNode("SessionWorkAreaInfo", transactionVersion);

            XmlNode sessionModsNode = sessionWorkAreaNode.AddNode("SessionMods");
            XmlNode changeWorkAreaNode = sessionModsNode.AddNode("ChangeWorkArea");
            changeWorkAreaNode.AddNode("NewArea", areaCode);
            // Duty is left out entirely when dutyCode is null or empty, so no empty Duty element
            // is sent.
            if (string.IsNullOrEmpty(dutyCode).Equals(false))
            {
                changeWorkAreaNode.AddNode("Duty", dutyCode);
            }

            // A second SessionMods is appended instead of reusing the first, and the two siblings
            // appear in the output in the order of these calls.
            XmlNode areaInfoSessionsNode = sessionWorkAreaNode.AddNode("SessionMods");
            areaInfoSessionsNode.AddNode("AreaInfoReq");
            return sessionWorkAreaNode;
        }

        /// <summary>
        /// Builds a ticket revalidation request from the ticket's carrier numeric code and ticket
        /// number, adding coupon, segment and validity dates only when SegmentInfo is present.
        /// </summary>
        internal static XmlNode CreateTicketRevalidationRequest(Ticket ticket, string transactionVersion)
        {
            XmlNode rootNode = CreateRootNode("TicketRevalidate", transactionVersion);

            XmlNode revalidateModsNode = rootNode.AddNode("TicketRevalidateMods");
            XmlNode ticketDataNode = revalidateModsNode.AddNode("TicketData");
            ticketDataNode.AddNode("AirNumeric", ticket.AirVendorNumericCode);
            ticketDataNode.AddNode("TkNum", ticket.TicketNumber);

            // AssocSegs and SegNumAry are always added, so with a null SegmentInfo the request
            // still carries an empty segment array.
            XmlNode associatedSegmentsNode = revalidateModsNode.AddNode("AssocSegs");
            XmlNode segmentNumberArrayNode = associatedSegmentsNode.AddNode("SegNumAry");
            // CouponNum goes into TicketData after TkNum, and SegNum goes into the segment array;
            // both come from the same SegmentInfo.
            if (ticket.SegmentInfo != null)
            {
                ticketDataNode.AddNode("CouponNum", ticket.SegmentInfo.CouponNumber);
                segmentNumberArrayNode.AddNode("SegNum", ticket.SegmentInfo.SegmentNumber);
            }


            // The not-valid-after block (indicator A) is added before the not-valid-before block
            // (indicator B). Each becomes its own TktValidityNVBDt child of TicketRevalidateMods,
            // and either one is skipped when its date has no value.
            if (ticket.SegmentInfo != null && ticket.SegmentInfo.NotValidAfter.HasValue)
            {
                AddTktValidityNvbDtNode(ticket.SegmentInfo.SegmentNumber.ToString(), ticket.SegmentInfo.NotValidAfter, "A", revalidateModsNode);
            }

            if (ticket.SegmentInfo != null && ticket.SegmentInfo.NotValidBefore.HasValue)
            {
                AddTktValidityNvbDtNode(ticket.SegmentInfo.SegmentNumber.ToString(), ticket.SegmentInfo.NotValidBefore, "B", revalidateModsNode);
            }

            return rootNode;
        }

        /// <summary>
        /// Builds an e-ticket retrieval request. The optional ETKTRetrieval element collects
        /// indicator children and is attached only if at least one was added; the ticket number
        /// always follows it under EticketRetrievalMods.
        /// </summary>
        internal static XmlNode CreateEticketRetrievalModsRequest(ETicketRetrievalRequest ticketRequest, string transactionVersion)
        {
            XmlNode rootNode = CreateRootNode("ETicketRetrieval", transactionVersion);

            XmlNode eticketRetrievalModsNode = rootNode.AddNode("EticketRetrievalMods");
            // The element is created from the owner document but not attached yet, so it can be
            // filled first and dropped if it stays empty. The null-conditional leaves it null if
            // the node has no owner document, and that skips the whole block.
            XmlElement etkRetrievalInfoNode = eticketRetrievalModsNode.OwnerDocument?.CreateElement("ETKTRetrieval");
            if (etkRetrievalInfoNode is { })
            {
                // The bag disclosure flag is sent as Y only when true; false adds nothing at all
                // rather than an N.
                if (ticketRequest.BagDisclosureIndicator)
                {
                    etkRetrievalInfoNode.AddNode("BaggDisclosureInd", "Y");
                }

                if (string.IsNullOrEmpty(ticketRequest.IndReq2).Equals(false))
                {
                    etkRetrievalInfoNode.AddNode("IndReq2", ticketRequest.IndReq2);
                }

                if (string.IsNullOrEmpty(ticketRequest.IndReq3).Equals(false))
                {
                    etkRetrievalInfoNode.AddNode("IndReq3", ticketRequest.IndReq3);
                }

                if (string.IsNullOrEmpty(ticketRequest.IndReq4).Equals(false))
                {
                    etkRetrievalInfoNode.AddNode("IndReq4", ticketRequest.IndReq4);
                }

                if (string.IsNullOrEmpty(ticketRequest.IndReq5).Equals(false))
                {
                    etkRetrievalInfoNode.AddNode("IndReq5", ticketRequest.IndReq5);
                }

                // Because only a non-empty element is attached, a request with no flag and no
                // IndReq values has no ETKTRetrieval at all. It is appended before TicketNumber is
                // added, so in the output it comes ahead of TicketNumber.
                if (etkRetrievalInfoNode.HasChildNodes)
                {
                    eticketRetrievalModsNode.AppendChild(etkRetrievalInfoNode);
                }
            }

            // TktNum is written even when TicketNumber is null or empty; no check is made here.
            XmlNode ticketNumberNode = eticketRetrievalModsNode.AddNode("TicketNumber");
            ticketNumberNode.AddNode("TktNum", ticketRequest.TicketNumber);
            return rootNode;
        }

        /// <summary>
        /// Builds a ticket info request for one passenger and one ticket type under
        /// ValidTicketInfoMods, with the passenger placed in the AssocPsgrs, PsgrAry and Psgr
        /// chain.
        /// </summary>
        internal static XmlNode CreateValidTicketInfoRequest(Person passenger, string ticketType, string version)
        {
            XmlNode rootNode = CreateRootNode("TicketInfoDisplay", version);

            XmlNode validTicketInfoModsNode = rootNode.AddNode("ValidTicketInfoMods");
            XmlNode assocPsgrsNode = validTicketInfoModsNode.AddNode("AssocPsgrs");
            XmlNode psgrArrayNode = assocPsgrsNode.AddNode("PsgrAry");
            // The Psgr element is always present; with a null passenger it stays empty and only
            // TicketTypeMod carries data.
            XmlNode psgrNode = psgrArrayNode.AddNode("Psgr");
            if (passenger != null)
            {
                // Three numbers identify the passenger: LNameNum from LastNameNumber, PsgrNum from
                // FirstNameNumber and AbsNameNum from PassengerNumber.
                psgrNode.AddNode("LNameNum", passenger.LastNameNumber);
                psgrNode.AddNode("PsgrNum", passenger.FirstNameNumber);
                psgrNode.AddNode("AbsNameNum", passenger.PassengerNumber);
            }

            XmlNode ticketTypeModNode = validTicketInfoModsNode.AddNode("TicketTypeMod");
            ticketTypeModNode.AddNode("TicketType", ticketType);
            return rootNode;
        }

        internal static AgencyInformation ParseAgencyInfoResponse(XmlNode response)
        {
            AgencyInformation agencyInfo = new AgencyInformation();
            XmlNode agencyNode = response.SelectSingleNode("/*/AgncyInfo/AgncyAry/Agncy");
            if (agencyNode is { })
            {
                XmlNode successQualifierNode = agencyNode.SelectSingleNode("SuccessQual");
                // The identifier is read before the SuccessQual check, so it is filled even when
                // the agency node has no qualifier details.
                agencyInfo.Identifier = agencyNode.ToString("PCC");
                if (successQualifierNode is { })
                {
                    agencyInfo.Name = successQualifierNode.ToString("Name");
                    agencyInfo.Address = successQualifierNode.ToString("StreetAddr");
                    agencyInfo.City = successQualifierNode.ToString("City");
                    agencyInfo.ZipCode = successQualifierNode.ToString("Zip");
                    agencyInfo.State = successQualifierNode.ToString("State");
                    agencyInfo.StateDistrictCountyCode = successQualifierNode.ToString("StateDistrictCountyCode");
                    // A null from ToString is kept as null instead of being trimmed. A present
                    // value is trimmed, so surrounding spaces are dropped before the length test
                    // below.
                    agencyInfo.IsoCountryCode = successQualifierNode.ToString("ISOCountryCode") != null ? successQualifierNode.ToString("ISOCountryCode").Trim() : null;
                    agencyInfo.AgencyAccountNumber = successQualifierNode.ToString("AgncyAcctNum");

                    // A Country is built only from a trimmed code of exactly two characters. A
                    // three-letter or blank code leaves Country unset while IsoCountryCode keeps
                    // the text.
                    if (string.IsNullOrWhiteSpace(agencyInfo.IsoCountryCode) is false && agencyInfo.IsoCountryCode.Length == 2)
                    {
                        agencyInfo.Country = new Country(agencyInfo.IsoCountryCode);
                    }

                    // The AAA and AAT settings are read from the whole response, not from the
                    // agency node, and only when SuccessQual exists; otherwise the property keeps
                    // its default.
                    agencyInfo.AAAandAATInformation = ParseAgencyAAAandAATInfoResponse(response);
                }
            }

            return agencyInfo;
        }

        /// <summary>
        /// Reads the AAAandAATInfo settings found under the document element into a new
        /// AAAandAATInformation. If that element is missing, the object comes back with default
        /// values. Most fields are copied one to one as booleans or strings, while the OB fee flag,
        /// the Smartpoint flag and the currency follow their own rules below.
        /// </summary>
        internal static AAAandAATInformation ParseAgencyAAAandAATInfoResponse(XmlNode response)
        {
            AAAandAATInformation aAAandAATInformation = new AAAandAATInformation();
            XmlNode aAAandAATInfoNode = response.SelectSingleNode("/*/AAAandAATInfoRes/AAAandAATInfo");
            if (aAAandAATInfoNode is { })
            {
                aAAandAATInformation.BestBuyQuoteIndicator = aAAandAATInfoNode.ToBool("BestBuyQuoteInd");
                aAAandAATInformation.ShopIndicator = aAAandAATInfoNode.ToBool("ShopInd");
                aAAandAATInformation.AgencyPrivateFareIndicator = aAAandAATInfoNode.ToBool("AgencyPrivateFareInd");
                aAAandAATInformation.DefaultEuroIndicator = aAAandAATInfoNode.ToBool("DefaultEuroInd");
                aAAandAATInformation.DefaultLongShortFareIndicator = aAAandAATInfoNode.ToBool("DefaultLongShortFareInd");
                aAAandAATInformation.DefaultHighLowFareIndicator = aAAandAATInfoNode.ToBool("DefaultHighLowFareInd");
                aAAandAATInformation.IncludeExcludeTaxIndicator = aAAandAATInfoNode.ToBool("IncludeExcludeTaxInd");
                aAAandAATInformation.DefaultFareNUCIndicator = aAAandAATInfoNode.ToBool("DefaultFareNUCInd");
                aAAandAATInformation.DefaultFareVUSAIndicator = aAAandAATInfoNode.ToBool("DefaultFareVUSAInd");
                aAAandAATInformation.DefaultPrivateFarePCC = aAAandAATInfoNode.ToString("DefaultPrivateFarePCC");
                aAAandAATInformation.DefaultPrivateFarePCC1 = aAAandAATInfoNode.ToString("DefaultPrivateFarePCC1");
                aAAandAATInformation.DefaultPrivateFarePCC2 = aAAandAATInfoNode.ToString("DefaultPrivateFarePCC2");
                aAAandAATInformation.DefaultPrivateFarePCC3 = aAAandAATInfoNode.ToString("DefaultPrivateFarePCC3");
                aAAandAATInformation.DefaultPrivateFareAcctCd1 = aAAandAATInfoNode.ToString("DefaultPrivateFareAcctCd1");
                aAAandAATInformation.DefaultPrivateFareAcctCd2 = aAAandAATInfoNode.ToString("DefaultPrivateFareAcctCd2");
                aAAandAATInformation.DefaultPrivateFareAcctCd3 = aAAandAATInfoNode.ToString("DefaultPrivateFareAcctCd3");
                aAAandAATInformation.AirlinePrivateFare = aAAandAATInfoNode.ToBool("AirlinePrivateFare");
                aAAandAATInformation.CalendarShopIndicator = aAAandAATInfoNode.ToBool("CalendarShopInd");
                aAAandAATInformation.NextGenGlobalFare = aAAandAATInfoNode.ToBool("NextGenGlobalFare");
                aAAandAATInformation.NewLowFareShopAllow = aAAandAATInfoNode.ToString("NewLowFareShopAllow");
                aAAandAATInformation.NumsOfSolutions = aAAandAATInfoNode.ToString("NumsOfSolutions");
                aAAandAATInformation.ValueOfFunc = aAAandAATInfoNode.ToString("ValueOfFunc");
                aAAandAATInformation.RapidRepriceIndicator = aAAandAATInfoNode.ToBool("RapidRepriceInd");
                aAAandAATInformation.GraphicalAdsIndicator = aAAandAATInfoNode.ToBool("GraphicalAdsInd");
                // A missing or empty OBFeesFare3DispInd becomes an empty string; otherwise the
                // value is trimmed before the comparison below.
                var obFeeIndicatorResult = !string.IsNullOrEmpty(aAAandAATInfoNode.ToString("OBFeesFare3DispInd")) ? aAAandAATInfoNode.ToString("OBFeesFare3DispInd").Trim() : string.Empty;
                // The expression is true only when the trimmed text is exactly N. For N it gives
                // true, for Y or any other text it gives false, and for a missing value it gives
                // false.
                aAAandAATInformation.OBFeeIndicator = (string.IsNullOrEmpty(obFeeIndicatorResult) || !obFeeIndicatorResult.Equals("N")) == false;
                aAAandAATInformation.HotelAutoSearchActivationIndicator = aAAandAATInfoNode.ToBool("HtlAutoSearchInd");

                // A missing SmartpointInd means enabled, so the default is true; when the element
                // exists, its value decides through ToBool.
                XmlNode smartpointIndNode = aAAandAATInfoNode.SelectSingleNode("SmartpointInd");
                if (smartpointIndNode is null)
                {
                    aAAandAATInformation.SmartpointEnabledIndicator = true;
                }
                else
                {
                    aAAandAATInformation.SmartpointEnabledIndicator = aAAandAATInfoNode.ToBool("SmartpointInd");
                }

                aAAandAATInformation.TimeCity = aAAandAATInfoNode.ToString("TimeCity");
                var aatCurrency = aAAandAATInfoNode.ToString("AATCurrency");
                // A Currency is built only from a three-character code; any other length leaves
                // AatCurrency unset.
                if (!string.IsNullOrEmpty(aatCurrency) && aatCurrency.Length == 3)
                {
                    aAAandAATInformation.AatCurrency = new Currency(aatCurrency);
                }

                // GraphicalAdsInd is read twice: once as a boolean into GraphicalAdsIndicator
                // above and once as raw text here.
                aAAandAATInformation.GraphicalAdsInd = aAAandAATInfoNode.ToString("GraphicalAdsInd");
                aAAandAATInformation.NALAccCode = aAAandAATInfoNode.ToString("NALAccCode");
                aAAandAATInformation.MulNATAccCode = aAAandAATInfoNode.ToString("MulNATAccCode");
                aAAandAATInformation.HotelBookerOptimizationIndicator = aAAandAATInfoNode.ToString("HotelBookerOptimization");
            }

            return aAAandAATInformation;
        }


        /// <summary>
        /// Reads work-area status from SessionInfo/AreaInfoResp. When that node is absent and a
        /// TransactionErrorCode exists, the method throws instead of returning. When neither is
        /// present it returns null, so a caller has to handle a null result.
        /// </summary>
        internal static SessionInformation ParseSessionInfoResponse(XmlNode response)
        {
            SessionInformation sessionInformation = null;
            XmlNode areaInfoRespNode = response.SelectSingleNode("//SessionInfo/AreaInfoResp");
            if (areaInfoRespNode is null)
            {
                // The error node is searched anywhere in the response, and only when the area info
                // is missing; a response with both keeps only the area data.
                XmlNode errorTextNode = response.SelectSingleNode("//TransactionErrorCode");
                if (errorTextNode is { })
                {
                    string errCode = errorTextNode.ToString("Code");
                    // Code 5015 raises DesktopUserNotSignedOnException with the login-expired
                    // resource message. Any other code raises DesktopGeneralException carrying
                    // that code.
                    if (errCode.Equals("5015", StringComparison.InvariantCulture))
                    {
                        throw new DesktopUserNotSignedOnException(Properties.Resources.UserLoginTimeExpiredMessage);
                    }

                    throw new DesktopGeneralException
                    {
                        ErrorCode = errCode,
                    };
                }
            }
            else
            {
                sessionInformation = new SessionInformation();
                sessionInformation.Processor = areaInfoRespNode.ToString("Processor");
                sessionInformation.GroupModeActive = areaInfoRespNode.ToBool("GrpModeActivatedInd");
                // This parser always sets the sixth-area flag to false; no response value changes
                // it.
                sessionInformation.IsSixthWorkAreaVisible = false;

                // Each AAAAreaInfo under AAAAreaAry becomes one SessionAreaInformation, kept in
                // response order. With no such nodes, Areas is an empty collection rather than
                // null.
                XmlNodeList workAreaNodes = areaInfoRespNode.SelectNodes("AAAAreaAry/AAAAreaInfo");
                var template = new List<SessionAreaInformation>();
                foreach (XmlNode areaNode in workAreaNodes)
                {
                    // ActiveInd is tested twice, against Y for AreaActive and against S for
                    // AreaSuspended. Duty is tested against AG for IsEmulating while also being
                    // copied as the duty code.
                    template.Add(new SessionAreaInformation
                    {
                        Name = areaNode.ToString("AAAArea"),
                        AreaActive = areaNode.ToBool("ActiveInd", "Y"),
                        AreaSuspended = areaNode.ToBool("ActiveInd", "S"),
                        CityCode = areaNode.ToString("AAACity"),
                        DepartmentCode = areaNode.ToString("AAADept"),
                        SignOnCity = areaNode.ToString("SONCity"),
                        SignOnDepartmentCode = areaNode.ToString("SONDept"),
                        SignOnIdentifier = areaNode.ToString("AgntID"),
                        SignOnCheckDigit = areaNode.ToInt("ChkDigit"),
                        AgentInitials = areaNode.ToString("AgntInitials"),
                        AgentDutyCode = areaNode.ToString("Duty"),
                        AgentPcc = areaNode.ToString("AgncyPCC"),
                        AgentDomesticMode = areaNode.ToString("DomMode"),
                        AgentInternationalMode = areaNode.ToString("IntlMode"),
                        CurrentPnrHaveData = areaNode.ToBool("PNRDataInd"),
                        PnrFirstPassengerName = areaNode.ToString("PNRName"),
                        GroupPnrExists = areaNode.ToBool("GrpModeDataInd"),
                        GroupPnrName = areaNode.ToString("GrpModeName"),
                        IsEmulating = areaNode.ToBool("Duty", "AG"),
                    });
                }

                // AsReadOnly wraps the list, so callers cannot add or remove areas through Areas.
                sessionInformation.Areas = template.AsReadOnly();
            }

            return sessionInformation;
        }

        /// <summary>
        /// Builds a Direction from three text parts. The heading and unit go through their
        /// converters, and distance text that is not a whole number, such as 2.5 or an empty
        /// string, gives 0.
        /// </summary>
        internal static Direction ParseDirectionParameters(string compassHeadingText, string distanceText, string distanceUnitText)
        {
            Direction direction = new Direction
            {
                CompassHeading = Converters.ConvertToCompassDirection(compassHeadingText),
                DistanceUnit = EnumHelper.ConvertToDistanceUnit(distanceUnitText),
            };

            if (int.TryParse(distanceText, out int distance).Equals(false))
            {
                distance = 0;
            }

            direction.Distance = distance;
            return direction;
        }

        /// <summary>
        /// Fills an existing Airfare from a fare quote node: base, total and equivalent amounts
        /// with their currencies and decimal positions, the private fare flag, the taxes and the
        /// passengers the quote applies to. Each amount is read together with the decimal-position
        /// element named next to it.
        /// </summary>
        internal static void ParseFareQuoteInfo(Airfare airFare, XmlNode quoteNode, List<Person> passengers)
        {
            // LastTkDt is converted by ToDate; no length check is made first, unlike the ticket
            // parsers that use ValidDateFormat.
            airFare.LastDateToTicket = quoteNode.ToDate("LastTkDt");
            airFare.BaseAmount = quoteNode.ToDouble("BaseFareAmt", "BaseDecPos");
            airFare.BaseAmountCurrency = quoteNode.ToString("BaseFareCurrency");
            airFare.BaseAmountDecimalPlaces = quoteNode.ToInt("BaseDecPos");
            airFare.TotalAmount = quoteNode.ToDouble("TotAmt", "TotDecPos");
            airFare.TotalAmountCurrency = quoteNode.ToString("TotCurrency");
            airFare.TotalAmountDecimalPlaces = quoteNode.ToInt("TotDecPos");
            // Without an equivalent currency, the equivalent amount and currency are set to null
            // and the decimal places to 0, so any earlier values on this Airfare are cleared.
            if (string.IsNullOrEmpty(quoteNode.ToString("EquivCurrency")))
            {
                airFare.EquivalentAmount = null;
                airFare.EquivalentAmountCurrency = null;
                airFare.EquivalentAmountDecimalPlaces = 0;
            }
            else
            {
                airFare.EquivalentAmount = quoteNode.ToDouble("EquivAmt", "EquivDecPos");
                airFare.EquivalentAmountCurrency = quoteNode.ToString("EquivCurrency");
                airFare.EquivalentAmountDecimalPlaces = quoteNode.ToInt("EquivDecPos");
            }

            airFare.PrivateFareQuoted = quoteNode.ToBool("PrivFQd");

            // Tax nodes are looked up relative to the quote node, so only this quote's TaxDataAry
            // is used.
            XmlNodeList taxNodes = quoteNode.SelectNodes("TaxDataAry/TaxData");
            // Taxes use the equivalent decimal places when an equivalent currency was set above,
            // and the base decimal places otherwise. For example, a base of 2 with no equivalent
            // currency gives 2.
            int decimalPosition = !string.IsNullOrEmpty(airFare.EquivalentAmountCurrency) ?
                                  airFare.EquivalentAmountDecimalPlaces : airFare.BaseAmountDecimalPlaces;
            airFare.Taxes = ParseTaxes(taxNodes, decimalPosition).AsReadOnly();

            // The passenger list comes from a sibling AgntEnteredPsgrDescInfo element found
            // through SpecificSibling, not from a child of the quote node.
            XmlNode agentEnteredPsgrDescInfo = quoteNode.SpecificSibling("AgntEnteredPsgrDescInfo");
            if (agentEnteredPsgrDescInfo is { })
            {
                XmlNodeList appliesToNodes = agentEnteredPsgrDescInfo.SelectNodes("ApplesToAry/AppliesTo");
                foreach (XmlNode applyToNode in appliesToNodes)
                {
                    int passengerNumber = applyToNode.ToInt("AbsNameNum");
                    // SingleOrDefault adds null to PassengerList when no passenger has the number,
                    // and throws InvalidOperationException if two passengers share it. Entries are
                    // appended to whatever PassengerList already holds.
                    airFare.PassengerList.Add(passengers.SingleOrDefault(p => p.PassengerNumber == passengerNumber));
                }
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when there is no LocalDateTime node or when its first child is
        /// not Dt; only otherwise are Dt and Tm combined by ToDateTime.
        /// </summary>
        internal static DateTime ParseLocalDateTimeResponse(XmlNode response)
        {
            XmlNode localDateTimeNode = response.SelectSingleNode("//LocalDateTime");
            DateTime dateTime = DateTime.MinValue;
            if (localDateTimeNode is { })
            {
                dateTime = localDateTimeNode.FirstChild.Name == "Dt" ? localDateTimeNode.ToDateTime("Dt", "Tm") : DateTime.MinValue;
            }

            return dateTime;
        }

        /// <summary>
        /// Turns TaxData nodes into AirTax entries, one per node and in order, even when an amount
        /// cannot be parsed. Exempt amounts set Exempt; other amounts are parsed in invariant
        /// culture, allowing only a sign and a decimal point.
        /// </summary>
        internal static List<AirTax> ParseTaxes(XmlNodeList taxNodes, int decimalPosition = 0)
        {
            List<AirTax> airTaxes = new List<AirTax>();
            foreach (XmlNode taxNode in taxNodes)
            {
                AirTax tax = new AirTax
                {
                    Code = taxNode.ToString("Country"),
                };

                // The country element supplies the tax code above; the amount text is trimmed here
                // so that padded values still parse and still compare as exempt.
                string amountText = taxNode.ToString("Amt");
                if (!string.IsNullOrEmpty(amountText))
                {
                    amountText = amountText.Trim();
                }

                // Both exempt and exempted match in any case; such a tax keeps its Code and Exempt
                // flag but gets no Amount.
                if (amountText.Equals("exempt", StringComparison.OrdinalIgnoreCase) ||
                    amountText.Equals("exempted", StringComparison.OrdinalIgnoreCase))
                {
                    tax.Exempt = true;
                }
                else
                {
                    // Text with group separators, an exponent or letters fails TryParse, and the
                    // tax is still added with Amount left unset.
                    if (double.TryParse(
                        amountText,
                        NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint,
                        NumberFormatInfo.InvariantInfo,
                        out double amount))
                    {
                        if (decimalPosition == 0 || amountText.Contains('.'))
                        {
                            tax.Amount = amount;
                        }
                        else
                        {
                            tax.Amount = taxNode.ToDouble("Amt", decimalPosition);
                        }
                    }
                }

                airTaxes.Add(tax);
            }

            return airTaxes;
        }

        /// <summary>
        /// Maps PFC nodes to PassengerFacilityCharge entries, keeping the amount as text with
        /// leading zeros removed: 004.50 becomes 4.50, and an all-zero 000 becomes an empty string.
        /// </summary>
        internal static List<PassengerFacilityCharge> ParsePassengerFacilityCharge(XmlNodeList pfcNodes)
        {
            List<PassengerFacilityCharge> passengerFacilityCharges = new List<PassengerFacilityCharge>();
            foreach (XmlNode pfcNode in pfcNodes)
            {
                PassengerFacilityCharge pfc = new PassengerFacilityCharge();
                pfc.AirportCode = pfcNode.ToString("Airp");
                // A null or empty amount is stored as it is; only non-empty text is stripped.
                string pfcAmount = pfcNode.ToString("Amt");
                if (!string.IsNullOrEmpty(pfcAmount))
                {
                    pfcAmount = pfcAmount.TrimStart('0');
                }

                pfc.Amount = pfcAmount;
                pfc.Currency = pfcNode.ToString("Currency");
                passengerFacilityCharges.Add(pfc);
            }

            return passengerFacilityCharges;
        }

        /// <summary>
        /// Works like the PFC parser for ZP tax nodes: City and the zero-stripped amount text go
        /// into the AirTax, so 0012 becomes 12 in TaxAmount and Amount is not set.
        /// </summary>
        internal static List<AirTax> ParseZPTaxes(XmlNodeList zpTaxesNodes)
        {
            List<AirTax> zpTaxes = new List<AirTax>();
            foreach (XmlNode zpTaxesNode in zpTaxesNodes)
            {
                AirTax zpTax = new AirTax();
                zpTax.City = zpTaxesNode.ToString("City");
                string zpTaxAmount = zpTaxesNode.ToString("Amt");
                if (!string.IsNullOrEmpty(zpTaxAmount))
                {
                    zpTaxAmount = zpTaxAmount.TrimStart('0');
                }

                zpTax.TaxAmount = zpTaxAmount;
                zpTaxes.Add(zpTax);
            }

            return zpTaxes;
        }

        /// <summary>
        /// An extension on an advertising node that collects the text of each Ad under
        /// TypeAQual/AdItemAry/AdItem, trimmed and upper-cased in invariant culture, skipping blank
        /// ones. A null node gives an empty read-only list rather than null.
        /// </summary>
        internal static ReadOnlyCollection<string> ParseAdvertisingHeadlines(this XmlNode headlineNode)
        {
            List<string> headlines = new List<string>();
            if (headlineNode is null)
            {
                return headlines.AsReadOnly();
            }

            XmlNodeList adItemNodes = headlineNode.SelectNodes("TypeAQual/AdItemAry/AdItem/Ad");
            foreach (XmlNode adItemNode in adItemNodes)
            {
                if (adItemNode.InnerText is { })
                {
                    string headLine = adItemNode.InnerText.Trim();
                    if (!string.IsNullOrEmpty(headLine))
                    {
                        headlines.Add(headLine.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }

            return headlines.AsReadOnly();
        }

        /// <summary>
        /// Success depends only on whether a DPOK node exists. hostResponse gets the error text
        /// separately, so a call can return true and still pass back text, or return false with an
        /// empty string.
        /// </summary>
        internal static bool TicketRevalidationStatus(XmlNode response, out string hostResponse)
        {
            bool success = false;
            XmlNode validateErrorNode = response.SelectSingleNode("//TicketRevalidate/ErrText/Text");
            // hostResponse starts empty so the out value is always assigned, even when no error
            // text is found.
            hostResponse = string.Empty;
            if (validateErrorNode is { } && string.IsNullOrEmpty(validateErrorNode.InnerText).Equals(false))
            {
                hostResponse = validateErrorNode.InnerText;
            }

            XmlNode validateSuccessNode = response.SelectSingleNode("//TicketRevalidate/DPOK");
            if (validateSuccessNode is { })
            {
                success = true;
            }

            return success;
        }

        /// <summary>
        /// Builds an ETicketRetrievalResponse by searching the whole response for each section with
        /// //. It takes the first TourCode, Commission, ETicketNum and similar single nodes, and
        /// every FreeText, AirSegInfo and baggage node. Each section is optional, and a missing one
        /// leaves its property at the default. Lists such as TicketSegments and BaggageInfos are
        /// appended to, so ETicketRetrievalResponse must create them itself.
        /// </summary>
        internal static ETicketRetrievalResponse ParseEticketRetrievalMods(XmlNode response)
        {
            ETicketRetrievalResponse ticketRetrievalResponse = new ETicketRetrievalResponse();

            XmlNode tourNode = response.SelectSingleNode("//TourCode");
            if (tourNode is { })
            {
                ticketRetrievalResponse.TourCode = tourNode.ToString("Rules");
            }

            XmlNode agentCommissionNode = response.SelectSingleNode("//Commission");
            if (agentCommissionNode is { })
            {
                ticketRetrievalResponse.CommissionAmount =
                    string.IsNullOrEmpty(agentCommissionNode.ToString("Amt")) ? 0 : agentCommissionNode.ToDouble("Amt");
                ticketRetrievalResponse.CommissionPercent =
                    string.IsNullOrEmpty(agentCommissionNode.ToString("Percent")) ? 0 : agentCommissionNode.ToDouble("Percent");
            }

            // Ticket details are copied as text except the issue date, which goes through ToDate.
            XmlNode ticketNode = response.SelectSingleNode("//ETicketNum");
            if (ticketNode is { })
            {
                ticketRetrievalResponse.TicketDetails = new TicketInformation
                {
                    FullName = ticketNode.ToString("Name"),
                    AirlineCode = ticketNode.ToString("AirV"),
                    Fare = ticketNode.ToString("Fare"),
                    Currency = ticketNode.ToString("Crncy"),
                    ItineraryInvoiceNumber = ticketNode.ToString("ItinInvNum"),
                    LastTicketNumber = ticketNode.ToString("LastTkNum"),
                    TicketNumber = ticketNode.ToString("FirstTkNum"),
                    TicketType = ticketNode.ToString("TkType"),
                    VendorIssueDate = ticketNode.ToDate("VndIssueDt"),
                };
            }

            XmlNodeList textNodes = response.SelectNodes("//FreeText");
            // TicketTexts is set only when at least one FreeText exists, so with none it keeps
            // whatever value the response object started with.
            if (textNodes is { } && textNodes.Count > 0)
            {
                List<TicketText> tripTexts = new List<TicketText>();
                foreach (XmlNode textNode in textNodes)
                {
                    TicketText tripText = new TicketText
                    {
                        TextType = textNode.ToString("TxtType"),
                        InformationType = textNode.ToString("InfoType"),
                        Status = textNode.ToString("Status"),
                    };

                    // Every child of IFTdataAry, whatever its name, adds its inner text, in
                    // document order.
                    XmlNodeList iftDataNodes = textNode.SelectNodes("IFTdataAry/*");
                    tripText.IFTData = iftDataNodes.Cast<XmlNode>().Select(iftDataNode => iftDataNode.InnerText).ToList();
                    tripTexts.Add(tripText);
                }

                ticketRetrievalResponse.TicketTexts = tripTexts;
            }

            XmlNode passengerInfoNode = response.SelectSingleNode("//PassengerInfo");
            if (passengerInfoNode is { })
            {
                // Title feeds FirstName and Name feeds LastName. The type code goes through
                // PassengerTypeConverter, and Age is cast to a byte.
                Person passenger = new Person
                {
                    FirstName = passengerInfoNode.ToString("Title"),
                    LastName = passengerInfoNode.ToString("Name"),
                };

                string passengerTypeCode = passengerInfoNode.ToString("Type");
                passenger.PassengerType = PassengerTypeConverter.ToPassengerType(passengerTypeCode);
                passenger.Age = (byte)passengerInfoNode.ToInt("Age");
                ticketRetrievalResponse.Passenger = passenger;
            }

            XmlNode ticketOBFeesNode = response.SelectSingleNode("//OBFees");
            if (ticketOBFeesNode is { })
            {
                // The fee amount uses OBFNbrDec as its decimal position, the same element stored
                // as NumberOfDecimals.
                TicketOBFees ticketOBFees = new TicketOBFees
                {
                    CollectIndicator = ticketOBFeesNode.ToBool("OBFCollectInd"),
                    ExemptIndicator = ticketOBFeesNode.ToBool("OBFExemptInd"),
                    CurrencyCode = ticketOBFeesNode.ToString("OBFCurcyCode"),
                    NumberOfDecimals = ticketOBFeesNode.ToInt("OBFNbrDec"),
                    FeeName = ticketOBFeesNode.ToString("OBFCommName"),
                    SubCode = ticketOBFeesNode.ToString("OBFSubCode"),
                    Amount = ticketOBFeesNode.ToDouble("OBFAmt", "OBFNbrDec"),
                    CommissionIndicator = ticketOBFeesNode.ToBool("OBFCommInd"),
                    InterlineIndicator = ticketOBFeesNode.ToBool("OBFInterlineInd"),
                    RefundIndicator = ticketOBFeesNode.ToBool("OBFRefInd"),
                };

                XmlNodeList ticketOBFeesTaxNodes = ticketOBFeesNode.SelectNodes("//OBFTax");
                if (ticketOBFeesTaxNodes is { })
                {
                    foreach (XmlNode ticketOBFeesTaxNode in ticketOBFeesTaxNodes)
                    {
                        // Each tax amount is read with ToInt, so it is a whole number. Entries are
                        // added to the OBFeeTaxes list of the new fee object.
                        TicketOBFeesTax ticketOBFeesTax = new TicketOBFeesTax
                        {
                            Amount = ticketOBFeesTaxNode.ToInt("OBFTaxAmt"),
                            Code = ticketOBFeesTaxNode.ToString("OBFTaxCode"),
                        };

                        ticketOBFees.OBFeeTaxes.Add(ticketOBFeesTax);
                    }
                }

                ticketRetrievalResponse.OBFees = ticketOBFees;
            }

            // Origination codes are copied as text, one property per element.
            XmlNode originationDataNode = response.SelectSingleNode("//OriginationData");
            if (originationDataNode is { })
            {
                ticketRetrievalResponse.OriginationDataDetails = new OriginationData
                {
                    SystemCode = originationDataNode.ToString("CoID"),
                    LocationCode = originationDataNode.ToString("LocnID1"),
                    TravelAgentCode = originationDataNode.ToString("TravAgntID"),
                    PseudoCityCode = originationDataNode.ToString("PCC"),
                    LocationCodeOther = originationDataNode.ToString("LocnID2"),
                    OriginatorCode = originationDataNode.ToString("OriginatorID"),
                    AuthorityCode = originationDataNode.ToString("AuthorityID"),
                };
            }

            // Credit card, check and other forms of payment each have their own parser below; each
            // is optional and set independently, so a response can fill more than one.
            XmlNode creditCardFOPNode = response.SelectSingleNode("//CreditCardFOP");
            if (creditCardFOPNode is { })
            {
                ticketRetrievalResponse.CreditCardFormOfPayment = ParseCreditCardFormOfPayment(creditCardFOPNode);
            }

            XmlNode checkFOPNode = response.SelectSingleNode("//CheckFOP");
            if (checkFOPNode is { })
            {
                ticketRetrievalResponse.CheckFormOfPayment = ParseCheckFormOfPayment(checkFOPNode);
            }

            XmlNode otherFOPNode = response.SelectSingleNode("//OtherFOP");
            if (otherFOPNode is { })
            {
                ticketRetrievalResponse.OtherFormOfPayment = ParseOtherFormOfPayment(otherFOPNode);
            }

            XmlNodeList exchangeNodeCollection = response.SelectNodes("exchangeNode");
            if (exchangeNodeCollection is { } && exchangeNodeCollection.Count > 0)
            {
                foreach (XmlNode exchangeNode in exchangeNodeCollection)
                {
                    ParseExchangeTicketNode(exchangeNode, ticketRetrievalResponse);
                }
            }

            XmlNode exchangeTicketNode = response.SelectSingleNode("//ExchangeTicket");
            if (exchangeTicketNode is { })
            {
                // ExchangeTicket goes through the same ParseExchangeTicketNode as the loop above,
                // so ExchangeTickets can receive entries from both.
                ParseExchangeTicketNode(exchangeTicketNode, ticketRetrievalResponse);
            }

            // Each AirSegInfo is parsed by ParseAirSegInfo and appended in document order.
            XmlNodeList airSegInfoNodes = response.SelectNodes("//AirSegInfo");
            foreach (XmlNode airSegNode in airSegInfoNodes)
            {
                TicketSegmentInfo segment = ParseAirSegInfo(airSegNode);
                ticketRetrievalResponse.TicketSegments.Add(segment);
            }

            // The first ErrText anywhere supplies ErrorCode from Err and ErrorMessage from Text.
            // The other sections are still parsed, so a response can hold both data and an error.
            XmlNode errorTextNode = response.SelectSingleNode("//ErrText");
            if (errorTextNode is { })
            {
                ticketRetrievalResponse.ErrorCode = errorTextNode.ToString("Err");
                ticketRetrievalResponse.ErrorMessage = errorTextNode.ToString("Text");
            }

            XmlNodeList baggageDispInfoNodes = response.SelectNodes("//BaggDispInfo");
            foreach (XmlNode baggageDispInfoNode in baggageDispInfoNodes)
            {
                // UniqueKey is stored as the passenger number; each BaggDispInfo becomes one
                // entry.
                TicketBaggageInfo baggageInfo = new TicketBaggageInfo
                {
                    PassengerNumber = baggageDispInfoNode.ToInt("UniqueKey"),
                    QuoteNumber = baggageDispInfoNode.ToInt("QuoteNum"),
                    BaggageType = baggageDispInfoNode.ToString("BaggType"),
                    OriginCity = baggageDispInfoNode.ToString("StartPt"),
                    DestinationCity = baggageDispInfoNode.ToString("EndPt"),
                    BaggageAllowanceValue = baggageDispInfoNode.ToInt("BaggAllwnceVal"),
                    BaggageAllowanceUnit = baggageDispInfoNode.ToString("BaggAllwnceUnit"),
                    CarrierCode = baggageDispInfoNode.ToString("Vnd"),
                    TripStartSegmentNumber = baggageDispInfoNode.ToInt("BaggTripStartSegNum"),
                    TripEndSegmentNumber = baggageDispInfoNode.ToInt("BaggTripEndSegNum"),
                    CarrierBaggageUrl = baggageDispInfoNode.ToString("URL"),
                    PassengerType = baggageDispInfoNode.ToString("PsgrType"),
                };

                ticketRetrievalResponse.BaggageInfos.Add(baggageInfo);
            }

            // BaggDispFQandFQBB entries go to a separate list; BaggFee is read without a
            // decimal-position element.
            XmlNodeList baggageDispFqAndFqbbNodes = response.SelectNodes("//BaggDispFQandFQBB");
            foreach (XmlNode baggageDispFqAndFqbbNode in baggageDispFqAndFqbbNodes)
            {
                TicketBaggageFareQuoteInfo baggageInfo = new TicketBaggageFareQuoteInfo
                {
                    PassengerNumber = baggageDispFqAndFqbbNode.ToInt("UniqueKey"),
                    QuoteNumber = baggageDispFqAndFqbbNode.ToInt("QuoteNum"),
                    BaggageNumber = baggageDispFqAndFqbbNode.ToInt("BaggNum"),
                    BaggageFee = baggageDispFqAndFqbbNode.ToDouble("BaggFee"),
                    CurrencyCode = baggageDispFqAndFqbbNode.ToString("Currency"),
                    WeightDimension = baggageDispFqAndFqbbNode.ToString("WtDimension"),
                    TripStartSegmentNumber = baggageDispFqAndFqbbNode.ToInt("BaggTripStartSegNum"),
                    TripEndSegmentNumber = baggageDispFqAndFqbbNode.ToInt("BaggTripEndSegNum"),
                };

                ticketRetrievalResponse.BaggageFareQuoteInfos.Add(baggageInfo);
            }

            // Only the first FareConstruction is read, and its quote number stays text here.
            XmlNode fareConstructNode = response.SelectSingleNode("//FareConstruction");
            if (fareConstructNode is { })
            {
                ticketRetrievalResponse.FareConstructQuoteNumber = fareConstructNode.ToString("QuoteNum");
                ticketRetrievalResponse.FareConstructText = fareConstructNode.ToString("FareConstructText");
            }

            // General quote details are parsed by ParseGenQuoteDetails, which keeps most amounts
            // as text.
            XmlNode genQuoteDetailsNode = response.SelectSingleNode("//GenQuoteDetails");
            if (genQuoteDetailsNode is { })
            {
                ticketRetrievalResponse.GeneralQuoteDetails = ParseGenQuoteDetails(genQuoteDetailsNode);
            }

            // The path begins with //, so it finds PFC anywhere in the document. SelectNodes
            // returns an empty list rather than null, so the list is always replaced.
            XmlNodeList pfcNodes = response.SelectNodes("//PFCAry/PFC");
            if (pfcNodes is { })
            {
                ticketRetrievalResponse.PassengerFacilityCharges = ParsePassengerFacilityCharge(pfcNodes);
            }

            // Expanded taxes go through ParseExpandedTax, which keeps only amounts that parse.
            XmlNode expandedTaxNode = response.SelectSingleNode("//ExpandedTax");
            if (expandedTaxNode is { })
            {
                ticketRetrievalResponse.ExpandedTaxes = ParseExpandedTax(expandedTaxNode);
            }

            return ticketRetrievalResponse;
        }

        /// <summary>
        /// Copies the original ticket number, conjunctive suffix, residual amount and residual
        /// currency as text into a new ExchangeTicket and appends it to the response's list.
        /// </summary>
        private static void ParseExchangeTicketNode(XmlNode node, ETicketRetrievalResponse retrievalResponse)
        {
            ExchangeTicket exchangeTicket = new ExchangeTicket
            {
                OriginalTicketNumber = node.ToString("OriginalTkNum"),
                ConjunctiveTicketSuffix = node.ToString("ConjunctiveTkSuffix"),
                ResidualAmount = node.ToString("ResidualAmt"),
                ResidualCurrency = node.ToString("ResidualCurrency"),
            };

            retrievalResponse.ExchangeTickets.Add(exchangeTicket);
        }

        /// <summary>
        /// Builds one TicketSegmentInfo from an AirSegInfo node. Dates are set only when their text
        /// is eight characters long, departure time becomes HH:MM text, and baggage text joins the
        /// count and the indicator.
        /// </summary>
        private static TicketSegmentInfo ParseAirSegInfo(XmlNode airSegResponseNode)
        {
            TicketSegmentInfo ticketSegInfo = new TicketSegmentInfo();
            ticketSegInfo.CouponStatus = airSegResponseNode.ToString("CouponStatus");
            ticketSegInfo.CarrierCode = airSegResponseNode.ToString("AirV");
            string flightNumber = airSegResponseNode.ToString("FltNum");
            if (string.IsNullOrEmpty(flightNumber) is false)
            {
                // An OPEN flight number gives 0 and marks the segment open. Any other non-empty
                // value is read as an integer, and an empty value leaves both properties
                // untouched.
                ticketSegInfo.FlightNumber = flightNumber.Equals("OPEN") ? 0 : airSegResponseNode.ToInt("FltNum");
                ticketSegInfo.IsOpenSegment = flightNumber.Equals("OPEN");
            }

            ticketSegInfo.CouponNumber = airSegResponseNode.ToInt("CouponNum");
            ticketSegInfo.ClassOfService = airSegResponseNode.ToString("BIC");

            // ValidDateFormat guards each date, so a missing or short value leaves the date at its
            // default instead of being parsed.
            if (ValidDateFormat(airSegResponseNode, "Dt"))
            {
                ticketSegInfo.DepartureDate = airSegResponseNode.ToDate("Dt");
            }

            ticketSegInfo.OriginAirport = airSegResponseNode.ToString("StartAirp");
            ticketSegInfo.DestinationAirport = airSegResponseNode.ToString("EndAirp");
            // Start time is left-padded to four digits and a colon is put after the hours: 845
            // becomes 0845 and then 08:45. A missing StartTm leaves DepartureTime null.
            ticketSegInfo.DepartureTime = airSegResponseNode.ToString("StartTm")?.PadLeft(4, '0').Insert(2, ":");
            ticketSegInfo.FlightStatus = airSegResponseNode.ToString("Status");
            ticketSegInfo.FareBasisCode = airSegResponseNode.ToString("FIC");
            ticketSegInfo.CouponNumber = airSegResponseNode.ToInt("CouponNum");
            ticketSegInfo.Currency = airSegResponseNode.ToString("Crncy");
            ticketSegInfo.CouponFare = airSegResponseNode.ToString("Fare");
            ticketSegInfo.BaggageAllowance = airSegResponseNode.ToString("AllowCnt");
            ticketSegInfo.BaggageAllowanceCode = airSegResponseNode.ToString("AllowInd");
            // Baggage is the count followed by the indicator; for example, 2 and PC give 2PC. With
            // no count it stays unset even if an indicator exists.
            if (ticketSegInfo.BaggageAllowance is not null)
            {
                ticketSegInfo.Baggage = ticketSegInfo.BaggageAllowance + ticketSegInfo.BaggageAllowanceCode;
            }

            if (ValidDateFormat(airSegResponseNode, "NotValidBeforeDt"))
            {
                ticketSegInfo.CouponNotValidBefore = airSegResponseNode.ToDate("NotValidBeforeDt");
            }

            if (ValidDateFormat(airSegResponseNode, "NotValidAfterDt"))
            {
                ticketSegInfo.CouponNotValidAfter = airSegResponseNode.ToDate("NotValidAfterDt");
            }

            ticketSegInfo.StopOverIndicator = airSegResponseNode.ToString("StopoverId");
            ticketSegInfo.TicketingDesignator = airSegResponseNode.ToString("TkDesignator");
            ticketSegInfo.FareBasisTicketingDesignator = airSegResponseNode.ToString("FBCTkDesignator");
            return ticketSegInfo;
        }

        /// <summary>
        /// Reads a GenQuoteDetails node into a TicketGenQuoteInfo. Base, equivalent and total
        /// amounts are kept as text with their decimal positions beside them, while LowestFare is
        /// read as a number using BaseDecPos.
        /// </summary>
        private static TicketGenQuoteInfo ParseGenQuoteDetails(XmlNode quoteNode)
        {
            TicketGenQuoteInfo generalQuoteDetail = new TicketGenQuoteInfo();

            generalQuoteDetail.QuoteNum = quoteNode.ToInt("QuoteNum");
            generalQuoteDetail.QuoteType = quoteNode.ToString("QuoteType");
            // Both quote dates pass through ValidDateFormat, so only eight-character values are
            // converted.
            if (ValidDateFormat(quoteNode, "LastTkDt"))
            {
                generalQuoteDetail.LastTicketDate = quoteNode.ToDate("LastTkDt");
            }

            if (ValidDateFormat(quoteNode, "QuoteDt"))
            {
                generalQuoteDetail.QuoteDate = quoteNode.ToDate("QuoteDt");
            }

            generalQuoteDetail.InternationalSaleIndicator = quoteNode.ToString("IntlSaleInd");
            generalQuoteDetail.BaseFareCurrency = quoteNode.ToString("BaseFareCurrency");
            generalQuoteDetail.BaseFare = quoteNode.ToString("BaseFareAmt");
            generalQuoteDetail.BaseFareDecimal = quoteNode.ToInt("BaseDecPos");

            generalQuoteDetail.LowestFare = quoteNode.ToDouble("LowestOrNUCFare", "BaseDecPos");

            generalQuoteDetail.EquivalentAmount = quoteNode.ToString("EquivAmt");
            generalQuoteDetail.EquivalentDecimal = quoteNode.ToInt("EquivDecPos");
            generalQuoteDetail.EquivalentCurrency = quoteNode.ToString("EquivCurrency");

            generalQuoteDetail.TotalCurrency = quoteNode.ToString("TotCurrency");
            generalQuoteDetail.TotalFare = quoteNode.ToString("TotAmt");
            generalQuoteDetail.TotalFareDecimal = quoteNode.ToInt("TotDecPos");
            generalQuoteDetail.TotalCurrency = quoteNode.ToString("TotCurrency");

            generalQuoteDetail.ITNumber = quoteNode.ToString("ITNum");
            // M0 to M25 are read from elements with the same names; the other flags come from
            // abbreviated elements such as PrivFQd and PenApplies.
            generalQuoteDetail.RouteBasedQuote = quoteNode.ToBool("RteBasedQuote");
            generalQuoteDetail.M0 = quoteNode.ToBool("M0");
            generalQuoteDetail.M5 = quoteNode.ToBool("M5");
            generalQuoteDetail.M10 = quoteNode.ToBool("M10");
            generalQuoteDetail.M15 = quoteNode.ToBool("M15");
            generalQuoteDetail.M20 = quoteNode.ToBool("M20");
            generalQuoteDetail.M25 = quoteNode.ToBool("M25");
            generalQuoteDetail.PrivateFareQuoted = quoteNode.ToBool("PrivFQd");
            generalQuoteDetail.PrivateFareOverrides = quoteNode.ToBool("PFOverrides");
            generalQuoteDetail.FlatFareQuoted = quoteNode.ToBool("FlatFQd");
            generalQuoteDetail.DirectionalMinimumApplied = quoteNode.ToBool("DirMinApplied");
            generalQuoteDetail.VatIncluded = quoteNode.ToBool("VATIncInd");
            generalQuoteDetail.PenaltyApplies = quoteNode.ToBool("PenApplies");
            generalQuoteDetail.QuoteBasis = quoteNode.ToString("QuoteBasis");

            XmlNodeList taxNodes = quoteNode.SelectNodes("TaxDataAry/TaxData");
            foreach (XmlNode taxNode in taxNodes)
            {
                AirTax tax = new AirTax();
                if (string.IsNullOrEmpty(taxNode.ToString("Amt")) == false &&
                    taxNode.ToString("Amt").Equals("EXEMPT", StringComparison.OrdinalIgnoreCase) == false)
                {
                    tax.Amount = taxNode.ToDouble("Amt");
                }

                tax.TaxAmount = taxNode.ToString("Amt")?.TrimStart('0');
                tax.Code = taxNode.ToString("Country");
                generalQuoteDetail.Taxes.Add(tax);
            }

            return generalQuoteDetail;
        }

        /// <summary>
        /// Unlike ParseTaxes, this drops a tax whose Amt is missing or is not a number under
        /// NumberStyles.Float, instead of adding it empty. Float allows surrounding spaces, a sign,
        /// a decimal point and an exponent.
        /// </summary>
        private static List<AirTax> ParseExpandedTax(XmlNode expandedTaxNode)
        {
            List<AirTax> taxes = new List<AirTax>();
            XmlNodeList taxNodes = expandedTaxNode.SelectNodes("TaxDataAry/TaxData");
            foreach (XmlNode taxNode in taxNodes)
            {
                string taxAmount = taxNode.ToString("Amt");
                if (!string.IsNullOrEmpty(taxAmount)
                    && double.TryParse(taxAmount, NumberStyles.Float, CultureInfo.InvariantCulture, out double amount))
                {
                    AirTax tax = new AirTax();
                    tax.Amount = amount;
                    tax.Code = taxNode.ToString("Country");
                    taxes.Add(tax);
                }
            }

            return taxes;
        }

        /// <summary>
        /// Checks only that the text is eight characters long. The content is not validated, so
        /// eight letters also pass and the conversion is left to ToDate.
        /// </summary>
        private static bool ValidDateFormat(XmlNode xmlNode, string nodeName)
        {
            string dateString = xmlNode.ToString(nodeName);
            return string.IsNullOrEmpty(dateString) is false && dateString.Length == 8;
        }

        /// <summary>
        /// Maps a credit card form of payment. Type 1 marks credit and Type 2 cash, and currency
        /// and amount are set only when present. The card number is trimmed and masked, and
        /// AdditionalInfo entries with ID 1, 2, 5 and 6 supply the approval code, cardholder,
        /// extended payment and client reference.
        /// </summary>
        internal static FormOfPayment ParseCreditCardFormOfPayment(XmlNode formOfPaymentNode)
        {
            FormOfPayment fop = new FormOfPayment();
            fop.TypeOfPayment = EnumHelper.ConvertToTypeOfPayment(formOfPaymentNode.ToString("ID"));
            fop.TypeOfPaymentIsCredit = formOfPaymentNode.ToBool("Type", "1");
            fop.TypeOfPaymentIsCash = formOfPaymentNode.ToBool("Type", "2");
            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Currency")) is false)
            {
                // A Currency is built from any non-empty code, with no length check here, unlike
                // the AAT currency above.
                fop.Currency = new Currency(formOfPaymentNode.ToString("Currency"));
            }

            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Amt")) is false)
            {
                fop.Amount = formOfPaymentNode.ToDouble("Amt");
            }

            // ExpDt becomes a first-of-month date, or is kept as text when its month is out of
            // range.
            ParseCardExpirationtDate(fop, formOfPaymentNode.ToString("ExpDt"));

            fop.CreditCardAcceptance = formOfPaymentNode.ToBool("AcceptOverride", "Y");
            fop.ValidationByPassReq = formOfPaymentNode.ToBool("ValidationBypassReq", "Y");
            fop.Issuer = CreditCardIssuerConverter.ToCreditCardIssuer(formOfPaymentNode.ToString("Vnd"));
            fop.IssuerCode = formOfPaymentNode.ToString("Vnd");
            // The raw account text is stored first and then replaced with the masked form when it
            // is non-empty.
            fop.CreditCardNumber = formOfPaymentNode.ToString("Acct");
            if (string.IsNullOrEmpty(fop.CreditCardNumber) is false)
            {
                fop.CreditCardNumber = UpdateCreditCardNumberMaskZeroToX(fop.CreditCardNumber.Trim());
            }

            // Each value is picked by the ID of its AdditionalInfo entry rather than by position,
            // so the order of entries in the response does not matter.
            fop.CreditCardApprovalCode = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='1']/Dt");
            fop.CreditCardCardholder = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='2']/Dt");
            fop.CreditCardExtendedPayment = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='5']/Dt");
            fop.CreditCardClientReference = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='6']/Dt");
            return fop;
        }

        /// <summary>
        /// Maps a check form of payment with the same type, currency and amount rules as the credit
        /// card parser. AdditionalInfo IDs 1 to 6 and 8 supply the check details and the OB fee
        /// text.
        /// </summary>
        internal static FormOfPayment ParseCheckFormOfPayment(XmlNode formOfPaymentNode)
        {
            FormOfPayment fop = new FormOfPayment();
            fop.TypeOfPayment = EnumHelper.ConvertToTypeOfPayment(formOfPaymentNode.ToString("ID"));
            fop.TypeOfPaymentIsCredit = formOfPaymentNode.ToBool("Type", "1");
            fop.TypeOfPaymentIsCash = formOfPaymentNode.ToBool("Type", "2");
            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Currency")) is false)
            {
                fop.Currency = new Currency(formOfPaymentNode.ToString("Currency"));
            }

            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Amt")) is false)
            {
                fop.Amount = formOfPaymentNode.ToDouble("Amt");
            }

            fop.MicronNumber = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='1']/Dt");
            fop.BankCode = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='2']/Dt");
            fop.ChequeNumber = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='3']/Dt");
            fop.DraweeName = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='4']/Dt");
            fop.HolderName = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='5']/Dt");
            fop.FreeTextRemark = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='6']/Dt");
            fop.OBFeesCharged = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='8']/Dt");
            return fop;
        }

        /// <summary>
        /// Maps any other form of payment. AdditionalInfo IDs 2 to 5 supply the money order or
        /// check number, government request id, remark and invoice number.
        /// </summary>
        internal static FormOfPayment ParseOtherFormOfPayment(XmlNode formOfPaymentNode)
        {
            FormOfPayment fop = new FormOfPayment();
            fop.TypeOfPayment = EnumHelper.ConvertToTypeOfPayment(formOfPaymentNode.ToString("ID"));
            fop.TypeOfPaymentIsCredit = formOfPaymentNode.ToBool("Type", "1");
            fop.TypeOfPaymentIsCash = formOfPaymentNode.ToBool("Type", "2");

            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Currency")) is false)
            {
                fop.Currency = new Currency(formOfPaymentNode.ToString("Currency"));
            }

            if (string.IsNullOrEmpty(formOfPaymentNode.ToString("Amt")) is false)
            {
                fop.Amount = formOfPaymentNode.ToDouble("Amt");
            }

            fop.MoneyOrderOrCheckNumber = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='2']/Dt");
            fop.GovernmentRequestId = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='3']/Dt");
            fop.FreeTextRemark = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='4']/Dt");
            fop.InvoiceNumber = formOfPaymentNode.ToString("AdditionalInfoAry/AdditionalInfo[ID='5']/Dt");
            return fop;
        }

        /// <summary>
        /// Reads digit-only expiry text of three or more characters as a month followed by a
        /// two-digit year in the 2000s. Three characters mean a one-digit month, so 325 gives March
        /// 2025. Four or more take two month digits, so 1225 gives 1 December 2025.
        /// </summary>
        private static void ParseCardExpirationtDate(FormOfPayment formOfPayment, string expirationText)
        {
            if (!string.IsNullOrEmpty(expirationText) && expirationText.Length >= 3)
            {
                try
                {
                    if (int.TryParse(expirationText, out int number) is true)
                    {
                        int month;
                        int year;
                        if (expirationText.Length == 3)
                        {
                            // Everything after the month digits is the year and has 2000 added, so
                            // a year part of 25 gives 2025.
                            month = int.Parse(expirationText.Substring(0, 1), NumberFormatInfo.InvariantInfo);
                            year = int.Parse(expirationText.Substring(1), NumberFormatInfo.InvariantInfo) + 2000;
                        }
                        else
                        {
                            month = int.Parse(expirationText.Substring(0, 2), NumberFormatInfo.InvariantInfo);
                            year = int.Parse(expirationText.Substring(2), NumberFormatInfo.InvariantInfo) + 2000;
                        }

                        // A month outside 1 to 12, such as in 1325, makes the DateTime constructor
                        // throw ArgumentOutOfRangeException. The catch below then keeps the raw
                        // text in CreditCardExpirationString instead. Short or non-numeric text
                        // changes nothing.
                        formOfPayment.CreditCardExpirationDate = new DateTime(year, month, 1);
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    formOfPayment.CreditCardExpirationString = expirationText;
                }
            }
        }

        /// <summary>
        /// Rewrites a card number that has one leading digit, exactly Length minus 5 zeros and four
        /// trailing digits. For example, 4 followed by eleven zeros and 1234 becomes 4, eleven X
        /// characters and 1234.
        /// </summary>
        private static string UpdateCreditCardNumberMaskZeroToX(string creditCardNumber)
        {
            var secureString = Fenvato.TravelData.Helpers.Extensions.ToSecureString(creditCardNumber);

            if (!string.IsNullOrEmpty(creditCardNumber)) {
                // The three groups together span the full length, so the pattern can only match
                // the whole string; a number with any non-zero middle digit does not match.
                var regEx = new Regex("(?<firstDigit>[0-9]{1})(?<maskDigits>[0]{" + (creditCardNumber.Length - 5).ToString(CultureInfo.InvariantCulture) + "})(?<lastFourDigits>[0-9]{4})");
                var match = regEx.Match(creditCardNumber);
                if (match.Success) {
                    secureString = Fenvato.TravelData.Helpers.Extensions.ToSecureString(match.Groups["firstDigit"].Value + match.Groups["maskDigits"].Value.Replace('0', 'X') + match.Groups["lastFourDigits"].Value);
                }
            }

            // Without a match, the input text is what gets converted back, so the number is
            // returned unmasked.
            return Fenvato.TravelData.Helpers.Extensions.ToNormalString(secureString);
        }

        /// <summary>
        /// Walks the direct children of ValidTicketInfo in document order. Each ETicketNum starts a
        /// new TicketData, and the siblings that follow are attached to it until the next
        /// ETicketNum. Only TicketData objects started by an ETicketNum are added to the result, so
        /// data appearing before the first one is not returned. Unknown child names are ignored.
        /// </summary>
        internal static TicketInfo ParseValidTicketInfoResponse(XmlNode response, Person person)
        {
            string airlineCode = string.Empty;
            string exchangedTicketNumber = string.Empty;
            var ticketInfo = new TicketInfo();
            TicketData currentTicketData = new TicketData();

            var validTicketInfoNode = response.SelectSingleNode("//ValidTicketInfo");
            if (validTicketInfoNode != null) {
                // sequenceNumber counts conjunction tickets within the current ETicketNum, and
                // lastCouponNumber holds the previous segment's coupon number; both are reset at
                // each ETicketNum.
                int sequenceNumber = 0;
                int lastCouponNumber = 0;
                var sequenceNodes = validTicketInfoNode.ChildNodes;
                if (sequenceNodes != null && sequenceNodes.Count > 0) {
                    foreach (XmlNode currentNode in sequenceNodes) {
                        if (currentNode.Name.Equals("ETicketNum", StringComparison.InvariantCultureIgnoreCase)) {
                            currentTicketData = new TicketData();
                            currentTicketData.AirlineCode = currentNode.ToString("AirV");
                            currentTicketData.TicketNumber = currentNode.ToString("FirstTkNum");
                            // The first ticket number is also kept in exchangedTicketNumber. Later
                            // forms of payment copy it, and conjunction ticket numbers are counted
                            // from it.
                            exchangedTicketNumber = currentNode.ToString("FirstTkNum");
                            currentTicketData.LastTicketNumber = currentNode.ToString("LastTkNum");
                            currentTicketData.PlatingCarrier = currentNode.ToString("AirV");
                            if (!string.IsNullOrEmpty(currentNode.ToString("VndIssueDt"))) {
                                // A non-empty issue date must be exactly yyyyMMdd, or ParseExact
                                // throws FormatException out of this method.
                                currentTicketData.VendorIssueDate = DateTime.ParseExact(currentNode.ToString("VndIssueDt"), "yyyyMMdd", CultureInfo.InvariantCulture);
                            }

                            sequenceNumber = 0;
                            lastCouponNumber = 0;
                            // The TicketData is added to the result now and then filled in place
                            // by the siblings that follow.
                            ticketInfo.TicketData.Add(currentTicketData);
                        }
                        else if (currentNode.Name.Equals("FareConstruction", StringComparison.InvariantCultureIgnoreCase)) {
                            // A later FareConstruction for the same ticket overwrites an earlier
                            // one.
                            currentTicketData.FareConstruction = currentNode.ToString("FareConstructText");
                        }
                        else if (currentNode.Name.Equals("OriginationData", StringComparison.InvariantCultureIgnoreCase)) {
                            currentTicketData.PCC = currentNode.ToString("PCC");
                            currentTicketData.TravAgntID = currentNode.ToString("TravAgntID");
                        }
                        else if (currentNode.Name.Equals("GenQuoteDetails", StringComparison.InvariantCultureIgnoreCase)) {
                            TicketGenQuoteInfo generalQuote = new TicketGenQuoteInfo();

                            generalQuote.BaseFare = currentNode.ToString("BaseFareAmt");
                            generalQuote.BaseFareDecimal = currentNode.ToInt("BaseDecPos");
                            generalQuote.BaseFareCurrency = currentNode.ToString("BaseFareCurrency");
                            // When EquivAmt is present, even empty, the equivalent decimal
                            // position and currency are read too; when it is absent, all three
                            // stay unset.
                            if (currentNode.ToString("EquivAmt") != null) {
                                generalQuote.EquivalentAmount = currentNode.ToString("EquivAmt");
                                generalQuote.EquivalentDecimal = currentNode.ToInt("EquivDecPos");
                                generalQuote.EquivalentCurrency = currentNode.ToString("EquivCurrency");
                            }

                            generalQuote.TotalFare = currentNode.ToString("TotAmt");
                            generalQuote.TotalFareDecimal = currentNode.ToInt("TotDecPos");
                            generalQuote.TotalCurrency = currentNode.ToString("TotCurrency");
                            var taxNodes = currentNode.SelectNodes("TaxDataAry/TaxData");
                            if (taxNodes != null) {
                                foreach (XmlNode taxData in taxNodes) {
                                    AirTax tax = new AirTax();
                                    if (!string.IsNullOrEmpty(taxData.ToString("Amt")) && !taxData.ToString("Amt").Equals("EXEMPT", StringComparison.OrdinalIgnoreCase)) {
                                        // Amounts other than empty or EXEMPT are parsed with
                                        // double.Parse in invariant culture, so any other text
                                        // throws FormatException.
                                        tax.Amount = double.Parse(taxData.ToString("Amt"), CultureInfo.InvariantCulture);
                                    }

                                    tax.TaxAmount = taxData.ToString("Amt")?.TrimStart('0');
                                    tax.Code = taxData.ToString("Country");
                                    generalQuote.Taxes.Add(tax);
                                }
                            }

                            currentTicketData.GenQuoteInfo = generalQuote;
                        }
                        else if (currentNode.Name.Equals("OtherFOP", StringComparison.InvariantCultureIgnoreCase)) {
                            FormOfPayment formOfPayment = new FormOfPayment();
                            // Other forms of payment take their type from FOPID, credit card ones
                            // from ID, and check ones are always Cheque; each records the current
                            // ticket's first number.
                            if (currentNode.ToString("FOPID") != null) {
                                formOfPayment.TypeOfPayment = EnumHelper.ConvertToTypeOfPayment(currentNode.ToString("FOPID"));
                            }

                            formOfPayment.TypeOfPaymentIsCredit = currentNode.ToBool("Type", "1");
                            formOfPayment.TypeOfPaymentIsCash = currentNode.ToBool("Type", "2");

                            formOfPayment.ExchangedTicketNumber = exchangedTicketNumber;
                            currentTicketData.FormofPayments.Add(formOfPayment);
                        }
                        else if (currentNode.Name.Equals("CreditCardFOP", StringComparison.InvariantCultureIgnoreCase)) {
                            FormOfPayment formOfPayment = new FormOfPayment();
                            if (currentNode.ToString("ID") != null) {
                                formOfPayment.TypeOfPayment = EnumHelper.ConvertToTypeOfPayment(currentNode.ToString("ID"));
                            }

                            formOfPayment.TypeOfPaymentIsCredit = currentNode.ToBool("Type", "1");
                            formOfPayment.TypeOfPaymentIsCash = currentNode.ToBool("Type", "2");
                            formOfPayment.ExchangedTicketNumber = exchangedTicketNumber;
                            currentTicketData.FormofPayments.Add(formOfPayment);
                        }
                        else if (currentNode.Name.Equals("CheckFOP", StringComparison.InvariantCultureIgnoreCase)) {
                            FormOfPayment formOfPayment = new FormOfPayment();
                            formOfPayment.TypeOfPayment = TypeOfPayment.Cheque;
                            formOfPayment.TypeOfPaymentIsCredit = currentNode.ToBool("Type", "1");
                            formOfPayment.TypeOfPaymentIsCash = currentNode.ToBool("Type", "2");
                            formOfPayment.ExchangedTicketNumber = exchangedTicketNumber;
                            currentTicketData.FormofPayments.Add(formOfPayment);
                        }
                        else if (currentNode.Name.Equals("EndorsementBox", StringComparison.InvariantCultureIgnoreCase)) {
                            // Endorsements is replaced by a new list each time an EndorsementBox
                            // appears, holding the non-empty Endors1 to Endors3 values in order.
                            currentTicketData.Endorsements = new List<string>();
                            string endOrsement1 = currentNode.ToString("Endors1");
                            string endOrsement2 = currentNode.ToString("Endors2");
                            string endOrsement3 = currentNode.ToString("Endors3");

                            if (!string.IsNullOrEmpty(endOrsement1)) {
                                currentTicketData.Endorsements.Add(endOrsement1);
                            }

                            if (!string.IsNullOrEmpty(endOrsement2)) {
                                currentTicketData.Endorsements.Add(endOrsement2);
                            }

                            if (!string.IsNullOrEmpty(endOrsement3)) {
                                currentTicketData.Endorsements.Add(endOrsement3);
                            }
                        }
                        else if (currentNode.Name.Equals("TourCode", StringComparison.InvariantCultureIgnoreCase)) {
                            if (currentNode.ToString("Rules") != null) {
                                currentTicketData.TourCode = currentNode.ToString("Rules");
                            }
                        }
                        else if (currentNode.Name.Equals("ExchangeTicket", StringComparison.InvariantCultureIgnoreCase)) {
                            // A non-empty OriginalTkNum marks the ticket as an exchange and keeps
                            // that number.
                            if (!string.IsNullOrEmpty(currentNode.ToString("OriginalTkNum"))) {
                                currentTicketData.IsExchangedTicket = true;
                                currentTicketData.ExchangedTicket = currentNode.ToString("OriginalTkNum");
                            }
                        }
                        else if (currentNode.Name.Equals("AirSegInfo", StringComparison.InvariantCultureIgnoreCase)) {
                            var node = currentNode;
                            var segmentInfo = new TicketSegmentInfo();
                            segmentInfo.CarrierCode = airlineCode;
                            segmentInfo.CouponStatus = node.ToString("CouponStatus");
                            string flightNumber = node.ToString("FltNum");
                            if (!string.IsNullOrEmpty(flightNumber)) {
                                segmentInfo.FlightNumber = flightNumber.Equals("OPEN") ? 0 : node.ToInt("FltNum");
                                segmentInfo.IsOpenSegment = flightNumber.Equals("OPEN");
                            }

                            segmentInfo.CouponNumber = node.ToInt("CouponNum");
                            // A coupon number of 1, or one lower than the previous segment's,
                            // starts the next conjunction ticket. For coupons 1, 2, 3, 4, 1, 2,
                            // the sequence numbers are 1, 1, 1, 1, 2, 2.
                            if (segmentInfo.CouponNumber.Equals(1) || segmentInfo.CouponNumber < lastCouponNumber) {
                                sequenceNumber++;
                            }

                            segmentInfo.ConjuctionTicketSequenceNumber = sequenceNumber;
                            // The first ticket in the sequence uses the ETicketNum number as it
                            // is; later ones add the sequence minus 1 to it.
                            if (sequenceNumber.Equals(1)) {
                                segmentInfo.TicketNumber = exchangedTicketNumber;
                            }
                            else {
                                // For example, first ticket 1234567890123 with sequence 2 gives
                                // 1234567890124. The TicketData is then flagged as a conjunction
                                // ticket, and its count is set to the current sequence.
                                segmentInfo.TicketNumber = (double.Parse(exchangedTicketNumber) + (sequenceNumber - 1)).ToString(CultureInfo.InvariantCulture);
                                segmentInfo.ConjuctionTicketSequenceNumber = sequenceNumber;
                                currentTicketData.HasConjuctionTicket = true;
                                currentTicketData.ConjuctionTicketCount = sequenceNumber;
                            }

                            // Departure and validity dates must be yyyyMMdd when non-empty, or
                            // ParseExact throws. An empty departure date gives the DateTime
                            // default.
                            segmentInfo.DepartureDate = string.IsNullOrEmpty(node.ToString("Dt")) ? default : DateTime.ParseExact(node.ToString("Dt"), "yyyyMMdd", CultureInfo.InvariantCulture);
                            if (node.ToString("NotValidBeforeDt") != null) {
                                if (node.ToString("NotValidBeforeDt")?.Length > 0) {
                                    segmentInfo.CouponNotValidBefore = DateTime.ParseExact(node.ToString("NotValidBeforeDt"), "yyyyMMdd", CultureInfo.InvariantCulture);
                                }
                            }

                            if (node.ToString("NotValidAfterDt") != null) {
                                if (node.ToString("NotValidAfterDt")?.Length > 0) {
                                    segmentInfo.CouponNotValidAfter = DateTime.ParseExact(node.ToString("NotValidAfterDt"), "yyyyMMdd", CultureInfo.InvariantCulture);
                                }
                            }

                            // The coupon is recorded after the sequence check, so the next segment
                            // is compared with this one.
                            lastCouponNumber = segmentInfo.CouponNumber;
                            segmentInfo.FlightStatus = node.ToString("Status");
                            segmentInfo.ClassOfService = node.ToString("BIC");
                            segmentInfo.CarrierCode = node.ToString("AirV");
                            segmentInfo.OriginAirport = node.ToString("StartAirp");
                            if (node.ToString("AllowCnt") != null) {
                                // The baggage text joins AllowCnt and AllowInd, so 2 and PC give
                                // 2PC.
                                segmentInfo.Baggage = node.ToString("AllowCnt") + node.ToString("AllowInd");
                            }

                            segmentInfo.DestinationAirport = node.ToString("EndAirp");
                            // Route joins the origin and destination codes without a separator, so
                            // LHR and JFK give LHRJFK.
                            segmentInfo.Route = segmentInfo.OriginAirport + segmentInfo.DestinationAirport;
                            if (node.ToString("StartTm") != null) {
                                // Start time is padded to four digits before the colon goes in, so
                                // 845 becomes 08:45.
                                segmentInfo.DepartureTime = node.ToString("StartTm").PadLeft(4, '0').Insert(2, ":");
                            }

                            if (!string.IsNullOrEmpty(node.ToString("FIC"))) {
                                segmentInfo.FareBasisCode = node.ToString("FIC");
                            }

                            currentTicketData.TicketSegments.Add(segmentInfo);
                        }
                        else if (currentNode.Name.Equals("PsgrFacilityCharge", StringComparison.InvariantCultureIgnoreCase)) {
                            // Facility charges replace any earlier list on the current ticket.
                            var pfcNodes = currentNode.SelectNodes("PFCAry/PFC");
                            if (pfcNodes is not null) {
                                currentTicketData.PassengerFacilityCharges = ParsePassengerFacilityCharge(pfcNodes);
                            }
                        }
                    }
                }
            }

            return ticketInfo;
        }
        private static Double GetAmount(XmlNode node, string amountNodeName, string decimalPositionNodeName)
        {
            double amount = 0;
            if (node is not null && !String.IsNullOrEmpty(amountNodeName)) {
                try {
                    amount = node.ToDouble(amountNodeName, decimalPositionNodeName);

                }
                catch (FormatException ex) {
                    TraveldataTracing.WriteFactoryWarning("GetAmount", ex.Message, amountNodeName);
                }
            }

            return amount;
        }

        /// <summary>
        /// Replaces each occurrence of the tab stop character with a real tab and removes CR LF
        /// pairs; a lone CR or LF stays. string.Replace throws when tabStopCharacter is null or
        /// empty.
        /// </summary>
        internal static string CleanupTerminalRequest(string request, string tabStopCharacter)
        {
            return request
                .Replace(tabStopCharacter, "\t")
                .Replace("\r\n", string.Empty);
        }

        // If the first line of the current terminal response repeats any existing lines of the previous response
        // search for those lines in the previous response and then remove those repeated lines
        internal static void RemoveDuplicateTerminalLines(ref List<string> currentResponse, List<string> previousResponse)
        {
            // Nothing is removed when either list is null or empty.
            if (currentResponse == null || previousResponse == null || currentResponse.Count == 0 || previousResponse.Count == 0)
            {
                return;
            }

            // With LastIndexOf, only the last occurrence of the first current line in the previous
            // response is tried; if it fails, no earlier occurrence is checked.
            var matchFromIndex = previousResponse.LastIndexOf(currentResponse[0]);
            if (matchFromIndex == -1)
            {
                return;
            }

            var currentResponseIndex = 0;
            var numberOfLinesMatched = 1;
            var matched = true;
            // Every previous line after the match must equal the next current line, compared
            // ordinally. For previous A, B, C and current B, C, D, the match starts at B, C equals
            // C, two lines match, and the result is D. If the current list runs out first, as with
            // current B alone, nothing is removed.
            for (var p = matchFromIndex + 1; p < previousResponse.Count; p++)
            {
                currentResponseIndex++;

                // no more lines in the current response to compare to
                if (currentResponseIndex > currentResponse.Count - 1)
                {
                    matched = false;
                    break;
                }

                var previousResponseLine = previousResponse[p];
                var currentResponseLine = currentResponse[currentResponseIndex];

                if (!currentResponseLine.Equals(previousResponseLine, StringComparison.Ordinal))
                {
                    matched = false;
                    break;
                }

                numberOfLinesMatched++;
            }

            // matched all lines until the end of the previous response, remove those lines from the current response 
            if (matched)
            {
                // When the match is on the last previous line, the loop does not run and exactly
                // one line is removed; current C after previous A, B, C becomes empty.
                currentResponse.RemoveRange(0, numberOfLinesMatched);
            }
        }

        /// <summary>
        /// Creates the root node from the transaction name and version given as one pair.
        /// </summary>
        internal static XmlNode CreateRootNode(string[] transactionNameAndVersion)
        {
            // Expects at least two elements, name first and version second. A shorter array throws
            // IndexOutOfRangeException, and extra elements are ignored.
            return CreateRootNode(transactionNameAndVersion[0], transactionNameAndVersion[1]);
        }

        /// <summary>
        /// The element name is the transaction name, an underscore and the version, so
        /// TicketRevalidate with version 1_0 gives TicketRevalidate_1_0. Each call creates its own
        /// XmlDocument, and CreateElement throws XmlException if the joined name is not a valid XML
        /// name.
        /// </summary>
        internal static XmlNode CreateRootNode(string transactionName, string transactionVersion)
        {
            StringBuilder buffer = new StringBuilder(transactionName);
            buffer.Append("_");
            buffer.Append(transactionVersion);

            XmlDocument requestDocument = new XmlDocument { XmlResolver = null };
            XmlNode rootNode = requestDocument.CreateElement(buffer.ToString());
            requestDocument.AppendChild(rootNode);
            return rootNode;
        }

        /// <summary>
        /// Gets the warning message from the xml response.
        /// </summary>
        /// <param name="response"> The response received from the terminal.</param>
        /// <returns>Warning message enumeration representing the host message.</returns>
        internal static WarningMessage GetWarningMessage(XmlNode response)
        {
            // Same as the two-argument form with no transaction-specific node, so only the generic
            // error code and RespHeader are checked.
            return GetWarningMessage(response, string.Empty);
        }

        /// <summary>
        /// The get warning message from the xml response.
        /// </summary>
        /// <param name="response"> The response received from the terminal. </param>
        /// <param name="transactionSpecificNodeName"> The transaction specific WarningCode / Error node name.</param>
        /// <returns> Warning message enumeration representing the host message. </returns>
        internal static WarningMessage GetWarningMessage(this XmlNode response, string transactionSpecificNodeName)
        {
            // The generic error code is looked up first, but a transaction-specific node, when one
            // is named, takes priority below.
            XmlNode warningTransactionErrorCodeNode = response.SelectSingleNode("//TransactionErrorCode/Code");
            XmlNode warningSpecificNode = null;

            if (string.IsNullOrEmpty(transactionSpecificNodeName).Equals(false))
            {
                // The name is put after //, so the specific node is found anywhere in the
                // response.
                warningSpecificNode = response.SelectSingleNode("//" + transactionSpecificNodeName);
            }

            // Test if it is a fare quote not completed but no warning
            XmlNode responseError = response.SelectSingleNode("//RespHeader");
            // A RespHeader whose ErrMsg passes ToBool returns UnableToFareQuote before any code is
            // examined.
            if (responseError != null && responseError.ToBool("ErrMsg"))
            {
                return WarningMessage.UnableToFareQuote;
            }

            if (warningTransactionErrorCodeNode == null && warningSpecificNode == null)
            {
                return WarningMessage.NoWarningOrError;
            }
            else
            {
                string code;
                if (warningSpecificNode != null && warningSpecificNode.SelectSingleNode("ErrorCode") != null)
                {
                    // Leading zeros are removed only from the specific node's ErrorCode, so 0020
                    // maps to 20; the generic Code text is used as it is.
                    code = warningSpecificNode.SelectSingleNode("ErrorCode").InnerText;
                    code = code.TrimStart('0');
                }
                else if (warningTransactionErrorCodeNode != null)
                {
                    code = warningTransactionErrorCodeNode.InnerText;
                }
                else
                {
                    // A specific node without an ErrorCode, together with no generic code, means
                    // no warning.
                    return WarningMessage.NoWarningOrError;
                }

                WarningMessage errorMessage;

                // Any code not listed, including the empty string left by an all-zero ErrorCode,
                // maps to GeneralSystemError, as does code 19.
                switch (code)
                {
                    case "1":
                        errorMessage = WarningMessage.NoAvailabilityForThisRequest;
                        break;
                    case "14":
                        errorMessage = WarningMessage.InvalidExcludeTrains;
                        break;
                    case "19":
                        errorMessage = WarningMessage.GeneralSystemError;
                        break;
                    case "20":
                        errorMessage = WarningMessage.NoMoreLaterFlights;
                        break;
                    case "21":
                        errorMessage = WarningMessage.NoDisplayableFlights;
                        break;
                    case "22":
                        errorMessage = WarningMessage.InvalidCannelId;
                        break;
                    case "23":
                        errorMessage = WarningMessage.InvalidCarrier;
                        break;
                    case "24":
                        errorMessage = WarningMessage.NoCarrierSpecificAvailabilityForThisCarrier;
                        break;
                    case "25":
                        errorMessage = WarningMessage.DateOutsideSystemRange;
                        break;
                    case "26":
                        errorMessage = WarningMessage.CarrierLinkUnavailable;
                        break;
                    case "28":
                        errorMessage = WarningMessage.InvalidSCCId;
                        break;
                    case "29":
                        errorMessage = WarningMessage.ModifierCombinationNotValid;
                        break;
                    case "31":
                        errorMessage = WarningMessage.FlightNotFoundCheckAvailability;
                        break;
                    case "32":
                        errorMessage = WarningMessage.RestrictedByAgency;
                        break;
                    case "36":
                        errorMessage = WarningMessage.UnauthorisedAgent;
                        break;
                    case "37":
                        errorMessage = WarningMessage.InvalidExcludeCodeshare;
                        break;
                    case "38":
                        errorMessage = WarningMessage.Unable_00;
                        break;
                    case "42":
                        errorMessage = WarningMessage.NoDirectServiceBetweenCities;
                        break;
                    case "10000":
                        errorMessage = WarningMessage.PassengerNameNumberIsIncorrect;
                        break;
                    case "87":
                        errorMessage = WarningMessage.TravelRestrictionExistAtBoardingPoint;
                        break;
                    case "88":
                        errorMessage = WarningMessage.TravelRestrictionExistAtOffPoint;
                        break;
                    case "89":
                        errorMessage = WarningMessage.TravelRestrictionExistAtMidPoint;
                        break;
                    case "90":
                        errorMessage = WarningMessage.TravelRestrictionExistForVendor;
                        break;
                    default:
                        errorMessage = WarningMessage.GeneralSystemError;
                        break;
                }

                return errorMessage;
            }
        }

        /// <summary>
        /// Resolves the response to a WarningMessage with no transaction-specific node and returns
        /// that value's text.
        /// </summary>
        internal static string GetWarningMessageDescription(XmlNode response)
        {
            WarningMessage warningMessage = GetWarningMessage(response, string.Empty);
            return GetWarningMessageDescription(warningMessage);
        }

        /// <summary>
        /// Returns upper-case text for the listed values and an empty string for any other value,
        /// including NoWarningOrError and the travel restriction values. An empty result means no
        /// text is defined.
        /// </summary>
        internal static string GetWarningMessageDescription(this WarningMessage warningMessage)
        {
            string warningMessageText = string.Empty;
            switch (warningMessage)
            {
                case WarningMessage.GeneralSystemError:
                    {
                        warningMessageText = "GENERAL SYSTEM ERROR";
                        break;
                    }

                case WarningMessage.InvalidCarrier:
                    {
                        // The text begins with a space and names no carrier; the leading space is
                        // part of the returned string.
                        warningMessageText = " IS A NON-PARTICIPANT - ENTRY IS INVALID";
                        break;
                    }

                case WarningMessage.NoDisplayableFlights:
                    {
                        warningMessageText = "NO DISPLAYABLE FLIGHTS";
                        break;
                    }

                case WarningMessage.NoMoreLaterFlights:
                    {
                        warningMessageText = "NO MORE LATER FLIGHTS";
                        break;
                    }

                case WarningMessage.NoMoreEarlierFlights:
                    {
                        warningMessageText = "NO MORE EARLIER FLIGHTS";
                        break;
                    }

                case WarningMessage.NoCarrierSpecificAvailabilityForThisCarrier:
                    {
                        warningMessageText = "NO CARRIER SPECIFIC CAPABILITY FOR THIS CARRIER";
                        break;
                    }

                case WarningMessage.CarrierLinkUnavailable:
                    {
                        warningMessageText = "CARRIER LINK UNAVAILABLE";
                        break;
                    }

                case WarningMessage.DateOutsideSystemRange:
                    {
                        warningMessageText = "REQUESTED DATE OUTSIDE SYSTEM RANGE";
                        break;
                    }

                case WarningMessage.NoDirectServiceBetweenCities:
                    {
                        warningMessageText = "NO DIRECT SERVICE BETWEEN CITIES";
                        break;
                    }

                case WarningMessage.PassengerNameNumberIsIncorrect:
                    {
                        warningMessageText = "PASSENGER NAME NUMBER IS INCORRECT";
                        break;
                    }

                case WarningMessage.UnableToFareQuote:
                    {
                        warningMessageText = "UNABLE TO FARE QUOTE";
                        break;
                    }

                case WarningMessage.NoAvailabilityForThisRequest:
                    {
                        warningMessageText = "NO AVAILABILITY FOR THIS REQUEST";
                        break;
                    }

                case WarningMessage.InvalidExcludeTrains:
                    {
                        warningMessageText = "INVALID EXCLUDE TRAINS";
                        break;
                    }

                case WarningMessage.InvalidCannelId:
                    {
                        warningMessageText = "INVALID CHANNEL ID";
                        break;
                    }

                case WarningMessage.InvalidSCCId:
                    {
                        warningMessageText = "INVALID SCC OVERRIDE";
                        break;
                    }

                case WarningMessage.ModifierCombinationNotValid:
                    {
                        warningMessageText = "INVALID MODIFIER COMBINATION";
                        break;
                    }

                case WarningMessage.RestrictedByAgency:
                    {
                        warningMessageText = "AGENCY RESTRICTED";
                        break;
                    }

                case WarningMessage.UnauthorisedAgent:
                    {
                        warningMessageText = "AGENT NOT AUTHORISED";
                        break;
                    }

                case WarningMessage.InvalidExcludeCodeshare:
                    {
                        warningMessageText = "INVALID EXCLUDE CODESHARE";
                        break;
                    }

                case WarningMessage.Unable_00:
                    {
                        warningMessageText = "UNABLE 00";
                        break;
                    }

                case WarningMessage.FlightNotFoundCheckAvailability:
                    {
                        warningMessageText = "FLIGHT NOT FOUND - CHECK AVAILABILITY";
                        break;
                    }
            }

            return warningMessageText;
        }

        /// <summary>
        /// Adds SCCData under the flight node when either id is non-null. Each child is added only
        /// when its value is non-empty, so an empty ChannelId with a null NsccId still produces an
        /// empty SCCData.
        /// </summary>
        internal static void AddSccDataNode(AirfareSearchCriteria searchCriteria, XmlNode flightSpecificNode)
        {
            if (searchCriteria.ChannelId != null || searchCriteria.NsccId != null)
            {
                XmlNode sccDataNode = flightSpecificNode.AddNode("SCCData");
                if (string.IsNullOrEmpty(searchCriteria.ChannelId).Equals(false))
                {
                    sccDataNode.AddNode("ChannelID", searchCriteria.ChannelId);
                }

                if (string.IsNullOrEmpty(searchCriteria.NsccId).Equals(false))
                {
                    sccDataNode.AddNode("SCCID", searchCriteria.NsccId);
                }
            }
        }

        /// <summary>
        /// Adds one TktValidityNVBDt under ParentNode per call, with the indicator in Ind and the
        /// segment number and date under SegNumAry/SegNumInfo; two calls give two sibling blocks. A
        /// null date passes null as the NVBDt value.
        /// </summary>
        internal static void AddTktValidityNvbDtNode(string SegNum,DateTime? NotValidDate, string NotValidInd, XmlNode ParentNode)
        {

            XmlNode nvbrequest = ParentNode.AddNode("TktValidityNVBDt");
            nvbrequest.AddNode("Ind", NotValidInd);

            XmlNode nvbrequestSegNumAry = nvbrequest.AddNode("SegNumAry");
            XmlNode nvbrequestSegNums = nvbrequestSegNumAry.AddNode("SegNumInfo");
            nvbrequestSegNums.AddNode("SegNum", SegNum);
            // The date is formatted as ddMMMyy in the invariant culture, so the month
            // abbreviation does not follow the thread culture.
            nvbrequestSegNums.AddNode("NVBDt", NotValidDate.HasValue ? NotValidDate.GetValueOrDefault().ToString("ddMMMyy", CultureInfo.InvariantCulture) : null);
        }
    }
}
