/*
 * Static helpers that let the key plugin read and drive the terminal rich text box of the current
 * terminal control and turn key assignments into terminal entries. The caret helpers walk WPF
 * TextPointers one symbol at a time, count only text symbols as columns and line starts as rows,
 * and GetTextPointer converts a row and column back into a position. Hidden marks are
 * one-character runs whose language tag carries a kind letter at index 5; InsertHiddenTab writes
 * them, and ProcessTab and GetTerminalCommandAtCaret read them back. DoTransmit reads the entry at
 * the caret and hands it to CoreHelper, optionally switching windows around the send, while
 * AddMessageInTerminal wraps text to 64 columns and types or appends it. TruncateTerminalEntry
 * maps named codes to characters, and both AddTerminalCommands overloads use it to split an
 * assignment into entries, with the static buf holding text between buffered AddMessageInTerminal
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Controls;
using System.Windows.Documents;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Helpers.Core;
using System.Xml.XPath;
using System.Windows.Markup;
using Fenvato.Smartpoint.Helpers.UI;
using System.Diagnostics;
using System.Windows.Controls;
using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
using System.Globalization;
using System.Windows.Threading;
using Fenvato.DesktopHelper;
using Fenvato.TravelData;
using System.Text.RegularExpressions;
using Application = System.Windows.Application;
using TextBox = System.Windows.Controls.TextBox;

namespace Fenvato.Smartpoint.Plugins.PKeys.Helper
{
    /// <summary>
    /// Provides common methods that can be used to work with input commands.
    /// </summary>
    internal static partial class CommandHelper
    {
        #region Fields

        /// <summary>
        /// Regular expression of a command string. 
        /// </summary>
        private const string COMMANDPARSERREGULAREXPRESSION = "(?<hostCommand><.*?>)(?<command>(.*?(?=<)|.*))";

        /// <summary>
        /// Separates the commands from the parser command string. 
        /// </summary>
        private const string COMMANDLOADREGULAREXPRESSION = "(?<command>.*?)(?<hostCommand>(?=<).*?>|$)";

        #endregion

        #region Static Fields

        /// <summary>
        /// each comand block has its own language tag recorded in the text file. this number is used for that tag. things crash  if
        /// this tag is reused too often so we keep it going up then round back to 00 after 99 . This is a potential for a bug however
        /// the damage would be minimal. assume we keep going up to 1 tag per second of operation. every 100 sec or 1min 40 the number
        /// will get reused by an old tag which will in turn cause the number to round back to 00 its recently assigned file location
        /// would then be overwritten. Users would lose the last 100 sec of their n a line of their 999 line format which is not fatal. We
        /// could make the number go up and above two digits but when we are working with texpointers we run the risk of making these 
        /// particular tags too long to be valid.
        /// </summary>
        private static int iNextLanguageTag = 0;

        /// <summary>
        /// Holds text passed to AddMessageInTerminal with buff set to true; the next unbuffered
        /// call prefixes it to its own text and clears it. Being static, it is shared by every
        /// caller.
        /// </summary>
        internal static StringBuilder buf = new StringBuilder();
        #endregion

        #region Private Properties

        /// <summary>
        /// Gets the Regular expression of a command string.
        /// Can be used to parse a command string and extract command.
        /// </summary>
        /// <value>The Regular expression.</value>
        internal static string CommandParserRegularExpression
        {
            get
            {
                // Each match starts at a host command, taken lazily from '<' to the first '>',
                // followed by the text up to the next '<' or the end. For "<P>ABC<GT>" the matches
                // are ("<P>", "ABC") and ("<GT>", ""); text before the first '<' belongs to no
                // match.
                return COMMANDPARSERREGULAREXPRESSION;
            }
        }

        /// <summary>
        /// Gets the Regular expression of a command string.
        /// Can be used to parse a command string and extract command.
        /// </summary>
        /// <value>The Regular expression.</value>
        internal static string CommandLoadRegularExpression
        {
            get
            {
                // Each match takes text lazily up to the next '<' and then the host command
                // through the first '>', or the end of the string. For "AB<DOT>CD" the matches are
                // ("AB", "<DOT>") and ("CD", ""); an empty match at the end adds nothing.
                return COMMANDLOADREGULAREXPRESSION;
            }
        }

      

        #endregion

        #region Public Methods
        /// <summary>
        /// Replaces the dates and times.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <returns></returns>
        internal static string ReplaceDatesAndTimes(string entry)
        {
            // Each placeholder is replaced only when present, and DateTime.Now is read separately
            // for each one, so the values come from the moment each replacement runs.
            if (entry.Contains("<DATE>"))
            {
                string date = DateTime.Now.ToDDMMMFormatString();
                entry = entry.Replace("<DATE>", date);
            }

            if (entry.Contains("<DATE:dMMM:}"))
            {
                // The invariant culture keeps the month abbreviation in English whatever the
                // user's culture, and the upper-casing gives a two-digit day, a slash and a
                // capitalised three-letter month.
                string date = DateTime.Now.ToString("dd/MMM", CultureInfo.InvariantCulture).ToUpper(CultureInfo.InvariantCulture);
                entry = entry.Replace("<DATE:dMMM:}", date);
            }

            if (entry.Contains("<TIME>"))
            {
                string time = DateTime.Now.ToHHMMFormatString();
                entry = entry.Replace("<TIME>", time);
            }

            return entry;
        }
        /// <summary>
        /// Gets the cursor column.
        /// </summary>
        /// <returns></returns>
        internal static int GetCursorColumn()
        {
            // Counts text symbols from the start of the caret's line up to the caret; element
            // edges such as run starts and ends are passed over without counting. With "AB" on the
            // line and the caret after B, the result is 2, so columns are zero-based positions of
            // the caret.
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            int column = 0;

            for (TextPointer pText = (rtb).CaretPosition.GetLineStartPosition(0);
                 pText != null && pText.CompareTo((rtb).CaretPosition) < 0;
                 )
            {
                // Only text symbols advance the column, so splitting a line into several runs does
                // not change the count.
                if (pText.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    column++;
                }
                pText = pText.GetPositionAtOffset(1, LogicalDirection.Forward);
            }
            return column;
        }
        /// <summary>
        /// Determines whether [is mapped keyboard mode].
        /// </summary>
        /// <returns></returns>
        internal static bool IsMappedKeyboardMode()
        {
            // Only a GdConnection carries the mapped mode flag; any other connection type reports
            // false.
            ConnectionType connectionType = UIHelper.Instance.CurrentTEControl.Connection.ConnectionType;
            var gdConnection = connectionType as GdConnection;
            if (gdConnection != null)
            {
                return gdConnection.ConnectionName.ApolloElsavanMode;
            }
            return false;
        }

        /// <summary>
        /// Sets the caret position in rich edit control.
        /// </summary>
        /// <param name="caretPos">Caret position.</param>
        /// <param name="rtb">Rich text box.</param>
        internal static void SetCaretPosition(TextPointer caretPos, SmartRichTextBox rtb)
        {
            // A null position or a null box leaves the caret where it is.
            if (caretPos != null)
            {
                if (rtb != null)
                {
                    rtb.CaretPosition = caretPos;
                }
            }
        }


        /// <summary>
        /// Sets the caret position to end of line.
        /// </summary>
        /// <param name="rtb">The RTB.</param>
        internal static void SetCaretPositionToEndOfLine(SmartRichTextBox rtb)
        {
            // GetLineStartPosition(1) is the start of the next line; on the last line it is null,
            // so the document end stands in as the far end.
            TextPointer lineEnd = rtb.CaretPosition.GetLineStartPosition(1);
            if (lineEnd == null)
            {
                lineEnd = rtb.CaretPosition.DocumentEnd;
            }

            TextPointer lineStart = rtb.CaretPosition.GetLineStartPosition(0);

            // Steps backward from the line end until the text just before the pointer is not a
            // line break, so the caret lands after the last visible character. On a line with no
            // such character it stops at the line start.
            while (lineStart.GetOffsetToPosition(lineEnd) != 0)
            {
                if (lineEnd.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.Text)
                {
                    string s = lineEnd.GetTextInRun(LogicalDirection.Backward);
                    if (!s.EndsWith("\n") && !s.EndsWith("\r"))
                    {
                        break;
                    }
                }
                // Moving by one symbol also crosses run and paragraph edges, so the loop can pass
                // element boundaries on its way back.
                lineEnd = lineEnd.GetPositionAtOffset(-1);
            }
            SetCaretPosition(lineEnd, rtb);
        }


        /// <summary>
        /// Sets the caret position to next line.
        /// </summary>
        /// <param name="rtb">The RTB.</param>
        internal static void SetCaretPositionToNextLine(SmartRichTextBox rtb)
        {
            // With the caret anywhere before the document end, a paragraph break is inserted at
            // the caret and the caret moves to the document end; the steps below run only when the
            // caret is already at the end.
            if (rtb.CaretPosition.CompareTo(rtb.CaretPosition.DocumentEnd) == -1)
            {
                TextPointer lineStart = rtb.CaretPosition.InsertParagraphBreak();
                rtb.CaretPosition = rtb.CaretPosition.DocumentEnd;
                return;
            }

            // On the last line there is no next line to move to, so the caret goes to the end of
            // the line and a break is inserted there first.
            if (rtb.CaretPosition.GetLineStartPosition(1) == null)
            {
                SetCaretPositionToEndOfLine(rtb);
                TextPointer lineStart = rtb.CaretPosition.InsertParagraphBreak();
            }

            // By now a following line exists, and the caret moves to its start.
            if (rtb.CaretPosition.GetLineStartPosition(1) != null)
            {
                SetCaretPosition(rtb.CaretPosition.GetLineStartPosition(1), rtb);
            }
        }
        /// <summary>
        /// Numbers the of rows.
        /// </summary>
        /// <returns></returns>
        internal static int NumberOfRows()
        {
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            int row = 0;

            // Skips forward past the document's opening element edges to the first position inside
            // a paragraph; an empty document with no paragraph gives 0.
            TextPointer pText = rtb.CaretPosition.DocumentStart;
            while (pText != null && pText.Paragraph == null)
            {
                pText = pText.GetPositionAtOffset(1);
            }

            // Hops from line start to line start until none is left. For three lines the hops
            // reach lines two and three and then null, giving 3.
            while (pText != null)
            {
                pText = pText.GetLineStartPosition(1);
                row++;
            }
            return row;
        }

        /// <summary>
        /// Converts a zero-based row and column into a TextPointer, optionally padding missing
        /// rows. With row text "ABC" and nColumn 1 the column walk visits A and then B, and returns
        /// the position just before B. The result is the last position visited, not the one the
        /// walk stopped on.
        /// </summary>
        internal static TextPointer GetTextPointer(int nRow, int nColumn, bool bAddRowsIfNeeded, SmartRichTextBox rtb)
        {
            TextPointer pText = rtb.CaretPosition.DocumentStart;
            // A document with no paragraph has one inserted at the caret, and the search starts
            // again from the document start.
            while(pText != null && pText.Paragraph == null)
            {
                pText = pText.GetPositionAtOffset(1);
                if(pText == null)
                {
                    rtb.CaretPosition.InsertParagraphBreak();
                    pText = rtb.CaretPosition.DocumentStart;
                }
            }
            // Each successful hop uses up one row, so whatever is left in nRow afterwards is the
            // number of rows the document lacks.
            while(pText != null &&  nRow > 0)
            {
                pText = pText.GetLineStartPosition(1);
                if(pText != null)
                    nRow--;
            }
            // Falls back to the last position, searching back from the document end, that lies
            // inside a paragraph.
            if(pText == null)   // There are not enough rows already.
            {
                pText = rtb.CaretPosition.DocumentEnd;
                while(pText != null && pText.Paragraph == null)
                {
                    pText = pText.GetPositionAtOffset(-1);
                }
            }

            if(bAddRowsIfNeeded)
            {
                // Each missing row appends one Run holding a single space to the paragraph at
                // pText, counting nRow down to zero.
                while(nRow > 0)
                {
                    Run runrow = new Run();
                    runrow.Text = " ";
                    pText.Paragraph.Inlines.Add(runrow);
                    nRow--;
                }
            }

            Paragraph p = null;
            TextPointer pPrev = pText;
            if(pText != null)
                p = pText.Paragraph;
            
            // The walk stops when nColumn drops below zero, when it leaves the starting paragraph,
            // or when a CR or LF is next, so a column past the line's end gives the position
            // before the line break.
            while (pText != null && nColumn > -1 && p == pText.Paragraph)
            {
                pPrev = pText;
                // Non-text symbols such as run edges are stepped over without using up a column.
                if (pText.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                {
                    pText = pText.GetPositionAtOffset(1);
                    continue;
                }
                else if (pText.GetTextInRun(LogicalDirection.Forward)[0] == '\r' || pText.GetTextInRun(LogicalDirection.Forward)[0] == '\n')
                {
                    break;
                }
                nColumn--;
                pText = pText.GetPositionAtOffset(1);
            }

            return pPrev;
        }
        /// <summary>
        /// Processes the tab.
        /// </summary>
        /// <param name="bBackTab">BackTab flag.</param>
        internal static void ProcessTab(bool bBackTab)
        {
            // Moves the caret to the next tab stop, or to the previous one when bBackTab is set. A
            // stop is either a one-character run whose language tag has 't' at index 5, where the
            // caret goes before it, or the interpunct display character, where the caret goes
            // after it.
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            TextPointer pStart = rtb.CaretPosition;
            TextPointer pTerminate = rtb.Document.ContentStart;

            // Stays true until the first text symbol has been looked at. On a forward tab that
            // first symbol is not tested as a hidden run, and on a back tab it is not tested as an
            // interpunct, so the caret does not stop where it already is.
            bool bBlanksOnly = true;
            char cTab = '·';    // display type interpunct

            // Two passes give wraparound: if the first reaches the end of the document without a
            // stop, the second starts again from the document start, or from the end when tabbing
            // back.
            for (int nCheck = 0; nCheck < 2; nCheck++)
            {
                TextPointer pText = pStart;
                if (bBackTab)
                    pText = pText.GetPositionAtOffset(-1);

                for (; pText != null; pText = pText.GetPositionAtOffset(bBackTab ? -1 : 1))
                {
                    if (pText.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                    {
                        // The cast assumes every text symbol lies inside a Run.
                        Run run = (Run)pText.Parent;    
                        if (!bBlanksOnly || bBackTab)
                        {
                            // If language is hidden text, go to next char after.
                            if (run.Text.Length == 1 && run.Language.ToString().Length > 5 && run.Language.ToString()[5] == 't')
                            {
                                rtb.CaretPosition = pText;
                                break;
                            }
                        }
                        // If we are at first blank, next char is tab, go past it.
                        if (!bBlanksOnly || !bBackTab)
                        {
                            if (pText.GetTextInRun(LogicalDirection.Forward)[0] == cTab)
                            {
                                rtb.CaretPosition = pText.GetPositionAtOffset(1);
                                break;
                            }
                        }
                        bBlanksOnly = false;
                    }
                }
                // A pointer still set here means the inner loop ended on a break, so a stop was
                // found.
                if(pText != null)
                    break;
                pStart = bBackTab ? rtb.Document.ContentEnd : pTerminate;
            }
        }
        /// <summary>
        /// Gets the cursor row.
        /// </summary>
        /// <returns></returns>
        internal static int GetCursorRow()
        {
            // Returns the caret's zero-based line index, counted the same way GetTextPointer
            // counts nRow: it finds the first position inside a paragraph and then hops line
            // starts until it reaches the caret's line. With the caret on the third line the
            // result is 2.
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            int row = 0;
            TextPointer pText;
            for (pText = rtb.CaretPosition.DocumentStart;
                 pText != null && pText.Paragraph == null;
                 pText = pText.GetPositionAtOffset(1))
            {
            }
            for (;
                 pText != null && pText.GetLineStartPosition(0).CompareTo(rtb.CaretPosition.GetLineStartPosition(0)) < 0;
                 pText = pText.GetLineStartPosition(1))
            {
                row++;
            }
            return row;
        }
        /// <summary>
        /// Sets the caret position.
        /// </summary>
        /// <param name="nRow">Row.</param>
        /// <param name="nColumn">Column.</param>
        /// <param name="bAddRowsIfNeeded">Add rows flag if needed.</param>
        /// <param name="rtb">Rich text box.</param>
        internal static void SetCaretPosition(int nRow, int nColumn, bool bAddRowsIfNeeded, SmartRichTextBox rtb)
        {
            // Combines GetTextPointer and the pointer overload; a null position leaves the caret
            // unmoved.
            TextPointer pTarget = GetTextPointer(nRow, nColumn, bAddRowsIfNeeded, rtb);
            if(pTarget != null)
            {
                SetCaretPosition(pTarget, rtb);
            }

        }


        /// <summary>
        /// Gets the current window document.
        /// </summary>
        /// <param name="teControl">TE control.</param>
        /// <returns></returns>
        internal static FlowDocument GetDocumentToPrint(TEControl teControl)
        {
            // Copies the terminal document by saving its whole content as XAML and loading it into
            // a new FlowDocument, so the caller gets new elements instead of the live document.
            FlowDocument doc = teControl.TerminalRTB.Document;

            MemoryStream stream = new MemoryStream();
            var documentTextRange = new TextRange(doc.ContentStart, doc.ContentEnd);
            documentTextRange.Save(stream, DataFormats.Xaml);
            // Rewinds the stream after Save so that Load reads from the first byte.
            stream.Position = 0;
            var docRtbFd = new FlowDocument();

            var docRtbTextRange = new TextRange(docRtbFd.ContentStart, docRtbFd.ContentEnd);
            docRtbTextRange.Load(stream, DataFormats.Xaml);
            return docRtbFd;
        }

        /// <summary>
        /// Deletes the chars.
        /// </summary>
        /// <param name="pText">The text.</param>
        /// <param name="nStart">The start.</param>
        /// <param name="nCount">The count.</param>
        internal static void DeleteChars(TextPointer pText, int nStart, int nCount)
        {
            // Skips nStart text symbols and then deletes nCount characters one at a time, all
            // within the paragraph that pText starts in. Both phases stop early at a CR or LF. For
            // "ABCDE" with nStart 1 and nCount 2 the result is "ADE".
            Paragraph p = pText.Paragraph;
            while (pText != null && nStart > 0 && pText.Paragraph == p)
            {
                if (pText.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                {
                    pText = pText.GetPositionAtOffset(1);
                    continue;
                }
                else if (pText.GetTextInRun(LogicalDirection.Forward)[0] == '\r' || pText.GetTextInRun(LogicalDirection.Forward)[0] == '\n')
                {
                    break;
                }
                pText = pText.GetPositionAtOffset(1);
                nStart--;
            }

            while (pText != null && nCount > 0 && pText.Paragraph == p)
            {
                if (pText.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                {
                    pText = pText.GetPositionAtOffset(1);
                    continue;
                }
                else if (pText.GetTextInRun(LogicalDirection.Forward)[0] == '\r' || pText.GetTextInRun(LogicalDirection.Forward)[0] == '\n')
                {
                    break;
                }
                // The pointer does not move after a deletion, because the following text shifts
                // into its place, so the next pass deletes the next character.
                int actual =  pText.DeleteTextInRun(1);
                nCount--;
            }
        }
        /// <summary>
        /// Ensures the minimum windows.
        /// </summary>
        /// <param name="count">The count.</param>
        internal static void EnsureMinimumWindows(int count)
        {
            // TEControls holds two controls per tab, at tab*2 and tab*2+1, and the steps below use
            // that layout to move between tab indexes and control indexes.
            bool bMadeNew = false;
            int nTabSelected = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex;
            // Records whether focus was in the bottom control of the selected tab's pair, so the
            // same half can be focused again at the end.
            bool bOrgFocusStateIsAtBottom = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(nTabSelected * 2).BottomTEControl.Guid ==
               UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.CurrentTEControl.Guid;
            for (int i = 0; i < (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls).Count(); i += 2)
            {
                // Each tab whose first control lacks split screen is selected, and its bottom and
                // then top control is focused; that counts as a change that needs the original
                // focus restored.
                if (!UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(i).IsSplitScreenEnabled)
                {
                    UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex = i / 2;
                    UIHelper.Instance.SeFocusToBottomTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(i).DoubleTEControl);
                    UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(i).DoubleTEControl, false);
                    bMadeNew = true;
                }
            }

            if (!UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.IsInGridView)
            {
                // Outside grid view, new terminal tabs are opened until the control count reaches
                // count.
                while (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.Count() < count)
                {
                    SmartpointCommands.NewTerminalTab.Execute(null, null);
                    UIHelper.Instance.SeFocusToBottomTEControl(UIHelper.Instance.CurrentTEControl.DoubleTEControl);
                    UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentTEControl.DoubleTEControl, false);
#pragma warning disable CS0219 // Variable is assigned but its value is never used
                    // Invoking an empty delegate at Background priority blocks until the
                    // dispatcher has run the higher-priority work already queued, so the new tab's
                    // controls exist before the count is checked again.
                    object ignored = Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new ThreadStart(delegate { }));
#pragma warning restore CS0219 // Variable is assigned but its value is never used
                    bMadeNew = true;
                }
            }

            if (bMadeNew)
            {
                // Puts back the originally selected tab and the half that had focus, then makes
                // the matching pair member current.
                UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex = nTabSelected;
                if (bOrgFocusStateIsAtBottom)
                {
                    UIHelper.Instance.SeFocusToBottomTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(nTabSelected).DoubleTEControl, false);
                }
                else
                {
                    UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(nTabSelected).DoubleTEControl, false);
                }

                UIHelper.Instance.CurrentTEControl =
                    UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(nTabSelected * 2 +
                                                                                                            (bOrgFocusStateIsAtBottom
                                                                                                                 ? 1
                                                                                                                 : 0));
                UIHelper.Instance.SetFocusToCurrentTEControl();
            }


            // Sets the line height on every control's document, whether or not anything was
            // created above.
            foreach (TEControl teContrl in UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls)
            {
                teContrl.TerminalRTB.Document.LineHeight = 0.01;
            }
        }
        /// <summary>
        /// Changes the window.
        /// </summary>
        /// <param name="windowNumber">The window number.</param>
        internal static void ChangeWindow(int windowNumber)
        {
            // windowNumber is one-based across all controls. Number 3 selects tab 1 and, being
            // odd, focuses the top half and makes control index 2 current; number 4 selects the
            // same tab, focuses the bottom half and makes index 3 current. Numbers above the
            // control count change nothing.
            if (windowNumber <= UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.Count())
            {
                bool bTopWindow = Convert.ToInt32(windowNumber) % 2 == 0;
                UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex = (windowNumber - 1) / 2;

                if (bTopWindow)
                {
                    UIHelper.Instance.SeFocusToBottomTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex).DoubleTEControl, false);
                }
                else
                {
                    UIHelper.Instance.SetFocusToTopTEControl(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex).DoubleTEControl, false);
                }
                UIHelper.Instance.CurrentTEControl = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex * 2 + (bTopWindow ? 1 : 0));

                UIHelper.Instance.SetFocusToCurrentTEControl();
                // Sets the current control again after the focus call, so it holds the chosen
                // control once this method returns.
                UIHelper.Instance.CurrentTEControl = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex * 2 + (bTopWindow ? 1 : 0));
            }
        }
        /// <summary>
        /// Gets the terminal command at caret.
        /// </summary>
        /// <returns></returns>
        internal static string GetTerminalCommandAtCaret()
        {
            // Rebuilds the command at the caret by walking backward one symbol at a time and
            // prepending characters, so the entry grows from right to left.
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            Paragraph p = null;
            bool bAfterBlank = false;
            string entry = "";
            TextPointer pText;
            // Starts one symbol before the caret and runs until the document start, unless a break
            // below ends it first.
            for (pText = (rtb).CaretPosition.GetPositionAtOffset(-1); pText != null; pText = pText.GetPositionAtOffset(-1))
            {
                if (pText.GetTextInRun(LogicalDirection.Forward).StartsWith(" "))
                {
                    bAfterBlank = true;
                }

                // On crossing into an earlier paragraph, the walk stops if a blank has already
                // been seen; otherwise a space is prepended to join the lines.
                if (pText.Paragraph != null)
                {
                    if (pText.Paragraph != p)
                    {
                        if (p != null)
                        {
                            if (bAfterBlank)
                            {
                                break;
                            }
                            entry = " " + entry;
                        }
                        p = pText.Paragraph;
                    }
                }

                if (pText.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    if (pText.Parent.GetType() == typeof(Run))
                    {
                        Run run = (Run)pText.Parent;
                        // Tagged one-character runs stand for something other than their visible
                        // text: a 'p' tag prepends the character at index 6 of the tag, a 'c' tag
                        // prepends '<', and any other tag, such as a hidden tab, adds nothing.
                        if (run.Text.Length == 1 && run.Language.ToString().Length > 5)
                        {
                            if (run.Language.ToString()[5] == 'p')
                            {
                                entry = run.Language.ToString()[6] + entry;
                                continue;
                            }
                            if (run.Language.ToString()[5] == 'c')
                            {
                                entry = "<" + entry;
                            }
                            continue;
                        }

                        // Once a blank has been seen, a CR or LF just ahead ends the walk, so the
                        // entry does not run into an earlier line.
                        if (bAfterBlank)
                        {
                            if (pText.GetTextInRun(LogicalDirection.Forward)[0] == '\r')
                            {
                                break;
                            }
                            if (pText.GetTextInRun(LogicalDirection.Forward)[0] == '\n')
                            {
                                break;
                            }
                        }
                        entry = pText.GetTextInRun(LogicalDirection.Forward)[0] + entry;
                    }
                }
            }

            string[] segments = entry.Split(new[] { " " }, StringSplitOptions.None);
            string s = "";
            for (int nSeg = 0; nSeg < segments.Length; nSeg++)
            {
                int nXMark = segments[nSeg].IndexOf('\uFFFF');
                if (nSeg < segments.Length - 1 && nXMark == -1)
                {
                    s += segments[nSeg].PadRight(64).Substring(0, 64);
                }
                else
                {
                    if (nXMark != -1)
                    {
                        string segregmnt = segments[nSeg].Substring(0, nXMark) + "\r";
                        segments[nSeg] = segregmnt;
                    }
                    s += segments[nSeg].Substring(0, Math.Min(64, segments[nSeg].Length));
                }
            }
            // Keeps only the text after the last '>'; with no '>' the index is -1 and the whole
            // string is kept, so ">A" gives "A" and "A" stays "A".
            int opbracket = s.LastIndexOf('>');

            s = s.Substring(opbracket + 1);

            return s;
        }
        /// <summary>
        /// Indexes to current terminal.
        /// </summary>
        /// <returns></returns>
        internal static int IndexToCurrentTerminal()
        {
            // Gives the zero-based index of the current control in TEControls: tab*2, plus 1 when
            // the current control is the bottom of the pair. On tab 1 with the bottom focused this
            // is 3, and adding one gives ChangeWindow's number 4.
            int window1Index = UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TETabControl.SelectedIndex * 2;

            if (UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls.ElementAt(window1Index).BottomTEControl.Guid == UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.CurrentTEControl.Guid)
            {
                window1Index += 1;
            }

            return window1Index;
        }
        /// <summary>
        /// Does the transmit.
        /// </summary>
        /// <param name="cmd"></param>
        internal static void DoTransmit(string cmd)
        {
            // In password entry, cmd is inserted as hidden text and Return is sent; the screen is
            // not read.
            if (UIHelper.Instance.CurrentTEControl.IsPasswordEntry)
            {
                UIHelper.Instance.CurrentTEControl.InsertHiddenText(cmd);

                if (UIHelper.Instance.CurrentTEControl != null)
                {
                    CoreHelper.Instance.SendReturnnKeyPress(UIHelper.Instance.CurrentTEControl);
                }
            }
            else
            {
                // Otherwise the entry sent is read from the screen at the caret; cmd matters only
                // for its "<WIN=" prefix.
                string e = GetTerminalCommandAtCaret();
                int window = 0;
                if (cmd.StartsWith("<WIN="))
                {
                    // Remembers the current one-based window so it can be reselected after the
                    // send.
                    window = IndexToCurrentTerminal() + 1;
                    // Reads the single character at index 6 as the target window number; a
                    // character that is not a digit makes Convert throw.
                    int newWindow = Convert.ToInt32(cmd.Substring(6, 1));
                    if (window != newWindow)
                        AddMessageInTerminal("\r", false);
                    // The entry was read before this switch, so text from the original window is
                    // sent to the target window.
                    ChangeWindow(newWindow);
                }

                UIHelper.Instance.CurrentTEControl.StoreLastEntry(e);
                try
                {
                    // A failed send is tried once more with a carriage return appended, and a
                    // second failure is ignored.
                    CoreHelper.Instance.SendHostCommand(e, UIHelper.Instance.CurrentTEControl, false);
                }
                catch (Exception)
                {
                    // attempt the same command again.
                    try
                    {
                        CoreHelper.Instance.SendHostCommand(e + '\r', UIHelper.Instance.CurrentTEControl, false);
                    }
                    catch
                    {
                        // With this error check it is useless to show in the rtb that the commmand failed.
                        // otherwise we constantly have to tell the user their command failed for no reason.
                    }
                }
                // window stays 0 when there was no "<WIN=" prefix, so the focus changes back only
                // after a switch.
                if (window != 0)
                {
                    ChangeWindow(Convert.ToInt32(window));
                }
            }
        }

        /// <summary>
        /// adds messabe in terminal.
        /// </summary>
        /// <param name="sText">The s text.</param>
        /// <param name="buff">Weather the message is going to be buffered until a true flag is sent.</param>
        internal static void AddMessageInTerminal(string sText, bool buff = false)
        {
            // for use where we want one controlled line not an entry prompt.
            if (buff)
            {
                // Buffered text is kept for the next unbuffered call and nothing is shown now.
                buf.Append(sText);
                return;
            }
            sText = buf.ToString() + sText;
            buf.Clear();

            StringBuilder newText = new StringBuilder();
            int i = 0;
            // Wrapping starts from the caret's current column, so the first output line is counted
            // from where the caret sits.
            int col = GetCursorColumn();
            while (i < sText.Length)
            {
                if (i + 1 < sText.Length)
                {
                    // A CR LF pair is copied unchanged and resets the column.
                    if (sText.Substring(i, 2) == "\r\n")
                    {
                        newText.Append(sText.Substring(i, 2));
                        col = 0;
                        i += 2;
                        continue;
                    }
                }
                // A lone CR pads with spaces to column 64 before a CR LF is written; with the
                // column at 10 and text "X\r", the output is X, 53 spaces and CR LF.
                if (sText[i] == '\r')
                {
                    string cPad = "";
                    newText.Append(cPad.PadRight(Math.Max(0, 64 - col)));
                    newText.Append("\r\n");
                    col = 0;
                    i += 1;
                }
                else if (col >= 64)
                {
                    newText.Append("\r\n");
                    newText.Append(sText[i]);
                    col = 1;
                    i += 1;
                }
                else
                {
                    newText.Append(sText[i]);
                    col += 1;
                    i += 1;
                }
            }
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            TextRange tr = new TextRange(rtb.CaretPosition, rtb.CaretPosition.DocumentEnd);
            // When more than two characters lie between the caret and the document end, the text
            // is typed in at the caret; otherwise it is appended at the end and the caret moves to
            // the document end.
            if (tr.Text.Length > 2)
            {
                object textContainer = typeof(TextBox).GetProperty("TextContainer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rtb, null);
                textContainer.GetType().GetProperty("UndoEnabled", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(textContainer, true, null);

                string sOut = newText.ToString();
                // ToUpper with no argument upper-cases using the current culture.
                sOut = sOut.ToUpper();
                for (i = 0; i < sOut.Length; i++)
                {
                    // Each CR LF pair in the output moves the caret to the next line instead of
                    // being typed.
                    if (i < sOut.Length - 1 && sOut[i] == '\r' && sOut[i + 1] == '\n')
                    {
                        i++;
                        SetCaretPositionToNextLine(rtb);
                    }
                    else
                    {
                        // Every other character is raised on the box as a synthetic TextInput
                        // event, so the box's own text input handling places it as if it had been
                        // keyed.
                        TextComposition textComposition = new TextComposition(InputManager.Current,
                                                                                 Keyboard.FocusedElement,
                                                                                 sOut[i].ToString());
                        var routedEvent = new TextCompositionEventArgs(Keyboard.PrimaryDevice, textComposition)
                        {
                            RoutedEvent = TextCompositionManager.TextInputEvent
                        };
                        rtb.RaiseEvent(routedEvent);
                    }
                }
            }
            else
            {
                string sOut = newText.ToString();
                sOut = sOut.ToUpper();
                UIHelper.Instance.CurrentTEControl.TerminalRTB.AppendText(sOut);
                UIHelper.Instance.CurrentTEControl.TerminalRTB.CaretPosition = UIHelper.Instance.CurrentTEControl.TerminalRTB.CaretPosition.DocumentEnd;
            }
        }

        /// <summary>
        /// Inserts the hidden tab.
        /// </summary>
        internal static void InsertHiddenTab()
        {
            // Places a hidden tab mark, shown as '§', at the caret and moves the caret after it.
            SmartRichTextBox rtb = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            TextPointer pText = rtb.CaretPosition;
            // show at current location; set caret to display after; continue typing.
            while (pText != null && (pText.GetPointerContext(LogicalDirection.Backward) != TextPointerContext.Text) && (pText.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text))
            {
                pText = pText.GetPositionAtOffset(1);
            }
            // With no text anywhere ahead, an empty run is added to the caret's paragraph to hold
            // the mark.
            if (pText == null && rtb.CaretPosition.Paragraph != null)
            {
                // blank file or all CR LF...
                Run runNew = new Run();
                rtb.CaretPosition.Paragraph.Inlines.Add(runNew);
                pText = runNew.ContentStart;
            }
            if (pText != null)
            {
                // The run holding the pointer is split: its text before and after the pointer
                // moves into new runs with the same language, so the original run is left to carry
                // only the mark and its tag.
                if (pText.Parent.GetType() == typeof(Run))
                {
                    Run runNormal = (Run)pText.Parent;
                    // split run in two chunks insert a new one in between them.
                    // if either string is empty, don't create it.
                    string prevBuf = pText.GetTextInRun(LogicalDirection.Backward);
                    string nextBuf = pText.GetTextInRun(LogicalDirection.Forward);
                    if (prevBuf.Length != 0)
                    {
                        Run prevRun = new Run(prevBuf);
                        prevRun.Language = runNormal.Language;
                        // A negative count deletes backward, removing the text that was copied
                        // into prevRun.
                        int deleted = pText.DeleteTextInRun(prevBuf.Length * -1);
                        rtb.CaretPosition.Paragraph.Inlines.InsertBefore(runNormal, prevRun);
                    }
                    if (nextBuf.Length != 0)
                    {
                        Run nextRun = new Run(nextBuf);
                        nextRun.Language = runNormal.Language;
                        int deleted = pText.DeleteTextInRun(nextBuf.Length);
                        rtb.CaretPosition.Paragraph.Inlines.InsertAfter(runNormal, nextRun);
                    }
                    else
                    {
                        // When nothing follows the pointer, an empty Run is placed after the
                        // marked run instead.
                        Run newRun = new Run();
                        rtb.CaretPosition.Paragraph.Inlines.InsertAfter(runNormal, newRun);
                    }

                    runNormal.Text = "§";
                    rtb.CaretPosition = pText.GetPositionAtOffset(1);
                    // The tag "tt-" + two digits + "t" is what ProcessTab and
                    // GetTerminalCommandAtCaret look for: 't' at index 5 marks a hidden tab. The
                    // counter wraps from 99 back to 00, as the field comment explains.
                    runNormal.Language = XmlLanguage.GetLanguage("tt-" + iNextLanguageTag.ToString("00") + "t");
                    iNextLanguageTag = (iNextLanguageTag + 1) % 100;
                    // Removes the one character after the mark, when it is not a line break, so
                    // the mark replaces a character instead of lengthening the line.
                    DeleteChars(rtb.CaretPosition, 0, 1);
                }
            }
        }

        /// <summary>
        /// Merges the peek command value in the key terminal command value.
        /// </summary>
        /// <param name="commandName">Name of the command.</param>
        /// <param name="commandValue">Value of the command.</param>
        /// <param name="entry"> </param>
        /// <returns></returns>
        internal static bool TruncateTerminalEntry(string commandName, string commandValue, ref string entry)
        {
            // Reduces a tag to its code name: for "<CODE DOT/>" the trims give "CODE DOT" and
            // removing "CODE " leaves "DOT". A name that matches no case leaves entry unchanged
            // and returns false.
            string command = commandName.TrimStart(new[] { '<' }).TrimEnd(new[] { '>' }).TrimEnd(new[] { '/' }).Replace("CODE ", string.Empty).Trim();
            bool bNewLine = false;
            switch (command.ToUpper())
            {
                case "P":
                    // The XPath overload passes the node's text as commandValue, while the string
                    // overload passes the tag itself, so there "<P>" appends "<P>".
                    entry = entry + commandValue;
                    break;
                case "DOT":
                    entry = entry + ".";
                    break;
                case "NBSP":
                    entry = entry + " ";
                    break;
                case "BLANK":
                    entry = entry + " ";
                    break;
                case "PERCENT":
                    entry = entry + "%";
                    break;
                case "MULT":
                    entry = entry + "*";
                    break;
                case "COLON":
                    entry = entry + ":";
                    break;
                case "DASH":
                    entry = entry + "-";
                    break;
                case "BS":
                    entry = entry + "[";
                    break;
                case "ES":
                    entry = entry + "]";
                    break;
                case "SEMICOLON":
                    entry = entry + ";";
                    break;
                case "DIVIDE":
                    entry = entry + "/";
                    break;
                case "AT":
                    entry = entry + "@";
                    break;
                case "ENTER":
                    entry = entry + "\r";
                    break;
                case "LF":
                    entry = entry + "\r";
                    break;
                case "CR":
                    entry = entry + "\r";
                    break;
                case "BACKSLASH":
                    entry = entry + "\\";
                    break;
                case "COMMA":
                    entry = entry + ",";
                    break;
                case "APO":
                    entry = entry + "'";
                    break;
                case "DQUOTE":
                    entry = entry + "\"";
                    break;
                case "PLUS":
                    entry = entry + "+";
                    break;
                case "CLEAR":
                    // Clear is kept in the entry as the literal marker "{Clear}".
                    entry = entry + "{Clear}";
                    break;
                case "LT":
                    entry = entry + "<";
                    break;
                case "GT":
                    // GT is the only code that closes an entry; Elsavan uses a bullet as the end
                    // mark and other host systems use ».
                    entry = entry + (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Elsavan) ? "\u2022" : "»");
                    // GT is the only code that returns true, which makes both AddTerminalCommands
                    // overloads close the current entry here.
                    bNewLine = true;
                    break;
                case "AMP":
                    entry = entry + "&";
                    break;
                case "POUND":
                    entry = entry + "£";
                    break;
                case "EURO":
                    entry = entry + "€";
                    break;
                case "ACTIVECITY":
                    // These codes are kept as angle-bracket placeholders in the entry text instead
                    // of being turned into characters.
                    entry = entry + "<ACTIVECITY>";
                    break;
                case "ACTIVESTATE":
                    entry = entry + "<ACTIVESTATE>";
                    break;
                case "ACTIVECOUNTRY":
                    entry = entry + "<ACTIVECOUNTRY>";
                    break;
                case "UPPERNAME":
                    entry = entry + "<UPPERNAME>";
                    break;
                case "LOWERNAME":
                    entry = entry + "<LOWERNAME>";
                    break;
                case "EXTDOWN":
                    entry = entry + "<EXTDOT>";
                    break;
                case "EXTPLUS":
                    entry = entry + "<EXTPLUS>";
                    break;
            }
            return bNewLine;
        }

        /// <summary>
        /// Parses the command string and extract all terminal command.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="parentNode">The parent node.</param>
        internal static void AddTerminalCommands(PKey key, XPathNavigator parentNode)
        {
            // Child nodes are taken in document order. A node whose name matches no code, such as
            // a text node with an empty name, adds nothing. For children P holding "ABC" followed
            // by GT, one entry "ABC" plus the end mark is added and appended to Assignment.
            string entry = string.Empty;

            foreach (XPathNavigator childNode in parentNode.SelectChildren(XPathNodeType.All))
            {
                if (TruncateTerminalEntry(childNode.Name, childNode.Value, ref entry))
                {
                    key.TerminalEntries.Add(entry);
                    key.Assignment += entry;
                    entry = string.Empty;
                }
            }

            // An unfinished trailing entry is still added, and Assignment is then rebuilt as the
            // concatenation of every entry in the key, including any added before this call.
            if (!string.IsNullOrEmpty(entry))
            {
                key.TerminalEntries.Add(entry);
                key.Assignment = ConcatanateTerminalCommands(key);
            }
        }


        /// <summary>
        /// Parses the command string and extract all terminal command.
        /// </summary>
        /// <param name="pKey">The p key.</param>
        /// <param name="command">The command.</param>
        internal static void AddTerminalCommands(PKey pKey, string command)
        {
            // ExplicitCapture keeps only the named groups. For "AB<DOT>CD<GT>EF" the entry grows
            // to "AB.", then "AB.CD" plus the end mark, which is added at GT; "EF" is added after
            // the loop.
            Regex r = new Regex(COMMANDLOADREGULAREXPRESSION, RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.CultureInvariant);
            MatchCollection matches = r.Matches(command);

            string entry = string.Empty;

            foreach (Match match in matches)
            {
                // Literal text goes into the entry before its host command is applied, so codes
                // stay in their written order.
                entry += match.Groups["command"].ToString();
                var commandName = match.Groups["hostCommand"].ToString();

                if (!string.IsNullOrEmpty(commandName))
                {
                    bool newLine;
                    newLine = TruncateTerminalEntry(commandName, commandName, ref entry);
                    if (newLine)
                    {
                        pKey.TerminalEntries.Add(entry);
                        entry = string.Empty;
                    }
                }
            }
            if (!string.IsNullOrEmpty(entry))
            {
                pKey.TerminalEntries.Add(entry);
            }
            // Assignment keeps the raw command string instead of the joined entries, and an empty
            // command leaves it unchanged.
            if (!string.IsNullOrEmpty(command))
            {
                pKey.Assignment = command;
            }
        }
        /// <summary>
        /// Determines whether [is command supported] [the specified command].
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns></returns>
        internal static bool IsCommandSupported(string command)
        {
            // Elsavan keys open the browser with "<web button=\"", and other host systems with
            // "<www"; leading whitespace is allowed and case does not matter.
            Regex webButtonPattern = (UIHelper.Instance.CurrentTEControl.Gds.Equals(Gds.Elsavan)) ? new Regex(@"^\s*<web button=""", RegexOptions.IgnoreCase) : new Regex("^\\s*<www", RegexOptions.IgnoreCase);

            // Any other command returns false, including the other host system's web form.
            return webButtonPattern.IsMatch(command);
        }
        /// <summary>
        /// Executes the browser action.
        /// </summary>
        /// <param name="pkey"></param>
        internal static void ExecuteBrowserAction(PKey pkey)
        {
            // Assignment must be an absolute URI; a relative or malformed string makes the Uri
            // constructor throw before any window is created.
            var uri = new Uri(pkey.Assignment);

            ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow("BROWSERWINDOW");
            browserWindow.WindowStyle = WindowStyle.None;
            browserWindow.Title = "BROWSERWINDOW";
            browserWindow.NoClose = false;
            // The width is doubled from the terminal control only when the window has no saved
            // position.
            if (!UIHelper.Instance.AreWindowPositionsSaved(browserWindow))
            {
                browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2.0;
            }
            var browserControl = browserWindow.Content as BrowserControl;
            // A new BrowserControl is built only when the window's content is not one already; the
            // Navigating hook, the source and the owner setup happen only in that case.
            if (browserControl == null)
            {
                browserControl = new BrowserControl();
                browserControl.WebBrowserControl.Navigating += Wb_Navigating;
                browserControl.WebBrowserControl.Source = uri;
                browserWindow.Content = browserControl;

                // The owner is assigned once the window has loaded, not at creation.
                browserWindow.Loaded += (s, ee) => { browserWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow); };
            }

            browserWindow.Show();
        }


        /// <summary>
        /// Runs on each navigation and sets the Silent property of the underlying ActiveX browser
        /// through reflection on a non-public field, so the browser does not show its dialog boxes.
        /// A missing field or a null object makes it return without doing anything.
        /// </summary>
        static void Wb_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            var browser = sender as WebBrowser;
            FieldInfo objFieldInfo = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.NonPublic | BindingFlags.Instance);
            if (objFieldInfo == null)
                return;

            // Get current object
            object target = objFieldInfo.GetValue(browser);
            if (target == null)
                return;

            object objResult = target.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, target, new object[] { true }, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Executes the software plus action.
        /// </summary>
        /// <param name="pkey"></param>
        internal static void ExecuteSoftwarePlusAction(PKey pkey)
        {
            // Prefers the launcher executable in the software directory, passing Assignment as its
            // command-line arguments.
            var executeString = LocationManager.SoftwareDirectory + "\\SoftwarePlusLauncher.exe";
            if (File.Exists(executeString))
            {
                var startInfo = new ProcessStartInfo { FileName = executeString, Arguments = pkey.Assignment };
                Process.Start(startInfo);
            }
            else
            {
                // Without the executable, the COM component is used only while managed
                // communications are off; otherwise a message is shown instead.
                if (Fenvato.Smartpoint.Properties.Settings.Default.UseManagedCommunications == false)
                {
                    // The Software Plus Launcher is a COM component that launches the 
                    // underlying exe
                    Type type = Type.GetTypeFromProgID("Fenvato.SmartPoint.SoftwarePlus");
                    object vcom = Activator.CreateInstance(type);

                    object[] param = { pkey.Assignment };

                    // ReSharper disable once UnusedVariable
                    object ret = type.InvokeMember("SoftwarePlusLaunch", BindingFlags.InvokeMethod, null, vcom, param, CultureInfo.InvariantCulture);
                }
                else
                {
                    string message = Fenvato.Smartpoint.Plugins.PKeys.Properties.Resources.QUICKCOMMANDDISABLEELSAVAN;
                    UIHelper.Instance.ShowMessageBox(message);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Concatanates the terminal commands.
        /// </summary>
        /// <param name="pKey">The p key.</param>
        /// <returns></returns>
        private static string ConcatanateTerminalCommands(PKey pKey)
        {
            // Joins every terminal entry in list order with no separator; an empty list gives an
            // empty string.
            StringBuilder builder = new StringBuilder();

            foreach (string command in pKey.TerminalEntries)
            {
                builder.Append(command);
            }

            return builder.ToString();
        }

        #endregion
    }
}
