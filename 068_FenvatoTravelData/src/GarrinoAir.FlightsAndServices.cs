using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.TravelData
{
    public partial class AvailabilityRequest
    {
        /// <summary>
        /// Represents the carrier/carriers that requires either to include or exclude or include one carrier or include all cariers
        /// </summary>
        public CarrierSearchType CarrierSearchType { get; set; }
        /// <summary>
        /// Represents the preferred class of service in the flight
        /// </summary>
        public ClassOfService ClassOfService { get; set; }

    }

    public partial class FlightSegment
    {
        /// <summary>
        /// Enroute Flight Information for each segment if any.
        /// </summary>
        public EnrouteFlightInformation[] EnrouteFlightInformation;

        /// <summary>
        /// Represents the stop over code of the flight segment
        /// </summary>
        public string StopOverCode { get; set; }

        /// <summary>
        /// Represents the flight distance of the flight segment
        /// </summary>
        public int FlightDistance { get; set; }
    }

    /// <summary>
    /// Represents the service prices
    /// </summary>
    public partial class ServicePrice
    {
        /// <summary>
        /// Represents is all inclusive bundle price
        /// </summary>
        public bool HasBaggageAllowancePrice { get; set; }
    }

    /// <summary>
    ///  Represents the various allowance prices in the service offerings
    /// </summary>
    public partial class ServiceOfferingToken
    {
        /// <summary>
        /// Represents Booking codes
        /// </summary>
        public string BookingCode{get;set;}
        /// <summary>
        /// Represents baggage allowances prices
        /// </summary>
        public BaggageAllowancePrice[] BaggageAllowancePrices { get; set; }
    }
}
