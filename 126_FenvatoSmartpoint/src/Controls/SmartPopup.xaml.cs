using System;
using System.ComponentModel;
using System.Windows;

using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// Popup window that sizes itself to its content and closes when clicked or after the set duration.
    /// When placed on the window, it is shown just above the top right corner of the current terminal window.
    /// </summary>
    public class SmartPopup : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The placed on window property
        /// </summary>
        public static readonly DependencyProperty PlacedOnWindowProperty =
        DependencyProperty.RegisterAttached("PlacedOnWindow", typeof(bool), typeof(SmartPopup),
        new PropertyMetadata(false, PlacedOnWindowPropertyChanged));

        /// <summary>
        /// The timer member
        /// </summary>
        readonly System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// "PlacedOnWindows"
        /// </summary>
        /// <param name="d">DependencyObject</param>
        /// <param name="e">DependencyPropertyChangedEventArgs</param>
        private static void PlacedOnWindowPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool placedOnWindow = (bool)e.NewValue;
            // Setting the property back to false does nothing, so an earlier placement handler
            // stays attached.
            if (placedOnWindow == true)
            {
                // The attached property only has an effect on a SmartPopup. Any other element is
                // ignored.
                var window = d as SmartPopup;
                if (window != null)
                {
                    // Placement waits for ContentRendered because ActualWidth and ActualHeight
                    // only hold the content-based size once the window has rendered. Each change
                    // to true adds another handler, and none is ever removed.
                    window.ContentRendered += (a, s) =>
                    {
                        var source = System.Windows.PresentationSource.FromVisual(window);
                        double dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
                        double dpiY = 96.0 * source.CompositionTarget.TransformToDevice.M22;
                        // This aligns the popup's right edge with the terminal's right edge. For
                        // example, a terminal at Left 100 that is 800 wide, with a popup 300 wide,
                        // gives 100 + 800 - 300 = 600.
                        var left = UIHelper.Instance.CurrentSmartTerminalWindow.Left + UIHelper.Instance.CurrentSmartTerminalWindow.ActualWidth;
                        left = left - window.ActualWidth;
                        var top = UIHelper.Instance.CurrentSmartTerminalWindow.Top - window.ActualHeight;
                        // This keeps the popup from going above screen coordinate 0 when the
                        // terminal sits near the top. For example, a terminal Top of 50 and a
                        // popup height of 120 give -70, which is clamped to 0.
                        if (top < 0)
                        {
                            top = 0;
                        }

                        window.Left = left * 96.0 / dpiX;
                        window.Top = top * 96.0 / dpiY;
                        window.Left = left;
                        window.Top = top;
                    };
                }
            }
        }

        /// <summary>
        /// Sets the placed on window.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetPlacedOnWindow(UIElement element, bool value)
        {
            element.SetValue(PlacedOnWindowProperty, value);
        }

        /// <summary>
        /// Gets the placed on window.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns></returns>
        public static bool GetPlacedOnWindow(UIElement element)
        {
            return (bool)element.GetValue(PlacedOnWindowProperty);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartPopup" /> class.
        /// </summary>
        public SmartPopup()
        {
            // Bindings in the popup's XAML resolve against the popup's own properties.
            DataContext = this;
            // Sizing to content gives the ActualWidth and ActualHeight that the placement uses.
            SizeToContent = SizeToContent.WidthAndHeight;
            Loaded += SmartPopup_Loaded;
        }

        /// <summary>
        /// Property Changed events notify when the property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        public TimeSpan Duration { get; set; }

        [Obsolete("this doesn't have any use any more.")]

        /// <summary>
        /// Gets or sets a value indicating whether this instance has animation.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has animation; otherwise, <c>false</c>.
        /// </value>
        public bool WithAnimation { get; set; }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Window.MouseLeftButtonUp" /> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            // Releasing the left button anywhere on the popup closes it.
            this.Close();
        }

        /// <summary>
        /// Handles the Loaded event of the SmartPopup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void SmartPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // A zero or negative Duration, which is the default, starts no timer. The popup then
            // stays open until it is clicked.
            if (Duration.TotalSeconds > 0)
            {
                // Duration is read only here, at load, so changing it after Loaded has no effect.
                timer.Interval = Duration;
                timer.Tick += (a, s) =>
                {
                    // The timer is stopped before closing so the tick cannot fire again on the
                    // closed window.
                    timer.Stop();
                    Close();
                };
                timer.Start();
            }
        }
    }
}
