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
    }
}
