/*
 * Adds a Profile value to the base credential set for GWS connections.
 */
using Fenvato.TravelData.ContentBroker.Models;

namespace Fenvato.TravelData.ContentBroker.Interfaces
{
    public interface IGWSCredentials : IBaseCredentials
    {
        string Profile { get; set; }
    }
}
