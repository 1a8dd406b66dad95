/*
 * Builds FareScheduleDisplay requests at version 6 and turns the host's replies into a
 * FareScheduleResponse. Both request builders create the same root and end with the same
 * FareScheduleMods block from AddFareScheduleModifier. They differ only in the availability part:
 * one sends a fresh AirAvailMods search, the other a follow-up keyed by a token from an earlier
 * response. Parsing fills one shared FareScheduleResponse in a fixed order. The availability part
 * comes first, because the fare step pairs fares with its segments and the header step writes info
 * messages onto it. Fares, header currency and message, and the warning text follow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using Fenvato.CommonLibrary.Helpers;
using Fenvato.TravelData.Helpers;
using Fenvato.TravelData.Search;

namespace Fenvato.TravelData.Factory.Elsavan
{
      /// <summary>
      /// Helper class for building/parsing Fare Schedule requests/responses
      /// </summary>
      internal static class FareScheduleHelper
      {
            #region METHODS : PUBLIC
            /// <summary>
            /// Create a Fare Schedule request
            /// </summary>
            /// <param name="fareScheduleSearch">Fare schedule details</param>
            /// <returns>The request XML</returns>
            public static XmlNode CreateFareScheduleRequest(this FareScheduleSearch fareScheduleSearch)
            {
                  XmlNode rootNode = GeneralHelper.CreateRootNode("FareScheduleDisplay", "6");
                  // The availability modifiers go under AirAvailMods before the fare schedule
                  // modifiers are appended, so the request holds AirAvailMods and then
                  // FareScheduleMods.
                  XmlNode availabilityModsNode = rootNode.AddNode("AirAvailMods");
                  AvailabilityHelper.AddAvailabilityRequest(fareScheduleSearch.AirAvailability, availabilityModsNode, true);
                  AddFareScheduleModifier(fareScheduleSearch, rootNode);
                  return rootNode;
            }

            /// <summary>
            /// Create a Fare Schedule request for a previous Availability response
            /// </summary>
            /// <param name="fareScheduleSearch">The fare schedule search params</param>
            /// <param name="moreAvailabilityToken">The token from the original response to use</param>
            /// <returns>The request XML</returns>
            public static XmlNode CreateMoreAvailabilityFareScheduleRequest(FareScheduleSearch fareScheduleSearch, string moreAvailabilityToken)
            {
                  XmlNode rootNode = GeneralHelper.CreateRootNode("FareScheduleDisplay", "6");
                  // No AirAvailMods search block is built here; the token replaces the search
                  // criteria, while the fare modifiers are still taken from fareScheduleSearch.
                  AvailabilityHelper.AddAdditionalAirAvailabilityRequest(moreAvailabilityToken, rootNode);
                  AddFareScheduleModifier(fareScheduleSearch, rootNode);
                  return rootNode;
            }

            /// <summary>
            /// Convert raw host response to a fare schedule response
            /// </summary>
            /// <param name="rawFareScheduleresponse">The host response</param>
            /// <param name="fareScheduleSearch">Fare schedule search params</param>
            /// <returns>Fare schedule response</returns>
            public static FareScheduleResponse ParseFareScheduleResponse(XmlNode rawFareScheduleresponse, FareScheduleSearch fareScheduleSearch)
            {
                  FareScheduleResponse fareScheduleResponse = new FareScheduleResponse();

                  // Must run first: it sets AirAvailabilityResponse, whose Segments
                  // ParseFareResponse indexes and whose InfoMessages ParseFsdHeaderMessage
                  // replaces.
                  ParseScheduleResponse(rawFareScheduleresponse, fareScheduleSearch, fareScheduleResponse);
                  // A missing FareSchedule node leaves FareScheduleDisplayFares unassigned rather
                  // than set to an empty list.
                  ParseFareResponse(fareScheduleResponse, rawFareScheduleresponse.SelectSingleNode("//FareSchedule"));
                  ParseFsdHeaderMessage(fareScheduleResponse, rawFareScheduleresponse);
                  // Runs last and only sets WarningMessage when the FareSchedule area reports a
                  // warning.
                  ParseWarningMessages(fareScheduleResponse, rawFareScheduleresponse);

                  return fareScheduleResponse;
            }
            #endregion

            #region METHODS : PRIVATE
            /// <summary>
            /// Add fare schedule modifier into rootnode
            /// </summary>
            /// <param name="fareScheduleSearch">Fare schedule search params</param>
            /// <param name="xNode">rootNode</param>
            private static void AddFareScheduleModifier(this FareScheduleSearch fareScheduleSearch, XmlNode xNode)
            {
                  XmlNode fareScheduleModsNode = xNode.AddNode("FareScheduleMods");
                  // Every FSDMods child is added on each call, in this fixed order; options that
                  // are off are given an empty or "N" value rather than left out.
                  XmlNode fsdModsNode = fareScheduleModsNode.AddNode("FSDMods");
                  fsdModsNode.AddNode("TravDt", fareScheduleSearch.AirAvailability.DepartureDate.ToWebServiceDateString());
                  // EndDt is only filled for return searches; a one-way search sends an empty
                  // value even if EndDate holds a date.
                  fsdModsNode.AddNode("EndDt", fareScheduleSearch.IsReturn ? fareScheduleSearch.EndDate.ToWebServiceDateString() : string.Empty);
                  fsdModsNode.AddNode("BIC", string.IsNullOrEmpty(fareScheduleSearch.BookingCode) ? string.Empty : fareScheduleSearch.BookingCode);
                  // PenModifier and NoRestriction use "Y" or empty, while AdvPurch, MinStay,
                  // MaxStay, OW and BaseFareOnly use "Y" or "N".
                  fsdModsNode.AddNode("PenModifier", fareScheduleSearch.IsPenaltySpecified ? "Y" : "");
                  // Invariant culture keeps '.' as the decimal separator, so a penalty of 50.5 is
                  // written as "50.5" whatever the thread culture is.
                  fsdModsNode.AddNode("PenAmt", fareScheduleSearch.IsPenaltySpecified ? fareScheduleSearch.PenaltyAmount.ToString(CultureInfo.InvariantCulture) : string.Empty);
                  fsdModsNode.AddNode("AdvPurch", fareScheduleSearch.IsAdvancePurchase ? "Y" : "N");
                  fsdModsNode.AddNode("MinStay", fareScheduleSearch.IsMinimumStay ? "Y" : "N");
                  fsdModsNode.AddNode("MaxStay", fareScheduleSearch.IsMaximumStay ? "Y" : "N");
                  fsdModsNode.AddNode("OW", fareScheduleSearch.IsOneWay ? "Y" : "N");
                  fsdModsNode.AddNode("NoRestriction", fareScheduleSearch.NoRestriction ? "Y" : "");
                  fsdModsNode.AddNode("BaseFareOnly", fareScheduleSearch.BaseFareOnly ? "Y" : "N");
            }

            /// <summary>
            /// Parse availability response
            /// </summary>
            /// <param name="hostResponse">Host response</param>
            /// <param name="fareScheduleSearch">Fare schedule search params</param>
            /// <param name="fareScheduleResponse">fare schedule response</param>
            private static void ParseScheduleResponse(XmlNode hostResponse, FareScheduleSearch fareScheduleSearch, FareScheduleResponse fareScheduleResponse)
            {
                  // Parse availability response
                  AirAvailabilityResponse airAvailabilityResponse = AvailabilityHelper.ParseAvailabilityResponse(hostResponse.SelectSingleNode("//AirAvail"), fareScheduleSearch.AirAvailability);
                  // Attached to the response before headlines and warnings are filled in, so the
                  // later assignments land on the same object the response holds.
                  fareScheduleResponse.AirAvailabilityResponse = airAvailabilityResponse;
                  airAvailabilityResponse.AdvertisingHeadlines = hostResponse.SelectSingleNode("//HeadLineAd").ParseAdvertisingHeadlines();

                  // Check for warning in general area
                  if (airAvailabilityResponse.WarningMessage == WarningMessage.NoWarningOrError)
                        airAvailabilityResponse.WarningMessage = hostResponse.GetWarningMessage("AirAvail");
            }

            /// <summary>
            /// Parse the fare response
            /// </summary>
            /// <param name="fareScheduleResponse">Response object to parse into</param>
            /// <param name="fareScheduleNode">Node containing fare information</param>
            private static void ParseFareResponse(FareScheduleResponse fareScheduleResponse, XmlNode fareScheduleNode)
            {
                  // Without a FareSchedule node the method returns before assigning
                  // FareScheduleDisplayFares.
                  if (fareScheduleNode == null)
                        return;

                  List<FareScheduleDisplayFare> fareDisplayFares = new List<FareScheduleDisplayFare>();

                  // The nth FSDFltItem is tied to the nth segment by position, not by its
                  // AvailItemNum, so flight items must arrive in segment order and number no more
                  // than the segments.
                  ReadOnlyCollection<AirSegment> airSegments = fareScheduleResponse.AirAvailabilityResponse.Segments;

                  // Counts only FSDFltItem nodes and serves as the index into airSegments.
                  int lineNumberCount = 0;
                  // The query drops null children, the ResponseHeader, and FSDOptionalText whose
                  // AvailItemNum is exactly "0", which ParseFsdHeaderMessage reads instead. Other
                  // optional text, including entries with no AvailItemNum, is kept. Children with
                  // other names pass the filter but match neither branch below, so they are
                  // ignored.
                  foreach (XmlNode childNode in fareScheduleNode.ChildNodes.Cast<XmlNode>().Where(childNode => childNode != null).Select(childNode => new
                  {
                        childNode,
                        availItemNumNode = childNode.SelectSingleNode("AvailItemNum")
                  }).Where(a => a.childNode.Name != "ResponseHeader" && (a.childNode.Name != "FSDOptionalText" || a.availItemNumNode == null || a.availItemNumNode.InnerText != "0")).Select(a => a.childNode))
                  {
                        if (childNode.Name == "FSDFltItem")
                        {
                              string fareAmt = childNode.ToString("FareAmt");
                              // TripType maps an empty value to Unknown, "R" to RoundTrip and any
                              // other value to OneWay; FareBasis becomes an empty string when FIC
                              // is null or empty.
                              FareScheduleDisplayFare fareScheduleDisplayFare = new FareScheduleDisplayFare()
                              {
                                    AirSegmentLineNumber = childNode.ToInt("AvailItemNum"),
                                    YAmt = childNode.ToInt("YAmt"),
                                    FareBasis = string.IsNullOrEmpty(childNode.ToString("FIC")) ? string.Empty : childNode.ToString("FIC"),
                                    BookingClass = childNode.ToString("BookClass"),
                                    TripType = childNode.ToString("TripType") == string.Empty ? TripType.Unknown : childNode.ToString("TripType") == "R" ? TripType.RoundTrip : TripType.OneWay,
                                    RuleLookUpRequired = childNode.ToBool("RuleLookup")

                              };
                              // When FareAmt is missing or empty, FareAmt and FareAmtDecimalPlaces
                              // keep their defaults.
                              if (fareAmt != null && !string.IsNullOrEmpty(fareAmt))
                              {
                                    fareScheduleDisplayFare.FareAmt = Convert.ToDouble(fareAmt, CultureInfo.InvariantCulture);
                                    // Decimal places are counted from the text as sent: "123.45"
                                    // gives 6 - 3 - 1 = 2 and "150" gives 0, so "80.00" still
                                    // counts as 2.
                                    fareScheduleDisplayFare.FareAmtDecimalPlaces = fareAmt.LastIndexOf('.') > -1 ? fareAmt.Length - fareAmt.LastIndexOf('.') - 1 : 0;
                              }

                              fareScheduleDisplayFare.AirSegmentId = airSegments[lineNumberCount].Id;
                              fareDisplayFares.Add(fareScheduleDisplayFare);
                              lineNumberCount++;
                        }
                        else if (childNode.Name == "FSDOptionalText")
                        {
                              // AvailItemNum is read as a 1-based position in the fares collected
                              // so far. Text for item 3 attaches to the third FSDFltItem, so it
                              // must come after that item in the response.
                              FareScheduleDisplayFare fsdFare = fareDisplayFares[childNode.ToInt("AvailItemNum") - 1];
                              fsdFare.Message = childNode.ToString("MsgText");
                        }
                  }

                  fareScheduleResponse.FareScheduleDisplayFares = fareDisplayFares;
            }

            /// <summary>
            /// Parse the FSD Header Message
            /// </summary>
            /// <param name="fareScheduleResponse">Reference to fare schedule response</param>
            /// <param name="fareScheduleNode">Node containing fare information</param>
            private static void ParseFsdHeaderMessage(FareScheduleResponse fareScheduleResponse, XmlNode fareScheduleNode)
            {
                  // Parse messages
                  List<string> infoMessages = new List<string>();

                  // Get currency code to mark prices as approximate
                  XmlNode currencyNode = fareScheduleNode.SelectSingleNode("//FareSchedule/ResponseHeader/Currency");
                  // CurrencyCode is only set when the header has a non-empty Currency value;
                  // otherwise it keeps whatever it held.
                  if (currencyNode != null && !string.IsNullOrEmpty(currencyNode.InnerText))
                        fareScheduleResponse.CurrencyCode = new Currency(currencyNode.InnerText);

                  // Because the path starts with //, it searches the whole document containing the
                  // node. Only the first FSDOptionalText whose AvailItemNum matches through
                  // contains() with "0" is used.
                  XmlNode fsdMessageNode = fareScheduleNode.SelectSingleNode("//FareSchedule/FSDOptionalText[contains(AvailItemNum, 0)]");
                  if (fsdMessageNode != null)
                  {
                        // "MsgText" is read relative to fsdMessageNode, so it returns that
                        // node's own MsgText child.
                        XmlNode msgTextNode = fsdMessageNode.SelectSingleNode("MsgText"); // Parse message detail
                        if (msgTextNode != null)
                              infoMessages.Add(msgTextNode.InnerText);
                  }
                  // InfoMessages is always replaced, with an empty collection when no header text
                  // is found, discarding whatever it held before.
                  fareScheduleResponse.AirAvailabilityResponse.InfoMessages = infoMessages.AsReadOnly();
            }
            /// <summary>
            /// Parse Warning Messages from the response.
            /// </summary>
            /// <param name="fareScheduleResponse">Reference to fare schedule response</param>
            /// <param name="rawFareScheduleresponse">The host response</param>
            private static void ParseWarningMessages(FareScheduleResponse fareScheduleResponse, XmlNode rawFareScheduleresponse)
            {
                  // Read from the FareSchedule area, separate from the AirAvail warning already
                  // stored on the availability part.
                  WarningMessage warningMessage = rawFareScheduleresponse.GetWarningMessage("FareSchedule");
                  // With no warning, WarningMessage is left untouched; otherwise the enum value is
                  // turned into its description text.
                  if (warningMessage != WarningMessage.NoWarningOrError)
                        fareScheduleResponse.WarningMessage = warningMessage.GetWarningMessageDescription();
            }
            #endregion
      }
}
