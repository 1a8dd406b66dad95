/*
 * A RichTextBox turned into a command-line terminal. Each line is a ParagraphBase beginning with a
 * prompt, typed text is upper-cased and written at the caret, and clicks or arrow keys pad lines
 * with spaces so the caret can go anywhere. Keys, text and pastes go to the ITerminalKeyProcessor
 * given to InitKeyProcessor, which calls back through a TerminalKeyActionSet of delegates and
 * edits the shared TerminalDocumentFacade. InsertNewPrompt enables input after calling doc.Backup;
 * Enter reads the caret line's command, calls doc.Restore, re-adds the line, adds a new prompt and
 * raises LineEntered, and Tab raises TabPressed. Edits go through Change so that each one forms a
 * single change block.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Controls.Controls.Terminal.KeyProcessing;
using Fenvato.Controls.Controls.Terminal.Paragraphs;
using Fenvato.Controls.Events.Args;
using Fenvato.Controls.Extensions;
using Fenvato.Core.Tracking;
using static Fenvato.Tracking.Telemetry;

namespace Fenvato.Controls.Controls.Terminal
{
    public class TerminalWindow : RichTextBox
    {
        /// <summary>
        /// The changed callback only acts on the first non-blank value, as shown in
        /// OnInitialCommandPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty InitialCommandProperty = DependencyProperty.Register(
            "InitialCommand", typeof(string), typeof(TerminalWindow),
            new PropertyMetadata(null, OnInitialCommandPropertyChanged));

        /// <summary>
        /// Newline characters and the space, trimmed off the end of TrimmedText.
        /// </summary>
        private static readonly char[] TrimChars = $"{Environment.NewLine} ".ToCharArray();

        /// <summary>
        /// Facade over this control's Document; it gets Change so its edits can be grouped into
        /// change blocks.
        /// </summary>
        private readonly TerminalDocumentFacade doc;

        /// <summary>
        /// Width of one space in the current font, measured in OnLoaded; padding counts are derived
        /// from it.
        /// </summary>
        private double spaceWidth;

        /// <summary>
        /// Height of one text line, measured on load and after every resize; vertical padding steps
        /// are derived from it.
        /// </summary>
        private double lineHeight;

        /// <summary>
        /// Set only through InitKeyProcessor, and it must be set before input is enabled, since
        /// key, text and paste handling call it without a null check.
        /// </summary>
        private ITerminalKeyProcessor terminalKeyProcessor;

        private TerminalKeyActionSet keyActionSet;

        public TerminalWindow()
        {
            VisualTextRenderingMode = TextRenderingMode.ClearType;

            // Undo is off and Return and Tab are not accepted as text, so those keys reach the key
            // processor.
            IsUndoEnabled = false;
            AcceptsReturn = false;
            AcceptsTab = false;

            this.IsPromptInsertedAtLaunch = true;
            this.IsSystemBeepEnabled = true;
            this.IsInputEnabled = false;

            doc = new TerminalDocumentFacade(Document, Change);

            Focus();
            EditingCommands.MoveToDocumentStart.Execute(null, this);
            // These two commands run before the bindings below exist, so they use the built-in
            // behaviour and leave the caret at the document end.
            EditingCommands.MoveToDocumentEnd.Execute(null, this);
            CommandBindings.Add(new CommandBinding(EditingCommands.ToggleInsert, InsertCommand));
            CommandBindings.Add(new CommandBinding(EditingCommands.MoveToLineEnd, MoveToLineEndCommand));
            // Document start and end are redirected to the start and end of the caret's current
            // line.
            CommandBindings.Add(new CommandBinding(EditingCommands.MoveToDocumentEnd, MoveToLineEndCommand));
            CommandBindings.Add(new CommandBinding(EditingCommands.MoveToLineStart, MoveToLineStartCommand));
            CommandBindings.Add(new CommandBinding(EditingCommands.MoveToDocumentStart, MoveToLineStartCommand));
            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;
            GotKeyboardFocus += OnGotKeyboardFocus;
            DataObject.AddPastingHandler(this, OnPaste);

            // Delegates through which the key processor drives this window.
            keyActionSet = new TerminalKeyActionSet
            {
                PlayBeep = () => PlayBeep(),
                Clear = () => Clear(),
                HandleEnter = () => HandleEnterKey(),
                InputSpace = () => InputText(" "),
                PadRight = e => PadRightToNextCaretPosition(e),
                HandleTabKey = () => HandleTabKey(),
                MoveCaret = () => MoveCaret(),
                InsertNewPrompt = () => InsertNewPrompt(),
                MoveCaretUp = () => MoveCaretUp(),
                MoveCaretDown = () => MoveCaretDown(),
                InputText = t => InputText(t)
            };
        }

        public event EventHandler<TextEventArgs> LineEntered;

        public event EventHandler<TextEventArgs> TabPressed;

        public event EventHandler<ExecutedRoutedEventArgs> OvertypeModeChanged;

        public bool IsPromptInsertedAtLaunch { get; set; }

        public bool IsSystemBeepEnabled { get; set; }

        /// <summary>
        /// Stays false until InsertNewPrompt runs, and is set false again by InsertEnteredLine, so
        /// keys pressed in between only beep.
        /// </summary>
        public bool IsInputEnabled { get; private set; }

        public string InitialCommand
        {
            get { return (string)GetValue(InitialCommandProperty); }
            set { SetValue(InitialCommandProperty, value); }
        }

        public string TrimmedText => new TextRange(this.Document.ContentStart, Document.ContentEnd).Text
            .TrimEnd(TrimChars);

        public void InitKeyProcessor(ITerminalKeyProcessor processor)
        {
            terminalKeyProcessor = processor;

            // A null processor is stored as is and Init is skipped.
            terminalKeyProcessor?.Init(keyActionSet, doc);
        }

        public void DisplayMessage(string errorMessage)
        {
            // The new prompt after the message re-enables input and scrolls to the end.
            doc.AddErrorMessage(errorMessage);
            InsertNewPrompt();
        }

        public void DisplayCustomTagMessage(ParagraphBase paragraph)
        {
            doc.DisplayCustomTagMessage(paragraph);
            InsertNewPrompt();
        }

        public void ReplaceLastCommand(string newText)
        {
            // The caret is only moved when the facade reports that a replacement was made.
            if (doc.ReplaceLastCommand(newText))
            {
                MoveCaret();
            }
        }

        public void ScrollTerminalToEnd()
        {
            // ScrollToEnd runs inside telemetry dependency tracking.
            Tracker.TrackDependency(TrackingDependencyTypes.GUI.ToString(), "GUI: Scroll Terminal RichTextBox To End", this.ScrollToEnd);
        }

        public void OnTerminalPreviewKeyDown(KeyEventArgs args)
        {
            // Outside code can feed keys through the same path, including the input-enabled check.
            OnPreviewKeyDown(args);
        }

        public void OnLineEntered(string message)
        {
            LineEntered?.Invoke(this, new TextEventArgs(message));
        }

        /// <summary>
        /// Takes the text from the start of the caret's line up to the caret, keeps what follows
        /// the last prompt and trims it; text right of the caret is not included.
        /// </summary>
        public string GetCurrentLineCommand()
        {
            var lineStart = TerminalDocumentFacade.GetFirstPositionInCurrentLine(CaretPosition, false);

            if (lineStart == null)
            {
                return string.Empty;
            }

            var lineEnd = this.CaretPosition;

            return lineEnd == null
                ? string.Empty
                : TerminalDocumentFacade.GetTextAfterLastPromptBetween(lineStart, lineEnd)?.Trim();
        }

        public void InsertEnteredLine(string text, bool isTyped = false, bool raiseEnteredEvent = true)
        {
            // Input is disabled first and is enabled again by InsertNewPrompt further down.
            IsInputEnabled = false;

            doc.Restore();
            doc.RemoveLastParagraph();

            // Typed lines are left where they are after Restore; other callers get the text
            // re-added in upper case.
            if (!isTyped)
            {
                doc.AddText($"{text}".ToUpper());
            }

            InsertNewPrompt();

            // History and the LineEntered event get the text in its original casing.
            doc.AddToHistory(text);

            this.ScrollToEnd();

            this.MoveCaret();

            if (raiseEnteredEvent)
            {
                OnLineEntered(text);
            }
        }

        public void RemoveLastEmptyLine()
        {
            doc.RemoveLastEmptyParagraph();
            MoveCaret();
        }

        public void Clear(bool needPrompt = true, bool raiseTextChanged = true)
        {
            // Without raiseTextChanged, the clearing raises no TextChanged.
            suppressTextChanged = !raiseTextChanged;
            try
            {
                doc.ClearBlocks();
                if (needPrompt)
                {
                    doc.AddPrompt();
                }
            }
            finally
            {
                suppressTextChanged = false;
            }
        }

        /// <summary>
        /// Set only while Clear runs without raising changes; it makes OnTextChanged skip the base
        /// call.
        /// </summary>
        private bool suppressTextChanged;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!suppressTextChanged)
            {
                base.OnTextChanged(e);
            }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // All text input is written by InputText; Handled stops the RichTextBox from inserting
            // it a second time.
            InputText(e.Text);

            e.Handled = true;

            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Until a prompt enables input, every key beeps and is swallowed.
            if (!this.IsInputEnabled)
            {
                this.PlayBeep();
                e.Handled = true;
                return;
            }

            terminalKeyProcessor.ProcessTerminalKeyDown(e, CaretPosition);

            base.OnPreviewKeyDown(e);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The click point is turned into document coordinates with parent.TranslatePoint;
            // without a UIElement parent nothing happens.
            if (!(VisualTreeHelper.GetParent(this) is UIElement parent))
            {
                return;
            }

            var posInTerminal = e.GetPosition(this);
            var positionInDocument = parent.TranslatePoint(posInTerminal, this);

            // snapToText true gives the nearest text position even when the click lands in empty
            // space.
            var closestTextPosition = GetPositionFromPoint(positionInDocument, true);

            var paragraph = closestTextPosition?.Paragraph as ParagraphBase;

            // Pads the clicked paragraph out to the click point so that the caret can land there,
            // then follows any hyperlink under that point.
            Change(() => paragraph?.PadRightToPosition(positionInDocument, closestTextPosition, this.spaceWidth, this.lineHeight, this.ActualWidth));

            var clickedHyperlink = GetClickedHyperlink(closestTextPosition);

            clickedHyperlink?.DoClick();
        }

        /// <summary>
        /// Same padding as for a left click, without following a hyperlink.
        /// </summary>
        protected override void OnPreviewMouseRightButtonDown(MouseButtonEventArgs e)
        {
            if (!(VisualTreeHelper.GetParent(this) is UIElement parent))
            {
                return;
            }
            var posInTerminal = e.GetPosition(this);
            var positionInDocument = parent.TranslatePoint(posInTerminal, this);

            var closestTextPosition = GetPositionFromPoint(positionInDocument, true);

            var paragraph = closestTextPosition?.Paragraph as ParagraphBase;

            Change(() => paragraph?.PadRightToPosition(positionInDocument, closestTextPosition,
                        this.spaceWidth, this.lineHeight, this.ActualWidth));
        }

        protected virtual void HandleEnterKey()
        {
            // The command is read before anything changes, because the later steps rewrite the
            // document.
            var lastCommand = GetCurrentLineCommand();
            var caretPosition = CaretPosition;

            // A blank line calls doc.Restore and moves the caret, and raises no LineEntered.
            if (string.IsNullOrWhiteSpace(lastCommand))
            {
                doc.Restore();

                MoveCaret();
                return;
            }

            // When the caret is on an earlier paragraph, that paragraph's trailing padding is
            // trimmed before the line is entered.
            if (!doc.InLastParagraph(caretPosition))
            {
                this.Change(() => (caretPosition.Paragraph as ParagraphBase)?.TrimRight());
                InsertEnteredLine(lastCommand);
                return;
            }

            InsertEnteredLine(lastCommand);
        }

        protected virtual void HandleTabKey()
        {
            var text = doc.GetTextFromLastPrompt();
            OnTabPressed(text);
        }

        private static void OnInitialCommandPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            // Blank new values are ignored, and so is any change after an earlier non-null value,
            // so only the first assignment of a command acts.
            if (string.IsNullOrWhiteSpace(args.NewValue as string) || args.OldValue != null)
            {
                return;
            }

            var terminal = (TerminalWindow)d;

            if (terminal.IsLoaded)
            {
                terminal.InsertInitialCommand();
            }
            else
            {
                // Before load, a handler runs the insert once on Loaded and then removes itself.
                RoutedEventHandler insertOnLoad = null;

                insertOnLoad = (o, eventArgs) =>
                                   {
                                       terminal.InsertInitialCommand();
                                       terminal.Loaded -= insertOnLoad;
                                   };

                terminal.Loaded += insertOnLoad;
            }
        }

        /// <summary>
        /// Returns the hyperlink that is the parent of the run clicked on, or null if there is no hyperlink parent.
        /// </summary>
        private static Hyperlink GetClickedHyperlink(TextPointer pointer)
        {
            return (pointer?.Parent as Run)?.Parent as Hyperlink;
        }

        private void MoveCaretUp() => EditingCommands.MoveUpByLine.Execute(null, this);

        private void MoveCaretDown() => EditingCommands.MoveDownByLine.Execute(null, this);

        private void InputText(string text)
        {
            // In overtype mode the range reaches the next content position so the typed text
            // replaces one symbol; with no next position it falls back to the caret, giving an
            // empty range that simply inserts.
            var curCaretPosition = TextBoxOvertypeModeExtension.GetOvertypeMode(this) ? CaretPosition.GetNextContentPosition() ?? this.CaretPosition : this.CaretPosition;
            var insertionRange = new TextRange(this.CaretPosition, curCaretPosition);
            var upperText = text.ToUpper();
            this.Change(() =>
            {
                insertionRange.ClearAllProperties();
                // Formatting in the range is cleared, the text is upper-cased and
                // symbol-substituted by the processor, and the caret is placed after it.
                insertionRange.Text = terminalKeyProcessor.SubstituteTerminalSymbols(upperText);
                this.CaretPosition = insertionRange.End.GetInsertionPosition(LogicalDirection.Forward);
            });
        }

        private void PadRightToNextCaretPosition(KeyEventArgs e)
        {
            if (!(VisualTreeHelper.GetParent(this) is UIElement parent))
            {
                return;
            }

            var posInDocument = this.CaretPosition.GetCharacterRect(LogicalDirection.Forward).Location;
            var posInTerminal = parent.TranslatePoint(posInDocument, this);

            // Right aims one space width plus 1 past the caret and Down one line height plus 1
            // below it; any other key aims at the caret point itself.
            var stepX = e.Key == Key.Right ? posInTerminal.X + this.spaceWidth + 1 : posInTerminal.X;
            var stepY = e.Key == Key.Down ? posInTerminal.Y + this.lineHeight + 1 : posInTerminal.Y;
            var position = new Point(stepX, stepY);

            var closestTextPosition = GetPositionFromPoint(position, true);
            var paragraph = closestTextPosition?.Paragraph as ParagraphBase;

            // Pads the paragraph under the target point so the caret can move into what was empty
            // screen area.
            Change(() => paragraph?.PadRightToPosition(position, closestTextPosition, this.spaceWidth,
                this.lineHeight, this.ActualWidth));
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            terminalKeyProcessor.ProcessPaste(e);
        }

        private void InsertCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            // Only raises OvertypeModeChanged; it changes no state of its own.
            OvertypeModeChanged?.Invoke(this, executedRoutedEventArgs);
        }

        private void MoveToLineEndCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            var positionInLine = TerminalDocumentFacade.GetLastPositionInCurrentLine(CaretPosition, true);

            if (positionInLine != null)
            {
                this.MoveCaret(positionInLine);
            }
        }

        private void MoveToLineStartCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
        {
            // One symbol past the line's first position; trimRight is false so existing padding is
            // kept.
            var positionInLine = TerminalDocumentFacade.GetFirstPositionInCurrentLine(CaretPosition, true)?.GetPositionAtOffset(1);

            if (positionInLine != null)
            {
                this.MoveCaret(positionInLine, trimRight: false);
            }
        }

        private void OnLoaded(object s, RoutedEventArgs e)
        {
            // Measures the font before the first prompt, since padding depends on these values.
            this.spaceWidth = this.GetSpaceWidth();
            UpdateVisibleLines();
            if (this.IsPromptInsertedAtLaunch)
            {
                InsertNewPrompt();
            }
            // The log is cleared after the initial prompt has been inserted.
            this.doc.CommandLog.Clear();
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.IsLoaded)
            {
                UpdateVisibleLines();
                // After a resize, the line height is measured again and the padding before hard
                // breaks is refitted to the new width.
                this.doc.AdjustLineBreaks(this.ActualWidth, this.spaceWidth);
            }
        }

        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (Equals(e.NewFocus, this))
            {
                // A caret at a paragraph's start or end is moved to the line end, queued on the
                // Dispatcher so it runs after the current focus change.
                if (CaretPosition.IsParagraphEnd() || CaretPosition.IsParagraphStart())
                {
                    this.Dispatcher.BeginInvoke(new Action(() => this.MoveToLineEndCommand(null, null)));
                }
            }
        }

        private void OnTabPressed(string message)
        {
            TabPressed?.Invoke(this, new TextEventArgs(message));
        }

        private void InsertNewPrompt()
        {
            // The backup is taken before the prompt is added; the caret then goes to the default
            // position without trimming.
            this.doc.Backup();
            this.doc.AddPrompt();
            this.MoveCaret(trimRight: false);

            this.IsInputEnabled = true;

            ScrollTerminalToEnd();
        }

        private void PlayBeep()
        {
            if (IsSystemBeepEnabled)
            {
                SystemSounds.Beep.Play();
            }
        }

        private double GetSpaceWidth()
        {
            var pixelsPerDip = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            // WidthIncludingTrailingWhitespace is used because a lone space has zero Width, which
            // excludes trailing whitespace.
            return new FormattedText(" ",
                System.Globalization.CultureInfo.CurrentUICulture,
                FlowDirection.LeftToRight,
                new Typeface(FontFamily, FontStyle, FontWeight, FontStretch),
                FontSize,
                Foreground,
                pixelsPerDip).WidthIncludingTrailingWhitespace;
        }

        private void InsertInitialCommand()
        {
            // Clears without a prompt, then enters the command as a line without raising
            // LineEntered; InsertEnteredLine adds the new prompt.
            Change(() =>
            {
                if (!string.IsNullOrWhiteSpace(InitialCommand))
                {
                    Clear(false);
                    InsertEnteredLine(InitialCommand, false, raiseEnteredEvent: false);
                }
            });
        }

        private void Change(Action action)
        {
            // A null action throws ArgumentNullException; calls made inside an action, such as
            // Clear, nest their own change blocks.
            if (action == null) throw new ArgumentNullException(nameof(action));

            BeginChange();

            action();

            EndChange();
        }

        private void UpdateVisibleLines()
        {
            // Measures the line height as the height of a single space in the current font and
            // DPI.
            var px = VisualTreeHelper.GetDpi(this).PixelsPerDip;

            this.lineHeight =
                new FormattedText(
                    " ",
                    System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight,
                    new Typeface(this.FontFamily, this.FontStyle, this.FontWeight, this.FontStretch),
                    this.FontSize,
                    this.Foreground,
                    px).Height;
        }

        /// <summary>
        /// Uses the given position or the facade's default one; with trimRight, that paragraph's
        /// padding is trimmed first. The default position is read again after trimming, because
        /// trimming can change it.
        /// </summary>
        private void MoveCaret(TextPointer position = null, bool trimRight = true)
        {
            if (position != null)
            {
                if (trimRight)
                {
                    Change(() => (position.Paragraph as ParagraphBase)?.TrimRight());
                }

                this.CaretPosition = position;
            }
            else
            {
                if (trimRight)
                {
                    Change(() => (doc.GetDefaultCaretPosition()?.Paragraph as ParagraphBase)?.TrimRight());
                }

                this.CaretPosition = doc.GetDefaultCaretPosition();
            }
        }
    }
}
