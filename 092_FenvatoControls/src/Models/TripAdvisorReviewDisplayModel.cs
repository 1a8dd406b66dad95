/*
 * Holds one review's display values for data binding and derives a collapsible body text from
 * ReviewText, TrimLength and IsExpanded. Each setter returns early on an unchanged value and
 * otherwise raises Caliburn.Micro change notifications. ReviewTextTrimmed and ExpanderText have no
 * backing field and are recomputed on every read. Setters whose fields feed them therefore also
 * notify those names so that bound views re-read them. When collapsed, the body is cut to
 * TrimLength characters, and ExpanderText offers the More or Less caption only when the text,
 * after trailing whitespace is removed, is longer than TrimLength.
 */
using System;
using Caliburn.Micro;

namespace Fenvato.Controls.Models
{
    public class TripAdvisorReviewDisplayModel : PropertyChangedBase
    {
        private string _hotelReviewTitle;
        /// <summary>
        /// Default captions that ExpanderText returns; the Less and More setters replace them.
        /// </summary>
        private string _less = " Less ...";
        private string _more = " More ...";
        private string _ratingImageUrl;
        private string _reviewAgeText;
        private string _reviewText;
        /// <summary>
        /// Characters kept in the collapsed view. It must be zero or more, because it reaches
        /// Substring as a length, and a negative length makes Substring throw.
        /// </summary>
        private int _trimLength = 230;
        private string _viewLessText;
        /// <summary>
        /// Starts false, so a review is first shown trimmed.
        /// </summary>
        private bool _isExpanded;

        public string Title
        {
            get
            {
                return _hotelReviewTitle;
            }

            set
            {
                if (string.Equals(_hotelReviewTitle, value, StringComparison.Ordinal))
                {
                    return;
                }

                _hotelReviewTitle = value;
                NotifyOfPropertyChange(nameof(Title));
            }
        }

        public string RatingImageUrl
        {
            get
            {
                return _ratingImageUrl;
            }

            set
            {
                if (string.Equals(_ratingImageUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ratingImageUrl = value;
                NotifyOfPropertyChange(nameof(RatingImageUrl));
            }
        }

        public string ReviewAgeText
        {
            get
            {
                return _reviewAgeText;
            }

            set
            {
                if (string.Equals(_reviewAgeText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _reviewAgeText = value;
                NotifyOfPropertyChange(nameof(ReviewAgeText));
            }
        }

        public string ReviewText
        {
            get
            {
                return _reviewText;
            }

            set
            {
                if (string.Equals(_reviewText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _reviewText = value;
                // ReviewTextTrimmed and ExpanderText both read the review text, so bindings on
                // them are told to re-read as well.
                NotifyOfPropertyChange(nameof(ReviewTextTrimmed));
                NotifyOfPropertyChange(nameof(ExpanderText));
                NotifyOfPropertyChange(nameof(ReviewText));
            }
        }

        public string Less
        {
            get
            {
                return _less;
            }

            set
            {
                if (string.Equals(_less, value, StringComparison.Ordinal))
                {
                    return;
                }

                _less = value;
                // ExpanderText may return this caption, so its binding is refreshed too.
                NotifyOfPropertyChange(nameof(ExpanderText));
                NotifyOfPropertyChange(nameof(Less));
            }
        }

        public string More
        {
            get
            {
                return _more;
            }

            set
            {
                if (string.Equals(_more, value, StringComparison.Ordinal))
                {
                    return;
                }

                _more = value;
                NotifyOfPropertyChange(nameof(ExpanderText));
                NotifyOfPropertyChange(nameof(More));
            }
        }

        public int TrimLength
        {
            get
            {
                return _trimLength;
            }

            set
            {
                // Equals(object, object) boxes both ints and compares their values.
                if (Equals(_trimLength, value))
                {
                    return;
                }

                _trimLength = value;
                // TrimLength decides both where the text is cut and whether an expander caption
                // appears at all.
                NotifyOfPropertyChange(nameof(ReviewTextTrimmed));
                NotifyOfPropertyChange(nameof(ExpanderText));
                NotifyOfPropertyChange(nameof(TrimLength));
            }
        }

        public string ReviewTextTrimmed
        {
            get
            {
                // Collapsed shows at most TrimLength characters; expanded shows the whole text
                // with only trailing whitespace removed.
                if (!IsExpanded)
                {
                    return GetTrimmedText(ReviewText, TrimLength);
                }

                return GetNonTrimmedText(ReviewText);
            }
        }

        public string CollapseTextCaption
        {
            get
            {
                return _viewLessText;
            }

            set
            {
                if (string.Equals(_viewLessText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _viewLessText = value;
                NotifyOfPropertyChange(nameof(CollapseTextCaption));
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (Equals(_isExpanded, value))
                {
                    return;
                }

                _isExpanded = value;
                // Switching state changes both the visible text and which caption is offered.
                NotifyOfPropertyChange(nameof(ReviewTextTrimmed));
                NotifyOfPropertyChange(nameof(ExpanderText));
                NotifyOfPropertyChange(nameof(IsExpanded));
            }
        }

        public string ExpanderText
        {
            get
            {
                // Measured after TrimEnd, as GetTrimmedText measures, so trailing spaces alone
                // never make a text count as too long. Example: a 232-character text ending in two
                // spaces gives 230, and with TrimLength 230 no caption is shown.
                var originLength = string.IsNullOrWhiteSpace(ReviewText) ? 0 : ReviewText.TrimEnd().Length;

                // No caption when there is nothing to show or when nothing was cut off.
                if (string.IsNullOrWhiteSpace(ReviewTextTrimmed) || originLength <= TrimLength)
                {
                    return string.Empty;
                }

                // Collapsed offers More to expand; expanded offers Less to collapse.
                if (!IsExpanded)
                {
                    return More;
                }

                return Less;
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only input becomes an empty string rather than null, so
        /// bindings always get text.
        /// </summary>
        private static string GetNonTrimmedText(string reviewText)
        {
            if (!string.IsNullOrWhiteSpace(reviewText))
            {
                return reviewText.TrimEnd();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns empty for blank input; otherwise it returns a prefix of at most lenght
        /// characters with trailing whitespace removed.
        /// </summary>
        private static string GetTrimmedText(string value, int lenght)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return string.Empty;
            }

            // Trailing whitespace is removed first so the cut counts visible content. The length
            // is clamped so that a short text passes through whole. Example: 300 characters with
            // lenght 230 keep characters 0 to 229, and the final TrimEnd drops any spaces left at
            // the cut, so the result can be shorter than 230.
            var result = value.TrimEnd();
            result = result.Substring(0, lenght > result.Length ? result.Length : lenght);
            return result.TrimEnd();
        }
    }
}
