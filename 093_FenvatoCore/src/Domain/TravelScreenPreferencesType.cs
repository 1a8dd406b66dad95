/*
 * NotAvailable is the zero default, and None is a separate member at value six, so an unset value
 * is NotAvailable, not None.
 */
namespace Fenvato.Core.Domain
{
    public enum TravelScreenPreferencesType
    {
        NotAvailable,
        Personal,
        Business,
        Merged,
        Client,
        Agency,
        None,
        PersonalAndBusiness,
        Automatic,
        Full,
        HardStop
    }
}
