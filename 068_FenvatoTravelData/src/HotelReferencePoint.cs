namespace Fenvato.TravelData
{
    /// <summary>
    /// Represents a reference point to be used to search for near by hotels.
    /// </summary>
    public sealed class HotelReferencePoint
    {
        /// <summary>
        /// Internal, so only this assembly creates reference points.
        /// </summary>
        internal HotelReferencePoint() { }

        /// <summary>
        /// Gets or sets the type of reference point.
        /// </summary>
        public HotelReferencePointType ReferencePointType { get; internal set; }

        /// <summary>
        /// Gets or sets the name of the reference point.
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// Gets or sets the code of the reference point.
        /// </summary>
        public string Code { get; internal set; }

        #region ToString

        /// <summary>
        /// Converts the value of this instance to a <see cref="System.String"/>.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
           // Returns Name as it stands, which may be null.
           return Name;            
        }

        #endregion ToString
    }
}
