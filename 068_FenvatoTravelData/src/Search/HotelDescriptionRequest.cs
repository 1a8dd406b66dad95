namespace Fenvato.TravelData.Search
{
    using System;
    using System.Collections.Generic;

    /// <summary>Provides information for retrieving hotel descriptions.</summary>
    public sealed class HotelDescriptionRequest
    {
        #region Fields
        /// <summary>
        /// Flag to indicate if keyword request load will be required or not.
        /// </summary>
        private bool requstKeywordsList;

        /// <summary>
        /// List of keywords that we want to get.
        /// </summary>
        private List<string> requestedKeywords;

        #endregion Fields

        #region Constructor

        /// <summary>Initializes a new instance of the HotelDescriptionRequest class.</summary>
        public HotelDescriptionRequest()
        {
        }

        /// <summary>Initializes a new instance of the HotelDescriptionRequest class using a hotel segment.</summary>
        /// <param name="hotelSegment">The hotel segment for information to retreive descriptions.</param>
        /// <remarks>Hotel segment must be retrieved from the booking.</remarks>
        public HotelDescriptionRequest(HotelSegment hotelSegment)
        {
            // A null segment is accepted and leaves an empty request, which
            // ValidateSearchParameters then rejects.
            if (hotelSegment != null)
            {
                this.PropertyIdentifier = hotelSegment.PropertyNumber;
                // A segment supplies no check-out date or vendor code, so those stay unset.
                this.CheckInDate = hotelSegment.StartDateTime;
            }
        }

        /// <summary>Initializes a new instance of the HotelDescriptionRequest class using a hotel property.</summary>
        /// <param name="hotelProperty">The hotel property for information to retreive descriptions.</param>
        /// <remarks>Hotel property must be retrieved from a hotel availibility search or from the booking.</remarks>
        public HotelDescriptionRequest(HotelProperty hotelProperty)
        {
            // A null property is accepted and leaves an empty request, which fails validation
            // later.
            if (hotelProperty != null)
            {
                this.PropertyIdentifier = hotelProperty.PropertyIdentifier;
                this.CheckInDate = hotelProperty.CheckInDate;
                this.CheckOutDate = hotelProperty.CheckOutDate;

                // VendorCode is copied only when a vendor is present; otherwise it stays null.
                if (hotelProperty.Vendor != null)
                {
                    this.VendorCode = hotelProperty.Vendor.Code;
                }
            }
        }

        #endregion Constructor

        #region Public properties

        /// <summary>Gets or sets the date that the guest is checking in.</summary>
        public DateTime CheckInDate { get; set; }

        /// <summary>Gets or sets the date that the guest is checking out.</summary>
        public DateTime CheckOutDate { get; set; }

        /// <summary>Gets or sets the hotel property information - used to retrieve descriptions.</summary>
        /// <remarks>Hotel property is retreieved from hotel availability search or booking.</remarks>
        public string PropertyIdentifier { get; set; }

        /// <summary>Gets or sets the hotel chain code.</summary>
        public string ChainCode { get; set; }

        /// <summary>Gets or sets Vendor of hotel for hotel description in V2.4.</summary>
        /// <remarks>Vendor code can be hotel chain code or hotel vendor.</remarks>
        public string VendorCode { get; set; }

        #endregion Public properties

        /// <summary>Validates the search parameters.</summary>
        /// <exception cref="InvalidOperationException">Thrown when check-in date or property identifier is not set.</exception>
        public void ValidateSearchParameters()
        {
            // Only the check-in date and the property identifier are required; the check-out date,
            // chain and vendor are optional.
            if (this.CheckInDate == DateTime.MinValue)
            {
                throw new System.InvalidOperationException("Check-in date must be set.");
            }

            // Whitespace-only identifiers are rejected as well as null or empty ones.
            if (string.IsNullOrWhiteSpace(this.PropertyIdentifier))
            {
                throw new System.InvalidOperationException("PropertyIdentifier must be set.");
            }
        }

        #region Public HDQ Properties

        /// <summary>
        /// Gets or sets a value indicating whether [request keywords list].
        /// </summary>
        /// <value>
        /// <c>true</c> if [request keywords list]; otherwise, <c>false</c>.
        /// </value>
        public bool RequstKeywordsList
        {
            get
            {
                return this.requstKeywordsList;
            }

            set
            {
                this.requstKeywordsList = value;
            }
        }

        /// <summary>
        /// Gets or sets the request keywords.
        /// </summary>
        /// <value>
        /// The request keywords list.
        /// </value>
        public List<string> RequestKeywords
        {
            get
            {
                // Created lazily, so reading the property never returns null unless the setter has
                // stored null.
                if (this.requestedKeywords == null)
                {
                    // The 3 is only the starting capacity and sets no limit on how many keywords
                    // can be added.
                    this.requestedKeywords = new List<string>(3);
                }

                return this.requestedKeywords;
            }

            set
            {
                this.requestedKeywords = value;
            }
        }

        #endregion Public HDQ Properties
    }
}
