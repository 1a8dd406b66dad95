/*
 * Handles key presses and pastes for the terminal view. ProcessTerminalKeyDown tests its rules in
 * a fixed order; the first match acts through the action set callbacks or the document facade,
 * marks the event handled and returns, while unclaimed keys reach default editing. Init must run
 * first, since it supplies both the action set and the facade. Pasted text is uppercased and
 * mapped through a substitution table read from settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Controls.Enums;
using Fenvato.Core.Settings.Interfaces;

namespace Fenvato.Controls.Controls.Terminal.KeyProcessing
{
    internal sealed class TerminalKeyProcessor : TerminalKeyProcessorCommon, ITerminalKeyProcessor
    {
        #region Key handling methods

        public TerminalKeyProcessor(ISettingsManager settingsManager)
        {
            this.settingsManager = settingsManager;
        }

        /// <summary>
        /// Built on first access from the settings map, each key and value turned into a char by
        /// Convert.ToChar, then cached; ToDictionary throws if two keys convert to the same char.
        /// </summary>
        public Dictionary<char, char> CrypticCommandsMap
        {
            get
            {
                return crypticCommandsMap ?? (crypticCommandsMap =
                    settingsManager.GeneralApplicationSettings.CrypticCommandMap
                        .ToDictionary(k => Convert.ToChar(k.Key), v => Convert.ToChar(v.Value)));
            }
        }

        private readonly ISettingsManager settingsManager;
        private TerminalDocumentFacade doc;
        private TerminalKeyActionSet keyActionSet;
        private Dictionary<char, char> crypticCommandsMap;

        public void Init(TerminalKeyActionSet actionSet, TerminalDocumentFacade documentFacade)
        {
            doc = documentFacade;
            keyActionSet = actionSet;
        }

        public void ProcessTerminalKeyDown(KeyEventArgs e, TextPointer caretPosition)
        {
            bool byControl = (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0;

            TextPointer firstPosInLine = TerminalDocumentFacade.GetFirstPositionInCurrentLine(caretPosition, true);

            //Debug info
            string caretContent = new TextRange(caretPosition, caretPosition.GetPositionAtOffset(1) ?? caretPosition).Text;
            // These values only feed Debugger.Log, which outputs nothing when no debugger is
            // attached.
            TextPointerContext caretContext = caretPosition.GetPointerContext(LogicalDirection.Forward);
            int? caretHash = caretPosition.Paragraph?.GetHashCode();
            int? position = firstPosInLine?.GetOffsetToPosition(caretPosition);
            Debugger.Log(0, nameof(TerminalWindow), $"CaretPosition: Context: {caretContext} Paragraph: {caretHash} Offset: {position}  Text:'{caretContent}'\n");

            // Delete at the end of a paragraph is swallowed with a beep.
            if (e.Key == Key.Delete && caretPosition.IsParagraphEnd())
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
                return;
            }

            // Backspace is refused when the caret is at most one symbol past the line's first
            // position, or at a paragraph start; if no first position is found, the first test
            // yields null and counts as false.
            if (e.Key == Key.Back
                    && (
                        (firstPosInLine?.GetPositionAtOffset(1)?.CompareTo(caretPosition) >= 0)
                        || caretPosition.IsParagraphStart()
                       )
               )
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
                return;
            }

            // Left beeps when the caret is at most one symbol into the line.
            if (e.Key == Key.Left && firstPosInLine != null && firstPosInLine.GetOffsetContentToPosition(caretPosition) <= 1)
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
                return;
            }

            // Plain Right or Down at the very end of the last paragraph beeps; with Control held,
            // or elsewhere, it falls through to PadRight below.
            if ((e.Key == Key.Right || e.Key == Key.Down) && !byControl && doc.InLastParagraph(caretPosition) && caretPosition.IsParagraphEnd())
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
                return;
            }

            // & binds tighter than &&, so this reads (Up & Control) && last paragraph; the caret
            // moves only if the history lookup returns true, yet the key is consumed either way.
            if (e.Key == Key.Up & byControl && doc.InLastParagraph(caretPosition))
            {
                if (doc.HandleCommandHistoryRequest(CommandHistoryDirection.Backward, caretPosition))
                {
                    keyActionSet.MoveCaret();
                }

                e.Handled = true;
                return;
            }

            if (e.Key == Key.Down & byControl && doc.InLastParagraph(caretPosition))
            {
                if (doc.HandleCommandHistoryRequest(CommandHistoryDirection.Forward, caretPosition))
                {
                    keyActionSet.MoveCaret();
                }

                e.Handled = true;
                return;
            }

            // Ctrl+W clears the terminal and then repositions the caret.
            if (e.Key == Key.W & byControl)
            {
                keyActionSet.Clear();
                keyActionSet.MoveCaret();
                e.Handled = true;
                return;
            }

            // Space is always routed to InputSpace, with or without modifiers.
            if (e.Key == Key.Space)
            {
                keyActionSet.InputSpace();
                e.Handled = true;
                return;
            }

            // Ctrl+R and Ctrl+E are swallowed with no action.
            if ((e.Key == Key.R || e.Key == Key.E) & byControl)
            {
                e.Handled = true;
                return;
            }

            // Reached only when no rule above returned, so this is false unless the event arrived
            // already handled.
            if (!e.Handled)
            {
                if (e.Key == Key.Down || e.Key == Key.Right)
                {
                    // Right and Down that passed the end-of-line check go to PadRight, which gets
                    // the event args.
                    keyActionSet.PadRight(e);
                }

                switch (e.Key)
                {
                    case Key.Tab:
                        // Tab leaves Handled unset, so default Tab processing can still follow.
                        keyActionSet.HandleTabKey();
                        break;

                    case Key.Return:
                        keyActionSet.HandleEnter();
                        e.Handled = true;
                        return;
                }
            }
        }

        public void ProcessPaste(DataObjectPastingEventArgs e)
        {
            // Non-text data, or text that is empty or whitespace, cancels the paste entirely.
            if (!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
            {
                e.CancelCommand();
                e.Handled = true;
                return;
            }

            string text = e.SourceDataObject.GetData(DataFormats.Text) as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                e.CancelCommand();
                e.Handled = true;
                return;
            }

            var newDataObject = new DataObject();

            var upper = text.ToUpper();
            // Uppercasing happens before substitution, so only uppercase letters or non-letter
            // keys in the table can match.
            var yodified = SubstituteTerminalSymbols(upper);

            newDataObject.SetData(DataFormats.Text, yodified);

            // Replacing DataObject makes the paste insert the transformed text instead of the
            // clipboard text.
            e.DataObject = newDataObject;
        }

        public string SubstituteTerminalSymbols(string text)
        {
            return SubstituteTerminalSymbols(text, CrypticCommandsMap);
        }

        #endregion Key handling methods
    }
}
