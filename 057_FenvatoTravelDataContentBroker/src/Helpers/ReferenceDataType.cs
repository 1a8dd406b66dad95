namespace Fenvato.TravelData.ContentBroker.Helpers
{
    /// <summary>
    /// No member has an explicit number, so inserting one shifts every later value. ACT is also the
    /// suffix of the PlaceCharacteristicType descriptions.
    /// </summary>
    public enum ReferenceDataType
    {
        /// <summary>
        /// Source City
        /// </summary>
        LOC,
        /// <summary>
        /// Activity
        /// </summary>
        ACT,
        /// <summary>
        /// Car Res Category 
        /// </summary>
        CRE,
        /// <summary>
        /// Distribution
        /// </summary>
        DIS,
        /// <summary>
        /// Vendors (Travel Supplier)
        /// </summary>
        TRP,
        /// <summary>
        /// Passenger Type
        /// </summary>
        PAX,
        TNP,
        /// <summary>
        /// Payment type
        /// </summary>
        PMT,
        /// <summary>
        /// Search dates
        /// </summary>
        DTB,
        PLT
    }
}
