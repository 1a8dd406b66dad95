/*
 * A templated control that frames popup content with a title and a close button, plus an EventArgs
 * type that carries a window. OnApplyTemplate looks up three named template parts. It appends
 * Title to the title TextBlock, hooks the close button to close the assigned Popup, and hands
 * PopupContent to the ContentPresenter. Title and PopupContent are copied into the parts only at
 * that moment. Popup is read when the button is clicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Each part is optional. OnApplyTemplate null-checks every lookup, so a template lacking a
    /// part, or using another type for it, skips that part.
    /// </summary>
    [TemplatePart(Name = PART_CLOSEBUTTON, Type = typeof(Button))]
    [TemplatePart(Name = PART_TITLE, Type = typeof(TextBlock))]
    [TemplatePart(Name = PART_CONTENT, Type = typeof(ContentPresenter))]
    public class SmartPopupControl : Control
    {
        private const string PART_CLOSEBUTTON = "PART_CloseButton";
        private const string PART_TITLE = "PART_Title";
        private const string PART_CONTENT = "PART_Content";

        public SmartPopupControl()
        {
        }

        /// <summary>
        /// None of the three properties has a change callback. A Title or PopupContent set after
        /// the template is applied does not reach the parts until the template is applied again.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
             DependencyProperty.Register("Title", typeof(string),
             typeof(SmartPopupControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty PopupProperty =
             DependencyProperty.Register("Popup", typeof(Popup),
             typeof(SmartPopupControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty PopupContentProperty =
             DependencyProperty.Register("PopupContent", typeof(object),
             typeof(SmartPopupControl), new UIPropertyMetadata(null));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Popup Popup
        {
            get { return (Popup)GetValue(PopupProperty); }
            set { SetValue(PopupProperty, value); }
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        /// <summary>        
        /// When overridden in a derived class, is invoked
        /// whenever application code or internal processes (such as a rebuilding layout pass) 
        /// call System.Windows.Controls.Control.ApplyTemplate. In simplest terms, this means 
        /// the method is called just before a UI element displays in an application. For more information, 
        /// see Remarks.        
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            TextBlock txtPartTitle = Template.FindName(PART_TITLE, this) as TextBlock;
            if (txtPartTitle != null)
            {
                // The title is appended, not assigned. If the template's TextBlock already holds
                // "Info: " and Title is "Log", the result reads "Info: Log". A null Title leaves
                // the text unchanged.
                txtPartTitle.Text += Title;
            }
            
            Button btnPartClose = Template.FindName(PART_CLOSEBUTTON, this) as Button;
            if (btnPartClose != null)
            {
                // The handler is attached to whatever button instance the current template
                // produced.
                btnPartClose.Click += OnCloseButtonClick;
            }

            ContentPresenter contentPart = Template.FindName(PART_CONTENT, this) as ContentPresenter;
            if (contentPart != null)
            {
                // The content is assigned once rather than bound. A later PopupContent change does
                // not update the presenter.
                contentPart.Content = PopupContent;
            }
        }

        /// <summary>
        /// The Close button click action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            // With no Popup assigned, clicking close does nothing. The control does not close or
            // hide itself.
            if (Popup != null)
            {
                Popup.IsOpen = false;
            }
        }
    }
    /// <summary>
    /// Event data that carries a window through a settable property. Window stays null until it is
    /// assigned.
    /// </summary>
    public class SmartpointWindowEventArgs : EventArgs
    {
        private ISmartpointWindow window;
        public SmartpointWindowEventArgs()
        {
        }

        public ISmartpointWindow Window
        {
            get { return this.window; }
            set { this.window = value; }
        }
    }
}
