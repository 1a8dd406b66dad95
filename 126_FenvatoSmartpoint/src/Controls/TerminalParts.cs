using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Controls.Enumerators;

namespace Fenvato.Smartpoint.Controls
{
    /// <summary>
    /// A run of terminal text; <see cref="BoundText"/> is its text as a bindable property.
    /// </summary>
    public class SmartRun : Run
    {
        public static readonly DependencyProperty BoundTextProperty =
            DependencyProperty.Register("BoundText", typeof(string), typeof(SmartRun), new PropertyMetadata(null, OnBoundTextChanged));

        public SmartRun()
        {
        }

        public SmartRun(string text)
            : base(text)
        {
        }

        public SmartRun(string text, TextPointer insertionPosition)
            : base(text, insertionPosition)
        {
        }

        public string BoundText
        {
            get { return (string)this.GetValue(BoundTextProperty); }
            set { this.SetValue(BoundTextProperty, value); }
        }

        private static void OnBoundTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SmartRun)d).SetPaddedText((string)e.NewValue);
        }

        public static readonly DependencyProperty DefaultTextProperty =
            DependencyProperty.Register("DefaultText", typeof(string), typeof(SmartRun), new PropertyMetadata(null, OnDefaultTextChanged));

        private string firstText;

        /// <summary>
        /// Gets or sets the text the run shows after <see cref="FirstText"/> (bindable, as
        /// <see cref="BoundText"/>).
        /// </summary>
        public string DefaultText
        {
            get { return (string)this.GetValue(DefaultTextProperty); }
            set { this.SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the fixed text put in front of <see cref="DefaultText"/>.
        /// </summary>
        public string FirstText
        {
            get { return this.firstText; }
            set { this.firstText = value; this.SetPaddedText(value + this.DefaultText); }
        }

        private static void OnDefaultTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var run = (SmartRun)d;
            run.SetPaddedText(run.firstText + (string)e.NewValue);
        }

        private int padLeft;

        private int padRight;

        private int truncateAt;

        /// <summary>
        /// Gets or sets the length the text is cut to before it is padded; kept when the text
        /// changes. 0 cuts nothing.
        /// </summary>
        public int TruncateAt
        {
            get { return this.truncateAt; }
            set { this.truncateAt = value; this.SetPaddedText(this.Text); }
        }

        /// <summary>
        /// Gets or sets the width the text is right-aligned to with leading spaces (as
        /// <see cref="string.PadLeft(int)"/>); kept when the text changes. 0 pads nothing.
        /// </summary>
        public int PadLeft
        {
            get { return this.padLeft; }
            set { this.padLeft = value; this.SetPaddedText(this.Text); }
        }

        /// <summary>
        /// Gets or sets the width the text is filled to with trailing spaces (as
        /// <see cref="string.PadRight(int)"/>); kept when the text changes. 0 pads nothing.
        /// </summary>
        public int PadRight
        {
            get { return this.padRight; }
            set { this.padRight = value; this.SetPaddedText(this.Text); }
        }

        private void SetPaddedText(string text)
        {
            text = text ?? string.Empty;
            if (this.truncateAt > 0 && text.Length > this.truncateAt)
            {
                text = text.Substring(0, this.truncateAt);
            }

            if (this.padLeft > 0)
            {
                text = text.PadLeft(this.padLeft);
            }

            if (this.padRight > 0)
            {
                text = text.PadRight(this.padRight);
            }

            this.Text = text;
        }
    }

    /// <summary>
    /// A run of terminal text that works as a link (a clickable entry of the screen).
    /// </summary>
    public class SmartRunHyperlink : SmartRunHyperlinkBase
    {
        public static readonly DependencyProperty FocusedProperty =
            DependencyProperty.Register("Focused", typeof(bool), typeof(SmartRunHyperlink), new PropertyMetadata(false, OnFocusedChanged));

        private Brush background;

        public SmartRunHyperlink()
        {
            this.StopWhenTabOnTerminal = true;
        }

        public SmartRunHyperlink(string text, TextPointer insertionPosition)
            : base(text, insertionPosition)
        {
            this.StopWhenTabOnTerminal = true;
        }

        /// <summary>
        /// Gets or sets whether the link is the one the agent moved to with Tab (it is shown
        /// highlighted).
        /// </summary>
        public bool Focused
        {
            get { return (bool)this.GetValue(FocusedProperty); }
            set { this.SetValue(FocusedProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether Tab stops on the link in the terminal.
        /// </summary>
        public bool StopWhenTabOnTerminal { get; set; }

        /// <summary>
        /// Runs the link's command, as a click on it does.
        /// </summary>
        public void ExecutePreviewMouseLeftButtonDownCommand(object sender, MouseButtonEventArgs e)
        {
            object parameter = this.PreviewMouseLeftButtonDownCommandParameter ?? sender;
            if (this.PreviewMouseLeftButtonDownCommand != null && this.PreviewMouseLeftButtonDownCommand.CanExecute(parameter))
            {
                this.PreviewMouseLeftButtonDownCommand.Execute(parameter);
            }
        }

        /// <summary>
        /// Turns the link into plain text (the agent typed over it).
        /// </summary>
        public void DisabledHyperlink()
        {
            this.IsEnabled = false;
            this.Focused = false;
            this.TextDecorations = null;
            this.Cursor = null;
        }

        private static void OnFocusedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var link = (SmartRunHyperlink)d;
            if ((bool)e.NewValue)
            {
                link.background = link.Background;
                link.Background = SystemColors.HighlightBrush;
            }
            else
            {
                link.Background = link.background;
            }
        }
    }

    /// <summary>
    /// A run of the terminal screen the agent can type over (the part after a start of message).
    /// </summary>
    public class SmartRunEditable : SmartRun
    {
        public SmartRunEditable()
        {
        }

        public SmartRunEditable(string text)
            : base(text)
        {
        }
    }

    /// <summary>
    /// A link of the terminal screen the agent can type over.
    /// </summary>
    public class SmartRunHyperlinkEditable : SmartRunHyperlink
    {
        public SmartRunHyperlinkEditable()
        {
        }

        public SmartRunHyperlinkEditable(string text, TextPointer insertionPosition)
            : base(text, insertionPosition)
        {
        }
    }

    /// <summary>
    /// A span of the terminal screen.
    /// </summary>
    public class SmartSpan : Span
    {
        public SmartSpan()
        {
        }

        public SmartSpan(Inline childInline)
            : base(childInline)
        {
        }
    }

    /// <summary>
    /// The area under the terminal screen that shows the dialogs of the program and its plug-ins.
    /// </summary>
    public class SmartDialogPanel : ContentControl
    {
    }

    /// <summary>
    /// The search button of the terminal's bottom toolbar.
    /// </summary>
    public class TerminalSearchExpanderControl : TerminalExpanderControl
    {
        public TerminalSearchExpanderControl()
        {
            this.Checked += (s, e) => this.RaiseEvent(new RoutedEventArgs(ExpandedEvent, this));
            this.Unchecked += (s, e) => this.RaiseEvent(new RoutedEventArgs(CollapsedEvent, this));
        }

        public static readonly RoutedEvent ExpandedEvent =
            EventManager.RegisterRoutedEvent("Expanded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TerminalSearchExpanderControl));

        public static readonly RoutedEvent CollapsedEvent =
            EventManager.RegisterRoutedEvent("Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TerminalSearchExpanderControl));

        /// <summary>
        /// Raised when the search area opens.
        /// </summary>
        public event RoutedEventHandler Expanded
        {
            add { this.AddHandler(ExpandedEvent, value); }
            remove { this.RemoveHandler(ExpandedEvent, value); }
        }

        /// <summary>
        /// Raised when the search area closes.
        /// </summary>
        public event RoutedEventHandler Collapsed
        {
            add { this.AddHandler(CollapsedEvent, value); }
            remove { this.RemoveHandler(CollapsedEvent, value); }
        }

        /// <summary>
        /// Gets or sets whether the search area is open.
        /// </summary>
        public bool IsExpanded
        {
            get { return this.IsChecked == true; }
            set { this.IsChecked = value; }
        }
    }

    /// <summary>
    /// The warning button of the terminal toolbar (shown after an unsupported entry).
    /// </summary>
    public class TerminalWarningButton : SmartTerminalToolbarButton
    {
    }

    /// <summary>
    /// The grid that lays out the terminals of a terminal window.
    /// </summary>
    public class SmartTerminalGridControl : Grid
    {
        /// <summary>
        /// Gets or sets the terminal in the upper left cell.
        /// </summary>
        public FrameworkElement LeftTopTEControl { get; set; }

        /// <summary>
        /// Gets or sets the terminal in the upper right cell.
        /// </summary>
        public FrameworkElement RightTopTEControl { get; set; }

        /// <summary>
        /// Gets or sets the menu shown above the grid.
        /// </summary>
        public SmartTerminalMenu TopMenuControl { get; set; }
    }

    /// <summary>
    /// Text typed while an entry is being sent, kept to be put on the screen when it is done.
    /// </summary>
    public class BufferedTerminalEntry
    {
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets whether the text was ended with Return (so it is sent after insertion).
        /// </summary>
        public bool TransmitAfterInsertion { get; set; }
    }

    /// <summary>
    /// An invisible window that catches the keys typed while an entry is being sent.
    /// </summary>
    public class TypeAheadHiddenWindow : Window
    {
        public TypeAheadHiddenWindow()
        {
            this.WindowStyle = WindowStyle.None;
            this.ShowInTaskbar = false;
            this.Width = 1;
            this.Height = 1;
            this.Left = -10000;
            this.Top = -10000;
            this.BufferTextBox = new TextBox();
            this.Content = this.BufferTextBox;
        }

        /// <summary>
        /// Gets the box the typed-ahead keys go into.
        /// </summary>
        public TextBox BufferTextBox { get; private set; }
    }

    /// <summary>
    /// The debug window (#DEBUG): the lines the program writes with DebugWrite.
    /// </summary>
    public class DebugWindow : Window
    {
        private readonly TextBox log;

        public DebugWindow()
        {
            this.Title = "Smartpoint debug";
            this.Width = 600;
            this.Height = 400;
            this.log = new TextBox
            {
                IsReadOnly = true,
                TextWrapping = TextWrapping.NoWrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                FontFamily = new System.Windows.Media.FontFamily("Courier New")
            };
            this.Content = this.log;
        }

        /// <summary>
        /// Adds a line to the window.
        /// </summary>
        public void WriteLine(string message)
        {
            this.log.AppendText(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
            this.log.ScrollToEnd();
        }
    }
}

namespace Fenvato.Smartpoint
{
    using System.Windows.Controls;
    using System.Windows.Documents;

    /// <summary>
    /// The terminal screen: a rich text box holding the host's screens.
    /// </summary>
    public class SmartRichTextBox : RichTextBox
    {
        public SmartRichTextBox()
        {
        }

        public SmartRichTextBox(FlowDocument document)
            : base(document)
        {
        }
    }
}
