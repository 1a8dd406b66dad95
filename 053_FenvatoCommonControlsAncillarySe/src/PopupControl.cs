using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Fenvato.Common.Controls.AncillaryServices
{
    /// <summary>
    /// Represents a custom control that is used for popup display.
    /// <para/>
    /// This popup can be of any custom UI that has been shown with the help of <see cref="System.Windows.Controls.Primitives.Popup"/> control.
    /// </summary>
    [TemplatePart(Name = PartTitle, Type = typeof(TextBlock))]
    [TemplatePart(Name = PartCloseButtonName, Type = typeof(Button))]
    [TemplatePart(Name = PartContent, Type = typeof(ContentPresenter))]
    public class PopupControl : Control
    {
        #region Constant Variables

        internal const string PartTitle = "PART_Title";
        internal const string PartCloseButtonName = "PART_CloseButton";
        internal const string PartContent = "PART_Content";

        #endregion
        #region Dependency Properties

        /// <summary>
        /// Represents the title dependency property
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof (string),
                                                                                              typeof (PopupControl),
                                                                                              new UIPropertyMetadata(null));
        /// <summary>
        /// Represents the popup dependency property
        /// </summary>
        public static readonly DependencyProperty PopupProperty = DependencyProperty.Register("Popup", typeof(Popup),
                                                                                              typeof(PopupControl),
                                                                                              new UIPropertyMetadata(null));

        /// <summary>
        /// Represents the content dependency property
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object),
                                                                                              typeof(PopupControl),
                                                                                              new UIPropertyMetadata(null, OnContentChanged));

        #endregion
        #region Public Variables

        internal ContentPresenter ContentPresenter { get; private set; }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the title of the popup
        /// </summary>
        public string Title
        {
            get { return (string) GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the popup
        /// </summary>
        public Popup Popup
        {
            get { return (Popup) GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content to be shown in the popup
        /// </summary>
        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Called when ApplyTemplate is called
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each template part is optional; a template lacking one simply skips that step.
            var titleBlock = Template.FindName(PartTitle, this) as TextBlock;
            if (titleBlock != null)
            {
                // Appends rather than replaces, so any text set in the template stays in front of
                // Title, and applying the template twice appends the title again.
                titleBlock.Text += Title;
            }

            var closeButton = Template.FindName(PartCloseButtonName, this) as Button;
            if (closeButton != null)
            {
                // A fresh handler is added each time the template is applied, so reapplying the
                // same template instance adds another subscription.
                closeButton.Click += OnCloseButtonClick;
            }

            ContentPresenter = Template.FindName(PartContent, this) as ContentPresenter;
            if (ContentPresenter != null)
            {
                // Content set before the template existed is pushed here, since OnContentChanged
                // could not reach the presenter then.
                ContentPresenter.Content = Content;
            }
        }

        #endregion

        #region Event Handler

        private static void OnContentChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var popupControl = dependencyObject as PopupControl;
            // Before the template is applied there is no presenter; the value is picked up in
            // OnApplyTemplate instead.
            if (popupControl == null || popupControl.ContentPresenter == null) return;

            popupControl.ContentPresenter.Content = e.NewValue;
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            if (Popup != null)
            {
                // Closing relies on the Popup property being set by the host; without it the
                // button does nothing.
                Popup.IsOpen = false;
            }
        }

        #endregion
    }
}
