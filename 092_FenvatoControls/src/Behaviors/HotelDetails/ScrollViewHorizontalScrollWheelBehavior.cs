/*
 * Turns mouse-wheel motion over a ScrollViewer into horizontal scrolling. A positive delta moves
 * one line left, and a zero or negative delta moves one line right.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Fenvato.Controls.Behaviors.HotelDetails
{
    public class ScrollViewHorizontalScrollWheelBehavior : Behavior<ScrollViewer>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseWheel += AssociatedObject_PreviewMouseWheel;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= AssociatedObject_PreviewMouseWheel;

            base.OnDetaching();
        }

        private void AssociatedObject_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only a ScrollViewer sender is handled; anything else leaves the event untouched.
            if (!(sender is ScrollViewer scrollViewer))
            {
                return;
            }

            if (e.Delta > 0)
            {
                scrollViewer.LineLeft();
            }
            else
            {
                scrollViewer.LineRight();
            }

            // Marking the event handled stops the ScrollViewer's own vertical wheel scrolling from
            // also running.
            e.Handled = true;
        }
    }
}
