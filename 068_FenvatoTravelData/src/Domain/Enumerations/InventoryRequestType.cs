/*
 * Inventory access levels; Basic is zero, the default value.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum InventoryRequestType
    {
        Basic,

        DirectAccess,

        Seamless
    }
}
