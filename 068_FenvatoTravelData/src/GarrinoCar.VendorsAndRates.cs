using Fenvato.Smartpoint.InstallationData;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents the Vendor Size
    /// </summary>
    public partial class CarVendor
    {
        /// <summary>
        /// Represents the car size in the rental agency
        /// </summary>
        public CarSize CarSize { get; set; }
    }

    /// <summary>
    /// Represents the content on available cars in a car rental for given route dates and times
    /// </summary>
    public partial class CarAvailabilityResult
    {
        /// <summary>
        /// An unset value is ApproximateTotal (0).
        /// </summary>
        public CarAvailabilitySortOrder SortOrder { get; set; }
    }
    /// <summary>
    /// Represents the car preferences in the request
    /// </summary>
    public partial class CarPreferences
    {
        /// <summary>
        /// Represents the car size in the rental agency
        /// </summary>
        public CarSize CarSize { get; set; }
    }

    /// <summary>
    /// Represents car pick up location
    /// </summary>
    public partial class CarLocation
    {
        /// <summary>
        /// Represents duration is unknown or measured in days and hours
        /// </summary>
        public DurationMeasure DurationMeasure { get; set; }
        /// <summary>
        /// Represents the distance type that is used for distance measurements.
        /// </summary>
        public DistanceUnit DistanceUnitType { get; set; }
        /// <summary>
        /// Represents the direction
        /// </summary>
        public CompassHeading CompassHeading { get; set; }
        /// <summary>
        /// Represents unknown or the location is either an airport terminal or a non-airport terminal.
        /// </summary>
        public CarPickupLocation CarPickupLocation { get; set; }
    }

    /// <summary>
    /// Represents the vendor rate information
    /// </summary>
    public partial class RateInformation
    {
        /// <summary>
        /// Represents the rate cetegory codes
        /// </summary>
        public CarRateCategory RateCategoryCode { get; set; }
        /// <summary>
        /// Represents the rate type codes
        /// </summary>
        public CarRateType RateTypeCode { get; set; }
    }
    /// <summary>
    /// Represents Charge Item
    /// </summary>
    public partial class CarChargeItem
    {
        /// <summary>
        /// Represents the type of charge 
        /// </summary>
        public CarRentalChargeType TypeOfCharge { get; set; }
        /// <summary>
        /// Represents the SurchargeIncludedType 
        /// </summary>
        public CarRentalSurchargeIncludedType SurchargeIncludedType { get; set; }
    }

    /// <summary>
    /// Represents the CarRateElectronicVoucher
    /// </summary>
    public partial class CarRateElectronicVoucher
    {
        /// <summary>
        /// Represents the electronic voucher type
        /// </summary>
        public CarElectronicVoucherType eReceiptTypeCode { get; set; }
    }
}
