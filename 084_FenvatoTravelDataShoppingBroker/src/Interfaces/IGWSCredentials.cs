/*
 * Extends the base endpoint and login credentials with a Profile string.
 */
using Fenvato.TravelData.ShoppingBroker.Models;

namespace Fenvato.TravelData.ShoppingBroker.Interfaces
{
    public interface IGWSCredentials : IBaseCredentials
    {
        string Profile { get; set; }
    }
}
