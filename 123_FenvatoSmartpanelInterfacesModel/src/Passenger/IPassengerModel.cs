/*
 * Adds a passenger count to the shared passenger members.
 */
namespace Fenvato.Smartpanel.Interfaces.Models.Passenger
{
    public interface IPassengerModel : IBasePassengerModel
    {
        int NumPassengers { get; set; }
    }
}
