using System.Windows;
using System.Windows.Media.Animation;

namespace Fenvato.Smartpoint.Animations
{
    /// <summary>
    /// Represents the fade in animation.
    /// </summary>
    internal class FadeInAnimation : SmartAnimation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FadeInAnimation"/> class.
        /// </summary>
        public FadeInAnimation()
        {
        }

        /// <summary>
        /// Starts the animation.
        /// </summary>
        public override void Begin()
        {
            base.Begin();

            // Opacity always restarts at 0, so an element that is already visible drops out before
            // fading in.
            this.Animation.From = 0;
            this.Animation.To = 1;
            this.Animation.Duration = new Duration(this.Duration);

            Storyboard.SetTarget(this.Animation, this.TargetElement);
            Storyboard.SetTargetProperty(this.Animation, new PropertyPath(UIElement.OpacityProperty));

            // Each call to Begin adds the animation to the storyboard again.
            this.StoryBoard.Children.Add(this.Animation);
            this.StoryBoard.Begin();
        }
    }
}
