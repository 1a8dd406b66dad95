using Fenvato.Smartpoint.InstallationData;


namespace Fenvato.TravelData
{
    public partial class MailAddress
    {
        /// <summary>
        /// pick-up point of mail address
        /// </summary>
        public HotelPickUpPoint HotelPickUpPoint { get; set; }

        /// <summary>
        /// Represents the booking reason
        /// </summary>
        public BookingReason BookingReason { get; set; }
    }

    /// <summary>
    /// Represents the information about a service.
    /// </summary>
    public partial class ServiceAvailabilityInformation
    {

        /// <summary>
        /// Represents the detail level
        /// </summary>
        public DistributionDetailLevel DistributionDetailLevel { get; set; }
    }
}
