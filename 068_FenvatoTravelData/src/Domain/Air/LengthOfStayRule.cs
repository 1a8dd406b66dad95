namespace Fenvato.TravelData.Domain.Air
{
    /// <summary>
    /// Represents MinimumStay and MaximumStay requirements
    /// </summary>
    public class LengthOfStayRule
    {
        /// <summary>
        /// Creates a new instance of a <see cref="LengthOfStayRule"/>
        /// </summary>
        public LengthOfStayRule() { }

        /// <summary>
        /// Creates a new instance of a <see cref="LengthOfStayRule"/>
        /// </summary>
        /// <param name="minimumStay">Minimum Length of Stay</param>
        /// <param name="maximumStay">Maximum Length of Stay</param>
        public LengthOfStayRule(LengthOfStay minimumStay, LengthOfStay maximumStay)
        {
            // Either stay may be null; nothing here checks that the minimum does not exceed the
            // maximum.
            MinimumStay = minimumStay;
            MaximumStay = maximumStay;
        }

        /// <summary>
        /// Gets the Minimum Length of Stay
        /// </summary>
        public LengthOfStay MinimumStay { get; internal set; }

        /// <summary>
        /// Gets the Maximum Length of Stay
        /// </summary>
        public LengthOfStay MaximumStay { get; internal set; }
    }
}
