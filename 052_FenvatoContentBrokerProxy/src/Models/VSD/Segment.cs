/*
 * Flight or train segment with typed values: segment and flight numbers are ints, and dates and
 * times are nullable DateTime. The constructor creates AdditionalInformation.
 */
using System;

namespace Fenvato.ContentBrokerProxy.Models.VSD
{
    public class Segment
    {
        public Segment()
        {
            this.AdditionalInformation = new AdditionalInformation();
        }

        public string SegmentId { get; set; }
        public bool IsSelected { get; set; }
        public string Carrier { get; set; }
        /// <summary>
        /// Both numbers default to 0 when not set, and FlightNumber, as an int, cannot keep leading
        /// zeros.
        /// </summary>
        public int SegmentNumber { get; set; }
        public int FlightNumber { get; set; }
        public string TrainNumber { get; set; }
        /// <summary>
        /// Null until set; the date and the time are held in separate fields.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public string OriginCode { get; set; }
        public string DestinationCode { get; set; }
        public string Status { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string OriginCityName { get; set; }
        public bool SeatsAssignable { get; set; }
        public string DestinationCityName { get; set; }
        public bool ConnectingFromSegment { get; set; }
        public bool ConnectingToSegment { get; set; }
        public string AvailDispType { get; set; }
        public string AvailavilityType { get; set; }
        public string AirportDestinationDescription { get; set; }
        public string AirportOriginDescription { get; set; }
        public string CabinClass { get; set; }
        public string Duration { get; set; }
        public string IconUrl { get; set; }
        public AdditionalInformation AdditionalInformation { get; set; }
        /// <summary>
        /// Origin, Destination and their date times are plain strings kept alongside OriginCode,
        /// DestinationCode, StartTime and EndTime, and nothing links the two sets.
        /// </summary>
        public string Origin { get; set; }
        public string OriginDateTime { get; set; }
        public string Destination { get; set; }
        public string DestinationDateTime { get; set; }
    }
}
