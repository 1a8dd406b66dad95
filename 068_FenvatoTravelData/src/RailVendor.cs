namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a vendor for train.
    /// </summary>
    public class RailVendor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RailVendor" /> class.
        /// </summary>
        public RailVendor()
        {
        }

        /// <summary>
        /// Gets the code.
        /// </summary>
        /// <value>The rail vendor code.</value>
        public string Code { get; internal set; }

        /// <summary>
        /// Gets Source of the rail vendor code.
        /// </summary>
        /// <value>The rail vendor code.</value>
        public string Source { get; internal set; }

        /// <summary>
        /// Gets the long name of the vendor.
        /// </summary>
        /// <value>The long name of the vendor.</value>
        public string LongName { get; internal set; }

        /// <summary>
        /// Gets the short name of the vendor.
        /// </summary>
        /// <value>The short name of the vendor.</value>
        public string ShortName { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this vendor allows bookings on Apollo/Amadeus platform.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is apollo participant; otherwise, <c>false</c>.
        /// </value>
        public bool ApolloParticipant { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this vendor allows bookings on Elsavan/Apollo platform.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is elsavan participant; otherwise, <c>false</c>.
        /// </value>
        public bool ElsavanParticipant { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this vendor allows bookings on fenvato platform.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is worldspan participant; otherwise, <c>false</c>.
        /// </value>
        public bool WorldspanParticipant { get; internal set; }
    }
}
