/*
 * Severity of a warning; NoWarning is the zero default.
 */
namespace Fenvato.PolicyGateway.Models.Highlighting
{
    public enum WarningStatus
    {
        NoWarning = 0,
        Prohibited = 1,
        Risk = 2
    }
}
