/*
 * A rich text box for a plain command line that keeps two dependency properties up to date: the
 * document's plain text and the caret's character offset. Bindings can read both together. Typed
 * characters are upper-cased and inserted by hand. Some key combinations, picked by the current
 * terminal's Gds, insert command marker strings at the caret instead of typing. After such an
 * insert the whole document is rebuilt by FormatCommand, and the caret is restored at the same
 * character offset. The paste handler also sends the pasted text through FormatCommand, which
 * replaces the box's whole content rather than inserting at the caret.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.Smartpoint.Plugins.PKeys.Helper;
using Fenvato.TravelData;

namespace Fenvato.Smartpoint.Plugins.PKeys
{
    /// <summary>
    ///     This class provides properties for accessing the text and caret index at the
    ///     same time since they are lost during binding when text was modified by events
    /// </summary>
    public class CaretAwareTextBox : RichTextBox
    {
        /// <summary>
        /// Set to true on every key down in OnPreviewKeyDown; nothing in this class sets it back to
        /// false.
        /// </summary>
        public static readonly DependencyProperty UnsavedChangesExistProperty = DependencyProperty.Register(
            "UnsavedChangesExist",
            typeof(bool),
            typeof(CaretAwareTextBox),
            new PropertyMetadata(false));

        /// <summary>
        /// A count of plain characters from the document start to the caret, e.g. 2 when the caret
        /// sits after "AB". It is refreshed on every selection change and on every typed character.
        /// </summary>
        public static readonly DependencyProperty CustomCaretIndexProperty = DependencyProperty.Register(
            "CustomCaretIndex",
            typeof(int),
            typeof(CaretAwareTextBox),
            new PropertyMetadata(0));

        /// <summary>
        /// The whole document as plain text with trailing line-break characters removed; it stays
        /// null until the first selection change or typed character.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(CaretAwareTextBox),
            new PropertyMetadata(null));

        internal bool UnsavedChangesExist
        {
            get
            {
                return (bool)GetValue(UnsavedChangesExistProperty);
            }
            set
            {
                SetValue(UnsavedChangesExistProperty, value);
            }
        }

        public int CustomCaretIndex
        {
            get
            {
                return (int)GetValue(CustomCaretIndexProperty);
            }
            set
            {
                SetValue(CustomCaretIndexProperty, value);
            }
        }

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            // CaretIndex is TextPointer aware while we need to know symbol index
            TextPointer documentStart = Document.ContentStart;
            // Only characters count in TextRange.Text, so run and paragraph boundaries add nothing
            // to the length.
            TextRange newRange = new TextRange(documentStart, CaretPosition);
            CustomCaretIndex = newRange.Text.Length;

            TextPointer documentEnd = Document.ContentEnd;
            TextRange allText = new TextRange(documentStart, documentEnd);
            // TrimEnd removes every trailing '\r' and '\n', not just one line break, e.g.
            // "ABC\r\n\r\n" becomes "ABC"; this drops the paragraph break that TextRange.Text puts
            // at the end.
            Text = allText.Text.TrimEnd(Environment.NewLine.ToCharArray());

            // The base call raises SelectionChanged after both properties are updated, so
            // listeners read the new values.
            base.OnSelectionChanged(e);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // A pointer with forward direction stays attached to the content that follows it, so
            // the caret ends up after the text inserted at it.
            CaretPosition = CaretPosition.GetPositionAtOffset(0, LogicalDirection.Forward);
            // Input is always upper-cased, e.g. typing "a" inserts "A".
            CaretPosition.InsertTextInRun(e.Text.ToUpper());

            // CaretIndex is TextPointer aware while we need to know symbol index
            TextPointer documentStart = Document.ContentStart;
            TextRange newRange = new TextRange(documentStart, CaretPosition);
            CustomCaretIndex = newRange.Text.Length;

            TextPointer documentEnd = Document.ContentEnd;
            TextRange allText = new TextRange(documentStart, documentEnd);
            Text = allText.Text.TrimEnd(Environment.NewLine.ToCharArray());

            // Marked handled so the base class does not insert the character a second time.
            e.Handled = true;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The Gds is read again on every key press and picks which of the two mapping tables
            // below applies.
            Gds gds = UIHelper.Instance.CurrentTEControl.Gds;

            // An empty command with no explicit formatting means the key is not remapped and goes
            // to the base handler.
            string command = String.Empty;
            // The string has been explicitly formatted before changing 
            // or placing the cursor(change control key indicator) using the keys: '<, '%, '&, '(, ')
            bool isExplicitlyFormatted = false;

            // Set unsaved changes flag whenever key is down
            UnsavedChangesExist = true;

            // Order matters in this chain: the Shift+Oem1 and Shift+Oem5 branches come first, so
            // only unshifted or otherwise modified presses reach the later Oem1 and Oem5 branches,
            // which do not check modifiers.
            if (gds == Gds.Elsavan)
            {
                if (e.Key == Key.D1 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)               // emulate '!'
                {
                    command = CommandHelper.RealMac;
                }
                else if (e.Key == Key.D2 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)          // emulate '@'
                {
                    command = CommandHelper.RealControl;
                }
                else if (e.Key == Key.D6 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)          // emulate '^'
                {
                    command = CommandHelper.RealSelect;
                }
                else if (e.Key == Key.Oem1 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)        // emulate ':'
                {
                    command = CommandHelper.CommandTranslateFrom;
                }
                else if (e.Key == Key.OemPeriod && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)     // emulate '>
                {
                    command = CommandHelper.CommandDeleteHook;
                }
                else if (e.Key == Key.Oem5 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)     // emulate |
                {
                    command = CommandHelper.SimpleMarker;
                }
                else if (e.Key == Key.Oem4)                                                             // use for '['
                {
                    // Oem4 and Oem6 are remapped here whatever modifiers are held.
                    command = CommandHelper.EnterText;
                }
                else if (e.Key == Key.Oem6)                                                            // use for ']'
                {
                    command = CommandHelper.ChangeEntryMode;
                }
                else if (e.Key == Key.D8 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                {
                    // 'theSimple'              ==>    'CommandTranslateFrom'
                    // not 'theSimple'          ==>    'ChangeColorMode'
                    command = UIHelper.Instance.GetKeyboardMapping(UIHelper.Instance.CurrentTEControl).Name == CommandHelper.TheSimple
                        ? CommandHelper.CommandTranslateFrom
                        : CommandHelper.ChangeColorMode;
                }
                else if (e.Key == Key.Oem1)                                                              // emulate ';'
                {
                    command = CommandHelper.RepeatFunction;
                }
                else if (e.Key == Key.Oem5)                                                             // emulate '\'
                {
                    command = CommandHelper.RepeatActionToTheEnd;
                }
            }
            else
            {
                if ((e.Key == Key.OemComma || e.Key == Key.OemPeriod) && e.KeyboardDevice.Modifiers == ModifierKeys.Shift) // emulate '<'
                {
                    // No command is set, so nothing is inserted. The key is still marked handled
                    // and the document is still rebuilt, so the '<' or '>' character itself is not
                    // typed.
                    isExplicitlyFormatted = true;
                }
                else if ((e.Key == Key.OemPlus && e.KeyboardDevice.Modifiers == ModifierKeys.Shift) || e.Key == Key.Add) // emulate '+'
                {
                    // Key.Add is the numeric keypad plus and matches whatever modifiers are held.
                    command = CommandHelper.YesNo;
                }
                else if (e.Key == Key.J && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+J'
                {
                    command = CommandHelper.RecallCommand;
                }
                else if (e.Key == Key.Oem6 && e.KeyboardDevice.Modifiers == ModifierKeys.Shift) // emulate '}'
                {
                    command = CommandHelper.MakeControlAreaMac;
                }
                else if (e.Key == Key.Tab && e.KeyboardDevice.Modifiers == ModifierKeys.Shift) // emulate 'Shift+Tab'
                {
                    command = CommandHelper.SendToPrinter;
                }
                else if (e.Key == Key.Return && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+Enter'
                {
                    command = CommandHelper.RealMac;
                }
                else if (e.Key == Key.A && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+A'
                {
                    command = CommandHelper.MarkerAndRetainOn;
                }
                else if (e.Key == Key.B && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+B'
                {
                    command = CommandHelper.ForceAgentClass;
                }
                else if (e.Key == Key.E && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+E'
                {
                    command = CommandHelper.EncryptMarker;
                }
                else if (e.Key == Key.L && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+L'
                {
                    command = CommandHelper.LineContinueMarkerAndRetainOn;
                }
                else if (e.Key == Key.S && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+S'
                {
                    command = CommandHelper.Highlight;
                }
                else if (e.Key == Key.W && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+W'
                {
                    command = CommandHelper.UnderlineText;
                }
                else if (e.Key == Key.P && e.KeyboardDevice.Modifiers == ModifierKeys.Control) // emulate 'Ctrl+P'
                {
                    command = CommandHelper.Print;
                }
                else if (e.Key == Key.Oem4) // Use '['
                {
                    // Oem4 with any modifiers; Shift+Oem6 was already taken by the '}' branch
                    // above, so only other Oem6 presses reach the later RealSelect branch.
                    command = CommandHelper.BreakMarker;
                }
                else if (e.Key == Key.Oem1 && gds == Gds.Worldspan)
                {
                    // For any other Gds, Oem1 skips this branch and, unless a later branch
                    // matches, goes to the base handler.
                    command = CommandHelper.ChangeColorMode;
                }
                else if (e.Key == Key.OemPlus)
                {
                    // Shift+OemPlus was already taken by YesNo above, so only other OemPlus
                    // presses get here.
                    command = CommandHelper.CommandTranslateFrom;
                }
                else if (e.Key == Key.Oem6)
                {
                    command = CommandHelper.RealSelect;
                }
                else if (e.Key == Key.Oem3)
                {
                    command = CommandHelper.CommandDeleteHook;
                }
                else if (e.Key == Key.F1)
                {
                    command = CommandHelper.HexadecimalModifier;
                }
                else if (e.Key >= Key.D1 && e.Key <= Key.D9 && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                {
                    // Simulate Ctrl+<digit>
                    command = Amadeus.StartNestedCommand + e.Key.ToString().Substring(1) + Amadeus.StopNestedCommand;
                }
                // Under 'Alt' key combination the key is reported as 'System' key.
                else if (e.SystemKey >= Key.D0 && e.SystemKey <= Key.D9 && e.KeyboardDevice.Modifiers == ModifierKeys.Alt)
                {
                    // Simulate Alt+<digit>
                    command = Amadeus.StartAltNestedCommand + e.SystemKey.ToString().Substring(1) + Amadeus.StopNestedCommand;
                }
            }

            // The non-short-circuit '|' on two bools gives the same result as '||' here.
            if (!String.IsNullOrEmpty(command) | isExplicitlyFormatted)
            {
                // An empty range at the caret; setting its Text inserts the command there and
                // replaces nothing.
                TextRange tr = new TextRange(CaretPosition, CaretPosition);
                tr.Text = command;
                // Moves the caret to the next insertion position after the inserted text.
                CaretPosition = tr.End.GetInsertionPosition(LogicalDirection.Forward);
                // The offset is measured before the rebuild, because FormatCommand replaces every
                // TextPointer. For example, the caret after "AB" plus a one-character marker gives
                // 3.
                int caretSymbolIndex = new TextRange(Document.ContentStart, CaretPosition).Text.Length;
                e.Handled = true;

                TextRange textRange = new TextRange(Document.ContentStart, Document.ContentEnd);
                // The whole document is rebuilt so the new marker is split into its own run and
                // greyed out if unsupported; this rebuild leaves the caret at the document start,
                // so it is placed again at the same symbol index afterwards.
                FormatCommand(textRange.Text);
                // Turns the saved character offset back into a pointer inside the newly built
                // runs.
                CaretPosition = GetPositionAtSymbolIndex(caretSymbolIndex);
            }
            else
            {
                // Keys that are not remapped get normal RichTextBox handling.
                base.OnPreviewKeyDown(e);
            }
        }

        /// <summary>
        /// Rebuilds the content as one paragraph of runs. The text before the first recall tag is
        /// kept as is; command and recall parts found by the parser regex become separate runs, and
        /// commands CommandHelper does not support are shown in light gray.
        /// </summary>
        public void FormatCommand(string command)
        {
            if (!String.IsNullOrEmpty(command))
            {
                // Trailing line-break characters are removed so the rebuilt paragraph gets no
                // extra blank line.
                command = command.TrimEnd(Environment.NewLine.ToCharArray());
            }

            // Clear textbox
            Document.Blocks.Clear();

            // Null or empty input, including text that was only line breaks, leaves the box empty.
            if (String.IsNullOrEmpty(command))
            {
                return;
            }

            Paragraph paragraph = new Paragraph();
            // The search uses the invariant culture; with no recall tag the text becomes a single
            // run, and no support check is made.
            int beginOfRecallString = command.IndexOf(Amadeus.RecallOpenTag, StringComparison.InvariantCulture);
            if (beginOfRecallString == -1)
            {
                paragraph.Inlines.Add(new Run(command));
            }
            else
            {
                // Add symbols before recall command
                if (beginOfRecallString > 0)
                {
                    // The text before the tag is added in plain colour without a support check.
                    Run simpleRun = new Run(command.Substring(0, beginOfRecallString));
                    paragraph.Inlines.Add(simpleRun);
                }

                // Format rest of the line
                Regex regex = new Regex(CommandHelper.CommandParserRegularExpression, RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);
                // With ExplicitCapture only the named groups are captured; a match may fill either
                // group, both or neither.
                foreach (Match match in regex.Matches(command))
                {
                    string commandString = match.Groups["CommandGroup"].Value;
                    string recallString = match.Groups["RecallGroup"].Value;

                    if (!String.IsNullOrEmpty(commandString))
                    {
                        Run run = new Run(commandString);
                        // An unsupported command keeps its text and is only shown in light gray.
                        if (!CommandHelper.IsCommandSupported(commandString))
                        {
                            run.Foreground = new SolidColorBrush(Colors.LightGray);
                        }

                        paragraph.Inlines.Add(run);
                    }

                    if (!String.IsNullOrEmpty(recallString))
                    {
                        // Recall text is always added in the default colour.
                        Run run = new Run(recallString);
                        paragraph.Inlines.Add(run);
                    }
                }
            }

            // Add everything to the text box
            Document.Blocks.Add(paragraph);
        }

        /// <summary>
        /// Walks the document's context positions and counts only text runs. The run's length is
        /// subtracted until the index falls inside a run. For example, with runs "AB" and "CD",
        /// index 3 passes the first run (3 &gt; 2, leaving 1) and returns offset 1 in "CD", between
        /// C and D. An index equal to a run's length returns the end of that run, not the start of
        /// the next.
        /// </summary>
        private TextPointer GetPositionAtSymbolIndex(int index)
        {
            TextPointer position = Document.ContentStart;
            while (position != null)
            {
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    // Counts the characters up to the next element edge in the forward direction.
                    int length = position.GetTextRunLength(LogicalDirection.Forward);
                    if (index <= length)
                    {
                        return position.GetPositionAtOffset(index);
                    }

                    // The index is now counted from the start of the next text run.
                    index -= length;
                }

                // Steps over element starts and ends, which count for nothing in the character
                // index.
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }

            // An index beyond all text puts the caret at the end of the document.
            return Document.ContentEnd;
        }

        /// <summary>
        ///     Event for text pasting in the textbox
        /// </summary>
        /// <param name="sender"> </param>
        /// <param name="e"> </param>
        public void TextBoxPasting(object sender, DataObjectPastingEventArgs e)
        {
            // Replace pasted text with our own one
            string pastedData = e.DataObject.GetData(DataFormats.Text) as string;
            // The pasted text replaces the whole content rather than going in at the caret; data
            // with no text format gives null, which clears the box.
            FormatCommand(pastedData);

            // Move Caret to the end of the text
            CaretPosition = Document.ContentEnd;

            // Cancelling the paste command stops WPF from also inserting the clipboard text
            // itself.
            e.CancelCommand();
        }
    }
}
