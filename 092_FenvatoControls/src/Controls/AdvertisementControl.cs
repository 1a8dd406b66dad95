/*
 * Lays out a list of advertisement banners in a wrap panel sized to the space given by
 * AvailableWidth and AvailableHeight, and keeps a pop-up anchored at the bottom-right of the host
 * window. A change to either size property, a change to the list's items, or the list's Loaded
 * event runs ProcessPaging. ProcessPaging picks one of three layouts and passes the column and row
 * counts to SetWrapPanelSize. Both rely on CalculateItemSize, which forces a layout pass and reads
 * the children's measured size into ItemWidth and ItemHeight. The wrap panel is found lazily in
 * the list's template and cached, so no layout happens until that template exists.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Fenvato.Controls.Controls
{
    public partial class AdvertisementControl
    {
        /// <summary>
        /// Fallback banner size in pixels. It is used for the grid arithmetic in ProcessPaging and
        /// wherever an item has no measured size yet.
        /// </summary>
        private const int DefaultImageHeight = 155;
        private const int DefaultImageWidth = 185;
        /// <summary>
        /// Vertical space kept free below the banners before counting how many rows fit.
        /// </summary>
        private const int BottomMargin = 60;

        /// <summary>
        /// Found by name in the list view's visual tree and cached; it stays null until the
        /// template has produced the panel.
        /// </summary>
        private System.Windows.Controls.WrapPanel adsWrapPanel;

        public static readonly DependencyProperty AvailableWidthProperty = DependencyProperty.Register("AvailableWidth",
            typeof(double), typeof(AdvertisementControl),
            new PropertyMetadata(default(double), AvailableWidthChanged));

        public static readonly DependencyProperty AvailableHeightProperty =
            DependencyProperty.Register("AvailableHeight",
                typeof(double), typeof(AdvertisementControl),
                new PropertyMetadata(default(double), AvailableHeightChanged));

        public static readonly DependencyProperty MaximumVisibleItemsProperty =
            DependencyProperty.Register("MaximumVisibleItems", typeof(int),
                typeof(AdvertisementControl), new PropertyMetadata(default(int), MaximumVisibleItemsChanged));

        public static readonly DependencyProperty VisibleItemsProperty = DependencyProperty.Register(nameof(VisibleItems),
            typeof(int),
            typeof(AdvertisementControl), new PropertyMetadata(default(int)));

        public ObservableCollection<int> PageList { get; set; } = new ObservableCollection<int>();

        public AdvertisementControl()
        {
            this.InitializeComponent();

            // Re-runs the positioning whenever the pop-up's dock panel changes size, so it stays
            // in the bottom-right corner of the window content.
            this.AdsPopUp.AdsDockPanel.SizeChanged += (sender, args) => { this.AdsPopUpOpened(null, null); };
            ((System.Collections.Specialized.INotifyCollectionChanged)this.AdvertisementListView.Items).CollectionChanged += (s, args) => this.ProcessPaging();
            // Loaded gives another chance to find the wrap panel, which may not exist yet when the
            // items first change.
            this.AdvertisementListView.Loaded += (sender, args) => this.ProcessPaging();
        }

        public double AvailableWidth
        {
            // Returns the stored width minus this control's left and right margins, so paging
            // works with the space inside the margin.
            get { return (double)this.GetValue(AvailableWidthProperty) - this.Margin.Left - this.Margin.Right; }
            set { this.SetValue(AvailableWidthProperty, value); }
        }

        public double AvailableHeight
        {
            get { return (double)this.GetValue(AvailableHeightProperty); }
            set { this.SetValue(AvailableHeightProperty, value); }
        }

        public int VisibleItems
        {
            get { return (int)this.GetValue(VisibleItemsProperty); }
            set { this.SetValue(VisibleItemsProperty, value); }
        }

        public int MaximumVisibleItems
        {
            get { return (int)this.GetValue(MaximumVisibleItemsProperty); }
            set { this.SetValue(MaximumVisibleItemsProperty, value); }
        }

        public int ItemWidth { get; set; }

        public int ItemHeight { get; set; }

        public int ItemsPerPage { get; set; }

        public int PageCount { get; set; }

        private int AdvertisementCount => this.AdvertisementListView?.Items?.Count ?? 0;

        private static void AvailableWidthChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyObject is AdvertisementControl advertisementControl && dependencyPropertyChangedEventArgs.NewValue != dependencyPropertyChangedEventArgs.OldValue)
            {
                advertisementControl.ProcessPaging();
            }
        }

        private static void AvailableHeightChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if (dependencyObject is AdvertisementControl advertisementControl && dependencyPropertyChangedEventArgs.NewValue != dependencyPropertyChangedEventArgs.OldValue)
            {
                advertisementControl.ProcessPaging();
            }
        }

        private static void MaximumVisibleItemsChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
        }

        /// <summary>
        ///     Обработка событий всплывающего окна
        /// </summary>
        private void AdsPopUpOpened(object sender, EventArgs e)
        {
            // Without a window whose content is a FrameworkElement there is nothing to measure
            // against, so the pop-up keeps its current position.
            if (!(Window.GetWindow(this)?.Content is FrameworkElement mainGrid))
            {
                return;
            }

            // Установка размера и объекта родительского элемента Popup'а
            this.AdsPopUp.PlacementTarget = mainGrid;
            this.AdsPopUp.Placement = PlacementMode.Relative;
            // Offsets equal to the content size minus the panel size put the panel at the
            // content's bottom-right; content 1200x800 with a panel 300x200 gives offsets 900 and
            // 600.
            this.AdsPopUp.HorizontalOffset = mainGrid.ActualWidth - this.AdsPopUp.AdsDockPanel.ActualWidth;
            this.AdsPopUp.VerticalOffset = mainGrid.ActualHeight - this.AdsPopUp.AdsDockPanel.ActualHeight;
            this.AdsPopUp.Focus();
        }

        private void ProcessPaging()
        {
            if (this.adsWrapPanel == null)
            {
                this.adsWrapPanel =
                    Extensions.VisualTreeHelperExtention.FindChildByName(this.AdvertisementListView, "AdsWrapPanel") as
                        System.Windows.Controls.WrapPanel;
            }

            if (this.adsWrapPanel == null)
            {
                return;
            }

            this.CalculateItemSize();
            // Columns are how many default-width banners fit beside the two buttons, at least one;
            // width 800 with buttons of 40 each gives floor(720/185) = 3.
            var visibleColumns = (int)Math.Max(
                Math.Floor((this.AvailableWidth - this.PrevButton.Width - this.NextButton.Width) / DefaultImageWidth),
                1);
            // Rows are capped at two but have no lower bound; height 400 gives floor(340/155) = 2,
            // and a height under 215 gives zero or fewer.
            var visibleRows = (int)Math.Min(Math.Floor((this.AvailableHeight - BottomMargin) / DefaultImageHeight), 2);
            // With a single column the maximum is one item whatever the rows; 3 columns and 2 rows
            // give 6.
            this.MaximumVisibleItems = visibleColumns == 1 ? visibleColumns : visibleColumns * visibleRows;

            // 1) Если все баннеры помещаются в одну строку, то расставляем их в одну строку
            if (visibleColumns >= this.AdvertisementCount)
            {
                // Also taken when there are no items, which gives SetWrapPanelSize(0) and a
                // zero-width panel.
                this.SetWrapPanelSize(this.AdvertisementCount);
                return;
            }

            // 2) Если баннеры помещаются в две строки, то делим их пополам по строкам
            if (visibleRows >= 2 && (visibleColumns * 2 >= this.AdvertisementCount) && this.AdvertisementCount > 2)
            {
                var rowsCount = 2;
                // Rounds up so two rows hold every item: 5 banners give 3 columns.
                var columnsCount = (int)Math.Ceiling(this.AdvertisementCount / (float)rowsCount);
                this.SetWrapPanelSize(columnsCount, rowsCount);
                return;
            }

            // 3) Иначе показываем по одному баннеру в строке
            this.SetWrapPanelSize(1);
        }

        /// <summary>
        /// Applies an itemsPerLine by lineCount grid and records how many items are visible. One
        /// item per line makes a vertical strip in which the list view itself is one item wide.
        /// Otherwise the list view's width is released and the wrap panel is sized in whole items.
        /// Item size is recalculated after each width change, so ItemWidth reflects the layout
        /// after that change.
        /// </summary>
        private void SetWrapPanelSize(int itemsPerLine, int lineCount = 1)
        {
            this.CalculateItemSize();
            // Never more than the item count: a 3x2 grid with 5 banners gives 5.
            this.VisibleItems = Math.Min(itemsPerLine * lineCount, this.AdvertisementCount);

            // Если один лайн, то настриваем вертикальную страницу
            if (itemsPerLine == 1)
            {
                this.adsWrapPanel.ClearValue(WidthProperty);
                this.CalculateItemSize();
                this.AdvertisementListView.Width = this.ItemWidth;
                // Selects the last banner in the vertical layout.
                this.AdvertisementListView.SelectedIndex = this.AdvertisementCount - 1;
            }
            else
            {
                this.AdvertisementListView.ClearValue(WidthProperty);
                if (this.adsWrapPanel.Children.Count > 0 &&
                    this.adsWrapPanel.Children[0] is System.Windows.Controls.ListViewItem lvi)
                {
                    // When the grid is exactly full, the first item keeps its default margin.
                    // Otherwise its left margin is set to one default banner width; 5 banners in a
                    // 3x2 grid take this branch.
                    if (itemsPerLine * lineCount == this.AdvertisementCount)
                    {
                        lvi.ClearValue(MarginProperty);
                    }
                    else
                    {
                        var marginThickness = lvi.Margin;
                        marginThickness.Left = DefaultImageWidth;
                        lvi.Margin = marginThickness;
                    }
                }

                this.CalculateItemSize();
                // Width is itemsPerLine times the narrowest measured item.
                this.adsWrapPanel.Width = itemsPerLine * this.ItemWidth;
            }

            // In both layouts, height covers lineCount rows of the tallest item.
            this.adsWrapPanel.Height = lineCount * this.ItemHeight;
        }

        /// <summary>
        /// Forces a layout pass so DesiredSize is current, then takes the tallest child as
        /// ItemHeight and the narrowest as ItemWidth, rounded up to whole pixels. Children with a
        /// zero size count as the default size, and an empty panel uses the defaults outright.
        /// </summary>
        private void CalculateItemSize()
        {
            this.UpdateLayout();
            if (this.adsWrapPanel.Children.Count == 0)
            {
                this.ItemHeight = DefaultImageHeight;
                this.ItemWidth = DefaultImageWidth;
                return;
            }

            this.ItemHeight = (int)Math.Ceiling(this.adsWrapPanel.Children.Cast<UIElement>().Max(t => t.DesiredSize.Height <= 0 ? DefaultImageHeight : t.DesiredSize.Height));
            this.ItemWidth = (int)Math.Ceiling(this.adsWrapPanel.Children.Cast<UIElement>().Min(t => t.DesiredSize.Width <= 0 ? DefaultImageWidth : t.DesiredSize.Width));
        }
    }
}
