using System.Collections.ObjectModel;
using Fenvato.TravelData.Cache;

namespace Fenvato.TravelData {
    #region namespace declaration
    using Helpers;
    #endregion

    /// <summary>
    /// Represents a hotel segment in an itinerary.
    /// </summary>
    public sealed class HotelSegment : Segment {
        /// <summary>
        /// Initializes a new instance of the HotelSegment class.
        /// </summary>
        public HotelSegment() {
        }

        /// <summary>
        /// Gets or sets the type of segment.
        /// </summary>
        public override SegmentType SegmentType {
            // Fixed for this type, so the segment type cannot be changed.
            get {
                return SegmentType.Hotel;
            }
        }

        /// <summary>
        /// Gets the status code.
        /// </summary>
        public string StatusCode { get; internal set; }

        /// <summary>
        /// Gets the property Number.
        /// </summary>
        public string PropertyNumber { get; internal set; }

        /// <summary>
        /// Gets the property Name.
        /// </summary>
        public string PropertyName { get; internal set; }

        /// <summary>
        /// Gets an <see cref="IataLocation"/> instance representing the property's location.
        /// </summary>
        public IataLocation PropertyLocation { get; internal set; }

        /// <summary>
        /// Gets a <see cref="HotelVendor"/> instance representing the vendor.
        /// </summary>
        public HotelVendor Vendor { get; internal set; }

        /// <summary>
        /// Gets the rate code.
        /// </summary>
        public string RateCode { get; set; }

        /// <summary>
        /// Gets the number of rooms.
        /// </summary>
        public int NumberOfRooms { get; internal set; }

        /// <summary>
        /// Gets the number of persons.
        /// </summary>
        public int NumberOfPersons { get; set; }

        /// <summary>
        /// Gets the number of Nights.
        /// </summary>
        public int NumberOfNights { get; internal set; }

        /// <summary>
        /// Gets the confirmation number.
        /// </summary>
        public string ConfirmationNumber { get; internal set; }

        /// <summary>
        /// Gets the rate amount.
        /// </summary>
        public double RateAmount { get; internal set; }

        /// <summary>
        /// Gets the rate amount currency.
        /// </summary>
        public string RateAmountCurrency { get; internal set; }

        /// <summary>
        /// Gets the rate amount decimal places.
        /// </summary>
        public int RateAmountDecimalPlaces { get; internal set; }

        /// <summary>
        /// Gets the rate Is Guaranteed.
        /// </summary>
        public bool RateIsGuaranteed { get; internal set; }

        /// <summary>
        /// Gets or sets a flag indicating whether this rate has been entered by the agent.
        /// </summary>
        public bool RateIsEnteredByAgent { get; internal set; }

        /// <summary>
        /// Gets the multi-level rate code.
        /// </summary>
        public string MultiLevelRateCode { get; internal set; }

        /// <summary>
        /// Gets the optional data info.
        /// </summary>
        public ReadOnlyCollection<Keyword> OptionalData { get; set; }

        /// <summary>
        /// Gets the rate Not Available flag.
        /// </summary>
        public bool RateNotAvailable { get; internal set; }

        /// <summary>
        /// Gets the Cancellation Policy.
        /// </summary>
        public string CancellationPolicy { get; internal set; }

        /// <summary>
        /// Gets the Service Code.
        /// </summary>
        public string ServiceCode { get; internal set; }
        /// <summary>
        /// Returns the <see cref="PropertyName"/> as a string representation of the <see cref="HotelSegment"/>.
        /// </summary>
        /// <returns>A string beginning with "Hotel - " and ending with the <see cref="PropertyName"/>.</returns>
        public override string ToString() {
            // A null PropertyName still gives "Hotel - ", because string concatenation treats null
            // as empty.
            return "Hotel - " + this.PropertyName;
        }
    }
}
