/*
 * Builds the priced low-cost fare reply for a rail offer. It finds the fare quote whose fares
 * carry an OfferID token matching the requested offer and writes that quote's totals and passenger
 * counts into a PriceLCCResp element. It also rewrites the time window of each leg of a
 * LowCostFareSearch from arrival-time modifiers that earlier code left in CoreHelper's general
 * storage. It clears both storage entries afterwards, so those modifiers apply to one search only.
 * The class has no instance fields, so the lazily created singleton and any separately constructed
 * instance behave the same.
 */
using ModelRail = Fenvato.TravelData.ContentBroker.Models.Rail;
using LccProxy = Fenvato.TravelData;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.TravelData.ContentBroker.Helpers
{
    /// <summary>
    /// Helper class used to parse rail cache data into other required formats
    /// </summary>
    public class RailParseHelper
    {
        #region Properties

        /// <summary>
        /// Singleton instnace
        /// </summary>
        static RailParseHelper instance;

        /// <summary>
        /// Singleton instance of RailParseHelper class
        /// </summary>
        public static RailParseHelper Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new RailParseHelper();
                        }
                    }
                }
                return instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Parse low cost response and convert to xml
        /// </summary>
        public XElement ParseLowCostFareResponseToXElement(LccProxy.LowCostFareResponse response, string offerID, string searchId)
        {
            // The root is returned even when there are no quotes or no quote matches the offer, so
            // callers get an empty PriceLCCResp rather than null.
            XElement xmlPriceLCCRespRoot = new XElement("PriceLCCResp");

            if (response.FareQuotes != null && response.FareQuotes.Any())
            {
                // Takes the first quote in which at least one fare's rail extra data holds the
                // offer id; later matching quotes are ignored.
                var fare = response.FareQuotes.FirstOrDefault(x => x.Fares.Any(y => HasMatchingFares(y.ExtraDataContainer as ModelRail.RailExtraDataContainer, offerID)));

                if (fare != null)
                {
                    // LCCBookingRef is added empty and ahead of Price, so it is always the first
                    // child of a matched reply.
                    XElement xmlLCCBookingRef = new XElement("LCCBookingRef");
                    xmlPriceLCCRespRoot.Add(xmlLCCBookingRef);

                    XElement xmlLCCPrice = new XElement("Price");

                    // SetElementValue adds no element when the value is null, so a missing amount
                    // or currency leaves that child out rather than writing an empty one.
                    xmlLCCPrice.SetElementValue("GrandTotal", fare.TotalFareAmount);
                    xmlLCCPrice.SetElementValue("FareTax", fare.TotalTaxAmount);
                    xmlLCCPrice.SetElementValue("FareBase", fare.TotalBaseFareAmount);
                    // FareTotal is filled from the base fare amount, the same source as FareBase.
                    xmlLCCPrice.SetElementValue("FareTotal", fare.TotalBaseFareAmount);
                    xmlLCCPrice.SetElementValue("Currency", fare.TotalFareCurrency);


                    //Adding PriceBreakdown node
                    XElement xmlPriceBreakDown = new XElement("PriceBreakDown");

                    //Adding PriceBreakdown->Item
                    XElement xmlItem = new XElement("Item");
                    xmlItem.SetAttributeValue("TotalAmount", fare.TotalFareAmount);
                    // The per-passenger amount is a fixed "0.00"; only the grand total is carried
                    // in the item.
                    xmlItem.SetAttributeValue("PerPaxAmount", "0.00");
                    xmlItem.SetAttributeValue("DisplayText", "Grand Total");
                    xmlItem.SetAttributeValue("Currency", fare.TotalFareCurrency);
                    xmlItem.SetAttributeValue("Type", "GrandTotal");
                    xmlItem.SetAttributeValue("Code", "GrandTotal");
                    xmlPriceBreakDown.Add(xmlItem);

                    //Adding PriceBreakdown->TaxBreakDown
                    foreach (var priceInfo in fare.FareList)
                    {
                        // One TaxBreakDown per fare-list entry, recording only the passenger type
                        // and how many travellers it covers, with no amounts.
                        XElement xmlTaxBreakDown = new XElement("TaxBreakDown");                        
                        xmlTaxBreakDown.SetAttributeValue("Type", priceInfo.RequestedPassengerType);
                        xmlTaxBreakDown.SetAttributeValue("Count", priceInfo.NumberOfPassengers);
                        xmlPriceBreakDown.Add(xmlTaxBreakDown);  
                    }

                    xmlLCCPrice.Add(xmlPriceBreakDown);
                    xmlPriceLCCRespRoot.Add(xmlLCCPrice);
                }
            }

            return xmlPriceLCCRespRoot;
        }

        /// <summary>
        /// Checks whether the provdier tokens has the ids that we are searching
        /// </summary>
        /// <param name="extraDataContainer">The rail extra container in which the request the stores 'OfferId'</param>
        /// <param name="offerID">The offer id that we are searching for</param>
        /// <returns></returns>
        private bool HasMatchingFares(ModelRail.RailExtraDataContainer extraDataContainer, string offerID)
        {
            // The token name and the offer id are both compared case-insensitively, so a token
            // "offerid" with value "ab12" matches an offer id of "AB12".
            return extraDataContainer.TokenAry.LowCostTokens.Any(x => x.LccTokenName.Equals("OfferID", StringComparison.InvariantCultureIgnoreCase) && x.LccTokenValue.Equals(offerID, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Updates the timespan by converting the itinerary modifier into a DateTime object
        /// </summary>
        /// <param name="Request">The LowCostFareSearch object that has to be modified</param>
        public void AddDepartureArrivalTimeFilter(ref Search.LowCostFareSearch Request)
        {
            // The itinerary-wide modifier is a single string, and the per-leg modifiers are a list
            // of strings indexed like Request.Routing.
            var arrivalTimeModifier = CoreHelper.Instance.GetObjectFromGeneralStorage(Fenvato.TravelData.ContentBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER);
            var arrivalTimeModifiers = CoreHelper.Instance.GetObjectFromGeneralStorage(Fenvato.TravelData.ContentBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS);

            if (arrivalTimeModifier != null && arrivalTimeModifier.ToString() != string.Empty ||
                arrivalTimeModifiers != null && ((List<string>)arrivalTimeModifiers).Any())
            {
                // A non-empty itinerary-wide modifier wins and is applied to every leg; the
                // per-leg list is then not read at all.
                if (arrivalTimeModifier != null && arrivalTimeModifier.ToString() != string.Empty)
                {
                    for (int i = 0; i < Request.Routing.Count; i++)
                    {
                        Request.Routing[i] = CalculateTimeSpan(Request.Routing[i], arrivalTimeModifier.ToString(), true);
                    }
                }
                else
                {
                    for (int i = 0; i < Request.Routing.Count; i++)
                    {
                        // The per-leg list must hold at least as many entries as there are
                        // routings, since it is indexed by the routing position; an empty entry
                        // leaves that leg unchanged.
                        if(!string.IsNullOrEmpty(((List<string>)arrivalTimeModifiers)[i]))
                        {
                            Request.Routing[i] = CalculateTimeSpan(Request.Routing[i], ((List<string>)arrivalTimeModifiers)[i], true);
                        }
                    }
                }
            }

            // Both entries are removed whether or not any modifier was applied, so a later search
            // does not pick up stale values.
            CoreHelper.Instance.RemoveGeneralStorageFor(Fenvato.TravelData.ContentBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_ITINERARY_MODIFIER);
            CoreHelper.Instance.RemoveGeneralStorageFor(Fenvato.TravelData.ContentBroker.Properties.NonLocalizableResources.RAIL_ARRIVAL_TIMES_LEGS_MODIFIERS);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Updates the timespan by converting the itinerary modifier into a DateTime object
        /// </summary>
        /// <param name="routing">The search object that has to be modified</param>
        /// <param name="itineraryModifier">The itinerary modifier which has to be processed</param>
        /// <returns>The modified timespan object</returns>
        private Fenvato.TravelData.Search.AirAvailabilitySearch CalculateTimeSpan(Fenvato.TravelData.Search.AirAvailabilitySearch routing, string itineraryModifier, bool calculateForArrivals)
        {
            DateTime searchTime;
            var toBeModifiedRouting = routing;
            // searchTime is midnight on the departure date, so its TimeOfDay is 00:00; the day
            // only matters for the ANY case below.
            searchTime = new DateTime(toBeModifiedRouting.DepartureDate.Year, toBeModifiedRouting.DepartureDate.Month, toBeModifiedRouting.DepartureDate.Day, 0, 0, 0);

            switch (itineraryModifier)
            {
                case "MORN":
                    if (calculateForArrivals)
                    {
                        // For arrivals the morning window runs from 00:00 to 12:00.
                        toBeModifiedRouting.TimeWindowEnd = searchTime.AddHours(12).TimeOfDay;
                        toBeModifiedRouting.Time = searchTime.TimeOfDay;
                        toBeModifiedRouting.TimeWindowStart = searchTime.TimeOfDay;
                    }
                    else
                    {
                        toBeModifiedRouting.TimeWindowEnd = searchTime.TimeOfDay;
                        toBeModifiedRouting.Time = searchTime.TimeOfDay;
                        // Midnight minus 12 hours is noon of the previous day, so the
                        // departure-side window gets a start of 12:00 and an end of 00:00.
                        toBeModifiedRouting.TimeWindowStart = searchTime.AddHours(-12).TimeOfDay;
                    }
                    break;
                case "EVE":
                    // The EVE window spans 00:00 to 23:59, the same full day that ANY uses for a
                    // future date.
                    toBeModifiedRouting.TimeWindowEnd = new DateTime(searchTime.Year, searchTime.Month, searchTime.Day, 23, 59, 00).TimeOfDay;
                    toBeModifiedRouting.Time = searchTime.TimeOfDay;
                    toBeModifiedRouting.TimeWindowStart = searchTime.TimeOfDay;
                    break;
                case "ANY":
                    toBeModifiedRouting.TimeWindowEnd = new DateTime(searchTime.Year, searchTime.Month, searchTime.Day, 23, 59, 00).TimeOfDay;
                    toBeModifiedRouting.Time = searchTime.TimeOfDay;
                    // When departing today the window starts at the current time of day, so trains
                    // that have already left are excluded; for any other date it starts at 00:00.
                    toBeModifiedRouting.TimeWindowStart = searchTime.Date == DateTime.Now.Date ? DateTime.Now.TimeOfDay : new DateTime(searchTime.Year, searchTime.Month, searchTime.Day, 00, 00, 00).TimeOfDay;
                    break;
                default:
                    int startHours = 0;

                    // The modifier must not be null: even though an empty value skips parsing,
                    // EndsWith below is still called on it. Both callers pass only non-empty
                    // values.
                    if(!string.IsNullOrEmpty(itineraryModifier))
                    {

                        //No separator = Time interval to find trains in - eg. 'EARLIEST.M.L.1D!140C!BD', 'EARLIEST.M.L.1D!50C.550BD' does it contain a seperator
                        if (itineraryModifier.Contains('.'))
                        {
                            // With a separator present the first character is skipped and the next
                            // one or two characters are read as the hour.
                            string hoursToSearch = itineraryModifier.Length > 2 ? itineraryModifier.Substring(1, 2) : itineraryModifier.Substring(1, 1);

                            startHours = int.Parse(hoursToSearch, CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            // Without a separator the first two characters are the hour, or the
                            // whole string when it is one or two characters long. For example,
                            // "08P" gives 8.
                            startHours = int.Parse(itineraryModifier.Length > 2 ? itineraryModifier.Substring(0, 2) : itineraryModifier, CultureInfo.InvariantCulture);
                        }
                    }

                    if (itineraryModifier.EndsWith("P", StringComparison.Ordinal))
                    {
                        // A trailing P shifts the hour into the afternoon, so "08P" becomes 20.
                        startHours += 12;
                    }

                    // "12P" yields 24, which is folded back to midnight. After this step the hour
                    // must lie between 0 and 23, or the DateTime constructor below throws.
                    if (startHours == 24)
                    {
                        startHours = 0;
                    }

                    //Default start time to searched time, this is usefull for trains like TGV which had 24 hrs
                    searchTime = new DateTime(toBeModifiedRouting.DepartureDate.Year, toBeModifiedRouting.DepartureDate.Month, toBeModifiedRouting.DepartureDate.Day, 0, 0, 0);

                    // Time and the window start are reset to midnight for both directions before
                    // the parsed hour is applied.
                    toBeModifiedRouting.Time = searchTime.TimeOfDay;
                    toBeModifiedRouting.TimeWindowStart = searchTime.TimeOfDay;
                    DateTime timeWindowEnd = new DateTime(searchTime.Year, searchTime.Month, searchTime.Day, startHours, 0, 0);

                    if (calculateForArrivals)
                    {
                        // For arrivals the parsed hour is the latest time, so "08P" gives a window
                        // of 00:00 to 20:00.
                        toBeModifiedRouting.TimeWindowEnd = timeWindowEnd.TimeOfDay;
                    }
                    else
                    {
                        // For departures the parsed hour becomes the earliest time and the window
                        // stays open until 23:59. For example, "07" gives 07:00 to 23:59.
                        toBeModifiedRouting.TimeWindowStart = timeWindowEnd.TimeOfDay;
                        timeWindowEnd = new DateTime(searchTime.Year, searchTime.Month, searchTime.Day, 23, 59, 00);
                        toBeModifiedRouting.TimeWindowEnd = timeWindowEnd.TimeOfDay;
                    }
                    break;
            }

            return toBeModifiedRouting;
        }

        #endregion

        #region Singleton Instantiation
        /// <summary>
        /// The constructor is public, so instances can be created outside Instance. This is
        /// harmless because the class keeps no per-instance state.
        /// </summary>
        public RailParseHelper() { }
        /// <summary>
        /// The padlock guards only the lazy creation in Instance; the parsing methods take no lock.
        /// </summary>
        private static readonly object padlock = new object();
        #endregion
    }
}
