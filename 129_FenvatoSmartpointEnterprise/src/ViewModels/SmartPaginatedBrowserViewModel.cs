namespace Fenvato.Smartpoint.Enterprise.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using MarkupConverter;
    using MvvmHelper.ViewModels;
    using MvvmHelper;
    using Properties;

    /// <summary>
    /// View model of the paginated browser.
    /// </summary>
    public class SmartPaginatedBrowserViewModel : ViewModelBase
    {
        /// <summary>
        /// The currently visible text.
        /// </summary>
        private string currentText;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartPaginatedBrowserViewModel"/> class.
        /// </summary>
        /// <param name="htmlPages">
        /// List of HTML pages.
        /// </param>
        public SmartPaginatedBrowserViewModel(List<string> htmlPages)
        {
            // An empty list is rejected here, so PagesCollection is never empty and the navigation
            // checks below can assume at least one page.
            if (htmlPages.Any())
            {
                // The page index is one-based: 1 is the first page and PagesCollection.Count is
                // the last.
                this.currentPageIndex = 1;
                this.currentText = GetFormattedText(htmlPages.First());
                this.PagesCollection = new ReadOnlyCollection<string>(htmlPages);
            }
            else
            {
                // An empty list is reported as ArgumentNullException, not ArgumentException; a
                // null list never reaches this line, because Any() throws on it first.
                throw new ArgumentNullException("htmlPages", NonLocalizableResources.SPB_ERROR_PAGESNOTSET);
            }
        }

        /// <summary>
        /// Postion in which the user stands in the collection of pages
        /// </summary>
        private int currentPageIndex;

        /// <summary>
        /// Gets or sets the index of the current page.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return this.currentPageIndex;
            }

            set
            {
                this.currentPageIndex = value;
                this.OnPropertyChanged("CurrentPageIndex");
            }
        }

        /// <summary>
        /// Gets or sets the current Text.
        /// </summary>
        public string CurrentText
        {
            get
            {
                return this.currentText;
            }

            set
            {
                this.currentText = value;
                this.OnPropertyChanged("CurrentText");
            }
        }

        /// <summary>
        /// Gets the visibility of the Navigation's bar.
        /// </summary>
        public Visibility NavigationBarVisibility
        {
            get
            {
                // The bar shows only when there is more than one page; a single page has nothing
                // to step through.
                if (this.PagesCollection.Count > 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Gets or sets the pages collection.
        /// </summary>
        public ReadOnlyCollection<string> PagesCollection { get; set; }

        /// <summary>
        /// Gets the command that moves to the previous page.
        /// </summary>
        public ICommand PreviousPageCommand
        {
            get
            {
                return this.previousPageCommand ?? (this.previousPageCommand = new RelayCommand(
                        delegate
                        {
                            this.PreviousPageCommandExecute();
                        },
                        delegate
                        {
                            return this.CanNavigatePreviousPage();
                        }));
            }
        }

        /// <summary>
        /// Gets the command that moves to the next page.
        /// </summary>
        public ICommand NextPageCommand
        {
            get
            {
                return this.nextPageCommand ?? (this.nextPageCommand = new RelayCommand(
                        delegate
                        {
                            this.NextPageCommandExecute();
                        },
                        delegate
                        {
                            return this.CanNavigateNextPage();
                        }));
            }
        }

        /// <summary>
        /// Determines whether this instance can go to previous page command.
        /// </summary>
        /// <returns>
        /// true if the command can be executed.
        /// </returns>
        private bool CanNavigatePreviousPage()
        {
            // Going back is blocked only on page 1, because of the one-based index.
            return !this.CurrentPageIndex.Equals(1);
        }

        /// <summary>
        /// Interracts with the UI and decides the action to take: set text from the collection of pages
        /// </summary>
        private void PreviousPageCommandExecute()
        {
            // The text must be loaded before the index changes, because SetContentInBrowser reads
            // the current index to find its neighbour.
            SetContentInBrowser(NavigationDirection.Back);
            this.CurrentPageIndex--;
        }

        /// <summary>
        /// Determines whether this instance can go to next page command.
        /// </summary>
        /// <returns>
        /// true if the command can be executed.
        /// </returns>
        private bool CanNavigateNextPage()
        {
            // Going forward is blocked once the one-based index equals the page count, so index 3
            // of 3 is the last page.
            return !this.PagesCollection.Count.Equals(this.CurrentPageIndex);
        }

        /// <summary>
        /// Sets the current text.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Adding the last else to make the method clear")]
        private void NextPageCommandExecute()
        {
            SetContentInBrowser(NavigationDirection.Next);
            // The text is set first and the index second, so the page lookup uses the old index.
            this.CurrentPageIndex++;
        }

        /// <summary>
        /// Sets the content in browser.
        /// </summary>
        /// <param name="direction">The direction.</param>
        private void SetContentInBrowser(NavigationDirection direction)
        {
            string textToSet;
            // This turns the one-based index into a zero-based position; from index 3 it gives 2,
            // so Back reads element 1 and Next reads element 3.
            int decrementedPageIndex = this.CurrentPageIndex - 1;
            switch (direction)
            {
                case NavigationDirection.Back:
                    textToSet = this.PagesCollection.ElementAt(decrementedPageIndex - 1);
                    break;
                case NavigationDirection.Next:
                    textToSet = this.PagesCollection.ElementAt(decrementedPageIndex + 1);
                    break;
                // Only Back and Next exist, so this branch is never reached by the two commands.
                default: textToSet = string.Empty;
                    break;
            }

            this.CurrentText = GetFormattedText(textToSet);
        }

        /// <summary>
        /// Gets the formatted text.
        /// </summary>
        /// <param name="html">The HTML.</param>
        /// <returns>The formatted HTML</returns>
        private static string GetFormattedText(string html)
        {
            string retVal = string.Empty;

            FlowDocument richTextDoc = new FlowDocument();
            richTextDoc.SetValue(FlowDocument.TextAlignmentProperty, TextAlignment.Left);

            TextRange txtRange = new TextRange(richTextDoc.ContentStart, richTextDoc.ContentEnd);

            string txtAsRtf = HtmlToRtfConverter.ConvertHtmlToRtf(html);

            // A page whose conversion gives empty RTF leaves the result as an empty string rather
            // than failing.
            if (txtRange.CanLoad(DataFormats.Rtf) && !string.IsNullOrEmpty(txtAsRtf))
            {
                // RTF is a 7-bit text format, so ASCII bytes are enough to feed it to the loader.
                using (MemoryStream stream = new MemoryStream(Encoding.ASCII.GetBytes(txtAsRtf)))
                {
                    txtRange.Load(stream, DataFormats.Rtf);

                    // ToArray returns the whole buffer whatever the stream position, so after Load
                    // this yields the RTF text itself, not plain text taken from the document.
                    retVal = Encoding.Default.GetString(stream.ToArray());
                }
            }

            return retVal;
        }

        /// <summary>
        /// Types of direction available
        /// </summary>
        private enum NavigationDirection
        {
            /// <summary>
            /// Back
            /// </summary>
            Back,

            /// <summary>
            /// Next
            /// </summary>
            Next
        }

        /// <summary>
        /// Previous page command.
        /// </summary>
        private RelayCommand previousPageCommand;

        /// <summary>
        /// Next page command.
        /// </summary>
        private RelayCommand nextPageCommand;
    }
}
