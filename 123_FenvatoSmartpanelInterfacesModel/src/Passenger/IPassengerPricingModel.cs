/*
 * Adds per-passenger pricing data: passenger number, selection flag, and first and last name
 * numbers.
 */
namespace Fenvato.Smartpanel.Interfaces.Models.Passenger
{
    public interface IPassengerPricingModel : IBasePassengerModel
    {
        int PassengerNumber { get; set; }

        bool IsSelected { get; set; }

        int FirstNameNumber { get; set; }

        int LastNameNumber { get; set; }
    }
}
