/*
 * Holds a city name and city code pair.
 */
namespace Fenvato.Smartpanel.Interfaces.Models.Rail
{
    public interface IIataModel
    {
        string CityName { get; set; }

        string CityCode { get; set; }
    }
}
