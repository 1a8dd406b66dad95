/*
 * Tracks the page shown in the hotel list and the state of its page controls. Setting CurrentPage
 * always rewrites CurrentPageText; on a real change it also recomputes CanGoToNextPage and
 * CanGoToPreviousPage. The page count changes only through UpdatePagesCount or ResetPagesCount,
 * which keep the page within range and refresh the navigation flags. Typed text stays a plain
 * string until UpdatePaginationByText parses and clamps it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Fenvato.Controls.Services.Data.HotelData.Interfaces;

namespace Fenvato.Controls.Models.Hotels
{
    /// <summary>
    /// The paging of the hotel list: pages of 15 hotels, numbered from 1, and the page number the
    /// agent types.
    /// </summary>
    public class PaginationParameters : IPaginationParameters, INotifyPropertyChanged
    {
        public const int PageSize = 15;

        /// <summary>
        /// Starts on page 1 of 0 pages, with both navigation flags false until UpdateNavigation
        /// first runs.
        /// </summary>
        private int currentPage = 1;
        private int pagesCount;
        private bool canGoToNextPage;
        private bool canGoToPreviousPage;
        private string currentPageText = "1";

        public event PropertyChangedEventHandler PropertyChanged;

        public int CurrentPage
        {
            get => currentPage;
            set
            {
                // Runs before the equality check, so assigning the current page again still
                // replaces whatever was typed in the page box.
                CurrentPageText = value.ToString(CultureInfo.InvariantCulture);
                if (currentPage == value)
                {
                    return;
                }

                currentPage = value;
                OnPropertyChanged(nameof(CurrentPage));
                UpdateNavigation();
            }
        }

        /// <summary>The page number as typed in the page box.</summary>
        public string CurrentPageText
        {
            get => currentPageText;
            set
            {
                if (currentPageText == value)
                {
                    return;
                }

                currentPageText = value;
                OnPropertyChanged(nameof(CurrentPageText));
            }
        }

        public int PagesCount
        {
            get => pagesCount;
            private set
            {
                if (pagesCount == value)
                {
                    return;
                }

                pagesCount = value;
                OnPropertyChanged(nameof(PagesCount));
            }
        }

        public bool CanGoToNextPage
        {
            get => canGoToNextPage;
            set
            {
                if (canGoToNextPage == value)
                {
                    return;
                }

                canGoToNextPage = value;
                OnPropertyChanged(nameof(CanGoToNextPage));
            }
        }

        public bool CanGoToPreviousPage
        {
            get => canGoToPreviousPage;
            set
            {
                if (canGoToPreviousPage == value)
                {
                    return;
                }

                canGoToPreviousPage = value;
                OnPropertyChanged(nameof(CanGoToPreviousPage));
            }
        }

        public void SetPageToFirst()
        {
            CurrentPage = 1;
        }

        /// <summary>
        /// Goes to the typed page, kept within the pages there are; a text that is no number
        /// leaves the page as it was.
        /// </summary>
        public void UpdatePaginationByText()
        {
            int page;
            if (int.TryParse(CurrentPageText, NumberStyles.Integer, CultureInfo.InvariantCulture, out page))
            {
                // Clamped to 1 through PagesCount, counting at least one page. With 3 pages, "7"
                // gives 3 and "0" or "-2" gives 1; with no pages, any number gives 1.
                CurrentPage = Math.Max(1, Math.Min(page, Math.Max(PagesCount, 1)));
            }

            // Needed for text that fails to parse, such as "abc": CurrentPage is not assigned
            // then, so this line puts the current number back into the box.
            CurrentPageText = CurrentPage.ToString(CultureInfo.InvariantCulture);
        }

        public void ResetPagesCount()
        {
            // CurrentPage is left as it is, so CanGoToPreviousPage stays true when the page was
            // above 1.
            PagesCount = 0;
            UpdateNavigation();
        }

        /// <summary>
        /// Counts the pages of the displayed (filtered) hotels; with no hotels loaded there are
        /// none. The current page is kept within them.
        /// </summary>
        public void UpdatePagesCount(int loadedHotelsCount, int displayedHotelsCount)
        {
            // Ceiling division: 31 displayed hotels give (31 + 14) / 15 = 3 pages, 30 give 2, and
            // 0 displayed out of some loaded give 0.
            PagesCount = loadedHotelsCount <= 0 ? 0 : (displayedHotelsCount + PageSize - 1) / PageSize;

            // Pulls the page back when filtering shrank the list: page 5 with 3 pages becomes page
            // 3, which then has no next page.
            if (CurrentPage > Math.Max(PagesCount, 1))
            {
                CurrentPage = Math.Max(PagesCount, 1);
            }

            UpdateNavigation();
        }

        public PaginationParameters Clone()
        {
            // A shallow copy of all fields. Equals compares such copies by page, page count and
            // navigation flags, ignoring the typed text.
            return (PaginationParameters)MemberwiseClone();
        }

        public override bool Equals(object obj)
        {
            var other = obj as PaginationParameters;
            return other != null
                   && other.CurrentPage == CurrentPage
                   && other.PagesCount == PagesCount
                   && other.CanGoToNextPage == CanGoToNextPage
                   && other.CanGoToPreviousPage == CanGoToPreviousPage;
        }

        public override int GetHashCode()
        {
            // Uses only fields that Equals also compares, so equal instances hash alike; for
            // example, page 2 of 3 gives 794 ^ 3 = 793.
            return (CurrentPage * 397) ^ PagesCount;
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void UpdateNavigation()
        {
            CanGoToNextPage = CurrentPage < PagesCount;
            CanGoToPreviousPage = CurrentPage > 1;
        }
    }
}
