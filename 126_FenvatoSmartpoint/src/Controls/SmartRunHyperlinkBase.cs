namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;

    using Fenvato.Smartpoint.Helpers.UI;

    /// <summary>
    /// SmartRunHyperlinkBase
    /// </summary>
    public class SmartRunHyperlinkBase : SmartRun
    {
        /// <summary>
        /// Identifies the Visible dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible",
            typeof(bool),
            typeof(SmartRunHyperlinkBase),
            new PropertyMetadata(true, VisibleChangedCallback));

        /// <summary>
        /// Identifies the PreviewMouseLeftButtonDownCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty PreviewMouseLeftButtonDownCommandProperty
            = DependencyProperty.Register("PreviewMouseLeftButtonDownCommand", typeof(ICommand), typeof(SmartRunHyperlinkBase), new PropertyMetadata(null, null));

        /// <summary>
        /// Identifies the PreviewMouseLeftButtonDownCommandParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty PreviewMouseLeftButtonDownCommandParameterProperty
            = DependencyProperty.Register("PreviewMouseLeftButtonDownCommandParameter", typeof(object), typeof(SmartRunHyperlinkBase), new PropertyMetadata(null, null));

        /// <summary>
        /// Identifies the PreviewMouseLeftButtonUpCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty PreviewMouseLeftButtonUpCommandProperty
            = DependencyProperty.Register("PreviewMouseLeftButtonUpCommand", typeof(ICommand), typeof(SmartRunHyperlinkBase), new PropertyMetadata(null, null));

        /// <summary>
        /// Identifies the NavigateUri dependency property.
        /// </summary>
        public static readonly DependencyProperty NavigateUriProperty
            = DependencyProperty.Register("NavigateUri", typeof(System.Uri), typeof(SmartRunHyperlinkBase), new PropertyMetadata(null, null));

        /// <summary>
        /// The font size to restore when the run becomes visible again.
        /// </summary>
        private double previousFontSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRunHyperlinkBase"/> class.
        /// </summary>
        public SmartRunHyperlinkBase()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartRunHyperlinkBase"/> class.
        /// </summary>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="insertPosition">
        /// The insert position.
        /// </param>
        public SmartRunHyperlinkBase(string text, TextPointer insertPosition) : base(text, insertPosition)
        {
            this.Initialize();
        }

        /// <summary>
        /// Gets or sets the preview mouse left button down command.
        /// </summary>
        /// <value>
        /// The preview mouse left button down command.
        /// </value>
        public ICommand PreviewMouseLeftButtonDownCommand
        {
            get { return (ICommand)this.GetValue(PreviewMouseLeftButtonDownCommandProperty); }
            set { this.SetValue(PreviewMouseLeftButtonDownCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the preview mouse left button down command parameter.
        /// </summary>
        /// <value>
        /// The preview mouse left button down command parameter.
        /// </value>
        public object PreviewMouseLeftButtonDownCommandParameter
        {
            get { return this.GetValue(PreviewMouseLeftButtonDownCommandParameterProperty); }
            set { this.SetValue(PreviewMouseLeftButtonDownCommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the preview mouse left button up command.
        /// </summary>
        /// <value>
        /// The preview mouse left button up command.
        /// </value>
        public ICommand PreviewMouseLeftButtonUpCommand
        {
            get { return (ICommand)this.GetValue(PreviewMouseLeftButtonUpCommandProperty); }
            set { this.SetValue(PreviewMouseLeftButtonUpCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [visible]; otherwise, <c>false</c>.
        /// </value>
        public bool Visible
        {
            get { return (bool)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the navigate URI.
        /// </summary>
        /// <value>
        /// The navigate URI.
        /// </value>
        public Uri NavigateUri
        {
            get { return (Uri)GetValue(NavigateUriProperty); }
            set { SetValue(NavigateUriProperty, value); }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            this.PreviewMouseLeftButtonDown += this.SmartRunHyperlinkBase_PreviewMouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp += this.SmartRunHyperlinkBase_PreviewMouseLeftButtonUp;
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the SmartRunHyperlinkBase control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void SmartRunHyperlinkBase_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The command does not run when the click comes from
            // HyperlinkHandlerHelper.ProcessHyperlinks, found by searching the current stack trace
            // text, so it is not executed twice on that path.
            if (this.PreviewMouseLeftButtonDownCommand != null &&
                !Environment.StackTrace.Contains("Smartpoint.Helpers.UI.HyperlinkHandlerHelper.ProcessHyperlinks"))
            {
                // May be null; both buffer helpers then do nothing and only the command runs.
                var teControl = UIHelper.Instance.CurrentTEControl;

                // Temporarily enable terminal buffer
                this.EnableTerminalBuffer(teControl);

                // Falls back to the clicked element when no parameter is bound.
                var parameter = this.PreviewMouseLeftButtonDownCommandParameter ?? sender;
                // The terminal buffer is enabled before the command and finalized after it. If the
                // command throws, FinalizeBuffer is not called.
                this.PreviewMouseLeftButtonDownCommand.Execute(parameter);

                // Finalize terminal buffer
                this.FinalizeTerminalBuffer(teControl);
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp event of the SmartRunHyperlinkBase control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void SmartRunHyperlinkBase_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.PreviewMouseLeftButtonUpCommand != null)
            {
                // Unlike the down command, this one always gets a null parameter.
                this.PreviewMouseLeftButtonUpCommand.Execute(null);
            }
        }

        /// <summary>
        /// Visibles the changed callback.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void VisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var sender = d as SmartRunHyperlinkBase;
            if (sender != null)
            {
                var newValue = (bool)e.NewValue;
                if (newValue)
                {
                    // Restores the size only if one was saved, so showing a run that was never
                    // hidden keeps its current size.
                    if (sender.previousFontSize > 0)
                    {
                        sender.FontSize = sender.previousFontSize;
                    }
                }
                else
                {
                    // A Run cannot be collapsed, so it is hidden by shrinking the font to 0.004
                    // and remembering the old size. Hiding twice would save 0.004 as the size to
                    // restore.
                    sender.previousFontSize = sender.FontSize;
                    sender.FontSize = 0.004;
                }
            }
        }

        /// <summary>
        /// Enables the terminal buffer.
        /// </summary>
        /// <param name="teControl">The te control.</param>
        private void EnableTerminalBuffer(TEControl teControl)
        {
            if (teControl != null) teControl.EnableTerminalBuffer();
        }

        /// <summary>
        /// Finalizes the terminal buffer.
        /// </summary>
        /// <param name="teControl">The te control.</param>
        private void FinalizeTerminalBuffer(TEControl teControl)
        {
            if (teControl != null) teControl.FinalizeBuffer();
        }
    }
}
