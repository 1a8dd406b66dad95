/*
 * Matches a linear fare construction string against an itinerary, one segment at a time, to mark
 * where fare components end, which segments form side trips and which destination is the farthest
 * turnaround point. It then turns one segment into airfare search criteria. Either constructor
 * first builds RelatedSegments, from filed-fare segments joined to flight segments or from ticket
 * coupons, and then runs ParseLinearFareData, which sets flags on those same FareRelatedSegment
 * objects. GetFareSearchCriteria relies on those flags: SetFareSearchComponentDetails walks back
 * and forth to the component's bounds, and EstimatePointOfTurnAround uses great-circle miles to
 * decide the direction.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvato.TravelData;
using Fenvato.TravelData.Search;

namespace Fenvato.DesktopHelper
{
    public class FareConstruction
    {
        #region GetFareConstructionData API
        #region -Constructors---------------------------------

        /// <param name="passengerTypeQuote">Air fare filing information.</param>
        /// <param name="flightSegments">Associated air segments.</param>
        /// <param name="buildLinearFareComponents">Populate the Components collection with linear fare component information.</param>
        public FareConstruction(AirFiledFare passengerTypeQuote, ReadOnlyCollection<Segment> flightSegments, bool buildLinearFareComponents)
        {
            // ParsedSuccessfully becomes true whenever ParseLinearFareData returns without
            // throwing; a parse that stops early because a segment's pattern found no match still
            // counts as success.
            this.ParsedSuccessfully = false;
            // This must be set before BuildRelatedSegments, because that method iterates
            // PassengerTypeQuote.SegmentInformation.
            this.PassengerTypeQuote = passengerTypeQuote;
            this.RelatedSegments = new Collection<FareRelatedSegment>(); //-Related Segment information
            this.Components = new Collection<LinearFareComponent>(); //-Linear Fare Component information

            this.BuildRelatedSegments(flightSegments);

            // With no flight segments nothing is parsed and ParsedSuccessfully stays false.
            if (flightSegments.Count > 0) {
                // Any exception is swallowed and leaves ParsedSuccessfully false, for example when
                // a related segment was left with no origin, destination or carrier and the
                // pattern built from it dereferences null.
                try
                {
                    // The fare basis and ticket designator of each segment are always written into
                    // the pattern here; only component building and PostComponentString depend on
                    // the caller's flag.
                    ParseLinearFareData(this.PassengerTypeQuote.FareConstruction, buildLinearFareComponents, true);
                    this.ParsedSuccessfully = true;
                }
                catch (Exception)
                {
                }
            }
        }

        /// <param name="fareConstruction">Fare construction data, exactly as it was used to construct the fare.</param>
        /// <param name="ticketCoupons">Ticket Coupon information contained in the ticket data.</param>
        public FareConstruction(string fareConstruction, ReadOnlyCollection<TicketCoupon> ticketCoupons)
        {
            // PassengerTypeQuote stays unset on this path, so segments and their fare basis come
            // only from the coupons.
            this.ParsedSuccessfully = false;
            this.RelatedSegments = new Collection<FareRelatedSegment>(); //-Related Segment information
            this.Components = new Collection<LinearFareComponent>(); //-Linear Fare Component information

            this.BuildRelatedSegments(ticketCoupons);

            try
            {
                // Parses without component building and without fare basis or ticket designator in
                // the pattern, so PostComponentString is not set. An empty coupon list parses
                // nothing and still reports success.
                ParseLinearFareData(fareConstruction, false, false);
                this.ParsedSuccessfully = true;
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region -Properties-----------------------------------

        public bool ParsedSuccessfully { get; private set; }
        public AirFiledFare PassengerTypeQuote { get; private set; }
        //-Related Segment information
        public Collection<FareRelatedSegment> RelatedSegments { get; set; }
        //-Linear Fare Component information
        public Collection<LinearFareComponent> Components { get; set; }
        //-Text that is not understood and is not part of a Linear Fare Component
        public string PostComponentString { get; set; }        
        #endregion
        #region -Methods--------------------------------------

        /// <summary>Assumes that the segment passed in is a Related Segment within this obect (from the RelatedSegments collection)</summary>
        public  AirfareSearch GetFareSearchCriteria(FareRelatedSegment segment, string passengerTypeCode)
        {
            // Origin, destination and carriers are filled from the fare component around the
            // segment first, because the swap below works on those values.
            AirfareSearch fareSearch = new AirfareSearch();

            //-Set Component Start/End Location
            SetFareSearchComponentDetails(ref segment, ref fareSearch);

            // Marks the farthest break-point destination as the turnaround, so the loop below can
            // tell outbound segments from inbound ones.
            EstimatePointOfTurnAround();

            //-Determine if fare is inbound
            bool pointOfTurnAroundhasPassed = false;
            bool outbound = false;
            bool first = true;
            // A segment counts as outbound when no earlier segment ended at the turnaround, so the
            // turnaround segment itself is still outbound. A segment not found by == leaves
            // outbound false and gets swapped.
            foreach (FareRelatedSegment fareRelatedSegment in this.RelatedSegments) {

                if (first) {
                    // The search date is always the first related segment's start date, whichever
                    // segment was asked for.
                    fareSearch.OutboundDate = fareRelatedSegment.StartDate;
                    first = false;
                }

                if (fareRelatedSegment == segment) {
                    if (pointOfTurnAroundhasPassed) {
                        outbound = false;
                    } else {
                        outbound = true;
                    }
                    break;
                }

                if (fareRelatedSegment.EndCityIsPointOfTurnAround) {
                    pointOfTurnAroundhasPassed = true;
                }
            }

            // For an inbound segment, origin and destination trade places.
            if (!outbound) {
                //-Swap Origin and Destination
                IataLocation workAreaLocation;
                workAreaLocation = fareSearch.Origin;
                fareSearch.Origin = fareSearch.Destination;
                fareSearch.Destination = workAreaLocation;
            }

            fareSearch.FareBasis = segment.FareBasis;
            fareSearch.PassengerTypeCodes.Add(passengerTypeCode);

            return fareSearch;
        }
        #endregion
        #region -Private Methods------------------------------

        /// <summary>Takes the available fare filing and itinerary information and builds
        /// a RelatedSegments collection.  Reasons for doing this: 1) the transaction contains a record for each
        /// active sector, but these are not in a neat array.  2) they contain only the 
        /// destination city code, and we need the origin too.</summary>
        private void BuildRelatedSegments(ReadOnlyCollection<Segment> flightSegments)
        {
            // RelatedSegments ends up with one entry per filed-fare segment, in the order of
            // SegmentInformation.
            this.RelatedSegments.Clear();

            foreach (AirFiledFareSegment passengerTypeQuoteSegment in this.PassengerTypeQuote.SegmentInformation)
            {
                //-Link the Fare Filing and Itinerary data.
                FareRelatedSegment segment = new FareRelatedSegment();
                segment.FiledFareInfo = passengerTypeQuoteSegment;
                segment.SegmentNumber = passengerTypeQuoteSegment.SegmentNumber;                

                // RelativeSegmentNumber is a one-based position in flightSegments; when it points
                // past the end, the related segment keeps only its filed-fare data and segment
                // number.
                if (flightSegments.Count >= passengerTypeQuoteSegment.RelativeSegmentNumber)
                {
                    IataLocation origin = null;
                    IataLocation destination = null;
                    AirVendor carrier = null;

                    Segment flightSegment = flightSegments[passengerTypeQuoteSegment.RelativeSegmentNumber - 1];

                    // Only air and open-air segments supply origin, destination and carrier; any
                    // other segment type leaves them null but still supplies the start date.
                    if (flightSegment.SegmentType == SegmentType.Air) {
                        AirSegment airSegment = (AirSegment)flightSegment;
                        origin = airSegment.Origin;
                        destination = airSegment.Destination;
                        carrier = airSegment.Carrier;
                    } else if (flightSegment.SegmentType == SegmentType.OpenAir) {
                        OpenAirSegment openAirSegment = (OpenAirSegment)flightSegment;
                        origin = openAirSegment.Origin;
                        destination = openAirSegment.Destination;
                        carrier = openAirSegment.Carrier;
                    }

                    segment.Origin = origin;
                    segment.Destination = destination;
                    segment.StartDate = flightSegment.StartDateTime;
                    segment.Carrier = carrier;

                }

                this.RelatedSegments.Add(segment);

            }
        }

        /// <summary>Takes the available fare filing and itinerary information and builds
        /// a RelatedSegments collection.  Reasons for doing this: 1) the transaction contains a record for each
        /// active sector, but these are not in a neat array. </summary>
        private void BuildRelatedSegments(ReadOnlyCollection<TicketCoupon> ticketCoupons)
        {
            // Here there is one related segment per coupon, in coupon order, with no filed-fare
            // data attached.
            this.RelatedSegments.Clear();

            foreach (TicketCoupon ticketCoupon in ticketCoupons)
            {
                //-Link the Fare Filing and Itinerary data.
                FareRelatedSegment segment = new FareRelatedSegment();
                segment.Origin = new IataLocation(ticketCoupon.StartAirportCode, LocationType.Airport);
                segment.Destination = new IataLocation(ticketCoupon.EndAirportCode, LocationType.Airport);

                // MinValue stands for no usable date: an empty start date or one that fails to
                // parse.
                DateTime date = DateTime.MinValue;
                if (!string.IsNullOrEmpty(ticketCoupon.StartDate))
                {
                    string startDate = ticketCoupon.StartDate;
                    // A four-character value gains a leading zero so a single-digit day fits the
                    // two-digit dd pattern.
                    if (startDate.Length < 5) startDate = "0" + startDate;
                    // The format has no year, so a successful parse takes the current year.
                    DateTime.TryParseExact(startDate, "ddMMM", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date);

                    if (date != DateTime.MinValue)
                    {
                        // A day and month already past this year move to next year, so coupon
                        // dates are read as upcoming.
                        if (date.Date < DateTime.Now.Date)
                        {
                            date = date.AddYears(1);
                        }
                    }
                }

                segment.StartDate = date;
                segment.FareBasis = ticketCoupon.FareBasis;
                segment.Carrier = new AirVendor(ticketCoupon.VendorCode);

                this.RelatedSegments.Add(segment);
            }
        }
        
        /// <summary>
        /// Builds one regular expression per related segment from its city codes, carrier and fare
        /// basis, and looks for it in the fare construction text. After each match, the text is cut
        /// so the next segment's pattern starts at this segment's destination. The group numbers
        /// used below count every opening parenthesis of the pattern pieces in order, so the codes
        /// inserted into the pattern must not contain parentheses.
        /// </summary>
        private void ParseLinearFareData(string fareConstruction, bool buildLinearFareData, bool matchFareBasis)
        {
            string fareBasis = string.Empty;
            string fareBasis2 = string.Empty;
            string ticketDesignator = string.Empty;
            // firstMatch and startMatch carry a component start found on one segment over to the
            // next; startMatch changes the next origin pattern, while firstMatch is only passed on
            // to AddLinearFareComponent.
            bool firstMatch = false;
            bool startMatch = false;
            // This is true from a segment whose origin is followed by an opening parenthesis until
            // one whose fare is followed by a closing parenthesis; every segment in that span,
            // both ends included, is flagged as a side trip.
            bool lastSectorWasSurface = false;
            bool start = true;
            Match match = null;

            foreach (FareRelatedSegment segment in this.RelatedSegments)
            {
                // Each visited segment starts out as not a break point; segments after a failed
                // match are not visited and keep what they had.
                segment.IsFareComponentBreakPoint = false;

                if (matchFareBasis)
                {
                    fareBasis2 = segment.FareBasis;
                    ticketDesignator = segment.TicketDesignator;
                }

                //-Build the airway bill pattern to match specific airport codes.
                //-Origin
                string originRegex = string.Empty;
                // On the first segment, and after any segment without a double slash, only this
                // origin city is required, followed by a space or an opening parenthesis.
                if (!startMatch)
                {
                    originRegex = "(" + segment.Origin.CityCode + "(\\s|(\\())())";
                }
                else
                {
                    //-Subsequent matches (when multiple linear fare components exist)
                    originRegex = "(" + GetPrecedingRelatedSegment(segment).Destination.CityCode + "\\s" + segment.Origin.CityCode + "(\\s|(\\())())";
                }
                //-Class of Service
                string classOfService = "(((Q)([0-9]{1,}\\.[0-9]{2})){1,}(\\s){0,1})";

                //-Extra Mileage Allowance
                string extraMileageAllowance = "(([0-9]{0,2}M){0,1}([0-9]{1,}\\.[0-9]{2}" + fareBasis + "|\\/BT|\\/IT)(\\s|\\)))";

                //-Carrier
                string carrier = "((" + segment.Carrier.Code + ")(\\([a-z]{2}\\)){0,1}\\s)";

                //-Destination
                string destination = "((X\\/){0,1}(" + segment.Destination.CityCode + ")(\\s|(\\()))";

                //-Fare
                string fare = "(([0-9]{0,2}M){0,1}([0-9]{1,}\\.[0-9]{2}" + fareBasis2 + "(\\/" + ticketDesignator + "){0,1}|\\/BT|\\/IT)(\\s|(\\))){1}((\\/\\/)|(\\/-)){0,1})";

                //-Mileage Surcharge
                string mileageSurcharge = "(([0-9]S){1}([0-9]{1,}\\.[0-9]{2})(\\s))";

                // The pieces, in order: origin; optional Q amounts; optional amount with the
                // previous segment's fare basis, or /BT or /IT; carrier with an optional
                // two-letter suffix in parentheses; destination with an optional X/ prefix;
                // optional Q amounts; optional fare with this segment's fare basis and designator,
                // ending in a space or closing parenthesis, optionally followed by // or /-; and
                // an optional S surcharge. Example: origin AAA, carrier XX, destination BBB, fare
                // basis Y match "AAA XX BBB 100.00Y " in "AAA XX BBB 100.00Y YY CCC".
                string completeRegex = "(" + originRegex + "{1}" + classOfService + "{0,1}" + extraMileageAllowance
                    + "{0,1}" + carrier + "{1}" + destination + "{1}" + classOfService + "{0,1}" + fare + "{0,1}" + mileageSurcharge + "{0,1})";

                // IgnoreCase lets lower-case codes in the text match.
                Regex reExactMatch = new Regex(completeRegex, RegexOptions.IgnoreCase);
                // The match is not anchored, so it can be found anywhere in the remaining text.
                match = reExactMatch.Match(fareConstruction);

                // A segment whose pattern is not found ends the parse without an exception, so the
                // constructor still reports success.
                if (!match.Success)
                {  //e.g carrier code missing for the segment
                    break;
                }

                if (buildLinearFareData)
                {
                    //-A new linear fare component has begun.
                    AddLinearFareComponent(match, start, firstMatch, startMatch);
                }

                // The start-of-component flags apply only to the segment right after the one that
                // set them.
                start = false;
                firstMatch = false;
                startMatch = false;

                //-Fare Component has ended - Start next one
                if (match.Groups[28].Captures.Count > 0)
                {
                    // Group 28 is the whole fare piece, so a segment that carries a fare amount
                    // closes its fare component.
                    segment.IsFareComponentBreakPoint = true;

                    // Group 35 is a double slash after the fare. The next segment's pattern must
                    // then begin with this destination and its own origin, and
                    // SetFareSearchComponentDetails starts the next component at this destination.
                    if (match.Groups[35].Captures.Count > 0)
                    {
                        firstMatch = true;
                        startMatch = true;
                        segment.IsFareComponentStartPointForNextSegment = true;
                    }

                    // Group 36 is a slash-dash after the fare; it only sets firstMatch.
                    if (match.Groups[36].Captures.Count > 0)
                    {
                        firstMatch = true;
                    }
                }

                // Group 4 is an opening parenthesis right after the origin city, which opens a
                // side trip.
                if (match.Groups[4].Captures.Count > 0)
                {
                    lastSectorWasSurface = true;
                }

                if (lastSectorWasSurface)
                {
                    segment.IsSideTrip = true;
                }

                // Group 33 is a closing parenthesis after the fare; it ends the side trip after
                // this segment has been flagged.
                if (match.Groups[33].Captures.Count > 0)
                {
                    lastSectorWasSurface = false;
                }

                // Group 18 is the destination as written, with any X/ prefix and its trailing
                // space or parenthesis. Example: "AAA XX BBB 100.00Y YY CCC" becomes "BBB YY CCC"
                // after the first match.
                if (match.Groups[18].Captures.Count > 0)
                {
                    // Group 18 is re-inserted in front of the rest of the line after the match,
                    // so the next segment's pattern can find it again.
                    fareConstruction = match.Groups[18].ToString() + fareConstruction.Substring(match.Index + match.Length);
                }

                // This is stored after matching, so the next segment's pattern looks for an amount
                // with this fare basis before its carrier.
                if (matchFareBasis)
                {
                    fareBasis = segment.FareBasis;
                }
            }

            if (buildLinearFareData)
            {
                // Keeps the text that the last successful match left over, which begins with that
                // match's destination.
                this.PostComponentString = fareConstruction;
            }
        }


        private void AddLinearFareComponent(Match match, bool start, bool lastSectorWasSurface, bool startCityIsEndCityOfLastSegment)
        {
        }

        /// <summary>
        /// Finds the fare component that holds segment by walking backward to its start and forward
        /// to its end over RelatedSegments. Along the way it gathers each carrier met, keyed by
        /// code so each code appears once.
        /// </summary>
        private  void SetFareSearchComponentDetails(ref FareRelatedSegment segment, ref AirfareSearch fareSearch)
        {
            bool sideTrip = false;

            if (segment.IsSideTrip)
            {
                sideTrip = true;
            }

            //-Get List of Carriers
            Hashtable carriers = new Hashtable();

            //-Go backwards until reaching the Origin of a Fare Component (Start Location)
            FareRelatedSegment search = segment;
            FareRelatedSegment previousSegment;
            while (search != null) {

                //-Carriers
                if (search.Carrier != null && !carriers.ContainsKey(search.Carrier.Code)) carriers.Add(search.Carrier.Code, search.Carrier);

                previousSegment = GetPrecedingRelatedSegment(search);

                // A preceding double-slash segment starts the component at its own destination and
                // date rather than at the current segment's origin.
                if (previousSegment != null && previousSegment.IsFareComponentStartPointForNextSegment) {
                    segment.FareComponentStartLocation = previousSegment.Destination;
                    segment.FareComponentStartDate = previousSegment.StartDate;
                    break;
                } else if (previousSegment == null || previousSegment.IsFareComponentBreakPoint || (sideTrip && !previousSegment.IsSideTrip)) {
                    // Otherwise the component starts at the current segment's origin when nothing
                    // precedes it, when the segment before it closes a component, or when a side
                    // trip reaches a segment outside the side trip.
                    segment.FareComponentStartLocation = search.Origin;
                    segment.FareComponentStartDate = search.StartDate;
                    break;
                }

                search = previousSegment;
            }

            //-Go forwards until the next end of the Fare Component (Break Point) occurs
            search = segment;
            // The forward walk skips segments whose side-trip status differs from the target's. A
            // side trip inside a component therefore does not end it, and a side-trip segment ends
            // at its own side trip's break. If no break point is reached, FareComponentEndLocation
            // keeps its earlier value.
            while (search != null) {

                if ((sideTrip && search.IsSideTrip) || (!sideTrip && !search.IsSideTrip)) {
                    //-Carriers
                    if (search.Carrier != null && !carriers.ContainsKey(search.Carrier.Code)) carriers.Add(search.Carrier.Code, search.Carrier);

                    if (search.IsFareComponentBreakPoint) {
                        segment.FareComponentEndLocation = search.Destination;
                        break;
                    }
                }

                search = GetNextRelatedSegment(search);
            }

            fareSearch.Origin = segment.FareComponentStartLocation;
            fareSearch.Destination = segment.FareComponentEndLocation;
            // Hashtable enumeration order is not defined, so the carriers may be added in any
            // order.
            foreach (AirVendor carrier in carriers.Values) {
                fareSearch.Carriers.Add(carrier);
            }
        }

        /// <summary>
        /// Linear scan comparing with ==; returns null for the first segment or for one not in
        /// RelatedSegments.
        /// </summary>
        private FareRelatedSegment GetPrecedingRelatedSegment(FareRelatedSegment segment)
        {
            FareRelatedSegment prevSegment = null;

            foreach (FareRelatedSegment relatedSegment in RelatedSegments) {
                if (relatedSegment == segment) {
                    return prevSegment;
                }
                prevSegment = relatedSegment;
            }

            return null;
        }

        /// <summary>
        /// Linear scan; returns null for the last segment or for one not in RelatedSegments.
        /// </summary>
        private FareRelatedSegment GetNextRelatedSegment(FareRelatedSegment segment)
        {
            FareRelatedSegment prevSegment = null;

            foreach (FareRelatedSegment relatedSegment in RelatedSegments) {
                if (prevSegment == segment) {
                    return relatedSegment;
                }
                prevSegment = relatedSegment;
            }

            return null;
        }

        private void EstimatePointOfTurnAround()
        {
            IataLocation firstCity = null;
            FareRelatedSegment pointOfTurnAroundSegment = null;
            double max = 0.0;
            bool first = true;

            // Only break-point segments whose destination differs from the first origin, compared
            // with !=, are candidates. The farthest in miles wins, ties keep the earlier one, and
            // a zero distance never wins because max starts at zero.
            foreach (FareRelatedSegment segment in this.RelatedSegments) {
                if (first) {
                    firstCity = segment.Origin;
                    first = false;
                }
                if (segment.IsFareComponentBreakPoint) {
                    if (segment.Destination != firstCity) {
                        double mileage = GetMileageBetweenLocations(firstCity, segment.Destination);
                        // A distance of -1 stops the estimate with no segment marked.
                        if (mileage == -1) {
                            return;
                        }
                        if (mileage > max) {
                            max = mileage;
                            pointOfTurnAroundSegment = segment;
                        }
                    }
                }
            }

            if (pointOfTurnAroundSegment != null) {
                pointOfTurnAroundSegment.EndCityIsPointOfTurnAround = true;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Returns the great-circle distance in statute miles between two latitude and longitude
        /// pairs in degrees. Each point becomes a polar angle and an azimuth, then Cartesian
        /// coordinates on a sphere of radius 6366.707 km, and the straight chord gives the central
        /// angle. Example: points on the equator at 0 and at 90 E are a right angle apart, about
        /// 10001 km or 6214 miles.
        /// </summary>
        private double GetMileageBetweenLocations(IataLocation location1, IataLocation location2)
        {
            string location1NS = location1.Latitude > 0 ? "N" : "S";
            string location1EW = location1.Longitude > 0 ? "E" : "W";
            string location2NS = location2.Latitude > 0 ? "N" : "S";
            string location2EW = location2.Longitude > 0 ? "E" : "W";
            double radius = 6366.707d; //-Radius of the Earth (km).
            double p1 = Math.PI * Math.Abs(location1.Latitude) / 180;
            double t1 = Math.PI * Math.Abs(location1.Longitude) / 180;
            double p2 = Math.PI * Math.Abs(location2.Latitude) / 180;
            double t2 = Math.PI * Math.Abs(location2.Longitude) / 180;

            //-Sphericalize
            p1 = location1NS == "N" ? (Math.PI / 2) - p1 : (Math.PI / 2) + p1;
            // Eastern longitudes are mirrored to 2π minus the angle while western ones keep
            // theirs. Both points follow the same rule, so distances are preserved, and a zero
            // latitude or longitude gives the same angle on either branch.
            if (location1EW == "E") t1 = (2 * Math.PI) - t1;
            p2 = location2NS == "N" ? (Math.PI / 2) - p2 : (Math.PI / 2) + p2;
            if (location2EW == "E") t2 = (2 * Math.PI) - t2;

            //-Convert spherical to simple cartesian coordinates

            double x1 = radius * Math.Cos(t1) * Math.Sin(p1);
            double y1 = radius * Math.Sin(t1) * Math.Sin(p1);
            double z1 = radius * Math.Cos(p1);
            double x2 = radius * Math.Cos(t2) * Math.Sin(p2);
            double y2 = radius * Math.Sin(t2) * Math.Sin(p2);
            double z2 = radius * Math.Cos(p2);

            //-Get the distance and convert it back to an arc, using the inverse cosine (arccos).
            double chord = Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2) + (z1 - z2) * (z1 - z2));
            // By the law of cosines on two radius vectors, the arccos of (2R² − chord²) / 2R² is
            // the angle between them.
            double arc = Math.Acos(((radius * radius) + (radius * radius) - (chord * chord)) / (2 * radius * radius));

            //-Convert Radian Angle to Distance in km, and then to miles.
            return (arc * radius) / 1.609344;
        }
    }
}
