/*
 * Keeps a terminal's FlowDocument as a sequence of paragraphs (input prompts, echoed text, error
 * messages and custom ones) together with a command history and a cursor into it. Most document
 * edits are handed as actions to the change delegate given to the constructor, while ClearBlocks,
 * AddPrompt, RemoveLastParagraph and RemoveLastEmptyParagraph edit the blocks directly.
 * AddToHistory and ReplaceLastCommand reset the history cursor to one past the newest entry, and
 * HandleCommandHistoryRequest moves it to refill the command paragraph under the caret. The static
 * TextPointer helpers find line boundaries and the text after the last '>' character.
 */
using Fenvato.Controls.Controls.Terminal.Paragraphs;
using Fenvato.Controls.Enums;

namespace Fenvato.Controls.Controls.Terminal
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Documents;

    public class TerminalDocumentFacade
    {
        #region Members

        /// <summary>
        /// Runs each wrapped edit; the facade depends on it invoking the action, because otherwise
        /// the edit never reaches the document.
        /// </summary>
        private readonly Action<Action> change;
        /// <summary>
        /// Cursor into CommandLog. A value equal to Count means the cursor sits past the newest
        /// entry, on the blank input line.
        /// </summary>
        private int indexInLog;

        #endregion

        #region C'tor

        internal TerminalDocumentFacade(FlowDocument document, Action<Action> change)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (change == null) throw new ArgumentNullException("change");
            this.CommandLog = new List<string>();
            this.change = change;
            this.Doc = document;
            // Clear is passed as a method group, so even the initial wipe goes through change.
            this.change(this.Doc.Blocks.Clear);
        }

        #endregion
        #region Properties

        internal List<string> CommandLog { get; }
        private FlowDocument Doc { get; set; }

        #endregion

        #region Methods

        internal void AdjustLineBreaks(double actualWidth, double spaceWidth)
        {
            // Snapshots the blocks so that each paragraph's adjustment, wrapped on its own, does
            // not run while the live collection is being enumerated. Blocks that are not
            // ParagraphBase are skipped.
            var blocksArray = this.Doc.Blocks.ToArray();
            foreach (var block in blocksArray)
            {
                this.change(() => (block as ParagraphBase)?.AdjustLineBreaks(actualWidth, spaceWidth));
            }
        }

        internal static string GetTextAfterLastPromptBetween(TextPointer firstPosition, TextPointer lastPosition)
        {
            if (firstPosition == null) throw new ArgumentNullException("firstPosition");
            if (lastPosition == null) throw new ArgumentNullException("lastPosition");
            var range = new TextRange(firstPosition, lastPosition);
            // Only the text after the last '>' is kept, and it is trimmed only at the end. For
            // example, "C:\> dir  " gives " dir". Without a '>', the whole text is trimmed at both
            // ends.
            string output; var text = range.Text; var index = text.LastIndexOf(">", StringComparison.Ordinal);
            if (index >= 0) output = text.Substring(index + 1).TrimEnd();
            else output = text.Trim();
            return output;
        }

        internal bool ReplaceLastCommand(string newText)
        {
            // Takes the newest command paragraph that has content and returns false when there is
            // none.
            var commandParagraph = this.Doc.Blocks.OfType<CommandParagraph>().LastOrDefault(b => !b.IsEmpty);
            if (commandParagraph == null) return false;
            this.change(() =>
            {
                commandParagraph.ReplaceContent(newText);
                // Drops every block after the replaced paragraph, so it becomes the last block
                // again.
                this.RemoveUntil(commandParagraph);
            });
            // Removes the newest history entry without adding newText. An empty CommandLog throws
            // ArgumentOutOfRangeException here.
            this.CommandLog.RemoveAt(this.CommandLog.Count - 1);
            this.indexInLog = this.CommandLog.Count;
            return true;
        }

        internal void ClearBlocks()
        {
            this.Doc.Blocks.Clear();
        }

        internal void AddText(string text)
        {
            this.change(() =>
            {
                // Remove the prompt for the current input to keep only one blank space between the two text blocks.
                var commandBlock = this.Doc.Blocks.OfType<CommandParagraph>().LastOrDefault();
                // The null-conditional check also covers a document with no command paragraph.
                if (commandBlock?.IsEmpty == true)
                {
                    this.Doc.Blocks.Remove(commandBlock);
                }

                this.Doc.Blocks.Add(new CommandParagraph(text));
            });
        }

        internal void AddErrorMessage(string text)
        {
            this.change(() =>
            {
                // Remove the prompt for the current input to keep only one blank space between the two text blocks.
                var commandBlock = this.Doc.Blocks.OfType<CommandParagraph>().LastOrDefault();
                if (commandBlock?.IsEmpty == true)
                {
                    this.Doc.Blocks.Remove(commandBlock);
                }

                // ToUpper uses the current culture, and null text stays null.
                this.Doc.Blocks.Add(new ErrorMessageParagraph(text?.ToUpper()));
            });
        }

        internal void DisplayCustomTagMessage(ParagraphBase paragraph)
        {
            this.change(() =>
            {
                // Remove the prompt for the current input to keep only one blank space between the two text blocks.
                var commandBlock = this.Doc.Blocks.OfType<CommandParagraph>().LastOrDefault();
                if (commandBlock?.IsEmpty == true)
                {
                    this.Doc.Blocks.Remove(commandBlock);
                }
                this.Doc.Blocks.Add(paragraph);
            });
        }

        internal void AddPrompt()
        {
            // Added directly rather than through change.
            this.Doc.Blocks.Add(new CommandParagraph());
        }

        internal string GetTextFromLastPrompt()
        {
            // With no blocks, LastBlock is null and this line throws.
            var contentStart = this.Doc.Blocks.LastBlock.ContentStart;
            var contentEnd = this.Doc.Blocks.LastBlock.ContentEnd;
            var range = new TextRange(contentStart, contentEnd);
            return range.Text;
        }

        internal TextPointer GetDefaultCaretPosition()
        {
            // Gives the last insertion position before the document's end, which is the end of the
            // last paragraph's content.
            return this.Doc.ContentEnd.GetInsertionPosition(LogicalDirection.Backward);
        }

        internal static TextPointer GetFirstPositionInCurrentLine(TextPointer caretPosition, bool content = false)
        {
            // Returns null when the caret is not inside a paragraph.
            var lineBeginning = caretPosition.Paragraph?.ContentStart;

            if (content &&
                lineBeginning != null)
            {
                // Steps forward one symbol at a time past tags such as a Run's opening tag until
                // text follows. Running off the document returns null.
                while (lineBeginning.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                {
                    var offset = lineBeginning.GetPositionAtOffset(1);
                    lineBeginning = offset;
                    if (offset == null) break;
                }
            }

            return lineBeginning;
        }

        internal static TextPointer GetLastPositionInCurrentLine(TextPointer caretPosition, bool content = false)
        {
            var lineEnd = caretPosition.Paragraph?.ContentEnd;

            if (content &&
                lineEnd != null)
            {
                // Mirrors the forward walk: steps back past closing tags until text precedes the
                // pointer, or returns null.
                while (lineEnd.GetPointerContext(LogicalDirection.Backward) != TextPointerContext.Text)
                {
                    var offset = lineEnd.GetPositionAtOffset(-1);
                    lineEnd = offset;
                    if (offset == null) break;
                }
            }

            return lineEnd;
        }

        internal bool InLastParagraph(TextPointer position)
        {
            if (position?.Paragraph == null) return false;
            // A position counts as being in the last paragraph only when its paragraph is the
            // document's LastBlock.
            return position.Paragraph.Equals(this.Doc.Blocks.LastBlock);
        }

        internal static bool IsPositionEmpty(TextPointer position)
        {
            var pointer = position;
            var nextPointer = pointer?.GetPositionAtOffset(1);

            // Returns true for a null pointer, a pointer at the document end, a pointer not
            // followed by text, or a next character that is whitespace. A pointer before "a"
            // returns false.
            if (pointer == null ||
                nextPointer == null) return true;

            if (pointer.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text) return true;
            if (string.IsNullOrWhiteSpace(new TextRange(pointer, nextPointer).Text)) return true;

            return false;
        }

        internal bool HandleCommandHistoryRequest(CommandHistoryDirection direction, TextPointer caretPosition)
        {
            var commandParagraph = caretPosition?.Paragraph as CommandParagraph;

            // Returns false when the caret is not inside a CommandParagraph, so the history is
            // left alone.
            if (commandParagraph == null) return false;

            switch (direction)
            {
                case CommandHistoryDirection.Backward:
                    // With log ["a","b"] and cursor 2, the first Backward shows "b" (cursor 1),
                    // the next shows "a" (cursor 0), and further presses stay on "a".
                    if (this.indexInLog > 0) this.indexInLog--;
                    if (this.CommandLog.Count > 0)
                    {
                        commandParagraph.ReplaceContent(this.CommandLog[this.indexInLog]);
                        return true;
                    }
                    break;

                case CommandHistoryDirection.Forward:
                    // Moving from cursor 1 of 2 to 2 equals Count, which clears the paragraph to a
                    // blank input line. This branch returns true even when the log is empty.
                    if (this.indexInLog < this.CommandLog.Count) this.indexInLog++;
                    if (this.CommandLog.Count > 0 &&
                        this.indexInLog < this.CommandLog.Count)
                    {
                        commandParagraph.ReplaceContent(this.CommandLog[this.indexInLog]);
                        return true;
                    }
                    commandParagraph.ReplaceContent(string.Empty);
                    return true;
            }
            return false;
        }

        internal void AddToHistory(string text)
        {
            this.CommandLog.Add(text);
            // After each new entry, the next Backward request starts from the newest command.
            this.indexInLog = this.CommandLog.Count;
        }

        internal void Backup()
        {
            // Backup calls each paragraph directly, whereas Restore runs through change.
            var blocks = this.Doc.Blocks.ToArray();
            foreach (var block in blocks)
            {
                (block as ParagraphBase)?.Backup();
            }
        }

        internal void Restore()
        {
            this.change(() =>
            {
                var blocks = this.Doc.Blocks.ToArray();
                foreach (var block in blocks)
                {
                    (block as ParagraphBase)?.Restore();
                }
            });
        }

        internal void RemoveLastParagraph()
        {
            var lastBlock = this.Doc.Blocks.LastBlock;
            if (lastBlock != null) this.Doc.Blocks.Remove(lastBlock);
        }

        internal void RemoveLastEmptyParagraph()
        {
            // Only a trailing ParagraphBase that reports IsEmpty is removed; any other last block
            // is kept.
            var lastEmptyBlock = this.Doc.Blocks.LastBlock as ParagraphBase;

            if (lastEmptyBlock != null && lastEmptyBlock.IsEmpty)
                this.Doc.Blocks.Remove(lastEmptyBlock);
        }

        #endregion

        private void RemoveUntil(CommandParagraph lastOrDefault)
        {
            // Removes trailing blocks until the given paragraph is last. A null argument does
            // nothing.
            while (lastOrDefault != null && !lastOrDefault.Equals(this.Doc.Blocks.LastBlock))
                this.RemoveLastParagraph();
        }
    }
}
