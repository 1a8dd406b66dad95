using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Fenvato.TravelData.Factory;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a CarRental Segment
    /// </summary>
    public sealed class CarRentalSegment : Segment
    {
        /// <summary>
        /// Held for the lazy lookups below; a null factory surfaces only when one of those getters
        /// first needs to fetch.
        /// </summary>
        private CommunicationFactory _factory;

        /// <summary>
        /// Null means not yet fetched; the Keywords getter fills it on first read.
        /// </summary>
        private ReadOnlyCollection<Keyword> _keywords = null;
        /// <summary>
        /// Empty means not yet known, so each read of Address retries the factory lookup while it
        /// stays empty.
        /// </summary>
        private string _address = string.Empty;
        private string _phoneNumber = string.Empty;
        private string _hoursOfOperation = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="CarRentalSegment"/> class.
        /// </summary>
        /// <param name="factory">The factory.</param>
        public CarRentalSegment(CommunicationFactory factory)
        {
            // The factory is stored as given, with no null check; the lazy getters depend on it.
            this._factory = factory;
            // Both rate objects are created up front so the obsolete pass-through properties never
            // meet a null rate unless a caller replaces them.
            this.RateTotal = new CarRentalRate();
            this.RateGuaranteed = new CarRentalRate();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the shuttle location code.
        /// </summary>
        /// <value>
        /// The shuttle location code.
        /// </value>
        public string ShuttleLocationCode
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the confirmation number.
        /// </summary>
        /// <value>
        /// The confirmation number.
        /// </value>
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// Gets the type of the segment.
        /// </summary>
        /// <value>
        /// The type of the segment.
        /// </value>
        public override SegmentType SegmentType
        {
            get
            {
                // Fixed for this type; every car rental segment reports SegmentType.CarRental.
                return SegmentType.CarRental;
            }
        }

        /// <summary>
        /// Gets or sets the segment status.
        /// </summary>
        /// <value>
        /// The segment status.
        /// </value>
        public string SegmentStatus { get; set; }

        /// <summary>
        /// Gets or sets the segment number of cars.
        /// </summary>
        /// <value>
        /// The segment number of cars.
        /// </value>
        public int SegmentNumberOfCars { get; set; }

        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>
        /// The vendor.
        /// </value>
        public CarRentalVendor Vendor { get; set; }

        /// <summary>
        /// Gets a value indicating whether [vendor is link vendor].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [vendor is link vendor]; otherwise, <c>false</c>.
        /// </value>
        public bool VendorIsLinkVendor { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [car must be returned to pickup point].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [car must be returned to pickup point]; otherwise, <c>false</c>.
        /// </value>
        public bool CarMustBeReturnedToPickupPoint { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [vendor is inside availability vendor].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [vendor is inside availability vendor]; otherwise, <c>false</c>.
        /// </value>
        public bool VendorIsInsideAvailabilityVendor { get;internal set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public IataLocation Location { get; set; }

        /// <summary>
        /// Gets or sets the actual pick up location.
        /// </summary>
        /// <value>
        /// The actual pick up location.
        /// </value>
        public IataLocation ActualPickUpLocation { get; set; }

        /// <summary>
        /// Gets a value indicating whether [prime location].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [prime location]; otherwise, <c>false</c>.
        /// </value>
        public bool PrimeLocation { get; internal set; }

        /// <summary>
        /// Gets or sets the location category.
        /// </summary>
        /// <value>
        /// The location category.
        /// </value>
        public CarPickupLocation LocationCategory { get; set; }

        /// <summary>
        /// Gets or sets the location number.
        /// </summary>
        /// <value>
        /// The location number.
        /// </value>
        public int LocationNumber { get; set; }

        /// <summary>
        /// Gets or sets the off location.
        /// </summary>
        /// <value>
        /// The off location.
        /// </value>
        public string OffLocation { get; set; }

        /// <summary>
        /// Gets the location distance.
        /// </summary>
        /// <value>
        /// The location distance.
        /// </value>
        public int LocationDistance { get; internal set; }

        /// <summary>
        /// Gets a value indicating the distance unit for the location distance.
        /// </summary>
        /// <value>
        /// The location distance unit.
        /// </value>
        public DistanceUnit LocationDistanceUnit { get; internal set; }

        /// <summary>
        /// Gets or sets the arrival air vendor.
        /// </summary>
        /// <value>
        /// The arrival air vendor.
        /// </value>
        public AirVendor ArrivalAirVendor { get; set; }

        /// <summary>
        /// Gets or sets the arrival flight number.
        /// </summary>
        /// <value>
        /// The arrival flight number.
        /// </value>
        public int ArrivalFlightNumber { get; set; }

        /// <summary>
        /// Gets the vendor location keywords.
        /// </summary>
        /// <value>
        /// The vendor location keywords.
        /// </value>
        public ReadOnlyCollection<Keyword> Keywords
        {
            get
            {
                // Only a null value triggers the fetch, so an empty collection returned by the
                // factory is cached and not requested again.
                if (this._keywords == null)
                {
                    // The factory receives this segment, which lets it fill other fields as well
                    // as returning the keywords.
                    this._keywords = this._factory.GetCarDescriptionCategories(this);
                }

                return this._keywords;
            }

            internal set
            {
                // Setting the collection here skips the factory call on the next read, and setting
                // null forces a new fetch.
                this._keywords = value;
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public string Address
        {
            get
            {
                // The factory's return value is ignored here, so the address shows up only if the
                // factory sets it on this segment while it runs.
                if (string.IsNullOrEmpty(this._address))
                {
                    // If the factory leaves the address empty, every later read calls the factory
                    // again.
                    this._factory.GetCarDescriptionCategories(this);
                }

                return this._address;
            }

            internal set
            {
                this._address = value;
            }
        }

        /// <summary>
        /// Gets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        public string PhoneNumber
        {
            get
            {
                // Works like Address: the lookup happens on each read until the factory fills the
                // phone number.
                if (string.IsNullOrEmpty(this._phoneNumber))
                {
                    this._factory.GetCarDescriptionCategories(this);
                }

                return this._phoneNumber;
            }

            internal set
            {
                this._phoneNumber = value;
            }
        }

        /// <summary>
        /// Gets the hours of operation.
        /// </summary>
        /// <value>
        /// The hours of operation.
        /// </value>
        public string HoursOfOperation
        {
            get
            {
                // Works like Address: an empty value leads to a factory call on every read.
                if (string.IsNullOrEmpty(this._hoursOfOperation))
                {
                    this._factory.GetCarDescriptionCategories(this);
                }

                return this._hoursOfOperation;
            }

            internal set
            {
                this._hoursOfOperation = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the car.
        /// </summary>
        /// <value>
        /// The type of the car.
        /// </value>
        public CarType CarType { get; set; }

        /// <summary>
        /// Gets the description of the car type.
        /// </summary>
        /// <value>
        /// The car type description.
        /// </value>
        public string CarTypeDescription { get; internal set; }

        /// <summary>
        /// Gets a value indicating the rate amount quoted per day, not converted currency.
        /// For International rates, this is the rate quoted in the foreign currency and foreign monetary unit.
        /// </summary>
        /// <value>
        /// The unit rate amount.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.UnitRateAmount instead. This will be removed in 7.2.0 ")]
        public double UnitRateAmount
        {
            // Reads through to RateTotal, so replacing RateTotal with null makes this getter
            // throw.
            get { return RateTotal.UnitRateAmount; }
            set { RateTotal.UnitRateAmount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the rate amount quoted per day, not converted currency, that will be sent in booking for Garrino.     
        /// </summary>
        /// <value>
        /// The Garrino Unit rate amount.
        /// </value>
        public string UnitRateAmountForGarrino { get; set; }

        /// <summary>
        /// Gets the base rate amount.
        /// </summary>
        /// <value>
        /// The base rate amount.
        /// </value>
        public double BaseRateAmount { get; internal set; }

        /// <summary>
        /// Gets the rate description.
        /// </summary>
        /// <value>
        /// The rate description.
        /// </value>
        public string RateDescription { get; internal set; }

        /// <summary>
        /// Gets a value indicating the approximate total rate for the car rental.
        /// </summary>
        /// <value>
        /// The approximate total amount.
        /// </value>
        public double ApproximateTotalAmount { get;internal set; }

        /// <summary>
        /// Gets or sets a value indicating the approximate total rate for the car rental that will be sent in booking for Garrino.
        /// </summary>
        /// <value>
        /// The Garrino Approximate total amount.
        /// </value>
        public string ApproximateTotalAmountForGarrino { get; set; }

        /// <summary>
        /// Gets or sets the drop location.
        /// </summary>
        /// <value>
        /// The drop location.
        /// </value>
        public IataLocation DropLocation { get; set; }

        /// <summary>
        /// Gets a value indicating whether [drop charges may apply].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [drop charges may apply]; otherwise, <c>false</c>.
        /// </value>
        public bool DropChargesMayApply { get; internal set; }

        /// <summary>
        /// Gets the rate value 
        /// </summary>
        /// <value>
        /// The rate placement indication.
        /// </value>
        public string RatePlcmtInd { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating the drop charge in the offered currency.
        /// </summary>
        /// <value>
        /// The drop charge.
        /// </value>
        public double DropCharge { get; set; }

        /// <summary>
        /// Gets a value indicating the currency type for RateAmount.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.Currency instead. This will be removed in 7.2.0 ")]
        public Currency Currency { get { return RateTotal.Currency; } set { RateTotal.Currency = value; } }

        /// <summary>
        /// Gets a value indicating the rate type that was quoted.
        /// </summary>
        /// <value>
        /// The type of the rate.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.RateType instead. This will be removed in 7.2.0 ")]
        public CarRateType RateType { get { return RateTotal.RateType; } set { RateTotal.RateType = value; } }

        /// <summary>
        /// Gets a value indicating the rate category of the rate quote.
        /// </summary>
        /// <value>
        /// The rate category.
        /// </value>
        public CarRateCategory RateCategory { get; internal set; }

        /// <summary>
        /// Gets the rate category description.
        /// </summary>
        /// <value>
        /// The rate category description.
        /// </value>
        public string RateCategoryDescription { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating the rate code bookings made from a fare quote price.
        /// </summary>
        /// <value>
        /// The rate code.
        /// </value>
        public string RateCode { get; set; }

        /// <summary>
        /// Gets a value indicating  whether the rate is guaranteed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rate is guaranteed]; otherwise, <c>false</c>.
        /// </value>
        public bool RateIsGuaranteed { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the [rate is prepaid]
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rate is prepaid]; otherwise, <c>false</c>.
        /// </value>
        public bool RateIsPrepaid { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [rate involves currency conversion].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [rate involves currency conversion]; otherwise, <c>false</c>.
        /// </value>
        public bool RateInvolvesCurrencyConversion { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [additional charges applies].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [additional charges applies]; otherwise, <c>false</c>.
        /// </value>
        public bool AdditionalChargesApplies { get; internal set; }

        /// <summary>
        /// Gets a value indicating a status code regarding the availability of the rate.
        /// </summary>
        /// <value>
        /// The availability status.
        /// </value>
        public CarAvailabilityStatus AvailabilityStatus { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether [included mileage per day is unlimited].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [included mileage per day is unlimited]; otherwise, <c>false</c>.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.IncludedMileagePerDayIsUnlimited instead. This will be removed in 7.2.0 ")]
        public bool IncludedMileagePerDayIsUnlimited { get { return RateTotal.IncludedMileagePerDayIsUnlimited; } set { RateTotal.IncludedMileagePerDayIsUnlimited = value; } }

        /// <summary>
        /// Gets a value indicating how many free miles per day are permitted with a rate quote.
        /// </summary>
        /// <value>
        /// The included mileage per day.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.IncludedMileagePerDay instead. This will be removed in 7.2.0 ")]
        public int IncludedMileagePerDay { get { return RateTotal.IncludedMileagePerDay; } set { RateTotal.IncludedMileagePerDay = value; } }

        /// <summary>
        /// Gets a value indicating the per day or per hour or per mile rate amount if a quote allows the traveler to drive more miles
        /// than the amount of free miles permitted..
        /// </summary>
        /// <value>
        /// The extra mileage rate.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.ExtraMileageRate instead. This will be removed in 7.2.0 ")]
        public double ExtraMileageRate { get { return RateTotal.ExtraMileageRate; } set { RateTotal.ExtraMileageRate = value; } }

        /// <summary>
        /// Gets or sets a value indicating the source of the rental booking.			
        /// </summary>
        /// <value>
        /// The booking souce
        /// </value> 
        public string BookingSource { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the tour number of the rental booking.
        /// </summary>
        /// <value>
        /// The tour number.
        /// </value>
        public string TourNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the driver's license number of the person renting the car.
        /// </summary>
        /// <value>
        /// The drivers license number.
        /// </value>
        public string DriversLicenseNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the prepayment information for a car rental booking.	
        /// </summary>
        /// <value>
        /// The pre payment information.
        /// </value>
		public string PrePaymentInformation { get; set; }

        /// <summary>
        /// Gets a value indicating the optional data in the vendor's location response.
        /// </summary>
        /// <value>
        /// The optional data.
        /// </value>
        public ReadOnlyCollection<Keyword> OptionalData { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating the promotional code of the rental booking.
        /// <remarks>Only exists as an XML override for free of charge promotional rates.</remarks>
        /// </summary>
        /// <value>
        /// The promotional code.
        /// </value>
        public string PromotionalCode { get; set; }

        /// <summary>
        /// Gets a value indicating the mileage unit which the IncludedMileagePerDay is quoted in.
        /// </summary>
        /// <value>
        /// The included mileage per day unit.
        /// </value>
        [Obsolete("This property is now obsolete. Please use the property RateTotal.IncludedMileagePerDayUnit instead. This will be removed in 7.2.0 ")]
        public DistanceUnit IncludedMileagePerDayUnit { get { return RateTotal.IncludedMileagePerDayUnit; } set { RateTotal.IncludedMileagePerDayUnit = value; } }

        /// <summary>
        /// Gets or set the address confirmation.
        /// </summary>
        /// <value>
        /// The address confirmation.
        /// </value>
        public string AddressConfirmation { get; set; }

        #endregion Public Properties

        /// <summary>
        /// Gets or sets the rate guaranteed.
        /// </summary>
        /// <value>
        /// The rate guaranteed.
        /// </value>
        public CarRentalRate RateGuaranteed  { get; set; }

        /// <summary>
        /// Gets or sets the rate total.
        /// </summary>
        /// <value>
        /// The rate total.
        /// </value>
        public CarRentalRate RateTotal { get; set; }

        /// <summary>
        /// Gets the vendor type indicator.
        /// </summary>
        /// <value>
        /// The vendor type indicator.
        /// </value>
        public string VendorTypeIndicator { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating the yield management code.
        /// </summary>
        /// <value>
        /// The yield management code.
        /// </value>
        internal string YieldManagementCode { get; set; }

        /// <summary>
        /// Gets or sets the location expansion.
        /// </summary>
        /// <value>
        /// The location expansion.
        /// </value>
        internal string LocationExpansion { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the vendor rate reference database key.
        /// </summary>
        /// <value>
        /// The rate reference database key.
        /// </value>
        internal string ReferenceDatabaseKey { get; set; }
        
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Throws if Vendor is null, because Code is read from it with no check.
            return this.Vendor.Code + " - " + this.CarType.ToString();
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other" />  parameter; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="The amount of values to compare leads to this warning")]
        public bool Equals(CarRentalSegment other)
        {
            // If parameter is null return false.
            if (other == null || !base.Equals(other))
            {
                // Equality also depends on the base segment fields, checked before any
                // car-specific field.
                return false;
            }

            // Return true if the fields match:
            return  Object.Equals(this.CarType, other.CarType) &&
                    Object.Equals(this.Vendor, other.Vendor) &&
                    Object.Equals(this.BaseRateAmount, other.BaseRateAmount) &&
                    Object.Equals(this.RateCategory, other.RateCategory) &&
                    Object.Equals(this.RateCode, other.RateCode) &&
                    Object.Equals(this.RateTotal, other.RateTotal) &&
                    Object.Equals(this.RateGuaranteed, other.RateGuaranteed);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The cloned car rental segment.</returns>
        public CarRentalSegment Clone()
        {
            // This is a shallow copy. Vendor, locations, rates and the cached keywords remain
            // shared with the original.
            var clone = (CarRentalSegment)MemberwiseClone();
            return clone;
        }
    }
}
