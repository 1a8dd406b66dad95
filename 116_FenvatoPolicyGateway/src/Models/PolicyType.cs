/*
 * Names three policy categories: air, hotel and car.
 */
namespace Fenvato.PolicyGateway.Models
{
    public enum PolicyType
    {
        Air,
        Hotel,
        Car
    }
}
