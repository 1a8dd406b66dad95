using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the airfare quote information returned by Air Fare display.
    /// </summary>
    public sealed class AirfareResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AirfareResponse"/> class.
        /// </summary>
        internal AirfareResponse()
        {
        }

        /// <summary>
        /// Gets the Air Tariffs.
        /// </summary>
        /// <value>The tariffs.</value>
        public ReadOnlyCollection<AirTariff> Tariffs { get; internal set; }

        /// <summary>
        /// Gets the informational messages.
        /// </summary>
        /// <value>The info messages.</value>
        public ReadOnlyCollection<string> InfoMessages { get; internal set; }

        /// <summary>
        /// Gets the header information messages.
        /// </summary>
        /// <value>The header info messages.</value>
        public ReadOnlyCollection<string> HeaderInfoMessages { get; internal set; }


        /// <summary>
        /// Gets the footer information messages.
        /// </summary>
        /// <value>The footer info messages.</value>
        public ReadOnlyCollection<string> FooterInfoMessages { get; internal set; }

        /// <summary>
        /// Gets the Errors and Warning Messages.
        /// </summary>
        /// <value>The errors and warning messages.</value>
        public ReadOnlyCollection<string> ErrorAndWarningMessages { get; internal set; }
    }
}
