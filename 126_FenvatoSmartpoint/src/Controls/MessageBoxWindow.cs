namespace Fenvato.Smartpoint.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    ///   A message box window which behaves and looks like the standard .NET <see cref="MessageBox" />.
    /// </summary>
    [TemplatePart(Name = "PART_OKButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Header", Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_CancelButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_DontShowAgainCheckBox", Type = typeof(CheckBox))]
    [TemplatePart(Name = "PART_YesButton", Type = typeof(Button))]
    [TemplatePart(Name = "PART_NoButton", Type = typeof(Button))]
    public class MessageBoxWindow : Window
    {
        #region Public Fields

        /// <summary>
        ///   The dependency property which indicates the button type.
        /// </summary>
        public static readonly DependencyProperty ButtonTypeProperty = DependencyProperty.Register(
            ButtonTypePropertyName,
            typeof(MessageBoxButton),
            typeof(MessageBoxWindow),
            new UIPropertyMetadata(MessageBoxButton.OK));

        /// <summary>
        ///   The dependency property which indicates the caption.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register(
                CaptionPropertyName, typeof(string), typeof(MessageBoxWindow), new UIPropertyMetadata(string.Empty));

        /// <summary>
        ///   The dependency property which indicates the default result.
        /// </summary>
        public static readonly DependencyProperty DefaultResultProperty = DependencyProperty.Register(
            DefaultResultPropertyName,
            typeof(MessageBoxResult),
            typeof(MessageBoxWindow),
            new UIPropertyMetadata(MessageBoxResult.Cancel));

        /// <summary>
        ///   The dependency property which indicates the image type.
        /// </summary>
        public static readonly DependencyProperty ImageTypeProperty = DependencyProperty.Register(
            ImageTypePropertyName,
            typeof(MessageBoxImage),
            typeof(MessageBoxWindow),
            new UIPropertyMetadata(MessageBoxImage.None));

        /// <summary>
        ///   Determines whether 'dont show again' is visible.
        /// </summary>
        public static readonly DependencyProperty IsDontShowAgainVisibleProperty = DependencyProperty.Register(
            IsDontShowAgainVisiblePropertyName,
            typeof(bool),
            typeof(MessageBoxWindow),
            new UIPropertyMetadata(false));

        /// <summary>
        ///   The dependency property which indicates the message.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                MessagePropertyName, typeof(string), typeof(MessageBoxWindow), new UIPropertyMetadata(string.Empty));

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///   Initializes a new instance of the <see cref="MessageBoxWindow" /> class.
        /// </summary>
        public MessageBoxWindow()
        {
            // Handlers are attached here rather than in the template so Enter works even when the
            // template lacks some parts; they are detached again on Unload.
            this.PreviewKeyDown += this.OnMessageBoxWindowPreviewKeyDown;
            this.Unloaded += this.OnMessageBoxWindowUnloaded;
            // The property still holds its registered default here (Cancel), so the result starts
            // as Cancel until DefaultResult is set, and OnPropertyChanged then copies the new
            // value.
            this._result = this.DefaultResult;
        }

        #endregion

        #region Public Methods and Operators
        /// <summary>
        /// Determines whether this instance is message selectable.
        /// </summary>
        public bool IsMessageSelectable { get; set; }

        /// <summary>
        /// Determines whether this instance is dont show again checked.
        /// </summary>
        public bool IsDontShowAgainChecked { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is modal.
        /// </summary>
        public bool IsModal { get; internal set; }

        /// <summary>
        ///   Gets or sets the button type associated with this instance.
        /// </summary>
        /// <value>
        ///   The button type associated with this instance.
        /// </value>
        public MessageBoxButton ButtonType
        {
            get
            {
                return (MessageBoxButton)this.GetValue(ButtonTypeProperty);
            }

            set
            {
                this.SetValue(ButtonTypeProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the caption dialog name associated with this instance.
        /// </summary>
        /// <value>
        ///   The caption associated with this instance.
        /// </value>
        public string Caption
        {
            get
            {
                return (string)this.GetValue(CaptionProperty);
            }

            set
            {
                this.SetValue(CaptionProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the default result associated with this instance.
        /// </summary>
        /// <value>
        ///   The default result associated with this instance.
        /// </value>
        public MessageBoxResult DefaultResult
        {
            get
            {
                return (MessageBoxResult)this.GetValue(DefaultResultProperty);
            }

            set
            {
                this.SetValue(DefaultResultProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the image type associated with this instance.
        /// </summary>
        /// <value>
        ///   The image type associated with this instance.
        /// </value>
        public MessageBoxImage ImageType
        {
            get
            {
                return (MessageBoxImage)this.GetValue(ImageTypeProperty);
            }

            set
            {
                this.SetValue(ImageTypeProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dont show again visible.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is dont show again visible; otherwise, <see langword="false"/>.
        /// </value>
        public bool IsDontShowAgainVisible
        {
            get
            {
                return (bool)this.GetValue(IsDontShowAgainVisibleProperty);
            }

            set
            {
                this.SetValue(IsDontShowAgainVisibleProperty, value);
            }
        }

        /// <summary>
        ///   Gets or sets the message associated with this instance.
        /// </summary>
        /// <value>
        ///   The message associated with this instance.
        /// </value>
        public string Message
        {
            get
            {
                return (string)this.GetValue(MessageProperty);
            }

            set
            {
                this.SetValue(MessageProperty, value);
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Every template part is optional: each lookup is null-checked, so a template that
            // omits a part simply loses that button or behaviour.
            var messageBoxHeader = this.Template.FindName("PART_Header", this) as FrameworkElement;
            if (messageBoxHeader != null)
            {
                messageBoxHeader.MouseDown += this.OnHeaderMouseDown;
            }

            var closeButton = this.Template.FindName("PART_CloseButton", this) as Button;
            if (closeButton != null)
            {
                // In YesNo mode the close button is hidden and disabled, so the dialog can only
                // end with Yes, No or Enter.
                if (this.ButtonType == MessageBoxButton.YesNo)
                {
                    closeButton.IsEnabled = false;
                    closeButton.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // For other modes the close button maps to OK in OK mode and to Cancel
                    // otherwise, as set in OnCloseButtonClick.
                    closeButton.Click += this.OnCloseButtonClick;
                }
            }

            var okButton = this.Template.FindName("PART_OKButton", this) as Button;
            if (okButton != null)
            {
                okButton.Content = Fenvato.Smartpoint.Properties.Resources.MESSAGE_BOX_OK_BUTTON;
                okButton.Click += this.OnOkButtonClick;
                // Both OK and Yes are marked IsDefault; the window's own PreviewKeyDown handles
                // Return first and closes the window, so the default flags mainly drive the
                // button's visual state.
                okButton.IsDefault = true;
            }

            var yesButton = this.Template.FindName("PART_YesButton", this) as Button;
            if (yesButton != null)
            {
                yesButton.Content = Fenvato.Smartpoint.Properties.Resources.MESSAGE_BOX_YES_BUTTON;
                yesButton.Click += this.OnYesButtonClick;
                yesButton.IsDefault = true;
            }

            var noButton = this.Template.FindName("PART_NoButton", this) as Button;
            if (noButton != null)
            {
                noButton.Content = Fenvato.Smartpoint.Properties.Resources.MESSAGE_BOX_NO_BUTTON;
                noButton.Click += this.OnNoButtonClick;
            }

            var cancelButton = this.Template.FindName("PART_CancelButton", this) as Button;
            if (cancelButton != null)
            {
                cancelButton.Content = Fenvato.Smartpoint.Properties.Resources.MESSAGE_BOX_CANCEL_BUTTON;
                cancelButton.Click += this.OnCancelButtonClick;
            }

            this._dontDisplayAgainCheckBox = this.Template.FindName("PART_DontShowAgainCheckBox", this) as CheckBox;
            if (this._dontDisplayAgainCheckBox != null)
            {
                this._dontDisplayAgainCheckBox.Content = Fenvato.Smartpoint.Properties.Resources.MESSAGE_DONT_DISPLAY_MESSAGE_AGAIN;
                // Visibility is read once when the template is applied; changing
                // IsDontShowAgainVisible later does not update the check box.
                this._dontDisplayAgainCheckBox.Visibility = this.IsDontShowAgainVisible ? Visibility.Visible : Visibility.Collapsed;
                // One handler serves both events, and it reads IsChecked instead of trusting which
                // event fired.
                this._dontDisplayAgainCheckBox.Checked += this.OnDontShowAgainChecked;
                this._dontDisplayAgainCheckBox.Unchecked += this.OnDontShowAgainChecked;
            }
        }

        /// <summary>
        /// Invoked whenever a dependency property of this window changes; keeps the result in sync with the default result.
        /// </summary>
        /// <param name="e">The event data describing the property change.</param>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Keeps the pending result equal to DefaultResult whenever the default changes, so
            // closing without a button press returns the configured default.
            if (e.Property == DefaultResultProperty && e.NewValue != null)
            {
                this._result = (MessageBoxResult)e.NewValue;
            }

            base.OnPropertyChanged(e);
        }

        /// <summary>
        ///   A wrapper method for the <see cref="Window.ShowDialog" /> method.
        /// </summary>
        public MessageBoxResult Show()
        {
            return this.ShowDialog();
        }

        /// <summary>
        ///   Opens a window and returns only when the newly opened window is closed.
        /// </summary>
        /// <returns>
        ///   A <see langword="System.Windows.MessageBoxResult" /> value that specifies which message box button is clicked by the user.
        /// </returns>
        public new MessageBoxResult ShowDialog()
        {
            // Transparency must be set before the window is first shown; WPF throws if
            // AllowsTransparency changes after the window handle exists, so ShowDialog must be
            // used on a fresh window.
            if (this.AllowsTransparency == false)
            {
                this.AllowsTransparency = true;
            }

            // WPF requires WindowStyle.None when AllowsTransparency is true.
            this.WindowStyle = WindowStyle.None;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.IsModal = true;

            base.ShowDialog();
            // Runs after the dialog closes so a result that does not fit the button set is
            // replaced; for example DefaultResult Cancel in YesNo mode becomes No.
            this.ValidateResult();

            return this._result;
        }

        #endregion

        #region Methods

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResult.Cancel;
            this.Close();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // The title-bar close button means OK only when OK is the sole choice; in every other
            // mode it reports Cancel.
            this._result = this.ButtonType == MessageBoxButton.OK ? MessageBoxResult.OK : MessageBoxResult.Cancel;
            this.Close();
        }

        private void OnDontShowAgainChecked(object sender, RoutedEventArgs e)
        {
            this.IsDontShowAgainChecked = this._dontDisplayAgainCheckBox != null &&
                                          this._dontDisplayAgainCheckBox.IsChecked == true;
        }

        private void OnHeaderMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove throws unless the left button is down, hence the check; this lets the
                // borderless window be moved by its header.
                this.DragMove();
            }
        }

        private void OnMessageBoxWindowPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return always confirms: OK for OK and OKCancel, Yes for YesNo and YesNoCancel,
            // whichever button has focus. Handled stops the key reaching the focused button.
            if (e.Key == Key.Return)
            {
                switch (this.ButtonType)
                {
                    case MessageBoxButton.OK:
                    case MessageBoxButton.OKCancel:
                        this._result = MessageBoxResult.OK;
                        break;
                    case MessageBoxButton.YesNoCancel:
                    case MessageBoxButton.YesNo:
                        this._result = MessageBoxResult.Yes;
                        break;
                }

                e.Handled = true;
                this.Close();
            }
        }

        private void OnMessageBoxWindowUnloaded(object sender, RoutedEventArgs e)
        {
            this.PreviewKeyDown -= this.OnMessageBoxWindowPreviewKeyDown;
            this.Unloaded -= this.OnMessageBoxWindowUnloaded;
        }

        private void OnNoButtonClick(object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResult.No;
            this.Close();
        }

        private void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResult.OK;
            this.Close();
        }

        private void OnYesButtonClick(object sender, RoutedEventArgs e)
        {
            this._result = MessageBoxResult.Yes;
            this.Close();
        }

        /// <summary>
        /// Forces the result into the allowed set for the button type: OK mode always gives OK,
        /// OKCancel falls back to Cancel, YesNo to No, YesNoCancel to Cancel.
        /// </summary>
        private void ValidateResult()
        {
            switch (this.ButtonType)
            {
                case MessageBoxButton.OK:
                    this._result = MessageBoxResult.OK;
                    break;

                case MessageBoxButton.OKCancel:
                    if (this._result != MessageBoxResult.OK && this._result != MessageBoxResult.Cancel)
                    {
                        this._result = MessageBoxResult.Cancel;
                    }

                    break;

                case MessageBoxButton.YesNo:
                    if (this._result != MessageBoxResult.Yes && this._result != MessageBoxResult.No)
                    {
                        this._result = MessageBoxResult.No;
                    }

                    break;

                case MessageBoxButton.YesNoCancel:
                    if (this._result != MessageBoxResult.Yes
                        && this._result != MessageBoxResult.No
                        && this._result != MessageBoxResult.Cancel)
                    {
                        this._result = MessageBoxResult.Cancel;
                    }

                    break;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The result of the user interaction with the message box
        /// </summary>
        private MessageBoxResult _result;

        private CheckBox _dontDisplayAgainCheckBox;

        private const string ImageTypePropertyName = "ImageType";

        private const string ButtonTypePropertyName = "ButtonType";

        private const string CaptionPropertyName = "Caption";

        private const string MessagePropertyName = "Message";

        private const string DefaultResultPropertyName = "DefaultResult";

        private const string IsDontShowAgainVisiblePropertyName = "IsDontShowAgainVisible";
        #endregion Fields
    }
}
