/*
 * Loads programmable key definitions from an XML file into a dictionary keyed by key name. It
 * turns them into routed commands bound to terminal windows and runs the assigned action when one
 * of those commands fires. Loading waits until the host signals readiness, and it runs again
 * whenever the editor dialog opens or loads another file; each load replaces both the dictionary
 * and the static command table. Built-in key names are added before the XML entries, so an XML
 * entry with the same name replaces the built-in one. Execute dispatches on the key's type:
 * terminal entries are split into literal text and key code pieces and replayed against the
 * current terminal control, hotkeys start processes, and browser and SoftwarePlus assignments go
 * to CommandHelper.
 */
namespace Fenvato.Smartpoint.Plugins.PKeys
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Xml;
    using System.Xml.XPath;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.CommonLibrary.ExtensionMethods;
    using Fenvato.Smartpoint.Controls;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.Smartpoint.Plugins.PKeys.Helper;
    using Fenvato.Smartpoint.Plugins.PKeys.Properties;
    using Fenvato.Smartpoint.Plugins.PKeys.ViewModels;
    using Fenvato.Smartpoint.Plugins.PKeys.Views;

    [SmartPointPlugin(Id = "{584154D1-5E81-43AD-8934-ECC1189BEF4C}", Developer = "Jordan Sample", Description = "Hotel Availability", Company = "Fenvato, Inc", Organisation = "{0613EB37-52BB-4B9E-9F8A-1447CA70634D}")]
    public partial class Plugin : HostPlugin
    {
        #region Fields
        /// <summary>
        /// Static, so every Plugin instance and any other reader sees the table from the most
        /// recent load; LoadPKeysFromFile assigns a fresh dictionary each time rather than clearing
        /// this one.
        /// </summary>
        public static Dictionary<string, RoutedCommand> PKeysCommands;
        /// <summary>
        /// Holds the last parsed key file. When the file is missing it stays an empty document, and
        /// BuildPKeyCollection then finds no entries, so only the built-in names remain.
        /// </summary>
        private XmlDocument pkeysXml = null;
        /// <summary>
        /// Keyed by key name, such as "PF2" or "%5". When a command executes, its Name is looked up
        /// here.
        /// </summary>
        private Dictionary<string, PKey> functionKeys;
        /// <summary>
        /// Path of the last file that existed and was loaded; a missing file leaves the previous
        /// value in place. It is passed to the editor together with the keys.
        /// </summary>
        private string _currentPKeysFilePath;
        #endregion

        #region Constructor
        public Plugin()
        {
            // Nothing to do here that is specific to the plug-in
        }
        #endregion

        #region Implementation of Interface
        /// <summary>
        /// Called by the PluginManager to execute the code that the plug-in wishes to execute.
        /// </summary>
        public override void Execute()
        {
            // Key loading is deferred to OnSmartpointReady; plug-in start only logs and
            // subscribes.
            Tracing.LogInformation(NonLocalizableResource.PLUGIN_INITIALIZED);

            CoreHelper.Instance.OnSmartpointReady += OnSmartpointReady;
        } 
        #endregion

        /// <summary>
        /// Called to determine if the command can execute
        /// </summary>
        /// <param name="sender">Command Sender</param>
        /// <param name="e">Event Arguments</param>
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (null != e)
            {
                // Every bound key command reports as executable; only a null argument object is
                // left untouched.
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Called when the command is executed
        /// </summary>
        /// <param name="sender">Command Sender</param>
        /// <param name="e">Event Arguments</param>
        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            if (null == e)
            {
                return;
            }

            // The command's Name doubles as the key name, so this lookup depends on each routed
            // command being named after an entry in functionKeys.
            string pKeyKey = ((RoutedCommand)e.Command).Name;
            PKey pKeyFunction = functionKeys[pKeyKey];
            Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, NonLocalizableResource.PRESS_FOUND, pKeyKey, pKeyFunction != null));
            switch (pKeyFunction.Type)
            {
                case PKeyType.Command:
                    PKeyCommandExecute(pKeyFunction);
                    break;
                case PKeyType.Hotkey:
                    try
                    {

                        // An assignment that contains a space and does not begin with a quote is
                        // first tried as one whole file path. If that file exists it is started
                        // directly, and the break leaves the switch, so a path with spaces in a
                        // folder name needs no quoting.
                        if (pKeyFunction.Assignment.IndexOf(' ') != -1)
                        {
                            if (!pKeyFunction.Assignment.StartsWith("\""))
                            {
                                if (File.Exists(pKeyFunction.Assignment))
                                {
                                    Process.Start(pKeyFunction.Assignment);
                                    break;
                                }
                            }
                        }

                        // Otherwise the regex takes the program part, either a leading
                        // double-quoted string or an unquoted run, and whatever follows the match
                        // becomes the argument string, leading space included. For a quoted path
                        // followed by " -q", the match is the quoted path with its quotes and args
                        // is " -q".
                        Regex regex = new Regex(@"""[^""""]*""|(?:\\""|[^""])*.+?(?=\s|$)");
                        Match match = regex.Match(pKeyFunction.Assignment);

                        // When the regex finds no match, Value is empty, so nothing is started and
                        // no message is shown.
                        if (!string.IsNullOrEmpty(match.Value))
                        {
                            string args = pKeyFunction.Assignment.Remove(0, match.Value.Length);

                            Process.Start(match.Value, args);
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure here, including a null assignment throwing in IndexOf or a
                        // program that cannot be started, ends in this message instead of
                        // propagating.
                        UIHelper.Instance.ShowMessageBox("Unable to process Hotkey " + pKeyFunction.Assignment + "\"");
                    }
                    break;
                case PKeyType.Browser:
                    // The whole PKey is handed over. Return and break behave the same here because
                    // nothing follows the switch.
                    CommandHelper.ExecuteBrowserAction(pKeyFunction);
                    return;
                case PKeyType.SoftwarePlus:
                    CommandHelper.ExecuteSoftwarePlusAction(pKeyFunction);
                    break;
            }
        }

        /// <summary>
        /// Replays a terminal-entry assignment against the current terminal control. Dates and
        /// times are substituted first, and the text is then cut into literal pieces and
        /// angle-bracket key code pieces that are applied strictly in order. Literal text is typed
        /// or sent, while key codes move the caret, edit, print, clear or switch windows. It is
        /// internal static, so it needs no Plugin instance.
        /// </summary>
        internal static void PKeyCommandExecute(PKey pkey)
        {
            // Set by any hidden-tab key code. The matching ProcessTab call runs once, after all
            // pieces, not at each hidden tab.
            bool processTab = false;

            Tracing.LogVerbose(NonLocalizableResource.TERMINAL_COMMAND);

            string assignment = CommandHelper.ReplaceDatesAndTimes(pkey.Assignment);
            List<string> assignments = new List<string>();

            // Each pass peels off one piece. For "AB<TR>CD", start is 2 and end is 3 (counted from
            // the '<'), so "AB" is added, then "<TR>" is added as Substring(0, 4), leaving "CD".
            // "CD" has no '<' and is added whole, giving ["AB", "<TR>", "CD"]. A '<' with no later
            // '>' makes the whole remainder one literal piece.
            while (!string.IsNullOrEmpty(assignment))
            {
                int start = assignment.IndexOf('<');
                int end = -1;
                if (start != -1)
                {
                    // end is measured from start, not from the beginning of the string. That is
                    // why any leading text is cut off first when start > 0, before Substring(0,
                    // end + 1) takes the bracketed piece.
                    end = assignment.Substring(start).IndexOf('>');
                }

                if (start == -1 || end == -1)
                {
                    assignments.Add(assignment);
                    assignment = string.Empty;
                }
                else
                {
                    if (start > 0)
                    {
                        assignments.Add(assignment.Substring(0, start));
                        assignment = assignment.Substring(start);
                    }
                    assignments.Add(assignment.Substring(0, end + 1));
                    assignment = assignment.Substring(end + 1);
                }
            }

            // These two flags carry state from the previous key code piece to the next one.
            // Literal text pieces do not change them.
            bool headerRow = false;
            bool lastKeyCodeWasMovement = false;
            // Each replay starts with the shared CommandHelper.buf empty, because the NEWLINE case
            // appends to it and tests whether it holds text.
            StringBuilder tBuilder = CommandHelper.buf.Clear();
            // Contains on this concatenation is a substring test, so a piece counts as a movement
            // code when it appears anywhere inside FIARROW followed by NIARROW.
            string terminalMovementKeyCodes = Constants.FIARROW + Constants.NIARROW;
            int i = 0;
            while (i < assignments.Count)
            {
                string s = assignments[i];

                bool isMovementKeyCode = false;
                bool isTerminalMovementKeyCode = false;
                bool addGracefulNewline = false;

                string nextAssignment = "";
                if (i < (assignments.Count - 1))
                {
                    nextAssignment = assignments[i + 1];
                }

                // isTerminalMovementKeyCode is true only when a next piece exists and both this
                // piece and the next are either such movement codes or, outside password entry,
                // not key codes at all. The last piece never sets it. The flag is passed to
                // AddMessageInTerminal, and it makes NEWLINE append to the buffer instead of
                // moving the caret.
                if (!string.IsNullOrEmpty(nextAssignment))
                {
                    if (terminalMovementKeyCodes.Contains(s) || ((!s.StartsWith(Constants.KEYCODE) || !s.EndsWith(Constants.KEYCODEEND)) && !UIHelper.Instance.CurrentTEControl.IsPasswordEntry))
                    {
                        if (terminalMovementKeyCodes.Contains(nextAssignment) || ((!nextAssignment.StartsWith(Constants.KEYCODE) || !nextAssignment.EndsWith(Constants.KEYCODEEND)) && !UIHelper.Instance.CurrentTEControl.IsPasswordEntry))
                        {
                            isTerminalMovementKeyCode = true;
                        }
                    }
                }

                // A piece is a key code only when it both starts with KEYCODE and ends with
                // KEYCODEEND; anything else is treated as literal text.
                if (!s.StartsWith(Constants.KEYCODE) || !s.EndsWith(Constants.KEYCODEEND))
                {
                    // During password entry, literal text is inserted as hidden text and skips the
                    // Gds-specific rewriting below.
                    if (UIHelper.Instance.CurrentTEControl.IsPasswordEntry)
                    {
                        UIHelper.Instance.CurrentTEControl.InsertHiddenText(s);
                    }
                    else
                    {
                        string transmitString = string.Empty;

                        // Transmit and arrow codes in literal text are rewritten to match the
                        // current keyboard mode for Amadeus and Elsavan. Other systems send the
                        // text unchanged. The order of the Replace calls matters wherever one
                        // call's output contains another's input.
                        if (UIHelper.Instance.CurrentTEControl.Gds == TravelData.Gds.Amadeus)
                        {
                            if (CommandHelper.IsMappedKeyboardMode())
                            {
                                transmitString = s.Replace(Constants.AMADEUS_TRANSMIT, Constants.AMADEUS_ENTER).Replace(Constants.AMADEUS_FIARROW, Constants.AMADEUS_FIARROW_MAPPED).Replace(Constants.AMADEUS_NIARROW, Constants.AMADEUS_NIARROW_MAPPED).Replace(Constants.AMADEUS_RIGHTARROW, Constants.AMADEUS_RIGHTARROW_MAPPED).Replace(Constants.AMADEUS_LEFTARROW, Constants.AMADEUS_LEFTARROW_MAPPED);
                            }
                            else
                            {
                                transmitString = s.Replace(Constants.AMADEUS_ENTER, Constants.AMADEUS_TRANSMIT).Replace(Constants.AMADEUS_FIARROW_MAPPED, Constants.AMADEUS_FIARROW).Replace(Constants.AMADEUS_NIARROW, Constants.AMADEUS_NIARROW_MAPPED).Replace(Constants.AMADEUS_RIGHTARROW, Constants.AMADEUS_FIARROW).Replace(Constants.AMADEUS_LEFTARROW, Constants.AMADEUS_LEFTARROW_MAPPED);
                            }
                        }
                        else if (UIHelper.Instance.CurrentTEControl.Gds == TravelData.Gds.Elsavan)
                        {
                            if (CommandHelper.IsMappedKeyboardMode())
                            {
                                transmitString = s.Replace(Constants.ELSAVAN_NIARROW, Constants.ELSAVAN_NIARROW_MAPPED).Replace(Constants.ELSAVAN_RIGHTARROW, Constants.ELSAVAN_RIGHTARROW_MAPPED).Replace(Constants.ELSAVAN_LEFTARROW, Constants.ELSAVAN_LEFTARROW_MAPPED).Replace(Constants.ELSAVAN_TRANSMIT, Constants.ELSAVAN_TRANSMIT_MAPPED);
                            }
                            else
                            {
                                transmitString = s.Replace(Constants.ELSAVAN_TRANSMIT, Constants.ELSAVAN_TRANSMIT_MAPPED).Replace(Constants.ELSAVAN_NIARROW_MAPPED, Constants.ELSAVAN_NIARROW).Replace(Constants.ELSAVAN_RIGHTARROW, Constants.ELSAVAN_RIGHTARROW_MAPPED).Replace(Constants.ELSAVAN_LEFTARROW, Constants.ELSAVAN_LEFTARROW_MAPPED);
                            }
                        }

                        // The flag tells AddMessageInTerminal whether another text or movement
                        // piece follows this one.
                        CommandHelper.AddMessageInTerminal(transmitString.ToString(), isTerminalMovementKeyCode);
                    }
                }
                else
                {

                    switch (s)
                    {
                        case Constants.TRANSMIT:
                            // TRANSMIT starts from the Amadeus transmit code for every Gds. Only
                            // Amadeus in mapped keyboard mode switches it to the enter code.
                            string transmitAssignment = Constants.AMADEUS_TRANSMIT;
                            if (UIHelper.Instance.CurrentTEControl.Gds == TravelData.Gds.Amadeus)
                            {
                                if (CommandHelper.IsMappedKeyboardMode())
                                {
                                    transmitAssignment = Constants.AMADEUS_ENTER;
                                }
                            }
                            CommandHelper.AddMessageInTerminal(transmitAssignment, isTerminalMovementKeyCode);
                            break;
                        case Constants.RELEASE:
                            // RELEASE sends the Amadeus FI arrow code, mapped or unmapped
                            // according to the keyboard mode, whatever the Gds.
                            CommandHelper.AddMessageInTerminal(CommandHelper.IsMappedKeyboardMode() ? Constants.AMADEUS_FIARROW_MAPPED : Constants.AMADEUS_FIARROW, isTerminalMovementKeyCode);
                            break;
                        case Constants.NEWLINE:
                            {

                                // While batching, the newline is only appended to
                                // CommandHelper.buf. Otherwise, if the buffer holds text,
                                // AddMessageInTerminal is first called with an empty message, and
                                // then the caret moves to the next line.
                                if (isTerminalMovementKeyCode)
                                {
                                    StringBuilder sb = CommandHelper.buf.Append(Constants.NEW_LINE);
                                }
                                else
                                {
                                    if (CommandHelper.buf.ToString() != "")
                                    {
                                        CommandHelper.AddMessageInTerminal("", false);
                                    }
                                    CommandHelper.SetCaretPositionToNextLine(UIHelper.Instance.CurrentTEControl.TerminalRTB);
                                }

                                break;
                            }
                        case Constants.NEWLINEWITHOUTDISPLAY:
                            // KEYCODEEND itself is sent as the message text.
                            CommandHelper.AddMessageInTerminal(Constants.KEYCODEEND, isTerminalMovementKeyCode);
                            break;
                        case Constants.TABHIDDEN:
                            CommandHelper.InsertHiddenTab();
                            processTab = true;
                            break;
                        case Constants.TABPOSFW:
                            CommandHelper.ProcessTab(true);
                            break;
                        case Constants.CSRUP:
                            // CSRUP wraps around: from row 0 the caret goes to the last row in the
                            // same column. For example, with 24 rows, row 0 column 5 becomes row
                            // 23 column 5.
                            int row = CommandHelper.GetCursorRow();
                            int column = CommandHelper.GetCursorColumn();
                            if (row == 0)
                            {
                                CommandHelper.SetCaretPosition(CommandHelper.NumberOfRows() - 1, column, false, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            else
                            {
                                EditingCommands.MoveUpByLine.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            break;
                        case Constants.CSRDOWN:
                            column = CommandHelper.GetCursorColumn();
                            row = CommandHelper.GetCursorRow();
                            // CSRDOWN wraps the other way: from the last row the caret goes to row
                            // 0, keeping its column.
                            if (row == (CommandHelper.NumberOfRows() - 1))
                            {
                                CommandHelper.SetCaretPosition(0, column, false, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            else
                            {
                                EditingCommands.MoveDownByLine.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            break;
                        case Constants.CSRLEFT:
                            column = CommandHelper.GetCursorColumn();
                            row = CommandHelper.GetCursorRow();
                            // At row 0, column 0 the caret wraps backwards. The loop walks back
                            // from just before the document end until it reaches a position whose
                            // forward run holds non-whitespace text, then puts the caret one
                            // position past it. If no such position exists, the caret stays where
                            // it is.
                            if (column == 0 && row == 0)
                            {
                                var rtf = UIHelper.Instance.CurrentTEControl.TerminalRTB;
                                var lastTextPointer = rtf.CaretPosition.DocumentEnd.GetPositionAtOffset(-1);
                                while (lastTextPointer != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(lastTextPointer.GetTextInRun(LogicalDirection.Forward)))
                                    {
                                        rtf.CaretPosition = lastTextPointer.GetPositionAtOffset(1);
                                        break;
                                    }
                                    lastTextPointer = lastTextPointer.GetPositionAtOffset(-1);
                                }

                            }
                            else
                            {
                                EditingCommands.MoveLeftByCharacter.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            break;
                        case Constants.CSRRIGHT:
                            TextPointer ptr = UIHelper.Instance.CurrentTEControl.TerminalRTB.CaretPosition;
                            EditingCommands.MoveRightByCharacter.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            // If the caret position compares equal after the move, the caret is
                            // sent to the document start, which gives a wrap-around from the end.
                            if (ptr == UIHelper.Instance.CurrentTEControl.TerminalRTB.CaretPosition)
                            {
                                EditingCommands.MoveToDocumentStart.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            break;
                        case Constants.BACKSPACE:
                            {
                                // BACKSPACE arms headerRow for the next key code. A BACKSPACE
                                // after a non-BACKSPACE key code moves the caret to the end of its
                                // line. A BACKSPACE right after another BACKSPACE key code
                                // (literal pieces between them are allowed) instead searches back
                                // from the document end for the last non-whitespace text, as
                                // CSRLEFT does.
                                addGracefulNewline = true;
                                if (!headerRow)
                                {
                                    CommandHelper.SetCaretPositionToEndOfLine(UIHelper.Instance.CurrentTEControl.TerminalRTB);
                                }
                                else
                                {
                                    var rtf = UIHelper.Instance.CurrentTEControl.TerminalRTB;
                                    var lastTextPointer = rtf.CaretPosition.DocumentEnd.GetPositionAtOffset(-1);
                                    while (lastTextPointer != null)
                                    {
                                        if (!string.IsNullOrWhiteSpace(lastTextPointer.GetTextInRun(LogicalDirection.Forward)))
                                        {
                                            rtf.CaretPosition = lastTextPointer.GetPositionAtOffset(1);
                                            break;
                                        }
                                        lastTextPointer = lastTextPointer.GetPositionAtOffset(-1);
                                    }
                                }
                                break;
                            }
                        case Constants.SORIGHT:
                            // Two SORIGHT codes in a row act differently: the first moves to the
                            // line start, and the second finds lastKeyCodeWasMovement set and
                            // moves to the document start. Only SORIGHT sets isMovementKeyCode, so
                            // any other key code between them resets the sequence.
                            isMovementKeyCode = true;
                            if (!lastKeyCodeWasMovement)
                            {
                                EditingCommands.MoveToLineStart.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            else
                            {
                                EditingCommands.MoveToDocumentStart.Execute(null, UIHelper.Instance.CurrentTEControl.TerminalRTB);
                            }
                            break;
                        case Constants.INSERTROW:
                            {
                                var rtf = UIHelper.Instance.CurrentTEControl.TerminalRTB;
                                // Nothing is inserted when the caret has no line start position.
                                // Otherwise the row is recorded at the line start, a paragraph
                                // break is inserted there, and the caret is put back on that row
                                // at column 0.
                                if (rtf.CaretPosition.GetLineStartPosition(0) == null)
                                {
                                    break;
                                }
                                rtf.CaretPosition = rtf.CaretPosition.GetLineStartPosition(0);

                                int CaretRow = CommandHelper.GetCursorRow();
                                rtf.CaretPosition.InsertParagraphBreak();

                                CommandHelper.SetCaretPosition(CaretRow, 0, false, rtf);
                                break;
                            }
                        case Constants.TABPOSBW:
                            CommandHelper.ProcessTab(false);
                            break;
                        case Constants.PRINT:
                            {
                                var doc = CommandHelper.GetDocumentToPrint(UIHelper.Instance.CurrentTEControl);
                                UIHelper.Instance.PrintFlowDocument(doc);
                                break;
                            }
                        case Constants.PRINTALL:
                            {
                                // PRINTALL builds one document. For each terminal control it adds
                                // an underlined heading with a running record number from 1 and
                                // the current date, then that control's printable blocks, then an
                                // empty paragraph as a separator.
                                FlowDocument doc = new FlowDocument();
                                IEnumerable<TEControl> controls = UIHelper.Instance.GetAllTEControls();
                                int recId = 1;
                                foreach (TEControl teControl in controls)
                                {
                                    Paragraph head = new Paragraph(new Run(string.Format(Constants.RECORD_NUM, recId++, DateTime.Now.ToString(Constants.LONG_DATE))));
                                    head.TextDecorations = TextDecorations.Underline;
                                    doc.Blocks.Add(head);
                                    var partDoc = CommandHelper.GetDocumentToPrint(teControl);
                                    doc.Blocks.AddRange(partDoc.Blocks.ToObservableCollection());
                                    doc.Blocks.Add(new Paragraph(new LineBreak()));
                                }
                                UIHelper.Instance.PrintFlowDocument(doc);
                                break;
                            }
                        case Constants.HEADER:
                            SmartRichTextBox rtfHeader = UIHelper.Instance.CurrentTEControl.TerminalRTB;
                            column = CommandHelper.GetCursorColumn();
                            row = CommandHelper.GetCursorRow();
                            // HEADER clears the caret's current line, from its line start to the
                            // next line's start. On the last line there is no next line, so the
                            // code steps forward one offset at a time while still inside the same
                            // paragraph and stops at the last position in it. Afterwards the caret
                            // is restored to the saved row and column.
                            TextPointer headerStart = rtfHeader.CaretPosition.GetLineStartPosition(0);
                            TextPointer headerEnd = rtfHeader.CaretPosition.GetLineStartPosition(1);
                            if (headerEnd == null)
                            {
                                // this is the last Paragraph
                                headerEnd = rtfHeader.CaretPosition.GetLineStartPosition(0);
                                TextPointer p = headerEnd;
                                while (headerEnd != null && headerEnd.Paragraph == p.Paragraph)
                                {
                                    p = headerEnd;
                                    headerEnd = headerEnd.GetPositionAtOffset(1);
                                }
                                headerEnd = p;
                            }

                            var header = new TextRange(headerStart, headerEnd);
                            header.Text = "";
                            CommandHelper.SetCaretPosition(row, column, false, rtfHeader);
                            break;
                        case Constants.DELETE:
                            CommandHelper.DeleteChars(UIHelper.Instance.CurrentTEControl.TerminalRTB.CaretPosition, 0, 999);
                            break;
                        case Constants.CLEARSCREENWCUR:
                            // Every terminal control of the current window is cleared, not just
                            // the current one. Each then receives CoreHelper.Instance.SOM and has
                            // its caret left at the end.
                            foreach (TEControl teControl in UIHelper.Instance.CurrentSmartTerminalWindow.SmartpointUserControl.TEControls)
                            {
                                teControl.TerminalRTB.Document.Blocks.Clear();
                                teControl.TerminalRTB.AppendText(CoreHelper.Instance.SOM);
                                teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.CaretPosition.DocumentEnd;
                            }
                            break;
                        case Constants.CLEARFIELD:
                            UIHelper.Instance.CurrentTEControl.ClearScreen();
                            break;
                    }

                    // These checks run after the switch for every key code piece. The window
                    // number is the single character at index 5 (index 6 for SELECTWN). If that
                    // character is not a digit, TryParse fails and the piece does nothing.
                    // EnsureMinimumWindows is called with the number before switching windows or
                    // transmitting.
                    if (Regex.IsMatch(s, Constants.SELECTWD))
                    {
                        int scr;
                        if (int.TryParse(s.Substring(5, 1), out scr))
                        {
                            CommandHelper.EnsureMinimumWindows(scr);
                            CommandHelper.ChangeWindow(scr);
                        }
                    }
                    else if (Regex.IsMatch(s, Constants.SELECTWN))
                    {
                        int scr;
                        if (int.TryParse(s.Substring(6, 1), out scr))
                        {
                            CommandHelper.EnsureMinimumWindows(scr);
                            CommandHelper.DoTransmit(s);
                        }
                    }
                    else if (s == Constants.SUPERWN)
                    {
                        CommandHelper.DoTransmit(s);
                    }

                    // Only key code pieces update these flags, so literal text between two key
                    // codes does not break a SORIGHT or BACKSPACE sequence.
                    lastKeyCodeWasMovement = isMovementKeyCode;
                    headerRow = addGracefulNewline;
                }

                i++;

            }

            // The hidden tab was sent through and we need to process it
            if (processTab)
            {
                CommandHelper.ProcessTab(false);
            }
        }

        #region Private Methods
        /// <summary>
        /// Rebuilds both tables from scratch: fresh dictionaries, then the XML file (an empty path
        /// means the configured path), then the built-in names, then the XML entries over them,
        /// then the routed commands. An explicit path is saved as the new configured path; an empty
        /// one leaves the setting alone. The editor receives this method as LoadPKeysDelegate, so
        /// loading a file in the editor replaces the live keys.
        /// </summary>
        private Dictionary<string, PKey> LoadPKeysFromFile(string xmlFilePath)
        {
            functionKeys = new Dictionary<string, PKey>();
            PKeysCommands = new Dictionary<string, RoutedCommand>();

            #region XMLLoading

            LoadXmlFile(xmlFilePath);

            #endregion

            BuildDefaultPKeyCollection();
            BuildPKeyCollection();
            // Runs last so that the routed commands are built from the final dictionary, after the
            // XML entries have been merged.
            BuildRoutedCommands();

            if (!string.IsNullOrEmpty(xmlFilePath))
            {
                PKeysFileHelper.UpdatePKeysXmlPath(xmlFilePath);
            }

            return functionKeys;
        }


        private void LoadXmlFile(string xmlFilePath)
        {
            pkeysXml = new XmlDocument();
            // With no resolver, loading does not fetch any external DTD or entity that the file
            // refers to.
            pkeysXml.XmlResolver = null;

            string filePath = string.Empty;
            if (string.IsNullOrEmpty(xmlFilePath))
            {
                filePath = PKeysFileHelper.GetPKeysXmlPath();
            }
            else
            {
                filePath = xmlFilePath;
            }

            #region Validate the pkeys.xml file is there.
            Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, NonLocalizableResource.LOADING_PKEYS, filePath));
            if (File.Exists(filePath))
            {
                // Malformed XML throws from Load and propagates to the caller. In that case
                // _currentPKeysFilePath keeps its earlier value because the assignment is never
                // reached.
                pkeysXml.Load(filePath);
                _currentPKeysFilePath = filePath;
            }
            else
            {
                Tracing.LogWarning(filePath + NonLocalizableResource.NOT_EXIST);
            }
            #endregion
        }

        private void BuildDefaultPKeyCollection()
        {
            #region Add default PKeys to collection
            // The ceiling is exclusive and counting starts at 1, so each prefix yields the numbers
            // 1 to 12 minus its exclusions. That gives "PF2" to "PF12", "%1" to "%12" and
            // "#CtrlF1" to "#CtrlF12".
            AddDefaultPKeysToCollection(13, new List<int>() { 1 }, "PF");
            AddDefaultPKeysToCollection(13, null, "%");

            List<int> numbersToExclude;
            // For "^", the numbers 4, 6 and 12 are left out for any Gds except Apollo, where only
            // 6 is left out.
            if (!UIHelper.Instance.CurrentTEControl.Gds.Equals(TravelData.Gds.Apollo))
            {
                numbersToExclude = new List<int>
                                       {
                                           4,6,12
                                       };
            }
            else
            {
                numbersToExclude = new List<int>
                                       {
                                           6
                                       };
            }
            AddDefaultPKeysToCollection(13, numbersToExclude, "^");
            AddDefaultPKeysToCollection(13, null, "#CtrlF");
            #endregion
        }

        private void AddDefaultPKeysToCollection(int ceiling, List<int> numbersToExclude, string keyPrefix)
        {
            for (int i = 1; i < ceiling; i++)
            {
                if (null != numbersToExclude)
                {
                    if (numbersToExclude.Contains(i))
                    {
                        continue;
                    }
                }

                string functionKey = keyPrefix + i.ToString(CultureInfo.InvariantCulture);
                // Add throws on a duplicate name. It works only because the prefixes are distinct
                // and LoadPKeysFromFile creates functionKeys fresh just before. A built-in entry
                // carries nothing but its Name.
                functionKeys.Add(functionKey, new PKey() { Name = functionKey });
            }
        }

        /// <summary>
        /// Each /PKeys/PKey element becomes a PKey, named and described from its child text and
        /// typed by the name of its first child. The result is stored under its name, over any
        /// entry already there.
        /// </summary>
        private void BuildPKeyCollection()
        {
            foreach (XPathNavigator nav in pkeysXml.CreateNavigator().Select("/PKeys/PKey"))
            {
                PKey functionKey = new PKey
                {
                    Name = XmlHelper.GetNodeText(nav, "Name"),
                    Description = XmlHelper.GetNodeText(nav, "Description")
                };

                #region Determine the type of the PKey

                // nav is now on the PKey element's first child, and that child's name decides the
                // type. A first child with any other name leaves the type at its default, but the
                // entry is still stored.
                nav.MoveToFirstChild();

                switch (nav.Name)
                {
                    case "TerminalEntries":
                        functionKey.Type = PKeyType.Command;
                        // Terminal entries are attached only when the name is already present,
                        // either as a built-in name or from an earlier PKey element. Under any
                        // other name the key is stored without them.
                        if (functionKeys.ContainsKey(functionKey.Name))
                        {
                          CommandHelper.AddTerminalCommands(functionKey, nav);
                        } 
                        break;
                    case "HotkeyAssignments":
                        functionKey.Type = PKeyType.Hotkey;
                        // For the remaining types, nav moves one level further down and its Value,
                        // the node's text, becomes the assignment.
                        nav.MoveToFirstChild();
                        functionKey.Assignment = nav.Value;
                        break;
                    case "BrowserAssignments":
                        functionKey.Type = PKeyType.Browser;
                        nav.MoveToFirstChild();
                        functionKey.Assignment = nav.Value;
                        break;
                    case "SoftwarePlusAssignment":
                        functionKey.Type = PKeyType.SoftwarePlus;
                        nav.MoveToFirstChild();
                        functionKey.Assignment = nav.Value;
                        break;
                }

                Tracing.LogVerbose(string.Format(CultureInfo.InvariantCulture, NonLocalizableResource.LOADED_FUNCTION_KEY, functionKey.Name, functionKey.Type, functionKey.TerminalEntries, functionKey.Assignment));

                // This uses the indexer, not Add, so an XML entry replaces a built-in entry of the
                // same name, and a later duplicate in the file replaces an earlier one.
                functionKeys[functionKey.Name] = functionKey;

                #endregion
            }
        }

        #region Event Handlers
        /// <summary>
        /// Loads the keys from the configured path, subscribes for windows created later, and adds
        /// the editor menu item to every window already open. Command bindings are attached only in
        /// OnSmartPointWindowCreated.
        /// </summary>
        private void OnSmartpointReady(object sender, CoreHelperEventArgs e)
        {
            //Load PKeys base on system settings.
            LoadPKeysFromFile(string.Empty);

            UIHelper.Instance.OnCreateSmartpointWindow += OnSmartPointWindowCreated;

            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                AddPKeysEditorOptionsToSmartpointToolsMenu(window);
            }
        }

        private void OnSmartPointWindowCreated(object sender, EventArgs e)
        {
            // A sender that is not an ISmartTerminalWindow is ignored.
            ISmartTerminalWindow window = sender as ISmartTerminalWindow;

            if (null != window)
            {
                AddPKeysEditorOptionsToSmartpointToolsMenu(window);
                BindRoutedCommands(window);
            }
        }
        #endregion

        /// <summary>
        /// Adds PKeys editor option to Smartpoint tools menu  
        /// </summary>
        private void AddPKeysEditorOptionsToSmartpointToolsMenu(ISmartTerminalWindow window)
        {
            Tracing.LogInformation(string.Format(CultureInfo.InvariantCulture, NonLocalizableResource.LOADING_MENU_ITEM, window.SmartWindowID));

            SmartMenuItem smartMenuItem = new SmartMenuItem
            {
                Header = Resources.PKEYS_EDITOR_MENU_OPTION
            };

            // Each click goes through OpenPKeysEditor, which reloads the keys from the configured
            // file before the dialog appears.
            smartMenuItem.Click += (e, o) => OpenPKeysEditor();

            UIHelper.Instance.SetMenuItemInToolsMenu(smartMenuItem, window.SmartpointUserControl);
        }

        /// <summary>
        /// Reloads the keys from the configured file so the editor starts from that file's
        /// contents, then shows the editor modally, owned by the current terminal window's owner.
        /// The view model gets LoadPKeysFromFile for loading another file, which replaces the live
        /// tables and saves that path, and a delegate that records a save-as path.
        /// </summary>
        private void OpenPKeysEditor()
        {
            //Reset pkeys collection when it open pkeys editor dialog.
            LoadPKeysFromFile(string.Empty);

            PKeysEditorViewModel pKeysEditorViewModel = new PKeysEditorViewModel()
            {
                LoadPKeysDelegate = LoadPKeysFromFile,
                SaveAsPKeysFileDelegate = (filePath) => PKeysFileHelper.UpdatePKeysXmlPath(filePath)
            };

            ISmartDialogWindow pkeysEditorWindow = UIHelper.Instance.CreateNewSmartDialogWindow(NonLocalizableResource.PKEYS_EDITOR_WINDOW_ID);
            pkeysEditorWindow.Title = Resources.PKEYS_EDITOR_DIALOG_TITLE;
            pkeysEditorWindow.ResizeMode = ResizeMode.NoResize;
            pkeysEditorWindow.SizeToContent = SizeToContent.WidthAndHeight;
            pkeysEditorWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);

            PKeysEditorView pkeysEditorView = new PKeysEditorView
            {
                DataContext = pKeysEditorViewModel
            };

            pkeysEditorWindow.Content = pkeysEditorView;
            // scriptType is shown for every Gds except Apollo. Hidden, unlike Collapsed, keeps its
            // layout space, so the dialog size is the same either way.
            pkeysEditorView.scriptType.Visibility = !UIHelper.Instance.CurrentTEControl.Gds.Equals(TravelData.Gds.Apollo) ? Visibility.Visible : Visibility.Hidden;


            // The view's FormatCommand is wired in before LoadPKeysEditor fills the view model
            // with the current keys and file path.
            pKeysEditorViewModel.FormatCommandDelegate = pkeysEditorView.FormatCommand;
            pKeysEditorViewModel.LoadPKeysEditor(functionKeys, _currentPKeysFilePath);

            pkeysEditorWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            var result = pkeysEditorWindow.ShowDialog();
        }

        private CommandBinding CreateCommandBinding(RoutedCommand routedCommand)
        {
            // Each binding routes to this instance's Execute and CanExecute, so key lookups use
            // this instance's functionKeys.
            return new CommandBinding(routedCommand, Execute, CanExecute);
        }
        #endregion
    }
}
