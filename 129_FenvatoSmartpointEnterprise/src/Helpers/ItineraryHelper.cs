namespace Fenvato.Smartpoint.Enterprise.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Fenvato.Smartpoint.Enterprise.LocalModels;
    using Fenvato.Smartpoint.Enterprise.Properties;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Search;

    /// <summary>
    /// Helper class for the itinerary reordering operations
    /// </summary>
    public class ItineraryHelper
    {
        /// <summary>
        /// Instantiate the unique instance of the class
        /// </summary>
        private static readonly ItineraryHelper itineraryHelper = new ItineraryHelper();

        /// <summary>
        /// Gets the unique instance of the class
        /// </summary>
        public static ItineraryHelper Instance
        {
            // Construction happens once, in the static field initializer, so every caller shares
            // this one instance.
            get
            {
                return itineraryHelper;
            }
        }

        /// <summary>
        /// This method returns the suggested destination of a collection of AirAvailabilitySearch, based on time difference between each two location and duration
        /// </summary>
        /// <param name="segments">sequential list of</param>
        /// <returns>suggested destination</returns>
        public string CalculateDestination(Collection<AirAvailabilitySearch> segments)
        {
            // Keys are the gap between a segment's departure and the next one's; the segment
            // followed by the longest gap is taken as the stay.
            Dictionary<TimeSpan, AirAvailabilitySearch> dict = new Dictionary<TimeSpan, AirAvailabilitySearch>();
            string destination = string.Empty;
            foreach (var seg in segments)
            {
                int currentIndex = segments.IndexOf(seg);

                // With a single segment there is no next departure to measure against, so that
                // segment is entered with a zero gap and becomes the answer.
                if (segments.Count == 1)
                {
                    dict.Add(new TimeSpan(), seg);
                }
                else if (segments.Count > currentIndex + 1)
                {
                    var nextSegment = segments[currentIndex + 1];

                    // The time of day comes from Time, which
                    // ConvertSegmentsToAirAvailabilitySearch fills with the segment duration.
                    DateTime depTime = DateTime.ParseExact(seg.DepartureDate.ToString("yyyyMMdd") + seg.Time.Value.Hours.ToString("00") + seg.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo());

                    // Both instants reuse this segment's Time, so only the dates differ and the
                    // gap is always a whole number of days. Example: departing on the 3rd with the
                    // next departure on the 10th gives 7 days.
                    TimeSpan time = DateTime.ParseExact(nextSegment.DepartureDate.ToString("yyyyMMdd") + seg.Time.Value.Hours.ToString("00") + seg.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo()) - depTime;

                    // On equal gaps the later segment overwrites the earlier one, so ties resolve
                    // to the later stay.
                    if (dict.ContainsKey(time))
                    {
                        dict[time] = seg;
                    }
                    else
                    {
                        dict.Add(time, seg);
                    }
                }
            }

            // An empty collection leaves the dictionary empty, and the result is an empty string.
            if (dict.Any())
            {
                TimeSpan time = dict.Keys.Max();
                destination = dict[time].Destination.Code;
            }

            return destination;
        }

        /// <summary>
        /// This method returns the suggested destination of a collection of AirAvailabilitySearch, based on time difference between each two location and duration
        /// </summary>
        /// <param name="segments">sequential list of</param>
        /// <returns>destination</returns>
        public IataLocation GetIataDestination(Collection<AirAvailabilitySearch> segments)
        {
            // This uses the same longest-gap rule as CalculateDestination, but it returns the
            // location object, and null when nothing qualifies.
            Dictionary<TimeSpan, AirAvailabilitySearch> dict = new Dictionary<TimeSpan, AirAvailabilitySearch>();
            IataLocation destination = null;
            foreach (var seg in segments)
            {
                int currentIndex = segments.IndexOf(seg);

                if (segments.Count == 1)
                {
                    dict.Add(new TimeSpan(), seg);
                }
                else if (segments.Count > currentIndex + 1)
                {
                    var nextSegment = segments[currentIndex + 1];

                    DateTime depTime = DateTime.ParseExact(seg.DepartureDate.ToString("yyyyMMdd") + seg.Time.Value.Hours.ToString("00") + seg.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo());

                    TimeSpan time = DateTime.ParseExact(nextSegment.DepartureDate.ToString("yyyyMMdd") + seg.Time.Value.Hours.ToString("00") + seg.Time.Value.Minutes.ToString("00"), "yyyyMMddHHmm", new DateTimeFormatInfo()) - depTime;

                    if (dict.ContainsKey(time))
                    {
                        dict[time] = seg;
                    }
                    else
                    {
                        dict.Add(time, seg);
                    }
                }
            }

            if (dict.Any())
            {
                TimeSpan time = dict.Keys.Max();
                destination = dict[time].Destination;
            }

            return destination;
        }

        /// <summary>
        /// Performs the reorder itinerary operation, adding connecting segments and sending terminal commands to reorder the entire load
        /// </summary>
        /// <param name="currentBookingFile">PNR load</param>
        /// <param name="currentFactory">current factory instance</param>
        /// <returns>Returns if the reorder itinerary operation was successful or not</returns>
        public bool ReorderItinerary(BookingFile currentBookingFile, ElsavanFactory currentFactory)
        {
            // Each segment is paired with its type priority so the sort below can order same-day
            // segments by type before time.
            List<dynamic> currentSegments = new List<dynamic>();
            currentBookingFile.Segments.ToList().ForEach(c =>
            {
                int segmentPriority = this.GetSegmentPriority(c);

                // Air and car start times are shifted in place by the location's offset. The
                // segment objects of the booking file are changed, not copies.
                if (c is AirSegment || c is CarRentalSegment)
                {
                    IataLocation location = this.GetIataLocationFromSegment(c);
                    // A segment with no location gets no shift.
                    int hoursOffset = location != null ? this.GetOffsetRespectUtc(location) : 0;
                    c.StartDateTime = c.StartDateTime.AddHours(hoursOffset);
                }

                currentSegments.Add(new { Priority = segmentPriority, Segment = c });
            });

            // Order segments array by date, priority and then time of day
            List<Segment> sortedSegments = currentSegments.OrderBy(c => c.Segment.StartDateTime.Date)
                                                          .ThenBy(c => c.Priority)
                                                          .ThenBy(c => c.Segment.StartDateTime.TimeOfDay)
                                                          .Select(c => c.Segment).OfType<Segment>().ToList();

            // Both adjustments reorder the sorted list in place before its order is sent as the
            // new segment sequence.
            this.ValidateOriginAndDestination(sortedSegments);
            this.ValidateHotelSegmentsPosition(sortedSegments);

            Collection<int> segmentNumbers = new Collection<int>(sortedSegments.Select(s => s.SegmentNumber).ToList());
            // The segment numbers are listed in their new order. Nothing below runs unless the
            // host accepts the reorder.
            BookingFileResponse result = currentFactory.ReorderSegments(segmentNumbers, 0);
            if (result.Successful)
            {
                // Surface-gap segments already in the reordered file are dropped first, so the
                // gaps are worked out again from scratch.
                currentBookingFile = result.BookingFile;
                List<Segment> arnkSegments = currentBookingFile.Segments.Where(s => s.SegmentType == SegmentType.Arnk).ToList();
                if (arnkSegments.Any())
                {
                    this.RemoveArnkSegments(arnkSegments, currentFactory);
                }

                // The file is fetched again because the removal commands changed the segment
                // numbering.
                currentBookingFile = currentFactory.RetrieveCurrentBookingFile();
                List<Segment> selectedSegments = currentBookingFile.Segments.Where(s => s.SegmentType == SegmentType.Air || s.SegmentType == SegmentType.CarRental || s.SegmentType == SegmentType.Hotel || s.SegmentType == SegmentType.Other).ToList();

                List<int> arnkPositions = new List<int>();

                if (selectedSegments.Any())
                {
                    // Gaps by location are always checked. Gaps by time are checked only in Apollo
                    // mode, and they add to the location results without adding duplicates.
                    arnkPositions = this.AppendArnkSegmentsByLocation(selectedSegments);
                    if (currentFactory.ApolloMode)
                    {
                        arnkPositions = this.AppendArnkSegmentsByTime(selectedSegments, arnkPositions);
                    }
                }

                if (arnkPositions.Any())
                {
                    this.SendArnkCommand(arnkPositions, currentFactory);
                }
            }

            return result.Successful;
        }

        /// <summary>
        /// Sends terminal command to insert ARNK segments
        /// </summary>
        /// <param name="arnkPositions">Positions where arnk segments will be added</param>
        /// <param name="currentFactory">current factory instance</param>
        private void SendArnkCommand(List<int> arnkPositions, ElsavanFactory currentFactory)
        {
            // Positions are sent in descending order, one command each. Position 3, for example,
            // sends "/3+Y".
            arnkPositions.Sort();
            arnkPositions.Reverse();
            foreach (var item in arnkPositions)
            {
                string command = string.Format("/{0}+Y", item);
                currentFactory.SendTerminalCommand(command);
            }
        }

        /// <summary>
        /// Appends ARNK segments according to time
        /// </summary>
        /// <param name="selectedSegments">List of segments (air and car)</param>
        /// <param name="arnkPositions">Defined positions of ARNK segments by location</param>
        /// <returns>List of integers with final ARNK segments</returns>
        private List<int> AppendArnkSegmentsByTime(List<Segment> selectedSegments, List<int> arnkPositions)
        {
            // Positions found here are i + 1, a list index. AppendArnkSegmentsByLocation uses
            // segment number minus one instead.
            for (int i = 0; i < selectedSegments.Count; i++)
            {
                Segment currentSegment = selectedSegments[i];

                DateTime endDate = currentSegment.EndDateTime;

                if (i == selectedSegments.Count - 1)
                {
                    break;
                }

                DateTime startDate = selectedSegments[i + 1].StartDateTime;

                ////if we have two segments following themselves
                if ((selectedSegments[i].SegmentType == SegmentType.Hotel ||
                     selectedSegments[i].SegmentType == SegmentType.Other ||
                     selectedSegments[i].SegmentType == SegmentType.CarRental) &&
                    (selectedSegments[i + 1].SegmentType == SegmentType.Hotel ||
                     selectedSegments[i + 1].SegmentType == SegmentType.Other ||
                     selectedSegments[i + 1].SegmentType == SegmentType.CarRental))
                {
                    continue;
                }
                else
                {
                    //// if the end date of the current segment is different from the start date of the next segment, the arnk position is calculated
                    if (selectedSegments[i].SegmentType == SegmentType.Hotel ||
                        (selectedSegments[i].SegmentType == SegmentType.Other &&
                         ((OtherSegment)selectedSegments[i]).SegmentSubtype.Equals("HTL")) ||
                        (selectedSegments[i + 1].SegmentType == SegmentType.Hotel ||
                         (selectedSegments[i + 1].SegmentType == SegmentType.Other &&
                          ((OtherSegment)selectedSegments[i + 1]).SegmentSubtype.Equals("HTL"))))
                    {
                        // A gap is added only when the current segment ends on a later date than
                        // the next one starts.
                        if (endDate.Date > startDate.Date)
                        {
                            //// calculate the position of the ARNK segment to add 
                            if (!arnkPositions.Contains(i + 1))
                            {
                                arnkPositions.Add(i + 1);
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // Without a hotel involved, any overlap of full date-times adds a gap.
                        // Example: a car ending at 14:00 followed by a flight at 13:00 on the same
                        // day.
                        if (endDate > startDate)
                        {
                            if (!arnkPositions.Contains(i + 1))
                            {
                                arnkPositions.Add(i + 1);
                                continue;
                            }
                        }
                    }
                }
            }

            return arnkPositions;
        }

        /// <summary>
        /// Appends ARNK segments according to location
        /// </summary>
        /// <param name="selectedSegments">List of segments (air and car)</param>
        /// <returns>List of integers with suggested ARNK segments</returns>
        private List<int> AppendArnkSegmentsByLocation(List<Segment> selectedSegments)
        {
            List<int> arnkPositions = new List<int>();

            // A position is added wherever one segment ends somewhere other than where the next
            // one starts.
            foreach (var currentSeg in selectedSegments)
            {
                // IndexOf returns the first occurrence, so each segment is expected to appear once
                // in the list.
                int currentIndex = selectedSegments.IndexOf(currentSeg);
                if (selectedSegments.Count > currentIndex + 1)
                {
                    Segment nextSeg = selectedSegments[currentIndex + 1];
                    // For non-air segments the origin/destination flag is ignored and the same
                    // location code is used for both ends.
                    string endLocation = this.GetLocationFromSegment(currentSeg, false);
                    string beginLocation = this.GetLocationFromSegment(nextSeg, true);

                    //// checks if the segments has a ground connection
                    if (!endLocation.Equals(beginLocation))
                    {
                        //// calculate the position of the ARNK segment to add 
                        int position = nextSeg.SegmentNumber - 1;
                        arnkPositions.Add(position);
                    }
                }
            }

            return arnkPositions;
        }

        /// <summary>
        /// Interprets the argument equivalent format to a list of segment numbers
        /// </summary>
        /// <param name="expression">argument equivalent format</param>
        /// <returns>List of segment numbers</returns>
        public List<int> GetListOfSegmentNumbersFromFormat(string expression)
        {
            List<int> numberList = new List<int>();
            if (Regex.IsMatch(expression, @"(\d{1,}[\.\-]?)*$"))
            {
                // Only the runs of digits are read. "." and "-" are then paired with the numbers
                // that follow them, one operator per number after the first.
                MatchCollection numbers = Regex.Matches(expression, @"\d{1,}", RegexOptions.CultureInvariant);

                if (numbers.Count == 0)
                {
                    throw new ArgumentException(NonLocalizableResources.NO_NUMBERS_IN_EXPRESSION);
                }

                MatchCollection rangeDelimiter = Regex.Matches(expression, "[.-]", RegexOptions.CultureInvariant);

                // There must be fewer operators than numbers. "1-" and "-1", for example, are
                // rejected.
                if (rangeDelimiter.Count >= numbers.Count)
                {
                    throw new ArgumentException(NonLocalizableResources.EXPRESSION_CANT_CONTAIN_MORE_OPERATORS);
                }

                if (numbers.Count > 0)
                {
                    int previousValue = 0;
                    int rangeDelimiterCounter = 0;
                    int delimiters = 0;
                    foreach (Match number in numbers)
                    {
                        int currValue = int.Parse(number.Value);
                        string operatorValue;

                        // The first number never has an operator. For number k (from zero) the
                        // operator used is delimiter k - 1.
                        if ((delimiters > 0) &&
                            (rangeDelimiter.Count > 0) &&
                            (rangeDelimiterCounter <= rangeDelimiter.Count))
                        {
                            operatorValue = rangeDelimiter[rangeDelimiterCounter - 1].Value;
                        }
                        else
                        {
                            operatorValue = string.Empty;
                        }

                        // Numbers must rise strictly, so a repeat or a descending value throws.
                        // Since previousValue starts at 0, a leading 0 is also rejected.
                        if (currValue <= previousValue)
                        {
                            throw new ArgumentException(NonLocalizableResources.NUMBERS_SEQUENCE_NOT_CONSECUTIVE);
                        }

                        switch (operatorValue)
                        {
                            // "." adds just that number. "-" adds every number after the previous
                            // one up to this one. Example: "1-3.5" gives 1, 2, 3, 5.
                            case ("."):
                            case (""):
                                numberList.Add(currValue);
                                previousValue = currValue;
                                break;

                            case ("-"):
                                for (int i = previousValue + 1; i <= currValue; i++)
                                {
                                    numberList.Add(i);
                                }

                                previousValue = currValue;
                                break;

                            default:
                                throw new ArgumentException(NonLocalizableResources.UNEXPECTED_FAIL_IN_EXPRESSION_PARSING);
                        }

                        rangeDelimiterCounter++;
                        delimiters++;
                    }

                    return numberList;
                }
            }
            else
            {
                throw new ArgumentException(NonLocalizableResources.WRONG_ELSAVAN_EXPRESSION);
            }

            return null;
        }

        /// <summary>
        /// Gets segments format equivalent from a list of segment numbers
        /// </summary>
        /// <param name="listNumbers">list of segment numbers</param>
        /// <returns>argument equivalent format</returns>
        public string GetSegmentsFormatFromListOfNumbers(List<int> listNumbers)
        {
            // This is the inverse of GetListOfSegmentNumbersFromFormat. Example: [1, 2, 3, 5]
            // becomes "1-3.5".
            string format = string.Empty;
            List<List<int>> listConsecutive = new List<List<int>>();
            List<int> currentList = new List<int>();
            listConsecutive.Add(currentList);
            // An empty list throws ArgumentOutOfRangeException at this line.
            int itemCompare = listNumbers[0];

            foreach (int item in listNumbers)
            {
                // A run continues only while each item is exactly one more than the previous one.
                // Unsorted input splits into more runs.
                if (itemCompare == item)
                {
                    currentList.Add(item);
                    itemCompare += 1;
                }
                else
                {
                    currentList = new List<int>();
                    listConsecutive.Add(currentList);
                    currentList.Add(item);
                    itemCompare = item + 1;
                }
            }

            foreach (List<int> listItem in listConsecutive)
            {
                if (listItem.First() == listItem.Last())
                {
                    format += listItem.First();
                }
                else
                {
                    format += listItem.First() + "-" + listItem.Last();
                }

                format += ".";
            }

            // This drops the trailing "." that the loop leaves after the last run.
            format = format.Substring(0, format.Length - 1);

            return format;
        }

        /// <summary>
        /// Transforms Grouping of segments based on origin and destination of their connections
        /// </summary>
        /// <param name="segments">collection with air segments to be transform</param>
        /// <param name="grouping">grouping collection</param>
        /// <returns>new collection with air segments. This is beneficial for codeshare combination queries</returns>
        public Collection<AirSegment> GetAirSegmentsBasedOnDestination(Collection<AirSegment> segments, List<KeyValuePair<AirSegment, List<int>>> grouping = null)
        {
            IataLocation startingPoint = null;
            IataLocation finalDestination = null;
            DateTime departureTime = DateTime.MinValue;
            List<AirSegment> newSegments = new List<AirSegment>();
            List<int> segNumbers = new List<int>();
            // The input must be in travel order. A leg whose incoming connection is missing or
            // outside this collection starts a journey, and a leg whose outgoing connection is
            // missing or outside it ends one.
            foreach (AirSegment segment in segments)
            {
                segNumbers.Add(segment.SegmentNumber);
                if (segment.ConnectingFromSegment == null || !segments.Contains(segment.ConnectingFromSegment))
                {
                    startingPoint = segment.Origin;
                    departureTime = segment.StartDateTime;
                }

                if (segment.ConnectingToSegment == null || !segments.Contains(segment.ConnectingToSegment))
                {
                    finalDestination = segment.Destination;
                }

                if (startingPoint != null && finalDestination != null)
                {
                    // Each collapsed journey runs from the first origin to the last destination.
                    // It takes the carrier, flight number, class and arrival of the last leg.
                    AirSegment newSegment = new AirSegment(segment.Carrier, segment.FlightNumber, startingPoint, finalDestination, string.Empty, departureTime, segment.EndDateTime);
                    newSegments.Add(newSegment);
                    startingPoint = null;
                    finalDestination = null;
                    departureTime = DateTime.MinValue;
                    newSegment.BookingClass = segment.BookingClass;

                    if (grouping != null)
                    {
                        // The grouping key is the last leg of the journey. The value holds the
                        // segment numbers of every leg in it, in the same order as the returned
                        // collection.
                        grouping.Add(new KeyValuePair<AirSegment, List<int>>(segment, segNumbers));
                        segNumbers = new List<int>();
                    }
                }
            }

            return new Collection<AirSegment>(newSegments);
        }

        /// <summary>
        /// Gets the segments after the final destination
        /// </summary>
        /// <param name="segments">Air segments</param>
        /// <returns>inbound segments</returns>
        public IEnumerable<AirSegment> GetInboundSegments(Collection<AirSegment> segments)
        {
            var searchSegments = this.ConvertSegmentsToAirAvailabilitySearch(segments);
            var destination = this.CalculateDestination(searchSegments);
            // The first segment arriving at the calculated destination marks the turnaround. When
            // none does, both directions come back empty.
            AirSegment matchingSegment = segments.FirstOrDefault(x => x.Destination.Code == destination);
            if (matchingSegment != null)
            {
                // The comparisons are strict. Inbound holds segments leaving after that arrival;
                // outbound holds segments leaving before it, which includes the arrival segment
                // itself.
                return segments.Where(y => y.StartDateTime > matchingSegment.EndDateTime).ToList();
            }

            return new Collection<AirSegment>();
        }

        /// <summary>
        /// Gets the segments before the final destination
        /// </summary>
        /// <param name="segments">air segments</param>
        /// <returns>outbound segments</returns>
        public IEnumerable<AirSegment> GetOutboundSegments(Collection<AirSegment> segments)
        {
            var searchSegments = this.ConvertSegmentsToAirAvailabilitySearch(segments);
            var destination = this.CalculateDestination(searchSegments);
            AirSegment matchingSegment = segments.FirstOrDefault(x => x.Destination.Code == destination);
            if (matchingSegment != null)
            {
                return segments.Where(y => y.StartDateTime < matchingSegment.EndDateTime).ToList();
            }

            return new Collection<AirSegment>();
        }

        /// <summary>
        /// Transforms a collection of segments into an collection of AirAvailabilitySearch. This is beneficial for codeshare combination queries
        /// </summary>
        /// <param name="segments">air segments</param>
        /// <returns>a collection of AirAvailabilitySearch</returns>
        public Collection<AirAvailabilitySearch> ConvertSegmentsToAirAvailabilitySearch(Collection<AirSegment> segments)
        {
            Collection<AirAvailabilitySearch> convertedSegments = new Collection<AirAvailabilitySearch>();

            foreach (AirSegment segment in segments)
            {
                convertedSegments.Add(new AirAvailabilitySearch()
                {
                    Origin = segment.Origin,
                    Destination = segment.Destination,
                    DepartureDate = segment.StartDateTime,
                    Time = segment.Duration
                });
            }

            return convertedSegments;
        }

        /// <summary>
        /// Validates the rebook itinerary with itinerary in pnr
        /// </summary>
        /// <param name="existingItinerary">Existing itinerary in pnr</param>
        /// <param name="rebookItinerary">Rebook itinerary in pnr</param>
        /// <returns>true if Rebook itinerary and itinerary in pnr are same</returns>
        public bool RebookItineraryEqualsExistingItinerary(Collection<AirSegment> existingItinerary, Collection<AirSegment> rebookItinerary)
        {
            bool equals = false;
            int rebookAndExistingSegCounter = 0;

            // A null or empty existing itinerary always gives false.
            if (existingItinerary != null && existingItinerary.Count > 0)
            {
                //// Check existing itinerary count and rebook itinerary count not matched then no need of further check
                if (existingItinerary.Count == rebookItinerary.Count)
                {
                    foreach (var existingSeg in existingItinerary)
                    {
                        // Only the calendar date is compared, so a change of departure time on the
                        // same day still counts as equal.
                        IEnumerable<AirSegment> matchingSeg = rebookItinerary.Where(
                            rebookSeg =>
                            existingSeg.Carrier.Code.Equals(rebookSeg.Carrier.Code)
                            && existingSeg.BookingClass.Equals(rebookSeg.BookingClass)
                            && existingSeg.FlightNumber == rebookSeg.FlightNumber
                            && existingSeg.StartDateTime.Day == rebookSeg.StartDateTime.Day
                            && existingSeg.StartDateTime.Month == rebookSeg.StartDateTime.Month
                            && existingSeg.StartDateTime.Year == rebookSeg.StartDateTime.Year);
                        // Each existing segment counts once if at least one rebooked segment
                        // matches it. A single rebooked segment can therefore match several
                        // existing ones.
                        rebookAndExistingSegCounter += matchingSeg.Count() > 0 ? 1 : 0;
                    }
                }

                if (existingItinerary.Count == rebookAndExistingSegCounter)
                {
                    equals = true;
                }
            }

            return equals;
        }

        /// <summary>
        /// Get the difference in hour considering the location iso
        /// </summary>
        /// <param name="location">location</param>
        /// <returns>Hour considering iso</returns>
        public int GetOffsetRespectUtc(IataLocation location)
        {
            ElsavanFactory elsavanFactory = (ElsavanFactory)UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory;
            DateTime utcTime = DateTime.UtcNow;
            DateTime localTime = elsavanFactory.GetLocalDateTime(location);

            // The difference is rounded to whole hours, and the value is UTC minus local. Example:
            // 15:00 UTC against 10:00 local gives 5, and so does a local time a few seconds ahead.
            return (int)Math.Round(utcTime.Subtract(localTime).TotalHours);
        }

        /// <summary>
        /// Removes ARNK segments using terminal command
        /// </summary>
        /// <param name="arnkSegments">List of ARNK segments</param>
        /// <param name="currentFactory">current factory instance</param>
        private void RemoveArnkSegments(List<Segment> arnkSegments, ElsavanFactory currentFactory)
        {
            // The removal command is sent only in Apollo mode. Example: segments 2 and 5 send
            // "X2+5".
            if (currentFactory.ApolloMode && arnkSegments.Any())
            {
                IEnumerable<int> arnkSegmentNumbers = arnkSegments.Select(a => a.SegmentNumber);
                string command = "X" + string.Join("+", arnkSegmentNumbers);
                currentFactory.SendTerminalCommand(command);
            }
        }

        /// <summary>
        /// Gets the priority number of the segment type. This is used to order the segments
        /// </summary>
        /// <param name="currentSegment">Segment that we need the ordering priority</param>
        /// <returns>An integer indicating the priority to be ordered</returns>
        private int GetSegmentPriority(Segment currentSegment)
        {
            //// Get priority number depending on Segment Type, the lowest number will be the first to be organized
            int order = currentSegment.SegmentType == SegmentType.Air ? 1 : currentSegment.SegmentType == SegmentType.CarRental ? 2 : currentSegment.SegmentType == SegmentType.Hotel ? 5 : 7;

            if (currentSegment.SegmentType == SegmentType.Other)
            {
                OtherSegment currOtherSeg = currentSegment as OtherSegment;
                if (currOtherSeg != null)
                {
                    if (currOtherSeg.SegmentSubtype.Equals("CAR"))
                    {
                        order = 3;
                    }

                    // This is a separate if after the CAR check. CAR keeps 3 because it matches
                    // none of LIM, TUR or HTL.
                    if (currOtherSeg.SegmentSubtype.Equals("LIM") || (currOtherSeg.SegmentSubtype.Equals("TUR") && !string.IsNullOrEmpty(this.GetLocationFromSegment(currOtherSeg, false))))
                    {
                        order = 4;
                    }
                    else if (currOtherSeg.SegmentSubtype.Equals("HTL"))
                    {
                        order = 6;
                    }
                }
            }

            return order;
        }

        /// <summary>
        /// Gets string with Location from segment
        /// </summary>
        /// <param name="currentSegment">The segment to extract the location</param>
        /// <param name="isOriginRequired">If we need the origin or the destination segment</param>
        /// <returns>A string with the iata location</returns>
        private string GetLocationFromSegment(Segment currentSegment, bool isOriginRequired)
        {
            string currentLocation = string.Empty;
            // Any segment type not listed here gives an empty string.
            switch (currentSegment.SegmentType)
            {
                case SegmentType.Air:
                    currentLocation = isOriginRequired ? ((AirSegment)currentSegment).Origin.Code : ((AirSegment)currentSegment).Destination.Code;
                    break;

                case SegmentType.CarRental:
                    currentLocation = ((CarRentalSegment)currentSegment).Location.Code;
                    break;

                case SegmentType.Hotel:
                    currentLocation = ((HotelSegment)currentSegment).PropertyLocation.Code;
                    break;

                case SegmentType.Other:
                    currentLocation = ((OtherSegment)currentSegment).StartLocation.Code;
                    break;
            }

            return currentLocation;
        }

        /// <summary>
        /// Gets the iata location from the current segment
        /// </summary>
        /// <param name="currentSegment">The selected segment to get the location</param>
        /// <returns>An iata location info object</returns>
        private IataLocation GetIataLocationFromSegment(Segment currentSegment)
        {
            IataLocation currentLocation = null;
            switch (currentSegment.SegmentType)
            {
                case SegmentType.Air:
                    currentLocation = ((AirSegment)currentSegment).Origin;
                    break;

                case SegmentType.CarRental:
                    currentLocation = ((CarRentalSegment)currentSegment).Location;
                    break;

                case SegmentType.Hotel:
                    currentLocation = ((HotelSegment)currentSegment).PropertyLocation;
                    break;

                case SegmentType.Other:
                    currentLocation = ((OtherSegment)currentSegment).StartLocation;
                    break;
            }

            return currentLocation;
        }

        /// <summary>
        /// Validates the position of non-air segments located at the origin of an air journey on its departure date, moving them to the first air segment of that journey
        /// </summary>
        /// <param name="sortedSegments">List of segments ordered by date</param>
        private void ValidateOriginAndDestination(List<Segment> sortedSegments)
        {
            // Non-air segments that sit at a journey's origin on its departure date are collected
            // under that journey's first leg and then moved to that leg's position.
            Dictionary<AirSegment, List<Segment>> airSegmentMapping = new Dictionary<AirSegment, List<Segment>>();
            List<AirSegment> airSegments = sortedSegments.OfType<AirSegment>().ToList();
            if (airSegments.Any())
            {
                List<KeyValuePair<AirSegment, List<int>>> itineraryGrouping = new List<KeyValuePair<AirSegment, List<int>>>();
                List<AirSegment> newItinerary = this.GetAirSegmentsBasedOnDestination(new Collection<AirSegment>(airSegments), itineraryGrouping).ToList();
                if (newItinerary.Any() && itineraryGrouping.Any())
                {
                    List<Segment> selectedSegments = null;
                    AirSegment matchingItineraryItem = null;
                    AirSegment matchingAir = null;
                    foreach (Segment currentSegment in sortedSegments)
                    {
                        if (currentSegment.SegmentType == SegmentType.Air)
                        {
                            // The mapping is set from air segments only. Each later non-air
                            // segment is judged against the journey of the most recent air segment
                            // before it in the list.
                            KeyValuePair<AirSegment, List<int>> currentMapping = itineraryGrouping.FirstOrDefault(r => r.Value.Contains(currentSegment.SegmentNumber));
                            if (!currentMapping.Equals(default(KeyValuePair<AirSegment, List<int>>)))
                            {
                                var index = itineraryGrouping.IndexOf(currentMapping);
                                matchingItineraryItem = newItinerary.ElementAt(index);
                                matchingAir = (AirSegment)sortedSegments.First(s => s.SegmentNumber == currentMapping.Value.First());
                            }
                        }
                        else
                        {
                            if (matchingItineraryItem != null && matchingAir != null)
                            {
                                if (matchingItineraryItem.StartDateTime.Date == currentSegment.StartDateTime.Date && matchingItineraryItem.Origin.Code == this.GetLocationFromSegment(currentSegment, false))
                                {
                                    if (!airSegmentMapping.ContainsKey(matchingAir))
                                    {
                                        selectedSegments = new List<Segment>();
                                        airSegmentMapping.Add(matchingAir, selectedSegments);
                                    }

                                    if (selectedSegments != null)
                                    {
                                        selectedSegments.Add(currentSegment);
                                    }
                                }
                            }
                        }
                    }

                    if (airSegmentMapping.Keys.Any())
                    {
                        foreach (AirSegment matchingAirAux in airSegmentMapping.Keys)
                        {
                            foreach (Segment segment in airSegmentMapping[matchingAirAux])
                            {
                                // Indexes are looked up again on every pass, because each move
                                // shifts the positions that follow it.
                                var matched = sortedSegments.IndexOf(matchingAirAux);
                                var toMove = sortedSegments.IndexOf(segment);

                                sortedSegments.Move(toMove, matched);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the elements order of Hotel and Other segments, putting them after the last segment where the hotel check-in date is
        /// </summary>
        /// <param name="sortedSegments">List of segments ordered by date</param>
        private void ValidateHotelSegmentsPosition(List<Segment> sortedSegments)
        {
            //// Validate Hotel segments. Check them after the last segment at the end of the day
            List<AirSegment> airSegments = sortedSegments.OfType<AirSegment>().ToList();
            List<OtherSegment> otherSegments = sortedSegments.OfType<OtherSegment>().ToList();
            List<HotelSegment> hotelSegments = sortedSegments.OfType<HotelSegment>().ToList();
            if (airSegments.Any())
            {
                if (hotelSegments.Any() || otherSegments.Any())
                {
                    //// Check Hotel
                    foreach (HotelSegment hotelSeg in hotelSegments)
                    {
                        // Each hotel is matched to the first air segment arriving on its check-in
                        // date. It is moved only when that flight currently sits later in the list
                        // than the hotel.
                        AirSegment matchingAir = airSegments.FirstOrDefault(z => z.EndDateTime.Date == hotelSeg.StartDateTime.Date);
                        if (matchingAir != null)
                        {
                            int hotelSegIndex = sortedSegments.IndexOf(hotelSeg);
                            int matchingAirIndex = sortedSegments.IndexOf(matchingAir);
                            if (matchingAirIndex > hotelSegIndex)
                            {
                                sortedSegments.Move(hotelSegIndex, matchingAirIndex);
                            }
                        }
                    }

                    //// Check other
                    foreach (OtherSegment otherSeg in otherSegments)
                    {
                        // Other segments of every subtype follow the same rule as hotels.
                        AirSegment matchingAir = airSegments.FirstOrDefault(z => z.EndDateTime.Date == otherSeg.StartDateTime.Date);
                        if (matchingAir != null)
                        {
                            int otherSegIndex = sortedSegments.IndexOf(otherSeg);
                            int matchingAirIndex = sortedSegments.IndexOf(matchingAir);
                            if (matchingAirIndex > otherSegIndex)
                            {
                                sortedSegments.Move(otherSegIndex, matchingAirIndex);
                            }
                        }
                    }
                }
            }
        }
    }
}
