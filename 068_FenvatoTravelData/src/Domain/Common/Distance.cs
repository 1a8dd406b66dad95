namespace Fenvato.TravelData.Domain.Common
{
    /// <summary>
	/// Representation of a geographic distance
	/// </summary>
    public class Distance
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">the value of the distance</param>
        public Distance(int value)
            : this(value, DistanceUnit.Miles, string.Empty)
        {
            
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="value">the value of the distance</param>
        /// <param name="distanceUnit">Miles or Kilometers</param>
        /// <param name="direction">NE, S, SW etc.</param>
        public Distance(int value, DistanceUnit distanceUnit, string direction)
        {
            // No range check is made, so zero or negative distances are accepted. The one-argument
            // constructor defaults to Miles with an empty direction.
            Value = value;
            DistanceUnitType = distanceUnit;
            Direction = direction;
        }

        /// <summary>
        /// Gets the value of the distance
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// Gets or sets DistanceUnit
        /// Miles or Kilometers
        /// </summary>
        public DistanceUnit DistanceUnitType { get; set; }

        /// <summary>
        /// Gets or sets Direction, NE, S, SW etc.
        /// </summary>
        public string Direction { get; set; }
    }
}
