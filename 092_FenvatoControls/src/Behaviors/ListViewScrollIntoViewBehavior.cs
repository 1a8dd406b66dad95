/*
 * Keeps a ListView scrolled to its selected item after selection or size changes. It scrolls to
 * the first item when a binding target updates, or when ScrollToTop becomes true with nothing
 * selected. Scrolling to the selection is queued on the dispatcher so it runs after the change has
 * reached layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interactivity;

using Fenvato.Controls.Extensions;

namespace Fenvato.Controls.Behaviors
{
    public class ListViewScrollIntoViewBehavior : Behavior<ListView>
    {
        public static readonly DependencyProperty ScrollToTopProperty =
            DependencyProperty.Register("ScrollToTop", typeof(bool), typeof(ListViewScrollIntoViewBehavior), new PropertyMetadata(false, OnScrollToTopChanged));

        /// <summary>
        /// One-shot flag read by the queued scroll. When true, the list first jumps to the bottom,
        /// so ScrollIntoView brings the selected item in from below and leaves it at the top. The
        /// scroll then sets the flag back to false.
        /// </summary>
        public static readonly DependencyProperty ScrollCurrentItemToTopProperty =
            DependencyProperty.Register("ScrollCurrentItemToTop", typeof(bool), typeof(ListViewScrollIntoViewBehavior), new PropertyMetadata(false));

        public bool ScrollToTop
        {
            get
            {
                return (bool)GetValue(ScrollToTopProperty);
            }
            set
            {
                SetValue(ScrollToTopProperty, value);
            }
        }

        public bool ScrollCurrentItemToTop
        {
            get
            {
                return (bool)GetValue(ScrollCurrentItemToTopProperty);
            }
            set
            {
                SetValue(ScrollCurrentItemToTopProperty, value);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
            AssociatedObject.SizeChanged += AssociatedObject_SizeChanged;
            // TargetUpdated is only raised for bindings declared with NotifyOnTargetUpdated set to
            // true.
            AssociatedObject.TargetUpdated += AssociatedObject_TargetUpdated;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.SelectionChanged -= AssociatedObject_SelectionChanged;
            AssociatedObject.SizeChanged -= AssociatedObject_SizeChanged;
            AssociatedObject.TargetUpdated -= AssociatedObject_TargetUpdated;
        }

        private static void ScrollListBoxToTop(ListBox listBox)
        {
            // A null or empty list is left alone.
            if (listBox != null && listBox.Items.Count > 0)
            {
                listBox.ScrollIntoView(listBox.Items[0]);
            }
        }

        private static void OnScrollToTopChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true acts. Because the callback fires only on changes, the property
            // must go back to false before another true can scroll again.
            if ((bool)e.NewValue)
            {
                var listBox = (d as ListViewScrollIntoViewBehavior)?.AssociatedObject;

                // Also covers an unattached behavior: listBox is then null and ScrollListBoxToTop
                // returns at once.
                if (listBox?.SelectedItem == null)
                {
                    ScrollListBoxToTop(listBox);
                }
            }
        }

        private void AssociatedObject_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            ScrollIntoView(sender);
        }

        private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ScrollIntoView(sender);
        }

        private void ScrollIntoView(object sender)
        {
            var listBox = sender as ListBox;

            if (listBox?.SelectedItem != null)
            {
                listBox.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Forces pending layout so the item container and the inner ScrollViewer exist
                    // before scrolling.
                    listBox.UpdateLayout();

                    // Checked again because the selection may have been cleared between queueing
                    // and running.
                    if (listBox.SelectedItem != null)
                    {
                        if (ScrollCurrentItemToTop)
                        {
                            listBox.FindVisualChild<ScrollViewer>()?.ScrollToBottom();
                            ScrollCurrentItemToTop = false;
                        }

                        listBox.ScrollIntoView(listBox.SelectedItem);
                    }
                }));
            }
        }

        private void AssociatedObject_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            ScrollListBoxToTop(sender as ListBox);
        }
    }
}
