/*
 * Outcome of adding to a trip quote: a success flag and error text, both settable.
 */
namespace Fenvato.Core.Interfaces.Models
{
    public interface IAddingToTripQuoteResult
    {
        bool IsSuccess { get; set; }

        string ErrorMessage { get; set; }
    }
}
