namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Gender type.
    /// </summary>
    public enum GenderType
    {
        /// <summary>
        /// Gender is unspecified.
        /// </summary>
        Unspecified,

        /// <summary>
        /// Gender is female.
        /// </summary>
        Female,

        /// <summary>
        /// Gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// Gender is undisclosed.
        /// </summary>
        Undisclosed
    }
}
