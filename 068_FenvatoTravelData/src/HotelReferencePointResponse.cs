using System.Collections.ObjectModel;

namespace Fenvato.TravelData
{
    /// <summary>
    /// Contains a list of reference points that are near by the passed in location.
    /// </summary>
    public sealed class HotelReferencePointResponse
    {
        /// <summary>
        /// Internal, so only this assembly creates the response.
        /// </summary>
        internal HotelReferencePointResponse() { }

        /// <summary>
        /// Gets or sets if more reference points are available.
        /// </summary>
        public bool MoreReferencePointsAvailable { get; internal set; }

        /// <summary>
        /// Gets or sets the iata location used to find the reference points.  This can be a city or airport code.
        /// </summary>
        public IataLocation Location { get; internal set; }

        /// <summary>
        /// Gets or sets the list of reference points.
        /// </summary>
        public ReadOnlyCollection<HotelReferencePoint> ReferencePoints { get; internal set; }

        /// <summary>
        /// Gets or sets the database key of the reference points in the database.  This value is used to get the next set of reference point.
        /// </summary>
        internal int DatabaseKey { get; set; }
    }
}
