/*
 * Holds several ratings for one item and raises change notifications so that bound views update.
 * Each setter returns early when the value is unchanged, so no notification fires. The TripAdvisor
 * setters also notify the derived flags that read their field, so views showing a rating or a
 * pending check refresh together. GetValue maps a RatingType to a number, and GetDefaultValue
 * applies it to DefaultRatingType.
 */
using System;
using Caliburn.Micro;
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Models
{
   
    public class RatingInfoDisplayModel : PropertyChangedBase
    {
        #region Properties

        private int ntmRating;

        public int NtmRating
        {
            get { return ntmRating; }
            set
            {
                if (Equals(ntmRating, value)) return;
                ntmRating = value;
                this.NotifyOfPropertyChange(nameof(NtmRating));
            }
        }

        private int aaaRating;

        public int AaaRating
        {
            get { return aaaRating; }
            set
            {
                if (Equals(aaaRating, value)) return;
                aaaRating = value;
                this.NotifyOfPropertyChange(nameof(AaaRating));
            }
        }

        private string tripAdvisorId;

        public string TripAdvisorId
        {
            get { return tripAdvisorId; }
            set
            {
                // Ordinal comparison treats null and "" as different, so changing null to "" still
                // raises notifications even though HasTripAdvisor stays false.
                if (String.Equals(tripAdvisorId, value, StringComparison.Ordinal)) return;
                tripAdvisorId = value;
                // All three derived flags read TripAdvisorId, so without these notifications bound
                // views would keep stale values.
                this.NotifyOfPropertyChange(nameof(HasTripAdvisor));
                this.NotifyOfPropertyChange(nameof(ShowTripAdvisorRating));
                this.NotifyOfPropertyChange(nameof(NeedCheckTripAdvisor));
                this.NotifyOfPropertyChange(nameof(TripAdvisorId));
            }
        }

        private double? tripAdvisorRating;

        public double? TripAdvisorRating
        {
            get { return tripAdvisorRating; }
            set
            {
                if (Equals(tripAdvisorRating, value)) return;
                tripAdvisorRating = value;
                this.NotifyOfPropertyChange(nameof(ShowTripAdvisorRating));
                this.NotifyOfPropertyChange(nameof(NeedCheckTripAdvisor));
                this.NotifyOfPropertyChange(nameof(TripAdvisorRating));
            }
        }

        private int? tripAdvisorReviews;

        public int? TripAdvisorReviews
        {
            get { return tripAdvisorReviews; }
            set
            {
                if (Equals(tripAdvisorReviews, value)) return;
                tripAdvisorReviews = value;
                this.NotifyOfPropertyChange(nameof(ShowTripAdvisorRating));
                this.NotifyOfPropertyChange(nameof(NeedCheckTripAdvisor));
                this.NotifyOfPropertyChange(nameof(TripAdvisorReviews));
            }
        }

        public bool HasTripAdvisor => !String.IsNullOrEmpty(TripAdvisorId);
        /// <summary>
        /// Needs both the rating and the review count, so a rating of 4.5 with null reviews gives
        /// false.
        /// </summary>
        public bool ShowTripAdvisorRating => HasTripAdvisor && TripAdvisorRating.HasValue && TripAdvisorReviews.HasValue;
        /// <summary>
        /// True only when an id is set and both values are missing. If just one value is present,
        /// both this and ShowTripAdvisorRating are false.
        /// </summary>
        public bool NeedCheckTripAdvisor => !String.IsNullOrEmpty(TripAdvisorId) && !TripAdvisorRating.HasValue && !TripAdvisorReviews.HasValue;
        

        private RatingType defaultRatingType;

        public RatingType DefaultRatingType
        {
            get { return defaultRatingType; }
            set
            {
                if (Equals(defaultRatingType, value)) return;
                defaultRatingType = value;
                this.NotifyOfPropertyChange(nameof(DefaultRatingType));
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Integer ratings are widened to double, so an NTM rating of 3 returns 3.0.
        /// </summary>
        public double GetValue(RatingType ratingType)
        {
            switch (ratingType)
            {
                case RatingType.NTM:
                    return NtmRating;
                case RatingType.AAA:
                    return AaaRating;
                case RatingType.TripAdvisor:
                    // A missing TripAdvisor rating reads as 0, the same as an unknown type below,
                    // so callers cannot tell absent from zero.
                    return TripAdvisorRating ?? 0;
                default:
                    return 0;
            }
        }

        public double GetDefaultValue()
        {
            return GetValue(DefaultRatingType);
        }

        #endregion
        
    }    
 }
