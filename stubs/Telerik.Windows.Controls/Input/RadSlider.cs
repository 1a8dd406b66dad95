// Stand-in for Telerik UI for WPF (Input): RadSlider and its range base.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The base of the range controls: a value range with a selection range. Its SelectionStart
    /// and SelectionEnd properties are those of the WPF slider it builds on.
    /// </summary>
    public abstract class DoubleRangeBase : Slider
    {
    }

    /// <summary>Handles <see cref="RadSlider.DragCompleted"/>.</summary>
    public delegate void RadDragCompletedEventHandler(object sender, RadDragCompletedEventArgs e);

    /// <summary>The slider's thumb was let go.</summary>
    public class RadDragCompletedEventArgs : RoutedEventArgs
    {
        public RadDragCompletedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }

        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((RadDragCompletedEventHandler)genericHandler)(genericTarget, this);
        }
    }

    /// <summary>A slider (the WPF Slider) that raises DragCompleted when its thumb is let go.</summary>
    public class RadSlider : DoubleRangeBase
    {
        public static readonly RoutedEvent DragCompletedEvent =
            EventManager.RegisterRoutedEvent(nameof(DragCompleted), RoutingStrategy.Bubble, typeof(RadDragCompletedEventHandler), typeof(RadSlider));

        public event RadDragCompletedEventHandler DragCompleted
        {
            add { AddHandler(DragCompletedEvent, value); }
            remove { RemoveHandler(DragCompletedEvent, value); }
        }

        protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            RaiseEvent(new RadDragCompletedEventArgs(DragCompletedEvent, this));
        }
    }
}
