/*
 * Wraps a busy indicator whose dependency properties drive named elements of its XAML. Visible
 * switches MainGrid between Visible and Collapsed, LoadingIndicator shows or hides
 * LoadingTextBlock and sets its text, and FillBackground is copied onto MainGrid's background.
 * Each of these reaches the elements through a static callback in the property metadata, so
 * bindings and styles update the view just as direct sets do. BackgroundOpacity has no change
 * callback in this class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Fenvato.Controls.Controls.Spinner
{
    /// <summary>
    /// Interaction logic for Spinner.xaml
    /// </summary>
    public partial class Spinner : UserControl
    {
        /// <summary>
        /// The default is true. The change callback runs only when the value actually changes, so
        /// setting true on a new control never touches MainGrid.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(bool), typeof(Spinner),
            new FrameworkPropertyMetadata(true, OnVisiblePropertyChanged));

        /// <summary>
        /// The callback registered here is the method named PropertyChangedCallback, which handles
        /// only this property.
        /// </summary>
        public static readonly DependencyProperty LoadingIndicatorProperty = DependencyProperty.Register(
            "LoadingIndicator", typeof(string), typeof(Spinner),
            new FrameworkPropertyMetadata(null, PropertyChangedCallback));

        public static readonly DependencyProperty FillBackgroundProperty =
            DependencyProperty.Register(
                "FillBackground", typeof(SolidColorBrush), typeof(Spinner),
                new PropertyMetadata(null, OnFillBackgroundPropertyChanged));

        public static readonly DependencyProperty BackgroundOpacityProperty =
            DependencyProperty.Register(
                "BackgroundOpacity", typeof(double), typeof(Spinner),
                new FrameworkPropertyMetadata(0.87, FrameworkPropertyMetadataOptions.None));

        public Spinner()
        {
            InitializeComponent();
            // The LoadingIndicator default is null, and no callback runs for a default value, so
            // the text block is hidden here to match that empty state.
            this.LoadingTextBlock.Visibility = Visibility.Collapsed;
        }

        public bool Visible
        {
            get { return (bool)this.GetValue(VisibleProperty); }
            set { this.SetValue(VisibleProperty, value); }
        }

        public string LoadingIndicator
        {
            get { return (string)this.GetValue(LoadingIndicatorProperty); }
            set { this.SetValue(LoadingIndicatorProperty, value); }
        }

        public SolidColorBrush FillBackground
        {
            get { return (SolidColorBrush)this.GetValue(FillBackgroundProperty); }
            set { this.SetValue(FillBackgroundProperty, value); }
        }

        public double BackgroundOpacity
        {
            get { return (double)this.GetValue(BackgroundOpacityProperty); }
            set { this.SetValue(BackgroundOpacityProperty, value); }
        }

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var text = e.NewValue as string;
            if (!(d is Spinner owner))
            {
                return;
            }

            // Null, empty or whitespace-only text, such as "  ", collapses the block. The previous
            // Text is left in place but hidden.
            var visible = !string.IsNullOrWhiteSpace(text);
            owner.LoadingTextBlock.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            if (visible)
            {
                owner.LoadingTextBlock.Text = text;
            }
        }

        private static void OnVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A direct cast is used because this callback belongs only to Spinner's own Visible
            // property.
            var obj = (Spinner)d;
            var isVisibleNewValue = (bool)e.NewValue;
            obj.OnVisibleChanged(isVisibleNewValue);
        }

        private static void OnFillBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is Spinner owner))
            {
                return;
            }

            // Null clears the grid background; the property type already limits values to
            // SolidColorBrush.
            var background = e.NewValue as SolidColorBrush;
            owner.MainGrid.Background = background;
        }

        private void OnVisibleChanged(bool newValue)
        {
            this.MainGrid.Visibility = newValue
                ? Visibility.Visible
                : Visibility.Collapsed;
        }
    }
}
