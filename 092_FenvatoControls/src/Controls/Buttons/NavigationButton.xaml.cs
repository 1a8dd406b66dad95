/*
 * A button that shows one of two images from its control template, named TopDirection and
 * BottomDirection, according to the Direction property. A change to Direction runs
 * OnDirectionChanged, which calls SetDirection. SetDirection acts only once the control is loaded,
 * because it looks the images up by name in the applied template. The loaded handler then applies
 * the current Direction, so a value set before loading still takes effect.
 */
using Fenvato.Controls.Enums;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls.Buttons
{
    // <summary>
    // Interaction logic for NavigationButton.xaml
    // </summary>
    public partial class NavigationButton : Button
    {
        /// <summary>
        /// Direction defaults to Bottom. The change callback does not run for the default, so the
        /// default only reaches the template through the loaded handler.
        /// </summary>
        public static readonly DependencyProperty DirectionProperty =
            DependencyProperty.Register("Direction", typeof(Direction), typeof(NavigationButton),
                new FrameworkPropertyMetadata(Direction.Bottom, OnDirectionChanged));

        public Direction Direction
        {
            get { return (Direction)GetValue(DirectionProperty); }
            set { SetValue(DirectionProperty, value); }
        }


        private static void OnDirectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var navigationButton = d as NavigationButton;

            if (navigationButton == null)
            {
                return;
            }

            var newValue = (Direction)e.NewValue;

            navigationButton.SetDirection(newValue);
        }

        private void SetDirection(Direction newDirection)
        {
            // Before the control is loaded, this call does nothing; the loaded handler applies the
            // value later.
            if (IsLoaded == true)
            {
                var topDirectionImage = Template.FindName("TopDirection", this) as Image;
                var bottomDirectionImage = Template.FindName("BottomDirection", this) as Image;

                switch (newDirection)
                {
                    case Direction.Top:
                        topDirectionImage.Visibility = Visibility.Visible;
                        bottomDirectionImage.Visibility = Visibility.Collapsed;
                        break;

                    case Direction.Bottom:
                        topDirectionImage.Visibility = Visibility.Collapsed;
                        bottomDirectionImage.Visibility = Visibility.Visible;
                        break;

                    // Any Direction value other than Top or Bottom throws instead of leaving both
                    // images unchanged.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public NavigationButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Re-applies Direction, because SetDirection ignored any value assigned before the control
        /// was loaded.
        /// </summary>
        private void NavigationButton_OnLoaded(object sender, RoutedEventArgs e)
        {
            SetDirection(Direction);
        }
    }
}
