/*
 * A WPF terminal control that pairs a terminal window with a list of command templates, each with
 * a parameters box and a prefix box. It hides the native caret of the focused box and draws its
 * own Caret rectangle over it, coloured by insert or overtype mode, moving it on focus, selection
 * and scroll changes. ProcessKey routes Up and Tab between the terminal window and the templates,
 * and Return in a template raises command or prefix events. Template text is rewritten through the
 * key processor's symbol map, so InitKeyProcessor must be called before any template text changes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Controls.Controls.Terminal.KeyProcessing;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Models.Terminal.AbstractCommands;
using Fenvato.Controls.Models.Terminal.Commands1GV;
using Fenvato.Controls.Views;
using Fenvato.Core.Tracking;
using static Fenvato.Tracking.Telemetry;
using CommandEventArgs = Fenvato.Controls.Models.Terminal.CommandEventArgs;
using CommandPrefixEventArgs = Fenvato.Controls.Models.Terminal.CommandPrefixEventArgs;

namespace Fenvato.Controls.Controls.Terminal
{
    public partial class Terminal : ITerminal
    {
        /// <summary>
        /// Caret fill colours: red for insert mode, orange for overtype; the OvertypeMode setter
        /// picks one.
        /// </summary>
        private static readonly Brush InsertModeBrush = Brushes.Red;
        private static readonly Brush OvertypeModeBrush = (Brush) new BrushConverter().ConvertFromString("#F39A26");

        private bool overtypeMode;
        /// <summary>
        /// Set by InitKeyProcessor; ConvertCrypticSymbols reads its CrypticCommandsMap without a
        /// null check on the processor itself.
        /// </summary>
        private ITerminalKeyProcessor keyProcessor;
        /// <summary>
        /// Visibility last requested through SetCaretVisibility; MoveCaret restores it after hiding
        /// the caret while it lies outside its box.
        /// </summary>
        private Visibility caretVisibility = Visibility.Visible;

        public Terminal()
        {
            InitializeComponent();
            // Goes through the property rather than the field so the Caret gets the overtype
            // colour at once; it must follow InitializeComponent, which creates Caret.
            OvertypeMode = true;
        }

        public event EventHandler<CommandEventArgs> TemplatesCommandEntered;
        public event EventHandler<CommandPrefixEventArgs> TemplatesPrefixEntered;
        public event EventHandler<CommandEventArgs> TemplatesTextChanged;
        public event EventHandler<CommandEventArgs> TemplatesPrefixTextChanged;
        public event EventHandler<TextEventArgs> LineEntered;
        public event TextChangedEventHandler TextChanged;
        /// <summary>
        /// The box the drawn caret was last placed over by MoveCaret; FocusTerminalWindow and
        /// ProcessUpKey read it to know where the user is typing.
        /// </summary>
        public TextBoxBase TextBoxWithCaret { get; set; }

        public bool OvertypeMode
        {
            get { return overtypeMode; }
            set
            {
                overtypeMode = value;
                // Only recolours the caret; each box's own overtype mode is switched by
                // SetOvertypeMode on focus or on the toggle command.
                Caret.Fill = value ? OvertypeModeBrush : InsertModeBrush;
            }
        }

        /// <summary>
        /// True only when focus is inside the templates list, the list has items, and the
        /// parameters box of the last item holds keyboard focus; Tab handling uses it to wrap from
        /// the last template back to the terminal window.
        /// </summary>
        public bool IsLastCommandElementFocused
        {
            get
            {
                var commandControl = CommandTemplates;
                if (commandControl.IsKeyboardFocusWithin && commandControl.HasItems)
                {
                    // An ungenerated container gives null here, so GetParametersTextBox returns
                    // null and the result falls back to false.
                    var contentPresenter = commandControl.ItemContainerGenerator.ContainerFromIndex(
                        commandControl.Items.Count - 1) as ContentPresenter;

                    return GetParametersTextBox(contentPresenter)?.IsKeyboardFocused ?? false;
                }
                return false;
            }
        }

        public string Text
        {
            get { return TerminalWindow.TrimmedText; }
        }

        public void InitKeyProcessor(ITerminalKeyProcessor p)
        {
            // The null-conditional skips the hand-off when the terminal window does not exist yet.
            keyProcessor = p;
            TerminalWindow?.InitKeyProcessor(p);
        }

        public void DisplayMessage(string message)
        {
            TerminalWindow.DisplayMessage(message);
        }
        
        public void DisplayCustomTagMessage(Paragraphs.ParagraphBase paragraph)
        {
            TerminalWindow.DisplayCustomTagMessage(paragraph);
        }

        public void InsertEnteredLine(string text, bool isCommand = false, bool raiseEnteredEvent = true)
        {
            // isCommand is not passed on; it only decides whether the terminal window gets focus
            // afterwards.
            TerminalWindow.InsertEnteredLine(text, false, raiseEnteredEvent);
            if (isCommand)
                TerminalWindow.Focus();
        }

        public void ReplaceLastCommand(string originalText, string newText)
        {
            TerminalWindow.ReplaceLastCommand(newText);
        }

        public string GetCurrentLineCommand() => TerminalWindow.GetCurrentLineCommand();

        public void ScrollTerminalToEnd()
        {
            TerminalWindow.ScrollTerminalToEnd();
        }

        /// <summary>
        /// Focuses the last template's parameters box and puts its caret after the last character;
        /// it expects at least one generated template item.
        /// </summary>
        public void SetFocusToTheTemplateEnd()
        {
            var commandControl = CommandTemplates;
            var contentPresenter = commandControl.ItemContainerGenerator.ContainerFromIndex(
                commandControl.Items.Count - 1) as ContentPresenter;

            var template = GetParametersTextBox(contentPresenter);
            template.Focus();
            template.CaretIndex = template.Text.Length;

            Keyboard.Focus(template);
        }

        public void RemoveLastEmptyLine()
        {
            TerminalWindow.RemoveLastEmptyLine();
        }

        public void SetCaretVisibility(bool visible)
        {
            // A null sender makes SetCaretVisibility place the caret over the terminal window.
            SetCaretVisibility(null, visible);
        }

        public void FocusTerminalWindow()
        {
            FocusTerminalWindow(false);
        }

        public void ProcessKey(KeyEventArgs e)
        {
            // Focus is recorded before any handling so a later step can tell whether focus moved
            // into the terminal window during this call.
            var terminalWindowIsKeyboardFocused = TerminalWindow.IsKeyboardFocused;

            if (e.Key == Key.Up && ProcessUpKey())
            {
                e.Handled = true;
                return;
            }

            // Non-Tab keys also pass here: if focus is outside the control, the terminal window is
            // focused and false is returned, so the key stays unhandled.
            if (FocusTerminalWindow(e.Key == Key.Tab, (e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0))
            {
                e.Handled = true;
            }

            // Replays the key into the terminal window when it only just got focus, so the
            // keystroke is not lost; for example, typing a letter with focus outside the control
            // moves focus in and the letter still arrives.
            if (TerminalWindow.IsKeyboardFocused && !terminalWindowIsKeyboardFocused)
            {
                TerminalWindow.Focus();
                TerminalWindow.OnTerminalPreviewKeyDown(e);
            }

            // Keeps the terminal output scrolled to the bottom while the user works in the
            // templates.
            if (CommandTemplates.IsKeyboardFocusWithin)
                TerminalWindow.ScrollToEnd();
        }

        public void SelectionChanged(object sender, RoutedEventArgs e) {
            var textBox = sender as TextBox;
            if (textBox != null) {
                var lineIndex = textBox.GetLineIndexFromCharacterIndex(textBox.CaretIndex);

                if (lineIndex > textBox.GetLastVisibleLineIndex() || lineIndex < textBox.GetFirstVisibleLineIndex()) {
                    textBox.ScrollToLine(lineIndex);
                }

                this.MoveCaret(textBox);
            } else {
                var richTextBox = sender as RichTextBox;
                // For the rich text box the caret move is run inside a tracked GUI dependency
                // call.
                if (richTextBox != null)
                    Tracker.TrackDependency(
                        TrackingDependencyTypes.GUI.ToString(),
                        "GUI: Move Terminal RichTextBox Caret", 
                        () => this.MoveCaret(richTextBox));
            }
        }

        /// <summary>
        /// Scrolling moves text under the drawn caret, so it is redrawn; other sender types are
        /// ignored.
        /// </summary>
        public void OnScrollChanged(object sender, ScrollChangedEventArgs e) {
            if (sender is TextBox) {
                this.MoveCaret(sender as TextBox);
            } else if (sender is RichTextBox) {
                this.MoveCaret(sender as RichTextBox);
            }
        }

        public void OnTerminalWindowTabPressed(object sender, TextEventArgs e) => this.CommandTemplates.Focus();

        public void OnTerminalWindowTextChanged(object sender, TextChangedEventArgs e)
        {
            TextChanged?.Invoke(this, e);
        }

        public void OnTerminalWindowLineEntered(object sender, TextEventArgs e)
        {
            LineEntered?.Invoke(this, e);
        }

        /// <summary>
        /// The native caret is made transparent so only the drawn Caret shows, and the box's
        /// overtype mode is synced with the control's.
        /// </summary>
        public void TextBoxGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetCaretVisibility(sender, true);
            var textBox = sender as TextBoxBase;
            if (textBox != null)
            {
                textBox.CaretBrush = Brushes.Transparent;
                textBox.SetOvertypeMode(OvertypeMode);
            }
        }

        public void TextBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Focus moving between the control's own boxes keeps the caret visible; only focus
            // leaving the control hides it.
            if (!IsKeyboardFocusWithin)
                SetCaretVisibility(sender, false);
        }

        public void OnOvertypeModeChanged(object sender, ExecutedRoutedEventArgs e)
        {
            // The toggle flips the control's mode; only a TextBoxBase sender is switched now,
            // other boxes pick the mode up on their next focus.
            OvertypeMode = !OvertypeMode;

            if (sender is TextBoxBase)
            {
                (sender as TextBoxBase).SetOvertypeMode(OvertypeMode);
            }
        }

        public void OnTemplatesParametersPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            var terminalCommand = textBox?.DataContext as ITerminalCommand;

            if (terminalCommand != null && e.Key == Key.Return)
            {
                // Return cuts the text after the caret: with "ABCDEF" and the caret at 3,
                // Parameters becomes "ABC"; with the caret at the end, Parameters is not assigned
                // here.
                if (textBox.CaretIndex < textBox.Text.Length)
                    terminalCommand.Parameters = textBox.Text.Remove(textBox.CaretIndex);

                if (terminalCommand.AllowPrefix)
                {
                    // The prefix box is found in the same template item as the parameters box,
                    // through the shared data item.
                    var prefixTextBox = GetPrefixTextBox(
                        CommandTemplates.ItemContainerGenerator.ContainerFromItem(textBox.DataContext)
                            as ContentPresenter);
                    // A non-blank prefix takes the prefix path instead, so the command-entered
                    // event is not raised for that Return.
                    if (!string.IsNullOrWhiteSpace(prefixTextBox.Text))
                    {
                        ProcessCommandWithPrefix(prefixTextBox);
                        e.Handled = true;
                        return;
                    }
                }

                FireTemplatesCommandEntered(terminalCommand);
                e.Handled = true;
            }
        }

        public void OnTemplatesPrefixPreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null && e.Key == Key.Return)
            {
                // Return in a prefix box raises the prefix event and clears the box.
                ProcessCommandWithPrefix(textBox);
                e.Handled = true;
            }
        }

        public void OnTemplatesPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;
            var terminalCommand = textBox?.DataContext as ITerminalCommand;

            // Only commands that require an integer parameter filter input; everything else is
            // typed normally.
            if (terminalCommand == null || !terminalCommand.RequireIntegerParameter)
                return;

            int number;
            // Input that does not parse as an int, such as a letter or a lone minus sign, is
            // swallowed.
            if (!int.TryParse(e.Text, out number))
            {
                e.Handled = true;
                return;
            }

            // With overtype on and the box full, the character under the caret is replaced by
            // hand: MaxLength 4, text "1234", caret 1, typing 9 gives "1934" with the caret at 2.
            if (textBox.GetOvertypeMode() && textBox.Text.Length == textBox.MaxLength &&
                textBox.CaretIndex < textBox.Text.Length)
            {
                var idx = textBox.CaretIndex;
                textBox.Text = textBox.Text.Remove(textBox.CaretIndex, 1).Insert(idx, e.Text);
                textBox.CaretIndex = ++idx;
                e.Handled = true;
            }
        }

        public void PasteTemplateParametersFromClipboard(object sender, RoutedEventArgs e)
        {
            // Clipboard text is trimmed and upper-cased; non-text clipboard content gives null,
            // which the check then rejects for integer or read-only commands.
            var data = (Clipboard.GetData(DataFormats.Text) as string)?.Trim().ToUpperInvariant();

            var terminalCommand = ((FrameworkElement) sender)?.DataContext as ITerminalCommand;

            var commandParams = GetParametersTextBox(
                CommandTemplates.ItemContainerGenerator.ContainerFromItem(terminalCommand) as ContentPresenter);

            if (commandParams == null || !IsClipboardDataSatisfy(terminalCommand, commandParams, data))
                return;

            // The paste is appended to the end of the box, not at the caret, and the caret is
            // moved to the end.
            commandParams.Text += data;
            commandParams.CaretIndex = commandParams.Text.Length;
            commandParams.Focus();
        }

        public void OnTerminalWindowIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FocusTerminalWindow();
        }

        public void OnTemplatesTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            var textBox = sender as TextBox;
            var terminalCommand = textBox?.DataContext as ITerminalCommand;
            if (terminalCommand == null)
                return;

            // Assigning Text resets the caret, so the old index is saved and restored around the
            // symbol conversion.
            var cursorPosition = textBox.CaretIndex;
            textBox.Text = this.ConvertCrypticSymbols(textBox.Text);
            textBox.CaretIndex = cursorPosition;

            // Subscribers receive the command only after its box text has been converted.
            TemplatesTextChanged?.Invoke(this, new CommandEventArgs(terminalCommand));
        }

        public void OnTemplatesPrefixTextChanged(object sender, TextChangedEventArgs textChangedEventArgs)
        {
            var textBox = sender as TextBox;
            var terminalCommand = textBox?.DataContext as ITerminalCommand;
            if (terminalCommand == null)
                return;

            // Same conversion as for the parameters box, but it raises the prefix text-changed
            // event.
            var cursorPosition = textBox.CaretIndex;
            textBox.Text = this.ConvertCrypticSymbols(textBox.Text);
            textBox.CaretIndex = cursorPosition;

            this.TemplatesPrefixTextChanged?.Invoke(this, new CommandEventArgs(terminalCommand));
        }

        public void ClearTerminalWindow()
        {
            // Asks the window not to raise text-changed for this clear; nothing happens when the
            // window is absent.
            TerminalWindow?.Clear(raiseTextChanged: false);
        }

        /// <summary>
        /// Caret height is the font's line spacing rounded up: size 14 with spacing 1.2 gives 16.8,
        /// so 17.
        /// </summary>
        private static double GetDefaultCaretHeight(TextBoxBase textBox)
            => Math.Ceiling(textBox.FontSize * textBox.FontFamily.LineSpacing);

        /// <summary>
        /// Width of an "H" in the box's font at the current DPI, used when the caret rectangle
        /// would otherwise have zero width.
        /// </summary>
        private double GetDefaultCaretWidth(TextBoxBase textBox)
        {
            var pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;
            return new FormattedText(
                    "H",
                    System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    new Typeface(
                        textBox.FontFamily, textBox.FontStyle, textBox.FontWeight, textBox.FontStretch),
                    textBox.FontSize, textBox.Foreground, pixelsPerDip).Width;
        }

        /// <summary>
        /// Returns whether the key counts as handled. Tab from the terminal window moves into the
        /// templates (first element, or last with Shift); Tab elsewhere lifts the height cap and
        /// wraps forward from the last template to the terminal window; any other key focuses the
        /// terminal window only when focus is outside the control.
        /// </summary>
        private bool FocusTerminalWindow(bool tabPressed, bool isBackward = false)
        {
            // TextBoxWithCaret also counts the terminal window as the source when the caret was
            // last drawn there, even if it lacks keyboard focus.
            if (tabPressed && (TerminalWindow.IsKeyboardFocused || Equals(TextBoxWithCaret, TerminalWindow)))
                return CommandTemplates.MoveFocus(
                    isBackward ? new TraversalRequest(FocusNavigationDirection.Last) :
                        new TraversalRequest(FocusNavigationDirection.First));

            if (tabPressed)
            {
                // Undoes the height cap that ProcessUpKey may set, so the templates can use their
                // full height again.
                CommandTemplates.MaxHeight = double.PositiveInfinity;
                if (!isBackward && IsLastCommandElementFocused)
                    return TerminalWindow.Focus();
            }

            if (IsKeyboardFocusWithin)
                return false;

            TerminalWindow.Focus();

            return tabPressed;
        }

        /// <summary>
        /// Up in a template returns to the terminal window only when the caret is within the first
        /// line: with a first-line length of 5, caret index 3 moves focus, index 7 does not.
        /// </summary>
        private bool ProcessUpKey()
        {
            if (CommandTemplates.IsKeyboardFocusWithin)
            {
                var textBox = TextBoxWithCaret as TextBox;
                if (textBox == null)
                    return false;

                var currentIndex = textBox.CaretIndex;
                if (textBox.GetLineLength(0) >= currentIndex)
                {
                    TerminalWindow.Focus();
                    TerminalWindow.ScrollTerminalToEnd();

                    var lineHeight = TerminalWindow.Document.LineHeight;

                    // If the terminal window is shorter than one line, the templates are capped so
                    // one line of height is left for it.
                    if (TerminalWindow.ActualHeight < lineHeight)
                        CommandTemplates.MaxHeight = ActualHeight - lineHeight;

                    return true;
                }
            }
            return false;
        }

        private void SetCaretVisibility(object sender, bool isVisible)
        {
            // Stored so MoveCaret can restore the requested visibility after it temporarily hides
            // the caret.
            caretVisibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
            Caret.Visibility = caretVisibility;
            if (isVisible)
            {
                if (sender is TextBox)
                {
                    this.MoveCaret(sender as TextBox);
                }
                else if (sender is RichTextBox)
                {
                    this.MoveCaret(sender as RichTextBox);
                }
                else if (sender == null)
                {
                    this.MoveCaret(TerminalWindow);
                }
            }
        }

        private void MoveCaret(TextBox textBox)
        {
            if (textBox == null) return;

            // The caret spans the leading and trailing edges of the character at the caret, in
            // this control's coordinates; at the end of the text both edges coincide, so the width
            // falls back to an "H".
            var point1 = textBox.TranslatePoint(textBox.GetRectFromCharacterIndex(textBox.CaretIndex).Location, this);
            var point2 = textBox.TranslatePoint(textBox.GetRectFromCharacterIndex(textBox.CaretIndex, true).Location, this);
            if (point2 == point1)
                point2.X += GetDefaultCaretWidth(textBox);

            var termWindowRect = new Rect(
                textBox.TranslatePoint(new Point(0, 0), this),
                textBox.TranslatePoint(new Point(textBox.ActualWidth, textBox.ActualHeight), this));

            // Example: edges at (40,20) and (48,20) with height 17 give a rectangle from x 40 to
            // 48 and y 20 to 37, then clipped to the box's bounds.
            var rect = new Rect(new Point(point1.X, point1.Y), new Point(point2.X, point1.Y + GetDefaultCaretHeight(textBox)));
            rect.Intersect(termWindowRect);

            if (rect.IsEmpty)
            {
                // Hidden rather than Collapsed, so caretVisibility still holds the requested state
                // for the next move.
                Caret.Visibility = Visibility.Hidden;
            }
            else
            {
                Caret.Visibility = this.caretVisibility;

                // An infinite coordinate leaves that axis at its previous position.
                if (!double.IsInfinity(point1.X))
                {
                    Canvas.SetLeft(Caret, rect.X);
                    Caret.Width = rect.Width;
                }

                if (!double.IsInfinity(point1.Y))
                {
                    Canvas.SetTop(Caret, rect.Y);
                    // A zero-height clip keeps the previous height.
                    if (rect.Height > 0)
                        Caret.Height = rect.Height;
                }

                TextBoxWithCaret = textBox;
            }
        }

        private void MoveCaret(RichTextBox textBox)
        {
            if (textBox == null) return;

            // The caret's position comes from the forward character rectangle at the rich text
            // box's caret.
            var characterRectFromPosition = textBox.CaretPosition.GetCharacterRect(LogicalDirection.Forward);
            var center = new Point(characterRectFromPosition.X, characterRectFromPosition.Y);

            var point1 = textBox.TranslatePoint(center, this);
            // Both points come from the same spot, so the width here is always the width of an
            // "H".
            var point2 = textBox.TranslatePoint(center, this);
            if (point2 == point1)
                point2.X += GetDefaultCaretWidth(textBox);

            var termWindowRect = new Rect(
                textBox.TranslatePoint(new Point(0, 0), this),
                textBox.TranslatePoint(new Point(textBox.ActualWidth, textBox.ActualHeight), this));

            var rect = new Rect(new Point(point1.X, point1.Y), new Point(point2.X, point1.Y + GetDefaultCaretHeight(textBox)));
            rect.Intersect(termWindowRect);

            if (rect.IsEmpty)
            {
                this.Caret.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Caret.Visibility = this.caretVisibility;

                if (!double.IsInfinity(point1.X))
                {
                    Canvas.SetLeft(Caret, rect.X);
                    this.Caret.Width = rect.Width;
                }

                if (!double.IsInfinity(point1.Y))
                {
                    Canvas.SetTop(Caret, rect.Y);
                    if (rect.Height > 0)
                        Caret.Height = rect.Height;
                }

                TextBoxWithCaret = textBox;
            }
        }

        private void FireTemplatesCommandEntered(ITerminalCommand command)
        {
            TemplatesCommandEntered?.Invoke(this, new CommandEventArgs(command));
        }

        private void FireTemplateCommandPrefixEntered(string prefix, ITerminalCommand command)
        {
            TemplatesPrefixEntered?.Invoke(this, new CommandPrefixEventArgs(prefix, command));
        }

        /// <summary>
        /// The box is cleared before the event is raised; handlers get the prefix only through the
        /// event arguments.
        /// </summary>
        private void ProcessCommandWithPrefix(TextBox prefixTextBox)
        {
            string prefix = prefixTextBox.Text;
            prefixTextBox.Text = string.Empty;
            FireTemplateCommandPrefixEntered(prefix, prefixTextBox.DataContext as ITerminalCommand);
        }

        private static TextBox GetParametersTextBox(ContentPresenter commandContentPresenter)
        {
            // Looks up the named part inside the item's template; a null presenter gives null.
            return commandContentPresenter?.ContentTemplate.FindName("ParametersTextBox", commandContentPresenter)
                as TextBox;
        }

        private static TextBox GetPrefixTextBox(ContentPresenter commandContentPresenter)
        {
            return commandContentPresenter?.ContentTemplate.FindName("PrefixTextBox", commandContentPresenter) as
                TextBox;
        }

        /// <summary>
        /// Accepted outright when the command neither requires an integer nor is read-only;
        /// otherwise the text must parse as an int and fit MaxLength once appended: MaxLength 6,
        /// "123" plus "4567" is 7 long, so it is rejected.
        /// </summary>
        private static bool IsClipboardDataSatisfy(
            ITerminalCommand terminalCommand,
            TextBox commandParams, string text) => (!terminalCommand.RequireIntegerParameter &&
                                                    !terminalCommand.IsReadOnly) ||
                                                   ((commandParams.Text + text).Length <= commandParams.MaxLength &&
                                                    int.TryParse(text, out _));

        private string ConvertCrypticSymbols(string commandText)
        {
            string result = commandText;

            // A missing map or blank text is returned unchanged.
            if (this.keyProcessor.CrypticCommandsMap == null || string.IsNullOrWhiteSpace(result))
                return result;

            // Each map key is replaced in turn across the whole string, so later keys see the
            // output of earlier replacements.
            return this.keyProcessor.CrypticCommandsMap.Keys.Aggregate(result,
                (current, ch) => current.Replace(ch, this.keyProcessor.CrypticCommandsMap[ch]));
        }

        /// <summary>
        /// Any size change scrolls the terminal window back to its end.
        /// </summary>
        private void TerminalSizeChanged(object source, SizeChangedEventArgs e) => TerminalWindow?.ScrollToEnd();
    }
}
