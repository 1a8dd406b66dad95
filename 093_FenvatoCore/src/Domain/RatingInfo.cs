namespace Fenvato.Core.Domain
{
    /// <summary>
    /// A hotel's ratings: NTM and AAA stars, and its TripAdvisor score and number of reviews.
    /// </summary>
    public class RatingInfo
    {
        public int NtmRating { get; set; }
        public int AaaRating { get; set; }
        public string TripAdvisorId { get; set; }
        public double? TripAdvisorRating { get; set; }
        public int? TripAdvisorReviews { get; set; }

        /// <summary>
        /// Takes from the other rating each value this one lacks.
        /// </summary>
        public void Merge(RatingInfo other)
        {
            if (other == null)
            {
                return;
            }

            NtmRating = NtmRating != 0 ? NtmRating : other.NtmRating;
            AaaRating = AaaRating != 0 ? AaaRating : other.AaaRating;
            TripAdvisorId = TripAdvisorId ?? other.TripAdvisorId;
            TripAdvisorRating = TripAdvisorRating ?? other.TripAdvisorRating;
            TripAdvisorReviews = TripAdvisorReviews ?? other.TripAdvisorReviews;
        }
    }
}
