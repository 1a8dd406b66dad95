/*
 * Holds one alert message tied to a car rental vendor and location code; only this assembly can
 * create or fill it.
 */
namespace Fenvato.TravelData
{
    public sealed class CarVendorAlert
    {
        internal CarVendorAlert()
        {
        }

        public CarRentalVendor Vendor { get; internal set; }
        public string LocationCode { get; internal set; }
        public string Message { get; internal set; }
    }
}
