using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Fenvato.Smartpoint.Helpers;

namespace Fenvato.Smartpoint
{
    /// <summary>
    /// Each PART_ name below must exist in the control template with the matching control type, or
    /// OnApplyTemplate throws when the template is applied.
    /// </summary>
    [TemplatePart(Name = MinimizeButtonTemplateName, Type = typeof(SkinableWindow))]
    [TemplatePart(Name = MaximizeButtonTemplateName, Type = typeof(SkinableWindow))]
    [TemplatePart(Name = CloseButtonTemplateName, Type = typeof(SkinableWindow))]
    [TemplatePart(Name = TopWindowBarTemplateName, Type = typeof(SkinableWindow))]
    public class SkinableWindow : Window
    {
        #region consts

        /// <summary>
        /// These names are matched against x:Name in the control template, so renaming one requires
        /// renaming it in the template as well.
        /// </summary>
        private const string MinimizeButtonTemplateName = "PART_MinimizeButton";
        private const string MaximizeButtonTemplateName = "PART_MaximizeButton";
        private const string CloseButtonTemplateName = "PART_CloseButton";
        private const string TopWindowBarTemplateName = "PART_TopWindowBar";

        #endregion

        #region  DependencyProperty's

        /// <summary>   Flags either if minimize button should be visible or not. </summary>
        public static readonly DependencyProperty AllowsMinimizeProperty;

        /// <summary>
        /// Flags either if maximize button should be visible or not.
        /// </summary>
        public static readonly DependencyProperty AllowsMaximizeProperty;

        #endregion

        #region Private members

        private ToggleButton _minimizeButton;
        private ToggleButton _maximizeButton;
        private Button _closeButton;
        private UIElement _topWindowBar;

        #endregion

        #region CTOR

        /// <summary>
        /// Static CTOR. 
        /// </summary>
        static SkinableWindow()
        {
            // Registered once per type in the static constructor; the default style is looked up
            // by this type key, so a derived window without its own style key override picks up
            // this style.
            Type @this = typeof(SkinableWindow);

            //override the default DependecyProperty value 
            DefaultStyleKeyProperty.OverrideMetadata(@this,
                                                     new FrameworkPropertyMetadata(@this));

            //register with a new default value
            AllowsMinimizeProperty = DependencyProperty.Register("AllowsMinimize",
                typeof(bool), @this, new FrameworkPropertyMetadata(true));

            //register with a new default value
            AllowsMaximizeProperty = DependencyProperty.Register("AllowsMaximize",
                typeof(bool), @this, new FrameworkPropertyMetadata(true));
        }

        /// <summary>
        /// Public CTOR. 
        /// </summary>
        public SkinableWindow()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Defaults to true; when false the minimize button still exists in the template but its
        /// click does nothing.
        /// </summary>
        public bool AllowsMinimize
        {
            get { return (bool)GetValue(AllowsMinimizeProperty); }
            set { SetValue(AllowsMinimizeProperty, value); }
        }

        /// <summary>
        /// Defaults to true; gates both the maximize button and the double-click on the top bar.
        /// </summary>
        public bool AllowsMaximize
        {
            get { return (bool)GetValue(AllowsMaximizeProperty); }
            set { SetValue(AllowsMaximizeProperty, value); }
        }

        #endregion

        #region Overrides 

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout pass) call ApplyTemplate.
        /// In simplest terms, this means the method is called just before a UI element displays in an application.
        /// For more information, see Remarks
        /// </summary>
        /// <remarks/>
        public override void OnApplyTemplate()
        {
            // The base template must be applied first, otherwise GetTemplateChild finds nothing
            // and every check below throws.
            base.OnApplyTemplate();

            //get the minimize button
            _minimizeButton = GetTemplateChild(MinimizeButtonTemplateName) as ToggleButton;

            if (_minimizeButton == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Can not find close button with name {0} in applied template",
                        MinimizeButtonTemplateName));
            }

            // Handlers are attached on each template application, so a re-applied template on the
            // same window attaches another set of handlers.
            _minimizeButton.Click += (c, d) =>
            {
                if (AllowsMinimize)
                {
                    WindowState = WindowState.Minimized;
                }
            };

            //get the maximize button
            _maximizeButton = GetTemplateChild(MaximizeButtonTemplateName) as ToggleButton;

            if (_maximizeButton == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Can not find close button with name {0} in applied template",
                        MaximizeButtonTemplateName));
            }

            // subscribe to the event manually
            _maximizeButton.Click += (c, d) =>
            {
                // When maximizing is disallowed the click leaves the window state unchanged, even
                // if the window is currently maximized.
                if (AllowsMaximize)
                {
                    //restore window state and maximized button state
                    if (WindowState == WindowState.Maximized)
                    {
                        WindowState = WindowState.Normal;
                    }
                    else
                    {
                        //maximize window and set maximized button state
                        WindowState = WindowState.Maximized;
                    }
                }
            };

            //get the close button
            _closeButton = GetTemplateChild(CloseButtonTemplateName) as Button;

            if (_closeButton == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Can not find close button with name {0} in applied template",
                        CloseButtonTemplateName));
            }

            _closeButton.Click += (c, d) =>
            {

                Close();
            };

            //get top window bar
            _topWindowBar = GetTemplateChild(TopWindowBarTemplateName) as UIElement;

            if (_topWindowBar == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        CultureInfo.CurrentCulture,
                        "Can not find close button with name {0} in applied template",
                        TopWindowBarTemplateName));
            }

            // subscribe to the event manually
            _topWindowBar.MouseLeftButtonDown += (c, d) =>
            {
                // DragMove throws InvalidOperationException if the left button is no longer down
                // when it runs; the check and the catch cover a release between event and call.
                try
                {
                    if (Mouse.LeftButton == MouseButtonState.Pressed)
                    {
                        this.DragMove();
                    }

                }
             catch (System.InvalidOperationException ex)
                {
                    Tracing.LogWarning("The left mouse button was released while the window was moving. On SkinableWindow.xaml.cs " + ex.ToString());
                }
            };

            // intended to maximize correct window from being inside its dreaded minimized state without needing to use a system menu command
            _topWindowBar.MouseDown += delegate(object sender, MouseButtonEventArgs e)
            {
                // ClickCount of 2 means a double-click; the first click of it also reaches the
                // MouseLeftButtonDown handler and starts a drag.
                if (AllowsMaximize && e.ClickCount == 2)
                {
                    this.WindowState = (this.WindowState == WindowState.Maximized) ?
                        WindowState.Normal : WindowState.Maximized;
                }
            };

        }

        #endregion
    }
}
