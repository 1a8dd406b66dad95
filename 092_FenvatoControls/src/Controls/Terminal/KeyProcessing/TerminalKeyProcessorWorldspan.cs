/*
 * Alternative key and paste handling for the terminal. Key rules form one else-if chain, so at
 * most one fires; afterwards Tab and Return still get their shared handling if nothing claimed the
 * event. Compared with TerminalKeyProcessor, F-keys drive the prompt, clearing and history,
 * Ctrl+Up/Down move the caret, many Ctrl+letter presses type the letter, and the substitution
 * table is fixed in code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Controls.Terminal.KeyProcessing
{
    internal sealed class TerminalKeyProcessorWorldspan : TerminalKeyProcessorCommon, ITerminalKeyProcessor
    {
        /// <summary>
        /// Fixed table used by SubstituteTerminalSymbols; for example "[=," becomes "@*#".
        /// </summary>
        public Dictionary<char, char> CrypticCommandsMap { get; } = new Dictionary<char, char>
        {
            ['['] = '@',
            [']'] = '>',
            ['='] = '*',
            [','] = '#',
            [';'] = '$',
        };

        #region Key handling methods

        private readonly KeyConverter keyConverter = new KeyConverter();

        /// <summary>
        /// Ctrl with one of these letters types the letter; A, C, F, L, T and V are absent, so Ctrl
        /// with those keeps default handling.
        /// </summary>
        private readonly IEnumerable<string> notCtrledKeys = "BDEGHIJKMNOPQRSUWXYZ".ToCharArray().Select(c => c.ToString());
        private TerminalKeyActionSet keyActionSet;
        private TerminalDocumentFacade doc;

        public void Init(TerminalKeyActionSet actionSet, TerminalDocumentFacade documentFacade)
        {
            keyActionSet = actionSet;
            doc = documentFacade;
        }

        public void ProcessTerminalKeyDown(KeyEventArgs e, TextPointer caretPosition)
        {
            bool byControl = (e.KeyboardDevice.Modifiers & ModifierKeys.Control) != 0;
            TextPointer firstPosInLine = TerminalDocumentFacade.GetFirstPositionInCurrentLine(caretPosition, true);

            // Escape and Oem6 both start a new prompt.
            if (e.Key == Key.Escape || e.Key == Key.Oem6)
            {
                keyActionSet.InsertNewPrompt();
                e.Handled = true;
            }
            else if (e.Key == Key.F4)
            {
                // Unlike Ctrl+W in the other processor, F4 clears without moving the caret
                // afterward.
                keyActionSet.Clear();
                e.Handled = true;
            }
            else if (e.Key == Key.F5) //Up
            {
                // F5 steps back through command history, without the last-paragraph check the
                // other processor applies.
                if (doc.HandleCommandHistoryRequest(CommandHistoryDirection.Backward, caretPosition))
                {
                    keyActionSet.MoveCaret();
                }

                e.Handled = true;
            }
            else if (e.Key == Key.Delete && caretPosition.IsParagraphEnd())
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
            }
            else if (e.Key == Key.Back
                   && (
                        (firstPosInLine?.GetPositionAtOffset(1)?.CompareTo(caretPosition) >= 0)
                        || caretPosition.IsParagraphStart()
                       )
                )
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
            }
            else if (e.Key == Key.Left && firstPosInLine != null && firstPosInLine.GetOffsetContentToPosition(caretPosition) <= 1)
            {
                keyActionSet.PlayBeep();
                e.Handled = true;
            }
            else if (e.Key == Key.Space)
            {
                keyActionSet.InputSpace();
                e.Handled = true;
            }
            else if (e.Key == Key.Right)
            {
                // Nothing here marks Right handled, so the default move follows unless PadRight
                // sets Handled.
                keyActionSet.PadRight(e);
            }
            else if (e.Key == Key.Up & byControl)
            {
                // Ctrl+Up and Ctrl+Down move the caret rather than browse history.
                keyActionSet.MoveCaretUp();
                e.Handled = true;
            }
            else if (e.Key == Key.Down & byControl)
            {
                keyActionSet.MoveCaretDown();
                e.Handled = true;
            }
            else if (byControl && ConvertStringToKeys(notCtrledKeys).Contains(e.Key))
            {
                // Example: Ctrl+K converts to "K" and is typed through InputText as if pressed
                // alone.
                var text = keyConverter.ConvertToString(e.Key)?.ToUpper();
                keyActionSet.InputText(text);
                e.Handled = true;
            }

            // Tab and Return reach here only when no branch above handled them.
            if (!e.Handled)
            {
                switch (e.Key)
                {
                    case Key.Tab:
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
            // Unlike the other processor, a non-text or blank paste is left alone rather than
            // cancelled, and the text is uppercased but not run through the substitution table.
            if (!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
            {
                return;
            }

            string text = e.SourceDataObject.GetData(DataFormats.Text) as string;
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var upper = text.ToUpper();
            var newDataObject = new DataObject();
            newDataObject.SetData(DataFormats.Text, upper);

            e.DataObject = newDataObject;
        }

        /// <summary>
        /// Rebuilt on every Ctrl key press; names that Enum.TryParse cannot read as a Key are
        /// skipped.
        /// </summary>
        private static IEnumerable<Key> ConvertStringToKeys(IEnumerable<string> keyStrings)
        {
            List<Key> keys = new List<Key>();
            foreach (string keyString in keyStrings)
            {
                if (Enum.TryParse<Key>(keyString, out Key parsedKey))
                {
                    keys.Add(parsedKey);
                }
            }

            return keys;
        }

        public string SubstituteTerminalSymbols(string text)
        {
            return SubstituteTerminalSymbols(text, CrypticCommandsMap);
        }

        #endregion Key handling methods
    }
}
