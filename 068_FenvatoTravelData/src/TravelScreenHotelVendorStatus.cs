using System.Linq;

namespace Fenvato.TravelData
{
    /// <summary>
    /// The hotel vendor search status from Agent or Client travel screen
    /// </summary>
    public class TravelScreenHotelVendorStatus
    {

        /// <summary>
        /// Both values are stored as given, without null checks.
        /// </summary>
        public TravelScreenHotelVendorStatus(HotelVendor vendor, HotelVendorSearchStatus status)
        {
            this.Vendor = vendor;
            this.Status = status;
        }

        /// <summary>
        /// The hotel vendor code
        /// </summary>
        public HotelVendor Vendor { get; internal set; }

        /// <summary>
        /// The current search status for the vendor after the Travel screen is filled in 
        /// </summary>
        public HotelVendorSearchStatus Status { get; internal set; }

    }
}
