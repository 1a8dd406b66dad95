namespace Fenvato.Core.Domain
{
    /// <summary>
    /// Types of hotel properties
    /// </summary>
    public enum PropertyType
    {
        /// <summary>
        /// Hotel
        /// </summary>
        Hotel = 0,

        /// <summary>
        /// Motel
        /// </summary>
        Motel = 1,

        /// <summary>
        /// Suites
        /// </summary>
        Suites = 2,

        /// <summary>
        /// Condominium
        /// </summary>
        Condo = 3,

        /// <summary>
        /// Resort
        /// </summary>
        Resort = 4,
        ResortHotel,
        Inn,
        AllPropertyTypes
    }
}
