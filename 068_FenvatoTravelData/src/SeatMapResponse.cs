namespace Fenvato.TravelData {
    /// <summary>
    /// Represents the response to a seat map request
    /// </summary>
    public class SeatMapResponse : BaseResponse {
        /// <summary>
        /// Gets the seat map information
        /// </summary>
        /// <value>A <see cref="SeatMapCollection"/> instance</value>
        /// <remarks>Will be null if no seat map was obtained</remarks>
        public SeatMapCollection SeatMap {
            // Null when no seat map was obtained, so callers must check Successful or test for
            // null before using it.
            get; 
            internal set;
        }
    }
}
