using System;
namespace Fenvato.TravelData
{
    /// <summary>
    /// CustomerId represents the corporate discount number.
    /// </summary>
    public class CustomerId
    {
        /// <summary>
        /// Initializes a new instance of the CustomerId class.
        /// </summary>
        /// <param name="id"></param>
        public CustomerId(string id)
        {
            // The id is stored as given, with no null or format check.
            this.Id = id;
        }

        /// <summary>
        /// Get or sets the Id property.
        /// </summary>
        public string Id { get; internal set; }
    }

    /// <summary>
    /// CarAddress stores the address for delivery and collection in car booking.
    /// </summary>
    public sealed class CarAddress
    {
        /// <summary>
        /// Get or sets the phone number and type associated with the Primary and Secondary Phone Number.
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Get or sets the Name associated with the Delivery and Collection Address line.
        /// </summary>
        public string LocationName { get; set; }

        /// <summary>
        /// Get or sets the Street name associated with the Delivery and Collection Address.
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// Get or sets the city name associated with the Delivery and Collection Address.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Get or sets the post code associated with the Delivery and Collection Address.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Get or sets the state code associated with the Delivery and Collection Address.
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// Get or sets the country code associated with the Delivery and Collection Address.
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// Get or sets the Site Id associated with the Delivery and Collection.
        /// </summary>
        public string SiteIdentification { get; set; }

        /// <summary>
        /// Get or sets the flag indicating whether the delivery address as same as collection address.
        /// </summary>
        public bool IsCollectionAddressSameAsDeliveryAddress { get; set; }

        /// <summary>
        /// Override the Object Equals method to compare the model object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>This returns the value which indicates whether both are equals.</returns>
        public override bool Equals(object obj)
        {
            // The exact type check, not just a cast, keeps equality symmetric.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            CarAddress address = obj as CarAddress;
            if (address == null)
            {
                return false;
            }
            // IsCollectionAddressSameAsDeliveryAddress is not compared, so addresses differing
            // only in that flag are equal; strings compare ordinally and case-sensitively.
            return address.City == City && address.CountryCode == CountryCode && address.LocationName == LocationName && address.PhoneNumber == PhoneNumber && address.PostalCode == PostalCode && address.SiteIdentification == SiteIdentification && address.StateCode == StateCode && address.Street == Street;
        }

        /// <summary>
        /// Override the Object GetHashCode() method to compare the object.
        /// </summary>
        /// <returns>This returns the context in integer.</returns>
        public override int GetHashCode()
        {
            // Hashes the same eight fields that Equals compares, leaving the flag out, so equal
            // addresses always hash equally; a null field contributes 0.
            int hash = 17;
            // Arithmetic is unchecked by default, so overflow wraps instead of throwing.
            hash = hash * 23 + (City != null ? City.GetHashCode() : 0);
            hash = hash * 23 + (CountryCode != null ? CountryCode.GetHashCode() : 0);
            hash = hash * 23 + (LocationName != null ? LocationName.GetHashCode() : 0);
            hash = hash * 23 + (PhoneNumber != null ? PhoneNumber.GetHashCode() : 0);
            hash = hash * 23 + (PostalCode != null ? PostalCode.GetHashCode() : 0);
            hash = hash * 23 + (SiteIdentification != null ? SiteIdentification.GetHashCode() : 0);
            hash = hash * 23 + (StateCode != null ? StateCode.GetHashCode() : 0);
            hash = hash * 23 + (Street != null ? Street.GetHashCode() : 0);
            return hash;
        }
    }

    /// <summary>
    /// CarBookingParameters contains the parameter for Car Booking.
    /// </summary>
    public sealed class CarBookingParameters
    {
        /// <summary>
        /// Get or sets the ArrivalAirSegment.
        /// </summary>
        public AirSegment ArrivalAirSegment { get; set; }

        /// <summary>
        /// Get or sets the LastNameOverride.
        /// </summary>
        public string LastNameOverride { get; set; }

        /// <summary>
        /// Get or sets the FirstNameOverride.
        /// </summary>
        public string FirstNameOverride { get; set; }

        /// <summary>
        /// Get or sets the SpecialServiceRequest.
        /// </summary>
        public string SpecialServiceInformation { get; set; }

        /// <summary>
        /// Get or sets the FrequentTravelerNumber.
        /// </summary>
        public FrequentFlyer FrequentTravelerNumber { get; set; }

        /// <summary>
        /// Get or sets the SpecialEquipment.
        /// </summary>
        public string SpecialEquipment { get; set; }

        /// <summary>
        /// Get or sets the Corporate Discount Number.
        /// </summary>
        public string CorporateDiscountNumber { get; set; }

        /// <summary>
        /// Get or sets the FrequentRenterNumber.
        /// </summary>
        public string FrequentRenterNumber { get; set; }

        /// <summary>
        /// Get or sets the ElectronicVoucherType.
        /// </summary>
        public CarElectronicVoucherType ElectronicVoucherType { get; set; }

        /// <summary>
        /// Get or sets the ElectronicVoucherCurrency.
        /// </summary>
        public Currency ElectronicVoucherCurrency { get; set; }

        /// <summary>
        /// Get or sets the ElectronicVoucherAmount.
        /// </summary>
        public double ElectronicVoucherAmount { get; set; }

        /// <summary>
        /// Get or sets the ElectronicVoucherBillingNumber.
        /// </summary>
        public string ElectronicVoucherBillingNumber { get; set; }

        /// <summary>
        /// Billing Reference.
        /// </summary>
        public string BillingReference { get; set; }

        /// <summary>
        /// Booking Source.
        /// </summary>
        public string BookingSource { get; set; }

        /// <summary>
        /// Get or sets the Delivery Address.
        /// </summary>
        public CarAddress DeliveryAddress { get; set; }

        /// <summary>
        /// Get or sets the Collection Address.
        /// </summary>
        public CarAddress CollectionAddress { get; set; }

        /// <summary>
        /// Get or sets the Guarantee.
        /// </summary>
        public string Guarantee { get; set; }

        /// <summary>
        /// Get or sets the DropLocation.
        /// </summary>
        public string DropLocation { get; set; }

        /// <summary>
        /// Get or sets flag that indicates whether the columns should be constructed in "1A/1G Direct Sell" format
        /// </summary>
        public bool IsDirectSell { get; set; }
        
        /// <summary>
        /// Get or sets segment number
        /// </summary>
        public int? SegmentNumber { get; set; }
        
        /// <summary>
        /// Gets or sets flight number or flight code.
        /// </summary>
        public string FlightNumber { get; set; }

        /// <summary>
        /// Flight code also known as Dump flight number
        /// </summary>
        public string FlightCode { get; set; }

        /// <summary>
        /// Gets or sets a value, the traveler's contact email address.
        /// </summary>
        public string TravelerEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets a value, the traveler's phone number.
        /// </summary>
        public string TravelerPhone { get; set; }
    }
}
