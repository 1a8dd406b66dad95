/*
 * Loyalty code and number for a supplier; Type can only be Hotel, the sole SupplierType.
 */
using Fenvato.Core.Domain;

namespace Fenvato.Core.Interfaces
{
    public interface IFrequentGuestInfo
    {
        string Code { get; set; }
        string Number { get; set; }
        SupplierType Type { get; set; }
    }
}
