namespace Fenvato.TravelData
{
    /// <summary>
    /// A direction object. Example: To get to the Airport, go West 1.5 KM.
    /// </summary>
    public sealed class Direction
    {
        /// <summary>
        /// Only code inside this library creates directions. Distance is given in DistanceUnit, for
        /// example 1.5 kilometres.
        /// </summary>
        internal Direction()
        {
        }

        /// <summary>
        /// Gets the compass heading.
        /// </summary>
        /// <value>
        /// The compass heading.
        /// </value>
        public CompassHeading CompassHeading
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the distance in miles or kilometers.
        /// </summary>
        /// <value>
        /// The distance.
        /// </value>
        public decimal Distance { get; internal set; }

        /// <summary>
        /// Gets the miles or kilometers measurement.
        /// </summary>
        /// <value>
        /// The distance unit.
        /// </value>
        public DistanceUnit DistanceUnit { get; internal set; }
    }
}
