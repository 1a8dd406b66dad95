namespace Fenvato.TravelData
{
    /// <summary>
    /// Container class that contains a Place.
    /// </summary>
    public sealed class Place
    {
        /// <summary>
        /// Only this assembly can construct a Place or set its members. Code outside it can only
        /// read them.
        /// </summary>
        internal Place()
        {
        }

        /// <summary>
        /// Specifies the place as IATA code.
        /// If a place can be represented in multiple ways (airport code vs. city code),
        /// the city code (which is a single character) SHALL appear first in the list.
        /// </summary>
        public IataLocation Location { get; internal set; }

        /// <summary>
        /// Specifies the place name.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Specifies the state code (in which the place resides) in US or CA, otherwise, the country name.
        /// </summary>
        public string StateOrCountry { get; internal set; }

        /// <summary>
        /// Specifies the reference point code for the <see cref="Place"/> represented.
        /// </summary>
        public string ReferencePointCode { get; internal set; }
    }
}
