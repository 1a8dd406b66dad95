using Fenvato.Core.Interfaces.Models;

namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Whether a rate was added to the trip quote, and why not when it was not.
    /// </summary>
    public class AddingToTripQuoteResult : IAddingToTripQuoteResult
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The underlying failure's message, kept for the log; ErrorMessage is what the agent sees.
        /// </summary>
        public string InnerErrorMessage { get; set; }
    }
}
