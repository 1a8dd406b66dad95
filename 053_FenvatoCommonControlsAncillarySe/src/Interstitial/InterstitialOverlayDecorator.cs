namespace Fenvato.Common.Controls.AncillaryServices.Interstitial
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Fenvato.Common.Controls.AncillaryServices.Enumerations;

    /// <summary>
    /// Decorator class to provide the ability to block or overlay based on interstitial. 
    /// </summary>
    public class InterstitialOverlayDecorator : Decorator
    {
        #region Static Dependency Properties

        /// <summary>
        /// The border property for the interstitial overlay.
        /// </summary>
        private static readonly DependencyProperty BorderProperty = DependencyProperty.Register("Border",
            typeof(Pen), typeof(InterstitialOverlayDecorator), new UIPropertyMetadata(new Pen(Brushes.Gray, 1.0)));

        /// <summary>
        /// A dependency property for the overlay mask color
        /// </summary>
        private static readonly DependencyProperty OverlayMaskColorProperty = DependencyProperty.Register(
            "OverlayMaskColor", typeof(SolidColorBrush), typeof(InterstitialOverlayDecorator), new PropertyMetadata(GenerateSolidColorBrush()));

        /// <summary>
        /// A dependency property for the host window's data context
        /// </summary>
        private static readonly DependencyProperty ContentPresenterDataContextProperty = DependencyProperty.Register(
            "ContentPresenterDataContext", typeof(object), typeof(InterstitialOverlayDecorator), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// A dependency property for the overlay's data template
        /// </summary>
        private static readonly DependencyProperty OverlayDataTemplateProperty = DependencyProperty.Register(
            "OverlayDataTemplate", typeof(DataTemplate), typeof(InterstitialOverlayDecorator), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The show overlay mask visibility dependency property.
        /// </summary>
        private static readonly DependencyProperty ShowOverlayMaskProperty = DependencyProperty.Register("ShowOverlayMask", typeof(Visibility), typeof(InterstitialOverlayDecorator), new FrameworkPropertyMetadata(Visibility.Hidden, OnShowOverlayMaskChanged));
        
        /// <summary>
        /// A dependency property for the InterstitialType
        /// </summary>
        private static readonly DependencyProperty InterstitialTypeProperty = DependencyProperty.Register(
            "InterstitialType", typeof(InterstitialType), typeof(InterstitialOverlayDecorator), new FrameworkPropertyMetadata(InterstitialType.NotSet));
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the border of the control.
        /// </summary>
        /// <value>
        /// The Pen 
        /// </value>
        public Pen Border
        {
            // The default Pen is a single instance held in the metadata, so every decorator
            // without a local value shares it.
            get { return (Pen)this.GetValue(BorderProperty); }
            set { this.SetValue(BorderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the overlay mask.
        /// </summary>
        public SolidColorBrush OverlayMaskColor
        {
            // The default brush is created once, at registration, so all decorators without a
            // local value share that one brush.
            get { return (SolidColorBrush)this.GetValue(OverlayMaskColorProperty); }
            set { this.SetValue(OverlayMaskColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data context of the content presenter of the interstitial.  Should replicate the same data context
        /// of the control hosting this interstitial control. 
        /// </summary>
        public object ContentPresenterDataContext
        {
            // This is set separately because the overlay template needs the same context as the
            // host control.
            get { return this.GetValue(ContentPresenterDataContextProperty); }
            set { this.SetValue(ContentPresenterDataContextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data template to use when drawing an interstitial
        /// </summary>
        public DataTemplate OverlayDataTemplate
        {
            get { return (DataTemplate)this.GetValue(OverlayDataTemplateProperty); }
            set { this.SetValue(OverlayDataTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the overlay mask.
        /// </summary>
        public Visibility ShowOverlayMask
        {
            // The default here is Hidden, while InterstitialOverlay defaults to Collapsed. Every
            // change triggers a redraw through OnShowOverlayMaskChanged.
            get { return (Visibility)GetValue(ShowOverlayMaskProperty); }
            set { SetValue(ShowOverlayMaskProperty, value); }
        }

        /// <summary>
        /// Gets or sets the InterstitialType
        /// A value indicating whether the interstitial should be blocking or non blocking.
        /// </summary>
        public InterstitialType InterstitialType
        {
            // NotSet is the default, which InterstitialTemplateSelector maps to the blank
            // template.
            get { return (InterstitialType)GetValue(InterstitialTypeProperty); }
            set { SetValue(InterstitialTypeProperty, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Set property changed callback for showing overlay mask.
        /// </summary>
        /// <param name="source">The dependency object that changed.</param>
        /// <param name="e">The changed arguments.</param>
        private static void OnShowOverlayMaskChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it must recover the instance from the sender.
            var sender = source as InterstitialOverlayDecorator;
            if (sender == null)
            {
                return;
            }

            sender.UpdateShowOverlayMask();
        }        

        /// <summary>
        /// Generate an interstitial solid color brush.
        /// </summary>
        /// <returns>A SolidColorBrush with opacity that matches the interstitial opacity mask constant.</returns>
        private static SolidColorBrush GenerateSolidColorBrush()
        {
            // The opacity is set on the brush itself: black at 0.6 gives a 60% dark mask.
            return new SolidColorBrush { Color = Colors.Black, Opacity = InterstitialOverlay.OverlayMaskOpacity };
        }

        /// <summary>
        /// Update the state of the show overlay mask to control its invalidation.
        /// </summary>
        private void UpdateShowOverlayMask()
        {
            // A new render pass is requested so that the mask's change in visibility is drawn.
            this.InvalidateVisual();
        }

        #endregion
    }
}
