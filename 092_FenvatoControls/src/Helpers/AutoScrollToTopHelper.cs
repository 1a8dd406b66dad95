/*
 * Attached boolean property that scrolls an element to the top when it becomes true. It works on a
 * ScrollViewer itself, or on the first ScrollViewer that GetChildrenOfType returns beneath the
 * element.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Fenvato.Controls.Extensions;

namespace Fenvato.Controls.Helpers
{
    public static class AutoScrollToTopHelper
    {
        #region Dependency properties

        public static readonly DependencyProperty AutoScrollTopProperty =
            DependencyProperty.RegisterAttached("AutoScrollTop", typeof(bool), typeof(AutoScrollToTopHelper), new PropertyMetadata(false, AutoScrollTopPropertyChanged));
        #endregion

        #region Public methods

        public static bool GetAutoScrollTop(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutoScrollTopProperty);
        }

        public static void SetAutoScrollTop(DependencyObject obj, bool value)
        {
            obj.SetValue(AutoScrollTopProperty, value);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The callback runs only when the value changes, so to scroll again the value must go back
        /// to false and then to true; setting false does nothing.
        /// </summary>
        private static void AutoScrollTopPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                var scrollViewer = sender as ScrollViewer;

                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToTop();

                    // Returning here means viewers nested inside a ScrollViewer are never
                    // searched.
                    return;
                }

                var viewer = sender.GetChildrenOfType<ScrollViewer>().FirstOrDefault();

                viewer?.ScrollToTop();
            }
        }

        #endregion
    }
}
