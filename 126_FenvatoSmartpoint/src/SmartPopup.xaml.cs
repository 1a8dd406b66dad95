/*
 * Shows a toast-style window whose Content is placed into the Container panel when it loads. The
 * window then slides in from the right edge of the primary screen, unless EnterAnimation is set.
 * When Duration is positive, a one-shot timer starts the leave animation. The default leave slides
 * the window off to the right and then closes it. Clicking the ellipse runs LeaveAnimation, or
 * closes the window at once if none is set.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Fenvato.Smartpoint.Animations;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Interaction logic for SmartPopup.xaml
    /// </summary>
    public partial class SmartPopup
    {
        /// <summary>
        /// A zero or negative value means no timer, so the popup stays until it is clicked.
        /// </summary>
        public TimeSpan Duration;
        private DispatcherTimer timer = new DispatcherTimer();
        private System.Windows.Controls.TextBlock _text;
        public System.Windows.Controls.TextBlock Text
        {
            get { return this._text; }
            set { this._text = value; }
        }
        private UIElement _child;
        public UIElement Content
        {
            get { return this._child; }
            set { this._child = value; }
        }

        /// <summary>
        /// Custom enter and leave animations replace the default slide. The popup only calls Begin
        /// on them.
        /// </summary>
        public ISmartAnimation EnterAnimation;
        public ISmartAnimation LeaveAnimation;

        public SmartPopup()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(SmartPopup_Loaded);
        }

        private void SmartPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Container.Children.Clear();
            Container.Children.Add(Content);
            // UpdateLayout measures the new content so ActualWidth is valid. Width is then fixed
            // to that size.
            this.UpdateLayout();

            this.Width = this.ActualWidth;
            if (EnterAnimation != null)
            {
                EnterAnimation.Begin();
            }
            else
            {
                var animation = AnimationFactory.GetAnimation(AnimationFactory.AnimationType.Shift);
                animation.TargetElement = this;
                animation.From = SystemParameters.FullPrimaryScreenWidth;
                // The popup slides in to sit 10 px from the right edge. For example, with a 1920
                // px screen and a 300 px popup, it moves from 1920 to 1610 over 250 ms.
                animation.To = SystemParameters.FullPrimaryScreenWidth - this.ActualWidth - 10;
                animation.Duration = new TimeSpan(0, 0, 0, 0, 250);
                animation.Begin();
            }
            if (Duration.TotalSeconds > 0)
            {
                timer.Interval = Duration;
                timer.Tick += new EventHandler((c, d) =>
                    {
                        // The timer is stopped first, so the leave runs only once.
                        timer.Stop();
                        if (LeaveAnimation != null)
                        {
                            LeaveAnimation.Begin();
                        }
                        else
                        {
                            var animation = AnimationFactory.GetAnimation(AnimationFactory.AnimationType.Shift);
                            animation.TargetElement = this;
                            animation.To = SystemParameters.FullPrimaryScreenWidth;
                            // Starts 20 px from the edge rather than the 10 px used on entry, then
                            // slides fully off screen before Close runs.
                            animation.From = SystemParameters.FullPrimaryScreenWidth - this.ActualWidth - 20;
                            animation.Duration = new TimeSpan(0, 0, 0, 0, 250);
                            animation.StoryBoard.Completed += new EventHandler((k, v) =>
                            {
                                this.Close();
                            });
                            animation.Begin();
                        }

                    });
                timer.Start();
            }
        }

        private void Ellipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (LeaveAnimation != null)
            {
                LeaveAnimation.Begin();
            }
            else
            {
                // With no LeaveAnimation, a click closes the window immediately, without the
                // default slide-out.
                this.Close();
            }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }
    }
}
