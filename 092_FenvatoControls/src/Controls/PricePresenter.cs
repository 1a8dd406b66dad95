/*
 * Code-behind for a WPF control that shows a price with its currency, or an empty placeholder when
 * there is no price value. Changes to Price and to Rate both end in SetPrice. A Rate change
 * replaces the shown value with the rate's daily rate, formatted by FormatPrice, so whichever of
 * the two was set last decides what is displayed. The change indicator is visible only when
 * IncludeRateChangeIndicator is true and the current Rate reports RateChangeIndicator as true.
 * Hoverable adds or removes mouse enter and leave handlers that recolor the text, and any left
 * click raises ValueClick.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Models.Entities;
using Fenvato.Core.Domain;

namespace Fenvato.Controls.Controls
{
    public partial class PricePresenter
    {
        /// <summary>
        /// Identifies the <see cref="Price"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PriceProperty = DependencyProperty.Register(
            "Price", typeof(Price), typeof(PricePresenter), new FrameworkPropertyMetadata(
                null,
                OnPriceChanged));

        /// <summary>
        /// Identifies the <see cref="Rate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RateProperty = DependencyProperty.Register(
            "Rate", typeof(RateInfo), typeof(PricePresenter), new FrameworkPropertyMetadata(
                null,
                OnRateChanged));

        /// <summary>
        /// Identifies the <see cref="Hoverable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HoverableProperty = DependencyProperty.Register(
            "Hoverable", typeof(bool), typeof(PricePresenter), new FrameworkPropertyMetadata(
                default(bool),
                OnHoverablePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IncludeRateChangeIndicator"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncludeRateChangeIndicatorProperty = DependencyProperty.Register(
            nameof(IncludeRateChangeIndicator), typeof(bool), typeof(PricePresenter),
            new FrameworkPropertyMetadata(
                default(bool), OnIncludeRateChangeIndicatorPropertyChanged));

        /// <summary>
        /// Shared by every instance and used for both the value and the indicator while the pointer
        /// is over a hoverable presenter.
        /// </summary>
        private static readonly SolidColorBrush priceTextBlockHoveredForegroundColor =
            (SolidColorBrush) new BrushConverter()
                .ConvertFromString("#0599F3");

        public PricePresenter()
        {
            // The named XAML elements used by the property callbacks, such as ValueContainer and
            // ChangeIndicator, exist only after this call.
            InitializeComponent();

            // The click handler is attached whatever Hoverable is set to, so presenters that are
            // not hoverable still raise ValueClick.
            MouseLeftButtonDown += OnValueClicked;
        }

        /// <summary>
        /// Occurs when the price presenter value has been clicked.
        /// </summary>
        public event EventHandler<MouseButtonEventArgs> ValueClick;

        /// <summary>
        /// Gets or sets a value indicating whether this price presenter is hoverable.
        /// </summary>
        public bool Hoverable
        {
            get => (bool) GetValue(HoverableProperty);
            set => SetValue(HoverableProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this price presenter should include the rate change indicator.
        /// </summary>
        public bool IncludeRateChangeIndicator
        {
            get => (bool) GetValue(IncludeRateChangeIndicatorProperty);
            set => SetValue(IncludeRateChangeIndicatorProperty, value);
        }

        /// <summary>
        /// Gets or sets the price to be displayed.
        /// </summary>
        public Price Price
        {
            get => (Price) GetValue(PriceProperty);
            set => SetValue(PriceProperty, value);
        }

        /// <summary>
        /// Gets or sets the rate to be displayed.
        /// </summary>
        public RateInfo Rate
        {
            get => (RateInfo) GetValue(RateProperty);
            set => SetValue(RateProperty, value);
        }

        private static void OnHoverablePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var priceIndicator = (PricePresenter) d;
            var newValue = (bool) e.NewValue;

            priceIndicator.OnHoverableChanged(newValue);
        }

        /// <summary>
        /// Applies the same visibility rule as SetChangeIndicator, reading the current Rate, so the
        /// flag takes effect without waiting for a price change.
        /// </summary>
        private static void OnIncludeRateChangeIndicatorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var priceIndicator = (PricePresenter) d;
            var newValue = (bool) e.NewValue;

            priceIndicator.ChangeIndicator.Visibility =
                newValue && priceIndicator.Rate?.RateChangeIndicator == true
                    ? Visibility.Visible
                    : Visibility.Collapsed;
        }

        private static void OnPriceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var priceIndicator = (PricePresenter) d;
            var newPrice = (Price) e.NewValue;

            priceIndicator.SetPrice(newPrice);
        }

        private static void OnRateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The pattern match returns silently if the callback runs for any other object type.
            if (!(d is PricePresenter priceIndicator))
            {
                return;
            }

            var newRate = e.NewValue as RateInfo;

            // A null rate or a null DailyRate passes null to SetPrice, which shows the empty
            // placeholder. Any Price that was set earlier is overwritten in the display.
            priceIndicator.SetPrice(newRate?.DailyRate?.FormatPrice());
        }

        /// <summary>
        /// WPF calls the property callback only when the value actually changes, so the handlers
        /// are not added twice. With the default of false, nothing is subscribed until Hoverable
        /// becomes true.
        /// </summary>
        private void OnHoverableChanged(bool newValue)
        {
            if (newValue)
            {
                MouseEnter += OnMouseHover;
                MouseLeave += OnMouseLeaveHover;
            }
            else
            {
                MouseEnter -= OnMouseHover;
                MouseLeave -= OnMouseLeaveHover;
            }
        }

        private void OnMouseHover(object sender, MouseEventArgs e)
        {
            ValueContainer.Foreground = priceTextBlockHoveredForegroundColor;
            ChangeIndicator.Foreground = priceTextBlockHoveredForegroundColor;
        }

        /// <summary>
        /// Restores the control's own Foreground rather than a brush saved before hovering, so a
        /// Foreground set directly on the inner elements is not kept.
        /// </summary>
        private void OnMouseLeaveHover(object sender, MouseEventArgs e)
        {
            ValueContainer.Foreground = Foreground;
            ChangeIndicator.Foreground = Foreground;
        }

        /// <summary>
        /// A price counts as present only when it is non-null and its Value has a value. With a
        /// value, the text is right-aligned; without one, the placeholder is centered.
        /// </summary>
        private void SetPrice(Price newPrice)
        {
            if (newPrice != null && newPrice.Value.HasValue)
            {
                ValueContainer.Visibility = Visibility.Visible;
                EmptyPriceContainer.Visibility = Visibility.Collapsed;
                ViewboxPricePresenter.HorizontalAlignment = HorizontalAlignment.Right;

                // The fixed two-decimal format with the invariant culture always uses a dot as the
                // separator. For example, 12.5 becomes "12.50" and 3.456 rounds to "3.46",
                // whatever the UI culture is.
                ValueContainer.Text = newPrice.Value.Value.ToString("0.00", CultureInfo.InvariantCulture);
                CurrencyContainer.Text = newPrice.Currency;

                // The indicator is re-evaluated on every price update because the empty branch
                // below hides it.
                SetChangeIndicator(IncludeRateChangeIndicator);
            }
            else
            {
                ValueContainer.Visibility = Visibility.Collapsed;
                // The empty state always hides the indicator, even when the rate and the flag
                // would otherwise show it.
                ChangeIndicator.Visibility = Visibility.Collapsed;
                EmptyPriceContainer.Visibility = Visibility.Visible;
                ViewboxPricePresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }
        }

        private void SetChangeIndicator(bool includeIndicator)
        {
            ChangeIndicator.Visibility =
                includeIndicator && Rate?.RateChangeIndicator == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void OnValueClicked(object sender, MouseButtonEventArgs e)
        {
            // The Rate, not the control, is passed as the sender, so handlers receive null when no
            // rate is set.
            ValueClick?.Invoke(Rate, e);
        }
    }
}
