/*
 * Lists the field keys of a PNR segment as upper-case strings, covering rate, dates and times,
 * vendor, status and booking references.
 */
namespace Fenvato.Smartpoint.Enterprise.Utilities.Constants
{
    /// <summary>
    /// Fenvato constants for a segment within a PNR.
    /// </summary>
    public class SegmentControlsConstants
    {
        public const string Rate = "RATE";
        public const string CityCode = "CITYCODE";
        public const string Currency = "CURRENCY";
        public const string CheckinDate = "CHECKINDATE";
        public const string Vendor = "VENDOR";
        public const string SegmentNumber = "SEGMENTNUMBER";
        public const string Status = "STATUS";
        public const string Number = "NUMBER";
        /// <summary>
        /// DropoffDate and DropOffTime differ in field name casing, but both values use DROPOFF.
        /// </summary>
        public const string DropoffDate = "DROPOFFDATE";
        public const string Type = "TYPE";
        public const string RateInformation = "RATEINFORMATION";
        public const string PickupTime = "PICKUPTIME";
        public const string DropOffTime = "DROPOFFTIME";
        /// <summary>
        /// The value is shortened to CORPDISCOUNTNUMBER, unlike the field name.
        /// </summary>
        public const string CorporateDiscountNumber = "CORPDISCOUNTNUMBER";
        public const string RateCode = "RATECODE";
        public const string PassengerName = "PASSENGERNAME";
        public const string ConfirmationNumber = "CONFIRMATIONNUMBER";
    }
}
