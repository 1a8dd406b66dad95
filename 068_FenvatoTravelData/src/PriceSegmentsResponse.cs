using System.Collections.ObjectModel;
using Fenvato.TravelData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains information about the priced segments.
    /// </summary>
    public sealed class PriceSegmentsResponse
    {
        /// <summary>
        /// Internal, so only this assembly creates the response.
        /// </summary>
        internal PriceSegmentsResponse() { }

        /// <summary>
        /// Gets or sets the FareQuote object.
        /// </summary>
        public AirfareQuote FareQuote { get; internal set;}

        /// <summary>
        /// Gets or sets a list of notes associated with the price segments response.
        /// </summary>
        public ReadOnlyCollection<string> Notes { get; internal set; }

        /// <summary>
        /// Gets or sets a list of optional services.
        /// </summary>
        public ReadOnlyCollection<OptionalService> OptionalServices { get; internal set; }
      }
}
