using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Defines current travel screen status of a booking file.
    /// </summary>
    public sealed class TravelScreenPreferences
    {
        /// <summary>
        /// The four collections start empty so callers can enumerate them without null checks. An
        /// empty collection means no entries of that kind were set. The setters are internal, so a
        /// filler may still replace a collection with another instance. Scalar preferences keep
        /// their defaults: null strings, false for UpgradePreferenceExists and zero for
        /// UpgradeHours.
        /// </summary>
        internal TravelScreenPreferences()
        {
            this.Carriers = new Collection<AirVendor>();
            this.HotelVendors = new Collection<TravelScreenHotelVendorStatus>();
            this.CarVendors = new Collection<TravelScreenCarVendorPreferences>();
            this.ErrorMessages = new Collection<string>();
        }

        /// <summary>
        /// Gets the type of the travel screen preference.
        /// </summary>
        public TravelScreenPreferenceType PreferenceType { get; internal set; }

        /// <summary>
        /// Gets the type of the travel screen carrier preference.
        /// </summary>
        public TravelScreenCarrierPreferenceType CarrierPreferenceType { get; internal set; }

        /// <summary>
        /// Gets a list of applied carriers.
        /// </summary>
        public Collection<AirVendor> Carriers { get; internal set; }

        /// <summary>
        /// Gets the value of AVOID preference.
        /// </summary>
        public string AvoidPoint { get; internal set; }

        /// <summary>
        /// Gets the value of REQUIRED ORIGIN/DESTINATION preference.
        /// </summary>
        public string RequiredStartPoint { get; internal set; }

        /// <summary>
        /// Gets the value of REQUIRED DESTINATION/OFF POINT preference.
        /// </summary>
        public string RequiredEndPoint { get; internal set; }

        /// <summary>
        /// Gets a value that indicates whether the upgrade preference apply.
        /// </summary>
        public bool UpgradePreferenceExists { get; internal set; }

        /// <summary>
        /// Gets the value of upgrade hours.
        /// </summary>
        public int UpgradeHours { get; internal set; }

        /// <summary>
        /// Gets the value of upgrade class.
        /// </summary>
        public string UpgradeClass { get; internal set; }
        
        /// <summary>
        /// Gets a list of preferred hotel chains.
        /// </summary>
        public Collection<TravelScreenHotelVendorStatus> HotelVendors { get; internal set; }

        /// <summary>
        /// Gets a list of preferred car vendors.
        /// </summary>
        public Collection<TravelScreenCarVendorPreferences> CarVendors { get; internal set; }

        /// <summary>
        /// Gets a list of error messages.
        /// </summary>
        public Collection<string> ErrorMessages { get; internal set; }
    }
}
