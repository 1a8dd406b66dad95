/*
 * Hotel is the only member and equals zero, so every default SupplierType, as in
 * IFrequentGuestInfo.Type, is Hotel.
 */
namespace Fenvato.Core.Domain
{
    public enum SupplierType
    {
        Hotel = 0
    }
}
