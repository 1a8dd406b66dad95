namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Designates the type of fulfillment identification.
    /// </summary>
    public enum FullfillmentIdentificationType
    {
        /// <summary>
        /// Bahn card.
        /// </summary>
        BahnCard,

        /// <summary>
        /// Credit card.
        /// </summary>
        CreditCard,

        /// <summary>
        /// Euro Cheuque card.
        /// </summary>
        EuroChequeCard,

        /// <summary>
        /// Collection reference.
        /// </summary>
        CollectionReference
    }
}
