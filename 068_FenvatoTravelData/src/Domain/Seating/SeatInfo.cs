using Fenvato.TravelData.Helpers;

namespace Fenvato.TravelData.Domain.Seating
{
    /// <summary>
    /// Describes seat characteristics.
    /// </summary>
    public class SeatInfo
    {
        /// <summary>
        /// Initializes a new instance of the SeatInfo class.
        /// </summary>
        /// <param name="description">The description of the seat.</param>
        /// <param name="power">The seat power available such as outlets, plugs, etc.</param>
        /// <param name="rating">The safety rating of the seat.</param>
        /// <param name="seatMapReference">The unique key to the <see cref="SeatMap"/>.</param>
        /// <param name="type">The class of service for the seat.</param>
        /// <param name="video">The video capability of a given seat.</param>
        public SeatInfo(string description, string power, string rating, string seatMapReference, string type, string video)
        {
            // All six values are required and must be non-empty; a seat with unknown power or
            // video cannot be described by this class.
            Verify.ArgumentIsNotNullOrEmpty("description", description);
            Verify.ArgumentIsNotNullOrEmpty("power", power);
            Verify.ArgumentIsNotNullOrEmpty("rating", rating);
            Verify.ArgumentIsNotNullOrEmpty("seatMapReference", seatMapReference);
            Verify.ArgumentIsNotNullOrEmpty("type", type);
            Verify.ArgumentIsNotNullOrEmpty("video", video);

            this.Description = description;
            Power = power;
            Rating = rating;
            SeatMapReference = seatMapReference;
            Type = type;
            Video = video;
        }

        /// <summary>
        /// The description of the seat.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The seat power available such as outlets, plugs, etc.
        /// </summary>
        public string Power { get; private set; }

        /// <summary>
        /// The safety rating of the seat.
        /// </summary>
        public string Rating { get; private set; }

        /// <summary>
        /// The unique key to the <see cref="SeatMap"/>.
        /// </summary>
        public string SeatMapReference { get; private set; }

        /// <summary>
        /// The class of service for the seat.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// The video capability of a given seat.
        /// </summary>
        public string Video { get; private set; }
    }
}
