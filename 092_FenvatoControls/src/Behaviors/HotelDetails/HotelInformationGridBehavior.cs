/*
 * Switches a Grid between a narrow and a wide layout based on its actual width. Widths below 500
 * set TabsOnly to true and collapse the second column to zero stars. Wider grids give that column
 * one star only when ShowSecondColumn is true. The check runs on each width change, once on the
 * first visible appearance with a positive width, and whenever ShowSecondColumn changes. TabsOnly
 * is written by the behavior, so bindings to it receive the layout decision.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Fenvato.Controls.Behaviors.HotelDetails
{
    public class HotelInformationGridBehavior : Behavior<Grid>
    {
        /// <summary>
        /// Compared with ActualWidth using strict less-than, so a width of exactly 500 already
        /// counts as wide.
        /// </summary>
        private const int MinWidth = 500;

        public static readonly DependencyProperty TabsOnlyProperty =
            DependencyProperty.Register("TabsOnly", typeof(bool), typeof(HotelInformationGridBehavior));

        public static readonly DependencyProperty ShowSecondColumnProperty =
            DependencyProperty.Register("ShowSecondColumn", typeof(bool), typeof(HotelInformationGridBehavior), new PropertyMetadata(false, ShowSecondColumnChanged));

        public bool TabsOnly
        {
            get
            {
                return (bool)GetValue(TabsOnlyProperty);
            }

            set
            {
                SetValue(TabsOnlyProperty, value);
            }
        }

        public bool ShowSecondColumn
        {
            get
            {
                return (bool)GetValue(ShowSecondColumnProperty);
            }

            set
            {
                SetValue(ShowSecondColumnProperty, value);
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += SizeChanged;
            AssociatedObject.IsVisibleChanged += VisibilityChanged;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= SizeChanged;
            AssociatedObject.IsVisibleChanged -= VisibilityChanged;
            base.OnDetaching();
        }

        private static void ShowSecondColumnChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var behavior = dependencyObject as HotelInformationGridBehavior;

            // Before attachment AssociatedObject is null and the change is ignored; the next width
            // change applies it.
            if (behavior?.AssociatedObject != null)
            {
                behavior.ResizeElement(behavior.AssociatedObject.ActualWidth);
            }
        }

        private void VisibilityChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var actualWidth = AssociatedObject.ActualWidth;
            // Acts once, on the first change to visible with a positive width, then unsubscribes;
            // later visibility changes rely on SizeChanged.
            if ((bool)e.NewValue && actualWidth > 0)
            {
                ResizeElement(actualWidth);
                AssociatedObject.IsVisibleChanged -= VisibilityChanged;
            }
        }

        private void SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!e.WidthChanged)
            {
                return;
            }

            var actualWidth = AssociatedObject.ActualWidth;

            // A zero width, as before the first layout pass, would otherwise set TabsOnly to true.
            if (actualWidth > 0)
            {
                ResizeElement(actualWidth);
            }
        }

        private void ResizeElement(double width)
        {
            TabsOnly = width < MinWidth;
            // Needs at least two ColumnDefinitions. Example: width 800 with ShowSecondColumn true
            // gives 1*, while width 450 gives 0* either way.
            AssociatedObject.ColumnDefinitions[1].Width = new GridLength((width < MinWidth || !ShowSecondColumn) ? 0 : 1, GridUnitType.Star);
        }
    }
}
