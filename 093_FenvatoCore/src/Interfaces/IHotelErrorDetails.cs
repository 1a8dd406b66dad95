/*
 * Error status code and message, plus an array of chain codes that were not parsed.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IHotelErrorDetails
    {
        int StatusCode { get; set; }
        string StatusMessage { get; set; }
        string[] NotParsedChainCodes { get; set; }
    }
}
