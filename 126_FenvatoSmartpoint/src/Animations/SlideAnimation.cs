using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Fenvato.Smartpoint.Animations
{
    /// <summary>
    /// Slides an element inside a window (not the window itself) horizontally, so that its left
    /// edge goes from From to To, both measured from the left of its parent.
    /// </summary>
    internal class SlideAnimation : SmartAnimation
    {
        /// <summary>
        /// Starts the animation.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            // The element is moved by a translate transform, which counts from where the layout
            // put it, so that position is taken off both ends.
            var transform = this.TargetElement.RenderTransform as TranslateTransform;
            if (transform == null)
            {
                transform = new TranslateTransform();
                this.TargetElement.RenderTransform = transform;
            }

            double layoutLeft = VisualTreeHelper.GetOffset(this.TargetElement).X;
            this.Animation.From = this.From - layoutLeft;
            this.Animation.To = this.To - layoutLeft;
            this.Animation.Duration = new Duration(this.Duration);
            Storyboard.SetTarget(this.Animation, this.TargetElement);
            Storyboard.SetTargetProperty(this.Animation, new PropertyPath("(UIElement.RenderTransform).(TranslateTransform.X)"));
            this.StoryBoard.Children.Clear();
            this.StoryBoard.Children.Add(this.Animation);
            this.StoryBoard.Begin();
        }
    }
}
