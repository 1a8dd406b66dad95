using System;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Booking file vendor locator.
    /// </summary>
    public sealed class BookingFileVendorLocator : IEquatable<BookingFileVendorLocator>
    {
        #region Constructors

        /// <summary>
        /// Default BookingFileVendorLocator constructor for internal use only.
        /// </summary>
        internal BookingFileVendorLocator()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the vendor.
        /// </summary>
        /// <value>The vendor.</value>
        public AirVendor Vendor { get; internal set; }

        /// <summary>
        /// Gets the record locator.
        /// </summary>
        /// <value>The record locator.</value>
        public string RecordLocator { get; internal set; }

        /// <summary>
        /// Gets the creation date time.
        /// </summary>
        /// <value>The creation date time.</value>
        public DateTime CreationDateTime { get; internal set; }

        /// <summary>
        /// This is compared together with Vendor in Equals; two null values count as equal.
        /// </summary>
        public AirSegment AirSegment { get; internal set; }

        /// <summary>
        /// Gets the PNR vendor record airline system code.
        /// </summary>
        /// <value>The PNR vendor record airline system code.</value>
        public string AirlineSystemCode { get; internal set; }

        /// <summary>
        /// Gets the PNR vendor record action type.
        /// </summary>
        /// <value>The PNR vendor record action action type.</value>
        public string SellType { get; internal set; }
        #endregion

        #region Methods

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="other">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public bool Equals(BookingFileVendorLocator other)
        {
            // Validate parameters and state.
            if(other == null)
            {
                // A null argument never equals this instance.
                return false;
            }

            // Compare objects.
            return (other.CreationDateTime == CreationDateTime
                    && other.RecordLocator == RecordLocator
                    && ((Vendor == null && other.Vendor == null)
                        || (Vendor != null && other.Vendor != null && other.Vendor.Equals(Vendor)))
                    && ((AirSegment == null && other.AirSegment == null)
                        || (AirSegment != null && other.AirSegment != null && other.AirSegment.Equals(AirSegment)))
                    && other.AirlineSystemCode == AirlineSystemCode
                    && other.SellType == SellType);
        }

        /// <summary>
        /// Gets a value which indicates whether or not the specified object has the same value as the current object.
        /// </summary>
        /// <param name="obj">The object to compare to the current object.</param>
        /// <returns>True if the specified object has the same value as the current object; otherwise false.</returns>
        public override bool Equals(object obj)
        {
            // Check for null.
            BookingFileVendorLocator otherBookingFileVendorLocator = obj as BookingFileVendorLocator;

            if(otherBookingFileVendorLocator == null)
            {
                return ReferenceEquals(this, obj);
            }

            // Use strongly-typed method.
            return Equals(otherBookingFileVendorLocator);
        }

        #endregion
    }
}
