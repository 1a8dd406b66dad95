/*
 * Hotel key made of two read-only strings, chain and property; it defines no equality of its own.
 */
namespace Fenvato.Core.Interfaces
{
    public interface IHotelIdentifier
    {
        string HotelChain { get; }
        string PropertyIdentifier { get; }
    }
}
