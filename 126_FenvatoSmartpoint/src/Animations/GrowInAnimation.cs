using System.Windows;

namespace Fenvato.Smartpoint.Animations
{
    /// <summary>
    /// Grows (or shrinks) an element's height from From to To.
    /// </summary>
    internal class GrowInAnimation : ShiftAnimation
    {
        protected override DependencyProperty AnimatedProperty
        {
            get { return FrameworkElement.HeightProperty; }
        }
    }
}
