/*
 * Describes one car rental vendor location: the vendor and two flags about it, a city, whether it
 * is a prime location, its category, a number, a direction and an address. Every property is
 * publicly settable.
 */
namespace Fenvato.TravelData
{
	/// <summary>
	/// Car Vendor Location
	/// </summary>
	public sealed class CarVendorLocation
	{
		public string GroupCode { get; set; }
		public CarRentalVendor Vendor { get; set; }
		public bool VendorIsLinkVendor { get; set; }
		public bool VendorIsInsideAvailabilityVendor { get; set; }
		public IataLocation City { get; set; }
		public bool PrimeLocation { get; set; }
		public CarPickupLocation Category { get; set; }
		public int Number { get; set; }
		public Direction Direction { get; set; }
		public string Address { get; set; }
	}
}
