/*
 * A flat, mutable record of the context for an ad request: tracking URLs, point-of-sale codes,
 * trip dates, vendor and booking details, account codes and per-segment flags. It has no logic and
 * no validation, so every property starts at its type's default: null for strings,
 * DateTime.MinValue for dates and zero for enums. Each value-typed property that may be absent has
 * a bool companion ending in Specified, and readers must check that flag before trusting the
 * value.
 */
using System;

namespace Fenvato.TravelData.Advertisement
{
    public class AdDataInfoType
    {
        public string CancelUrl { get; set; }

        public string ClickUrl { get; set; }

        public string BookUrl { get; set; }

        public string BannerClickUrl { get; set; }

        public string TransType { get; set; }

        public string PosIATA { get; set; }

        public string PosLnIATA { get; set; }

        public DateTime DepartureDate { get; set; }

        /// <summary>
        /// DateTime cannot be null, so an unset DepartureDate reads as DateTime.MinValue; this flag
        /// is what tells a real date apart from that default. Date, UserType, SysDate, ReturnDate,
        /// PromoDate, PromoDay and PromoMonth use the same pairing.
        /// </summary>
        public bool DepartureDateSpecified { get; set; }

        public DateTime Date { get; set; }

        public bool DateSpecified { get; set; }

        /// <summary>
        /// Time and SysTime are plain strings rather than DateTime values, so no format or range is
        /// enforced here.
        /// </summary>
        public string Time { get; set; }

        public string SysTime { get; set; }

        public UserType UserType { get; set; }

        public bool UserTypeSpecified { get; set; }

        public string VendorType { get; set; }

        public string Billable { get; set; }

        public DateTime SysDate { get; set; }

        public bool SysDateSpecified { get; set; }

        public DateTime ReturnDate { get; set; }

        public bool ReturnDateSpecified { get; set; }

        public DateTime PromoDate { get; set; }

        public bool PromoDateSpecified { get; set; }

        /// <summary>
        /// PromoDay and PromoMonth are enums, and their zero value is indistinguishable from a
        /// deliberate choice unless PromoDaySpecified and PromoMonthSpecified are consulted.
        /// </summary>
        public DayOfWeekType PromoDay { get; set; }

        public bool PromoDaySpecified { get; set; }

        public MonthType PromoMonth { get; set; }

        public bool PromoMonthSpecified { get; set; }

        public string Vendor { get; set; }

        public string NoInParty { get; set; }

        public string ClassOfService { get; set; }

        public string ParamStyle { get; set; }

        public string UniqueAds { get; set; }

        public string MultiAds { get; set; }

        public string OrgSystem { get; set; }

        public string Platform { get; set; }

        public string Airline { get; set; }

        public string FlightNumber { get; set; }

        public string PosCity { get; set; }

        public string PosPCC { get; set; }

        public string OrgCity { get; set; }

        public string DesCity { get; set; }

        public string PosCountry { get; set; }

        public string Country { get; set; }

        public string PosStateProv { get; set; }

        public string PoSAreaCd { get; set; }

        public string PosZip { get; set; }

        public string SysName { get; set; }

        public string NatAcct { get; set; }

        public string MnaAcct { get; set; }

        public string PropertyCode { get; set; }

        public string ChainCode { get; set; }

        public string VehicleCode { get; set; }

        public string RateCode { get; set; }

        public string LineId { get; set; }

        public string Gender { get; set; }

        public string Language { get; set; }

        /// <summary>
        /// The segment flags are strings, not bools, so any text can be stored and this class never
        /// interprets them.
        /// </summary>
        public string AirSegFlag { get; set; }

        public string HotelSegFlag { get; set; }

        public string CarSegFlag { get; set; }

        public string CruiseSegFlag { get; set; }

        public string RailSegFlag { get; set; }

        public string Tile { get; set; }

        public string Client { get; set; }

        public string Version { get; set; }

        public string RAC { get; set; }

        public string RateCategory { get; set; }
    }
}
