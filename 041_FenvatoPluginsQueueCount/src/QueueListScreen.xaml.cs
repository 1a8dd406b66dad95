/*
 * Builds the terminal paragraph that lists a queue's booking files and, when they apply, its
 * categories, back link and footer links. The XAML holds every span. Each constructor removes the
 * spans that do not apply, so each screen keeps only its own subset. Each booking file becomes a
 * QueueListLine and each category a QueueCategoryLine, and both refer back to this screen for the
 * queue number and PCC. Refresh rebuilds the rows in place, while Show in terminal builds a fresh
 * screen for the terminal and hides the popup.
 */
namespace Fenvato.Plugins.QueueCount {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Fenvato.Smartpoint;
    using static Fenvato.Smartpoint.App;
    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData;

    /// <summary>
    /// Interaction logic for QueueListScreen.xaml
    /// </summary>
    public partial class QueueListScreen : SmartParagraph {
        public QueueListScreen() {
            this.InitializeComponent();

            // The parameterless form keeps only the message span, without the queue number, and it
            // reads FINISH OR IGNORE.
            this.MessageText = "FINISH OR IGNORE";
            this.MessageSpan.Inlines.Remove(this.QueueNumberRun);
            this.Inlines.Remove(this.BackSpan);
            this.Inlines.Remove(this.HeaderSpan);
            this.Inlines.Remove(this.CategoriesSpan);
            this.Inlines.Remove(this.FooterLinksSpan);
            this.Inlines.Remove(this.ContentSpan);

            this.DataContext = this;
        }

        /// <summary>
        /// bookingFileList must not be null, because its Count is read unconditionally.
        /// previousScreen decides whether a back link appears, and showFooter decides whether
        /// footer links appear.
        /// </summary>
        public QueueListScreen(ReadOnlyCollection<QueueBookingFile> bookingFileList, int queueNumber, string queueName, string queueCategoryCode, string pcc, SmartParagraph previousScreen, bool showFooter, ReadOnlyCollection<QueueCategory> categories) {
            this.InitializeComponent();

            this.BookingFileList = bookingFileList;
            this.PreviousScreen = previousScreen;
            this.Pcc = pcc;
            this.QueueNumber = queueNumber;
            this.QueueName = queueName;
            this.QueueCategoryCode = queueCategoryCode;
            this.QueueCategories = categories;

            if (previousScreen == null) {
                this.Inlines.Remove(this.BackSpan);
            }

            if (!showFooter) {
                this.Inlines.Remove(this.FooterLinksSpan);
            }

            // Categories are listed only when the collection has at least one entry, and the span
            // is removed otherwise.
            if (this.QueueCategories == null || this.QueueCategories.Count == 0) {
                this.Inlines.Remove(this.CategoriesSpan);
            } else {
                this.LoadCategories();
            }

            if (bookingFileList.Count > 0) {
                this.Inlines.Remove(this.MessageSpan);
                this.AddLines();
            } else {
                // With no booking files, a categories span that is still present replaces the
                // message. Otherwise the header is removed and the message reads QUEUE EMPTY - .
                // The content and footer spans are dropped in both cases.
                if (this.Inlines.Contains(this.CategoriesSpan)) {
                    this.Inlines.Remove(this.MessageSpan);
                } else {
                    this.Inlines.Remove(this.HeaderSpan);
                    this.MessageText = "QUEUE EMPTY - ";
                }

                this.Inlines.Remove(this.ContentSpan);
                this.Inlines.Remove(this.FooterLinksSpan);
            }

            // Assigned after MessageText has its final value, because these auto-properties raise
            // no change notification. Bindings therefore read the values at the moment the data
            // context is set.
            this.DataContext = this;
        }

        public ReadOnlyCollection<QueueBookingFile> BookingFileList {
            get;
            set;
        }

        public SmartParagraph PreviousScreen {
            get;
            set;
        }

        public int QueueNumber {
            get;
            set;
        }

        public string QueueName {
            get;
            set;
        }

        public string QueueCategoryCode {
            get;
            set;
        }

        public ReadOnlyCollection<QueueCategory> QueueCategories {
            get;
            set;
        }

        /// <summary>
        /// Adds up PnrCount across every category, adds the count of directly listed files, and
        /// pads the total to three digits. For example, categories with 4 and 7 plus 2 files give
        /// 013, and a total of 1234 prints all four digits.
        /// </summary>
        public string CountBookingFiles {
            get {
                int countBookingFiles = 0;
                if (this.QueueCategories != null) {
                    foreach (var q in this.QueueCategories) {
                        countBookingFiles += q.PnrCount;
                    }
                }

                countBookingFiles += this.BookingFileList.Count;

                return countBookingFiles.ToString("000");
            }
        }

        public string Pcc {
            get;
            set;
        }

        public string MessageText {
            get;
            set;
        }

        /// <summary>
        /// Appends one row and one line break per booking file to LineSpan. Refresh clears LineSpan
        /// before calling this, so rows are not duplicated.
        /// </summary>
        private void AddLines() {
            if (this.BookingFileList != null) {
                foreach (QueueBookingFile bookingFile in this.BookingFileList) {
                    this.LineSpan.Inlines.Add(new QueueListLine(bookingFile, this));
                    this.LineSpan.Inlines.Add(new LineBreak());
                }
            }
        }

        /// <summary>
        /// Adds one QueueCategoryLine per category, each built with the queue number, the PCC and
        /// this screen, and each followed by a line break.
        /// </summary>
        private void LoadCategories() {
            foreach (QueueCategory category in this.QueueCategories) {
                this.CategoriesListSpan.Inlines.Add(new QueueCategoryLine(category, this.QueueNumber, this.Pcc, this, false));
                this.CategoriesListSpan.Inlines.Add(new LineBreak());
            }
        }

        private void BackLink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Puts the stored previous screen back into the current terminal control.
            UIHelper.SetTerminalContent(UIHelper.CurrentTEControl, this.PreviousScreen, true);
        }

        /// <summary>
        /// Only the rows are rebuilt. The list is fetched again by queue number alone, and the
        /// categories and message spans stay as they were built.
        /// </summary>
        private void Refresh_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            this.LineSpan.Inlines.Clear();
            this.BookingFileList = Helper.GetQueueBookingFiles(this.QueueNumber);
            this.AddLines();
        }

        private void ShowInTerminal_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            // The new screen gets no previous screen and no footer, so it shows neither a back
            // link nor footer links. It reuses the current categories.
            var screen = Helper.GetQueueListScreen(this.QueueNumber, this.Pcc, this.QueueCategoryCode, null, false, this.QueueCategories);

            UIHelper.SetTerminalContent(UIHelper.CurrentTEControl, screen, true);

            Helper.HideQueueCountPopup(this);
        }
    }
}
