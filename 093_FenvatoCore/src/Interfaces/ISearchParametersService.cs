/*
 * Parses a terminal entry into new parameters, updates existing parameters in place, and validates
 * an entry, giving a message through an out parameter.
 */
namespace Fenvato.Core.Interfaces
{
    public interface ISearchParametersService
    {
        ISearchParameters ParseTerminalEntry(string terminalEntry);
        void UpdateParameters(ISearchParameters parameters, string terminalEntry);
        bool ValidateParameters(string terminalEntry, out string validationMessage);
    }
}
