using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Fenvato.Common.Controls.AncillaryServices.Controls
{
    /// <summary>
    /// A text box with watermark feature
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        #region Fields

        /// <summary>
        /// Determines whether the watermark is visible or not
        /// </summary>
        private static readonly DependencyPropertyKey IsWatermarkVisibleKey =
            DependencyProperty.RegisterReadOnly
                (
                    "IsWatermarkVisible",
                    typeof(bool),
                    typeof(WatermarkTextBox),
                    new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Determines whether the watermark is visible or not
        /// </summary>
        public static readonly DependencyProperty IsWatermarkVisibleProperty = IsWatermarkVisibleKey.DependencyProperty;

        /// <summary>
        /// Indicates the watermark color
        /// </summary>
        public static readonly DependencyProperty WatermarkBrushProperty =
            DependencyProperty.Register
                (
                    "WatermarkBrush",
                    typeof(Brush),
                    typeof(WatermarkTextBox),
                    new UIPropertyMetadata(Brushes.LightGray));

        /// <summary>
        /// Indicates the text of the watermark
        /// </summary>
        public static readonly DependencyProperty WatermarkPromptProperty =
            DependencyProperty.Register
                (
                    "WatermarkPrompt",
                    typeof(string),
                    typeof(WatermarkTextBox),
                    new UIPropertyMetadata(""));

        /// <summary>
        /// Determines whether the text box is on error or not.
        /// </summary>
        private static readonly DependencyProperty IsInErrorProperty =
            DependencyProperty.Register
                (
                    "IsInError",
                    typeof( bool ),
                    typeof( WatermarkTextBox ),
                    new UIPropertyMetadata( false ) );

        #endregion

        #region Properties

        /// <summary>
        /// Gets the IsWatermarkVisible value
        /// </summary>
        /// <value>
        /// true or false
        /// </value>
        public bool IsWatermarkVisible
        {
            // Read-only: only this class can change it, through IsWatermarkVisibleKey.
            get { return (bool)GetValue( IsWatermarkVisibleProperty ); }
        }

        /// <summary>
        /// Gets or sets the WatermarkBrush
        /// </summary>
        /// <value>
        /// Indicates the watermark color
        /// </value>
        public Brush WatermarkBrush
        {
            get { return (Brush)GetValue( WatermarkBrushProperty ); }
            set { SetValue( WatermarkBrushProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the WatermarkPrompt
        /// </summary>
        /// <value>
        /// Indicates the text of the watermark
        /// </value>
        public string WatermarkPrompt
        {
            get { return (string)GetValue( WatermarkPromptProperty ); }
            set { SetValue( WatermarkPromptProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the IsInError
        /// </summary>
        /// <value>
        /// Indicates whether the textbox has error value or not
        /// </value>
        public bool IsInError
        {
            get { return (bool)GetValue( WatermarkTextBox.IsInErrorProperty ); }
            set { SetValue( WatermarkTextBox.IsInErrorProperty, value ); }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the textbox
        /// </summary>
        static WatermarkTextBox()
        {
            // The template must come from a style keyed to WatermarkTextBox in the theme
            // resources.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WatermarkTextBox),
                new FrameworkPropertyMetadata(typeof(WatermarkTextBox)));

            // WPF merges this callback with TextBox's own Text metadata. Text set by code or a
            // binding therefore also updates the watermark, not only typing.
            TextProperty.OverrideMetadata(
                typeof(WatermarkTextBox),
                new FrameworkPropertyMetadata(TextPropertyChanged));
        }
        #endregion

        #region Event Override

        /// <summary>
        /// Invoked whenever an unhandled <see cref="E:System.Windows.UIElement.GotFocus"/> event reaches this element in its route. Hides the watermark.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // Hidden on focus even when the text is empty, so the prompt never overlaps the caret.
            SetValue(IsWatermarkVisibleKey, false);
            InvalidateVisual();
        }

        /// <summary>
        /// Invoked whenever an unhandled <see cref="E:System.Windows.UIElement.LostFocus"/> event reaches this element in its route. Shows the watermark when the text is empty.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Null or empty text brings the prompt back once focus leaves.
            bool empty = string.IsNullOrEmpty(Text);
            SetValue(IsWatermarkVisibleKey, empty);
            InvalidateVisual();
        }

        /// <summary>
        /// Called before the <see cref="E:System.Windows.Controls.Primitives.TextBoxBase.TextInput"/> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Empty input, such as some composition steps, passes through untouched.
            if (!string.IsNullOrEmpty(e.Text))
            {
                // Only the first character is tested. Multi-character input that starts with a
                // digit is accepted whole.
                e.Handled = !char.IsDigit(e.Text[0]);
            }
            // Handled is set before base runs; that is what stops the character from being
            // inserted.
            base.OnPreviewTextInput(e);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Occurs when the <see cref="P:System.Windows.Controls.TextBox.Text"/> property value changes.
        /// </summary>
        /// <param name="sender">The <see cref="T:System.Windows.Controls.TextBox"/> whose <see cref="P:System.Windows.Controls.TextBox.Text"/> propert value changed.</param>
        /// <param name="unused">Not used.</param>
        private static void TextPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs unused)
        {
            if (null == sender)
            {
                return;
            }
            
            WatermarkTextBox wmTextBox = sender as WatermarkTextBox;
            
            if (null == wmTextBox)
            {
                return;
            }

            // While the box is focused, clearing the text keeps the prompt hidden. The LostFocus
            // handler shows it later.
            bool visible = string.IsNullOrEmpty(wmTextBox.Text) && !wmTextBox.IsFocused;
            wmTextBox.SetValue(IsWatermarkVisibleKey, visible);
            wmTextBox.InvalidateVisual();
        }
        #endregion
    }
}
