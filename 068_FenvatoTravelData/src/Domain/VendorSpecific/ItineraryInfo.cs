using Fenvato.TravelData.Domain.Enumerations;

namespace Fenvato.TravelData.Domain.VendorSpecific
{
    /// <summary>
    /// Contains information related to itinerary validation and management to aid in the Book processing for particular vendors.
    /// </summary>
    public class ItineraryInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ItineraryInfo" /> class.
        /// </summary>
        /// <param name="maximumOriginAndDestinations">
        /// Maximum number of unique points in the itinerary. For example, if an itinerary only allows two
        /// unique airports an entry can be made as follows:
        /// 
        ///     + Maximum values might be as follows:
        ///         MaximumOriginAndDestinations = 2
        ///         
        ///     + Examples of values in the itineraries are as follows:
        ///             AAA-BBB-CCC-BBB-AAA - this is valid
        ///             AAA-BBB-CCC-BBB-AAA-DDD - this is not valid because it has three airports in the same itinerary.
        /// 
        ///     + Segments within the itinerary might also be validated using one of the following:
        ///         MaximumSegments, if specified
        ///         MaximumPassengerSegments, if specified
        ///         If none are specified, they are ignored
        /// </param>
        public ItineraryInfo(int maximumOriginAndDestinations)
        {
            // Only this limit is set by the constructor; ItineraryType and the nullable limits
            // stay at their defaults until set from inside the assembly.
            MaximumOriginAndDestinations = maximumOriginAndDestinations;
        }

        /// <summary>
        /// Defines the type of itineraries that the current vendor allows for new reservations.
        /// </summary>
        public ItineraryType ItineraryType { get; internal set; }

        /// <summary>
        /// Defines the maximum points of travel overall within the itinerary (e.g., "R" passenger itineraries in SABRE
        /// only allows 'AAA-BBB-CCC-BBB-AAA', where MaximumOriginAndDestinations==2).
        /// </summary>
        public int MaximumOriginAndDestinations { get; private set; }

        /// <summary>
        /// Defines the maximum number of points the current selling service source supports within a single passenger 
        /// itineraries. For example, if an itinerary only allows two unique airports an entry would be made as follows:
        /// 
        ///     + Maximum values might be as follows:
        ///         MaximumPassengerOriginAndDestinations = 2
        ///         
        ///     + Examples of values in the itineraries would be as follows:
        ///             AAA-BBB-BBB-BBB-BBB-BBB-AAA - this is valid
        ///             AAA-BBB-CCC-BBB-AAA - this is not valid because it has three airports in the same PNR.
        /// </summary>
        public int? MaximumPassengerOriginAndDestinations { get; internal set; }

        /// <summary>
        /// Defines the maximum number of passenger segments allowed in an itinerary by the current selling service
        /// source. For example, if MaximumPassengerSegments is set to 2, itineraries containing up to 2 passenger
        /// segments are allowed. When MaximumPassengerSegments is null, no maximum passenger segments value exists
        /// for the current selling service source.
        /// </summary>
        public int? MaximumPassengerSegments { get; internal set; }

        /// <summary>
        /// Defines the maximum number of segments allowed in an itinerary by the current selling service
        /// source. For example, if MaximumSegments is set to 5, itineraries containing up to 5 segments are
        /// allowed. When MaximumSegments is null, no maximum segments value exists for the current selling service
        /// source. This property is currently used only by Air segments.
        /// </summary>
        public int? MaximumSegments { get; internal set; }
    }
}
