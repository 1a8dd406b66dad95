using System.Collections.ObjectModel;

namespace Fenvato.DesktopHelper
{
    /// <summary>
    /// A plain data holder; no property is checked or converted.
    /// </summary>
    public class TicketCoupon
    {
        /// <summary>
        /// Indicates the Coupon Number
        /// </summary>
        public string CouponNumber { get; set; }
        /// <summary>
        /// Indicates the coupon status
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Two digit alphanumeric vendor code of the issuing carrier as defined in the Standard Airline Identification Table 
        /// in the Interative Travel Data Exchange(ITDE) Standards Manual.
        /// An issuing airline designator can not begin with the number 1.
        /// Alphanumeric codes can be space filled to 3, numeric codes can not.
        /// </summary>
        public string VendorCode { get; set; }
        /// <summary>
        /// Indicates the flight number of the segment as defined in the Subject to Government Approval table.
        /// </summary>
        public string FlightNumber { get; set; }
        /// <summary>
        /// Indicates the booikng class of the segment possibly suffixed with a fare type indicator.
        /// </summary>
        public string BookingClass { get; set; }
        /// <summary>
        /// Indicates the Date of the Travel of Form: DDMMMYY
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// Indicates the IATA City Code AND/or Airport Code of the departure point of the Segment.
        /// </summary>
        public string StartAirportCode { get; set; }
        /// <summary>
        /// Indicates the IATA City Code AND/or Airport Code of the arrival point of the segment.
        /// </summary>
        public string EndAirportCode { get; set; }
        /// <summary>
        /// Indicates the time of departure of the segment, given in a 4 digit time wihtout delimiters
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// Indicates the status of the flight. Value=TK
        /// </summary>
        public string FlightStatus { get; set; }
        /// <summary>
        /// Indicates the Fare Basis Code of the single passenger.
        /// </summary>
        public string FareBasis { get; set; }
        /// <summary>
        /// Indicates the date and time in GMT of the earliest utilization time of above travel
        /// </summary>
        public string NotValidBefore { get; set; }
        /// <summary>
        /// Indicates the time and date in GMT of the last time the fare base is valid.
        /// </summary>
        public string NotValidAfter { get; set; }
        /// <summary>
        /// Indicates the Local Currency fare basis string for the segment
        /// </summary>
        public string FareConstruction { get; set; }
        /// <summary>
        /// Points to a collection of all the coupons contained within the ticket.
        /// </summary>
        public Collection<TicketCoupon> AllCouponsInTicket { get; set; }
        /// <summary>
        /// AllCouponsInTicket starts out null.
        /// </summary>
        public TicketCoupon()
        { }
    }
}
