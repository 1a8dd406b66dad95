/*
 * Maps a review record to its display model: the title is wrapped in double quotes, the rating
 * image URL and text are copied, and the publish date becomes a "Reviewed N days ago" label. A
 * null review gives null.
 */
using System;
using Fenvato.Controls.Models;
using Fenvato.Core.Services.Interfaces;

namespace Fenvato.Controls.Factories
{
    public class TripAdvisorReviewDisplayFactory
    {
        #region Public methods

        public TripAdvisorReviewDisplayModel Create(ITripAdvisorReview tripAdvisorReview)
        {
            if (tripAdvisorReview == null)
            {
                return null;
            }

            var result = new TripAdvisorReviewDisplayModel
            {
                Title = $"\"{tripAdvisorReview.title}\"",
                RatingImageUrl = tripAdvisorReview.ratingImageUrl,
                ReviewText = tripAdvisorReview.text,
                ReviewAgeText = GetReviewDaysAgeText(tripAdvisorReview.published_date)
            };

            return result;
        }
        #endregion

        #region Private methods

        private static int GetReviewDaysAge(string publishDate)
        {
            DateTime.TryParse(publishDate, out var reviewDate);
            var dateDifference = DateTime.Now - reviewDate;
            // Days are measured against the local clock and rounded half to even, so 1.4 days
            // gives 1 and 2.5 gives 2.
            var reviewDaysAgo = (int)Math.Round(dateDifference.TotalDays);

            return reviewDaysAgo;
        }

        private string GetReviewDaysAgeText(string publishDate)
        {
            var reviewDaysAgo = GetReviewDaysAge(publishDate);
            // Only exactly 1 drops the plural: 1 gives "Reviewed 1 day ago" and 0 gives "Reviewed
            // 0 days ago".
            var result = $"Reviewed {reviewDaysAgo} day{(reviewDaysAgo == 1 ? string.Empty : "s")} ago";

            return result;
        }
        #endregion
    }
}
