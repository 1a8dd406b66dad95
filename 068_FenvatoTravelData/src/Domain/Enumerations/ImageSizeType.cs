namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Size of the resulting image.
    /// </summary>
    public enum ImageSizeType
    {
        /// <summary>
        /// Numeric order is not size order, because Intermediate precedes Small.
        /// </summary>
        Tiny,

        Intermediate,

        Small,

        Medium,

        Large,

        Enormous
    }
}
