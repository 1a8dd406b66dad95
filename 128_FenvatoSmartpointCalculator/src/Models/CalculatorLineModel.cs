namespace Fenvato.Smartpoint.Calculator.Models
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Fenvato.Smartpoint.Calculator.Helpers;
    using Fenvato.Smartpoint.Calculator.Interfaces;
    using Fenvato.Smartpoint.Calculator.Properties;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory.Elsavan;

    /// <summary>
    /// Data associated to a line on the Calculator window.
    /// </summary>
    public class CalculatorLineModel
    {
        /// <summary>
        /// The line's unique key.
        /// </summary>
        private readonly string key;

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorLineModel"/> class.
        /// </summary>
        /// <param name="lineData">
        /// The data that will be handled by the line.
        /// </param>
        public CalculatorLineModel(IAirCalculatorLine lineData)
        {
            // An empty segment list is rejected with the others because the first and last
            // segments are read below.
            if (null == lineData
                || null == lineData.SegmentList
                || null == lineData.FareQuote
                || lineData.SegmentList.Count == 0)
            {
                throw new ArgumentNullException("lineData", Properties.Resources.ARGUMENT_VALIDATION_ERROR);
            }

            this.SegmentList = lineData.SegmentList;
            this.Carrier = lineData.Carrier;
            // Departure and arrival come from the first and last segments in list order, so the
            // list must already be in travel order.
            this.DepartureDate = this.SegmentList.First().StartDateTime;
            this.ArrivalDate = this.SegmentList.Last().EndDateTime;
            this.TotalAmount = lineData.FareQuote.TotalFareAmount;
            this.Currency = lineData.FareQuote.TotalFareCurrency;
            this.CurrencySymbol = CalculatorHelper.Instance.GetCurrencySymbol(this.Currency);
            this.PlatingCarrier = lineData.PlatingCarrier;
            // A null action list becomes an empty one so bindings never see null.
            this.CalculatorActions = lineData.CalculatorActions ?? new List<ICalculatorAction>();
            // Groups must be set before the header lines are built, since LoadHeaderLines groups
            // segments by Group.
            this.UpdateSegmentGroups(lineData.SegmentList);
            this.JourneyTime = this.SetJourneyTime(lineData.SegmentList);
            // The key is built from the fare quote's origin-destinations, not from SegmentList, so
            // the two can describe different routes.
            this.key = this.GetKey(lineData.FareQuote);
            this.LoadHeaderLines(lineData.SegmentList);
            this.FormattedTotalAmount = GetFormattedTotalAmount(lineData.FareQuote);
            this.DecimalPlaces = lineData.FareQuote.TotalFareDecimalPlaces;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalculatorLineModel"/> class.
        /// </summary>
        public CalculatorLineModel()
        {
            this.CalculatorActions = new List<ICalculatorAction>();
        }

        /// <summary>
        /// Gets or sets the name of the main carrier this line fares.
        /// </summary>
        public AirVendor Carrier { get; set; }

        /// <summary>
        /// Gets or sets the line (sub-pricing solution) departure date.
        /// </summary>
        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// Gets or sets the line (sub-pricing solution) arrival date.
        /// </summary>
        public DateTime ArrivalDate { get; set; }

        /// <summary>
        /// Gets or sets the total fare of the line.
        /// </summary>
        public double TotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the currency symbol (€, $, etc.).
        /// </summary>
        public string CurrencySymbol { get; set; }

        /// <summary>
        /// Gets or sets the currency code (EUR, USD, etc.).
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Gets or sets the name of the main carrier. Use to differ it from the external carrier.
        /// </summary>
        public AirVendor PlatingCarrier { get; set; }

        /// <summary>
        /// Gets or sets the journeytime description.
        /// </summary>
        public string JourneyTime { get; set; }

        /// <summary>
        /// Gets the key unique for this line.
        /// </summary>
        public string Key
        {
            get
            {
                // The departure date is appended so identical routes on different days get
                // different keys; e.g. a route key "LON-NYC" leaving 5 March gives
                // "LON-NYC-05MAR".
                return string.Join("-", new string[] { this.key, this.DepartureDate.ToDDMMMFormatString() });
            }
        }

        /// <summary>
        /// Gets or sets the collection of segments that each line contains.
        /// </summary>
        public ObservableCollection<AirSegment> SegmentList { get; set; }

        /// <summary>
        /// Gets or sets the header lines list.
        /// </summary>
        public ObservableCollection<CalculatorHeaderLineModel> HeaderLinesList { get; set; }

        /// <summary>
        /// Gets or sets the calculator actions.
        /// </summary>
        public List<ICalculatorAction> CalculatorActions { get; set; }

        /// <summary>
        /// Gets or sets the total amount, properly formatted.
        /// </summary>
        public string FormattedTotalAmount { get; set; }

        /// <summary>
        /// Gets or sets amount of decimal places format the amount.
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Gets the journey time.
        /// </summary>
        /// <param name="segments">
        /// The list of air segments.
        /// </param>
        /// <returns>
        /// A string containing the formatted time.
        /// </returns>
        private string SetJourneyTime(ICollection<AirSegment> segments)
        {
            TimeSpan time = TotalFlightTimeCalculator.GetJourneyTime(segments);
            string journey = TotalFlightTimeCalculator.FormatJourneyTime(time);

            return journey;
        }

        /// <summary>
        /// Generates a unique key for the given <see cref="AirfareQuote"/>.
        /// </summary>
        /// <param name="fareQuote">
        /// The airfare quote.
        /// </param>
        /// <returns>
        /// A unique key representing the fare quote.
        /// </returns>
        private string GetKey(AirfareQuote fareQuote)
        {
            List<string> keyList = new List<string>();
            // A quote with no origin-destinations yields an empty route key, leaving only the date
            // part in Key.
            if (fareQuote != null && fareQuote.OriginDestinations != null && fareQuote.OriginDestinations.Count > 0)
            {
                foreach (AirOriginDestination od in fareQuote.OriginDestinations)
                {
                    // Each origin-destination contributes its first origin; the destination is
                    // added once, from the last origin-destination, so a round trip A-B, B-A gives
                    // "A-B-A".
                    if (od != null)
                    {
                        AirSegment firstSegment = this.GetInitialSegment(od);
                        if (firstSegment != null)
                        {
                            string origin = this.GetSegmentCode(firstSegment.Origin);
                            keyList.Add(origin);
                        }
                    }
                }

                // If the last origin-destination has no usable segment, no destination is added at
                // all.
                AirSegment lastSegment = this.GetFinalSegment(fareQuote.OriginDestinations.Last());
                if (lastSegment != null)
                {
                    string destination = this.GetSegmentCode(lastSegment.Destination);
                    keyList.Add(destination);
                }
            }

            return string.Join("-", keyList.ToArray());
        }

        /// <summary>
        /// Gets the first segment of an origin destination.
        /// </summary>
        /// <param name="originDestination">
        /// The origin destination.
        /// </param>
        /// <returns>
        /// The first segment.
        /// </returns>
        private AirSegment GetInitialSegment(AirOriginDestination originDestination)
        {
            AirSegment firstSegment = null;
            if (originDestination != null && originDestination.Solutions != null && originDestination.Solutions.Count > 0)
            {
                // Only the first solution is read; other solutions of the same origin-destination
                // never affect the key.
                AirOriginDestinationSolution firstSolution = originDestination.Solutions.First();
                if (firstSolution != null && firstSolution.Segments != null && firstSolution.Segments.Count > 0)
                {
                    firstSegment = firstSolution.Segments.First();
                }
            }

            return firstSegment;
        }

        /// <summary>
        /// Gets the final segment of an origin destination.
        /// </summary>
        /// <param name="origDestination">
        /// The origin destination.
        /// </param>
        /// <returns>
        /// The final segment of an origin destination.
        /// </returns>
        private AirSegment GetFinalSegment(AirOriginDestination origDestination)
        {
            AirSegment lastSegment = null;
            if (origDestination != null && origDestination.Solutions != null && origDestination.Solutions.Count > 0)
            {
                AirOriginDestinationSolution lastSolution = origDestination.Solutions.Last();
                if (lastSolution != null && lastSolution.Segments != null && lastSolution.Segments.Count > 0)
                {
                    lastSegment = lastSolution.Segments.Last();
                }
            }

            return lastSegment;
        }

        /// <summary>
        /// Gets a suitable key when the segment doesn't have a group (group will be consolidated).
        /// </summary>
        /// <param name="location">
        /// The segment's location.
        /// </param>
        /// <returns>
        /// A string representing the segment location: the metro code if available or the city code if it's not.
        /// </returns>
        private string GetSegmentCode(IataLocation location)
        {
            string segmentCode = string.Empty;
            if (location != null)
            {
                // The metro code is preferred so airports of one city share a key; an empty result
                // is still joined, leaving adjacent dashes.
                segmentCode = !string.IsNullOrEmpty(location.MetroCode) ? location.MetroCode : location.CityCode;
            }

            return segmentCode;
        }

        /// <summary>
        /// Updates the segment groups comparing the outcomes from GDS for the AirSegments 
        /// below/above sold.
        /// </summary>
        /// <param name="segments">
        /// A collection of <see cref="AirSegment"/>s.
        /// </param>
        private void UpdateSegmentGroups(ICollection<AirSegment> segments)
        {
            // Groups are computed only when no segment has one; if some but not all are grouped,
            // nothing is changed.
            if (segments.All(segment => string.IsNullOrEmpty(segment.Group)))
            {
                ConnectionReviewer connectionReviewe = new ConnectionReviewer(false);

                // Only when every segment has provider code "ACH" are host tokens refreshed and
                // connections revised, before grouping, because grouping depends on the connection
                // flags.
                if (segments.All(segment => segment.ProviderCode == "ACH"))
                {
                    System.Collections.Generic.Dictionary<string, object> arguments = new Dictionary<string, object> { { "AirSegments", segments } };
                    CoreHelper.Instance.InvokePluginCommand("UpdateSegmentsWithHostToken", arguments);

                    connectionReviewe.ReviseSegmentConnections(segments);
                }

                connectionReviewe.SetSegmentGroups(segments);
            }
        }

        /// <summary>
        /// Loads the header lines grouping the segments.
        /// </summary>
        /// <param name="segments">
        /// The list of segments for the current line.
        /// </param>
        private void LoadHeaderLines(ICollection<AirSegment> segments)
        {
            List<CalculatorHeaderLineModel> headerLines = new List<CalculatorHeaderLineModel>();
            // GroupBy keeps the order in which each group first appears, so header lines follow
            // the segment order.
            List<IGrouping<string, AirSegment>> groupedSegments = segments.GroupBy(segment => segment.Group).ToList();

            foreach (IGrouping<string, AirSegment> segmentGroup in groupedSegments)
            {
                // Each header spans from the first segment's origin to the last segment's
                // destination of its group, with that group's connection count as stops.
                if (segmentGroup.Any())
                {
                    int stops = CalculatorHelper.Instance.GetStopsNumber(segmentGroup.ToObservableCollection());
                    headerLines.Add(new CalculatorHeaderLineModel
                    {
                        Origin = segmentGroup.First().Origin,
                        Destination = segmentGroup.Last().Destination,
                        Stops = stops,
                        StopsDescription = CalculatorHelper.Instance.GetStopsDescription(stops)
                    });
                }
            }

            this.HeaderLinesList = new ObservableCollection<CalculatorHeaderLineModel>(headerLines);
        }

        /// <summary>
        /// Gets the line's total fare amount formatted based on the amount of decimal places.
        /// </summary>
        /// <param name="fareQuote">
        /// The airfare quote.
        /// </param>
        /// <returns>
        /// A string containing the formatted amount.
        /// </returns>
        private string GetFormattedTotalAmount(AirfareQuote fareQuote)
        {
            string formattedAmount = "0";
            if (null != fareQuote)
            {
                // The decimal places from the quote build the format, e.g. 2 gives "{0:N2}" and
                // 1234.5 becomes "1,234.50".
                string format = "{0:N" + fareQuote.TotalFareDecimalPlaces.ToString(CultureInfo.InvariantCulture) + "}";
                // The invariant culture keeps the comma thousands separator and point decimal
                // regardless of the user's locale.
                formattedAmount = string.Format(CultureInfo.InvariantCulture, format, fareQuote.TotalFareAmount);
            }

            return formattedAmount;
        }
    }
}
