namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum OptionalServiceStatus
    {
        /// <summary>
        /// NotSpecified is 0, so an unset status reads as NotSpecified rather than Active. Members
        /// are numbered by position, so new ones belong after Fulfilled.
        /// </summary>
        NotSpecified,
        
        /// <summary>
        /// The service is in a state where is considered part of the transaction and will potentially be fulfilled.  This could mean confirmed, or a schedule change thus service is invalid or any other state where the service has been engaged.
        /// </summary>
        Active,

        /// <summary>
        /// The Primary Product or Service no longer exists, and as such, the service will be returned as CXL.
        /// </summary>
        Canceled,

        /// <summary>
        /// The Supplier has voided the request for the service after a C and it does not exist in the inventory system.
        /// </summary>
        Pending,

        /// <summary>
        /// A service in a Refunded state means that the request to refund the service to the passenger after is has already been SellConfirmed and Sold and needs to be returned to the client. This status will frequently be used for Flights and Ancillaries that are refunded to the traveler after a purchase has been completed (Sold Status). Note that a refund is a final state. Once refunded, the service cannot be changed again.
        /// </summary>
        Refunded,

        /// <summary>
        /// The vendor is available for sale, but no transaction has been engaged. The service is not part of a PNR, but the Partner or Host Settings may allow the service to be priced using the TP supported interface.
        /// </summary>
        Offered,

        /// <summary>
        /// The service has been priced.  Additional handling requirements may occur based in Property preferences.
        /// </summary>
        /// <remarks>
        /// In Property, if the Verify field is specified for only a single service, then only that service will be priced and this value is returned for that service.  In other cases Auto Priced is returned.
        /// </remarks>
        Priced,

        /// <summary>
        /// Confirmed is a separate value from Booked, as the Booked remarks below note.
        /// </summary>
        Confirmed,

        /// <summary>
        /// The service has been AutoPriced by the Property Logic and is engaged/booked within the BCH line owned by that service provider.  This occurs as a result of Special Characteristic Criteria on the Property’s settings to Auto Price (AutoPriceCriteria).
        /// </summary>
        AutoPriced,

        /// <summary>
        /// The service has been engaged within the Vendor’s line.  Also known as Priced by most Vendors. The Result is that some TP Client Code can Sell a service, but not all can. Not to be confused with Confirmed.  Some Vendors (e.g. Elsavan/Garrino) return Confirmed based on SkyPak software.
        /// </summary>
        Booked,
        
        /// <summary>
        /// An enum holds no transition rules, so nothing in this type stops a Refunded service from
        /// being given another status.
        /// </summary>
        Blocked,

        /// <summary>
        /// The service is in progress of being completed with the Supplier or TP.  The most common use of this state will be for an ActionType of “Fulfill”.  The final status will occur when the State of the request is returned Complete or Error and the Action may be reissued.
        /// </summary>
        Fulfilled,

        /// <summary>
        /// Held (a seat kept for the passenger, to be paid later).
        /// </summary>
        Held
    }
}
