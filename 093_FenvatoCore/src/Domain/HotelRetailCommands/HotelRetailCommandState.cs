/*
 * A three-way command state in which On is value zero, so default(HotelRetailCommandState) is On,
 * not Unknown.
 */
namespace Fenvato.Core.Domain.HotelRetailCommands
{
    public enum HotelRetailCommandState
    {
        On,
        Off,
        Unknown
    }
}
