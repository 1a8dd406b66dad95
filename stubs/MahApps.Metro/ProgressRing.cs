// Stand-in for MahApps.Metro.Controls.ProgressRing (MahApps.Metro), which no registry here serves.
// A busy indicator: visible while IsActive is true, collapsed otherwise.
using System.Windows;
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class ProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive),
            typeof(bool),
            typeof(ProgressRing),
            new FrameworkPropertyMetadata(true, OnIsActiveChanged));

        public ProgressRing()
        {
            UpdateVisibility();
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private static void OnIsActiveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ProgressRing)d).UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            // Unlike MahApps, which switches visual states in its template, this stub hides the
            // whole control and has no template, so it never draws a ring.
            Visibility = IsActive ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
