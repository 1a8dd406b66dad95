using System;
using System.Collections.Generic;
using Fenvato.TravelData.Air.Book;
using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Book
{
    /// <summary>
    /// Comprises the booking code, the fare info reference and other parameters to declare specific information in a Book Request.
    /// </summary>
    public class BookingInfo
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BookingInfo"/> class.
        /// </summary>
        /// <param name="bookingCode">The booking code.</param>
        /// <param name="fareInfoReference">The fare info reference.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if bookingCode is null or empty
        /// Thrown if fareInfoReference is null or empty
        /// </exception>
        public BookingInfo(string bookingCode, string fareInfoReference)
        {
            // Both values are required and must be non-empty; every other property is optional and
            // left unset by construction.
            Verify.ArgumentIsNotNullOrEmpty("bookingCode", bookingCode);
            Verify.ArgumentIsNotNullOrEmpty("fareInfoReference", fareInfoReference);

            // BookingCode and FareInfoReference have private setters, so they cannot change after
            // construction, while the other properties can be set within the assembly.
            BookingCode = bookingCode;
            FareInfoReference = fareInfoReference;
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Gets or sets the air itinerary solution reference.
        /// </summary>
        public string AirItinerarySolutionReference { get; internal set; }

        /// <summary>
        /// Gets the booking code.
        /// </summary>
        public string BookingCode { get; private set; }

        /// <summary>
        /// Gets or sets the cabin class.
        /// </summary>
        public ClassOfService? CabinClass { get; internal set; }
    
        /// <summary>
        /// Gets or sets the coupon reference.
        /// </summary>
        public string CouponReference { get; internal set; }

        /// <summary>
        /// Gets the fare info reference.
        /// </summary>
        /// <value>
        /// The fare info reference.
        /// </value>
        public string FareInfoReference { get; private set; }

        /// <summary>
        /// Gets or sets the host token reference.
        /// </summary>
        /// <value>
        /// The host token reference.
        /// </value>
        public string HostTokenReference { get; internal set; }

        /// <summary>
        /// Gets or sets the segment reference.
        /// </summary>
        public string SegmentReference { get; internal set; }

        /// <summary>
        /// Gets or sets the amenities reference.
        /// </summary>
        public string AmenitiesReference { get; internal set; }

        /// <summary>
        /// Gets or sets the amenities references.
        /// </summary>
        public List<AmenitiesRef> AmenitiesReferences { get; internal set; }

        /// <summary>
        /// Gets or sets HasIncidentalStops flag value.
        /// </summary>
        public bool HasIncidentalStops { get; internal set; }

        #endregion Public Methods
    }
}
