/*
 * Code-behind for a separator control that makes one of two XAML elements, a horizontal one or a
 * vertical one, visible according to its Orientation dependency property, which defaults to
 * horizontal.
 */
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    public partial class Separator
    {
        /// <summary>
        /// Orientation dependancy property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            nameof(Orientation), typeof(Orientation), typeof(Separator),
            new FrameworkPropertyMetadata(Orientation.Horizontal, OnOrientationChanged));

        public Separator()
        {
            InitializeComponent();

            // The property callback does not fire for the default value, so the starting
            // orientation is applied here. Without this call, both elements would keep their XAML
            // visibility.
            SetOrientation(Orientation);
        }

        /// <summary>
        /// Gets or sets the orientation of the separator panel.
        /// </summary>
        public Orientation Orientation
        {
            get => (Orientation) GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        private static void OnOrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Separator separator))
            {
                return;
            }

            var newOrientation = (Orientation) e.NewValue;
            separator.SetOrientation(newOrientation);
        }

        private void SetOrientation(Orientation newOrientation)
        {
            // Any value other than the two handled cases leaves both visibilities as they were.
            switch (newOrientation)
            {
                case Orientation.Horizontal:
                    HorizontalSeparator.Visibility = Visibility.Visible;
                    VerticalSeparator.Visibility = Visibility.Collapsed;
                    break;
                case Orientation.Vertical:
                    HorizontalSeparator.Visibility = Visibility.Collapsed;
                    VerticalSeparator.Visibility = Visibility.Visible;
                    break;
            }
        }
    }
}
