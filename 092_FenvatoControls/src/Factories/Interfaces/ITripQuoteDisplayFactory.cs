using Fenvato.Controls.Models;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Factories.Interfaces
{
    /// <summary>
    /// Represents trip quote display object factory.
    /// </summary>
    public interface ITripQuoteDisplayFactory
    {
        /// <summary>
        /// Builds the display model for one trip quote.
        /// </summary>
        TripQuoteDisplayModel CreateTripQuoteDisplayModel(TripQuote tripQuote);

    }
}
