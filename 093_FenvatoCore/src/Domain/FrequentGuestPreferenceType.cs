/*
 * Internal preference kinds, numbered explicitly from 0 to 3; Unknown is the default.
 */
namespace Fenvato.Core.Domain
{
    internal enum FrequentGuestPreferenceType
    {
        Unknown = 0,
        FrequentGuestPref = 1,
        FrequentGuestDescription = 2,
        FrequentGuestPrefRestricted = 3
    }
}
