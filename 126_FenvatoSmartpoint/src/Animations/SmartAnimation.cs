using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Fenvato.Smartpoint.Animations
{
    /// <summary>
    /// An animation of the program's windows: a double animation from <see cref="From"/> to
    /// <see cref="To"/> over <see cref="Duration"/>, run by <see cref="StoryBoard"/> on
    /// <see cref="TargetElement"/>.
    /// </summary>
    public interface ISmartAnimation
    {
        void Begin();
    }

    public abstract class SmartAnimation : ISmartAnimation
    {
        protected SmartAnimation()
        {
            this.StoryBoard = new Storyboard();
            this.Animation = new DoubleAnimation();
        }

        public FrameworkElement TargetElement { get; set; }

        public double From { get; set; }

        public double To { get; set; }

        public TimeSpan Duration { get; set; }

        public Storyboard StoryBoard { get; private set; }

        protected DoubleAnimation Animation { get; private set; }

        /// <summary>
        /// Starts the animation (the derived animations set up what is animated first).
        /// </summary>
        public virtual void Begin()
        {
            if (this.TargetElement == null)
            {
                throw new InvalidOperationException("The animation has no target element.");
            }
        }
    }

    /// <summary>
    /// Slides a window horizontally (its Left) from From to To.
    /// </summary>
    internal class ShiftAnimation : SmartAnimation
    {
        public override void Begin()
        {
            base.Begin();
            this.Animation.From = this.From;
            this.Animation.To = this.To;
            this.Animation.Duration = new Duration(this.Duration);
            Storyboard.SetTarget(this.Animation, this.TargetElement);
            Storyboard.SetTargetProperty(this.Animation, new PropertyPath(this.AnimatedProperty));
            this.StoryBoard.Children.Clear();
            this.StoryBoard.Children.Add(this.Animation);
            this.StoryBoard.Begin();
        }

        /// <summary>
        /// Gets the property that goes from From to To (the window's Left).
        /// </summary>
        protected virtual DependencyProperty AnimatedProperty
        {
            get { return Window.LeftProperty; }
        }
    }

    /// <summary>
    /// Runs the animations added with <see cref="AddAnimation"/> on the target element together.
    /// </summary>
    public class GeneralAnimation : SmartAnimation
    {
        /// <summary>
        /// Adds an animation of the property at <paramref name="path"/> from
        /// <paramref name="from"/> to <paramref name="to"/> over <paramref name="duration"/>.
        /// </summary>
        public void AddAnimation(TimeSpan duration, double from, double to, PropertyPath path)
        {
            var animation = new DoubleAnimation(from, to, new Duration(duration));
            Storyboard.SetTarget(animation, this.TargetElement);
            Storyboard.SetTargetProperty(animation, path);
            this.StoryBoard.Children.Add(animation);
        }

        public override void Begin()
        {
            base.Begin();
            this.StoryBoard.Begin();
        }
    }

    /// <summary>
    /// Creates the animations by kind.
    /// </summary>
    public static class AnimationFactory
    {
        public enum AnimationType
        {
            Generic,
            Shift,
            FadeIn,
            GrowIn,
            Slides
        }

        public static SmartAnimation GetAnimation(AnimationType type)
        {
            switch (type)
            {
                case AnimationType.Shift:
                    return new ShiftAnimation();
                case AnimationType.FadeIn:
                    return new FadeInAnimation();
                case AnimationType.GrowIn:
                    return new GrowInAnimation();
                case AnimationType.Slides:
                    return new SlideAnimation();
                default:
                    return new GeneralAnimation();
            }
        }
    }
}
