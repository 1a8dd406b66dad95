/*
 * State a provider reports for preferencing or highlighting; Enabled is the zero default.
 */
namespace Fenvato.PolicyGateway.Models
{
    public enum ProviderStatus
    {
        Enabled,
        Disabled,
        Error,
        Completed,
        NotAvailable,
        Blocked,
        ServiceDisabled
    }
}
