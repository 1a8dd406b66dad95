/*
 * Validates terminal entries with a message out, parses them into new search parameters or applies
 * them to existing ones, and reports MaxRateAccessCodesCount.
 */
namespace Fenvato.Core.Interfaces.Hub
{
    public interface ISearchParametersProvider : IProvider
    {
        int MaxRateAccessCodesCount { get; }

        ISearchParameters ParseParameters(string terminalEntry);

        void UpdateParameters(ISearchParameters searchParameters, string terminalEntry);

        bool ValidateParameters(string terminalEntry, out string validationMessage);
    }
}
