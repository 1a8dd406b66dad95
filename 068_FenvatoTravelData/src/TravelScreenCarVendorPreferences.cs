using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{

    /// <summary>
    /// The car rental vendor search status from Agent or Client travel screen
    /// </summary>
    public class TravelScreenCarVendorPreferences
    {
        /// <summary>
        /// The car type list starts empty, so callers can add to it at once.
        /// </summary>
        public TravelScreenCarVendorPreferences(CarRentalVendor vendor) 
        {
            this.Vendor = vendor;
            this.CarTypes = new Collection<string>();
        }

        /// <summary>
        /// The car rental vendor code
        /// </summary>
        public CarRentalVendor Vendor { get; internal set; }

        public Collection<string> CarTypes { get; internal set; }
        
        /// <summary>
        /// Null until it is set inside this assembly.
        /// </summary>
        public string CorporateDiscountNumber { get; internal set; }
    }
}
