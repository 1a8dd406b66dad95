/*
 * Loads function-key definitions from an XML file whose location comes from a per-user config
 * file, turns each definition into a WPF RoutedCommand with a key gesture, and dispatches key
 * presses by key type. Execute() must run first. It resets both dictionaries, loads the XML,
 * builds PKey objects keyed by key name, and then builds commands whose Name is that same key
 * name. When the host raises SmartpointReady, each open window gets bindings that route presses to
 * Execute(sender, e), which looks the PKey up again by command name. Command-type keys expand
 * placeholder tags, send each segment that ends in a transmit marker to the host, and leave any
 * remainder in the terminal with the caret placed at the tab stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvato.Smartpoint.Common;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml;
using Fenvato.Smartpoint.Helpers;
using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;


namespace Fenvato.Smartpoint.Plugins.PKeys
{
    [SmartPointPluginAttribute(
        Developer = "Jordan Reyes",
        Company = "Fenvato",
        Description = "Hotel Availability",
        Version = "1.0",
        Build = "1")]
    public class PKeys : HostPlugin
    {
        /// <summary>
        /// Holds the parsed pkeys document. LoadXmlFile assigns a fresh empty document before
        /// loading, so after a load failure it stays empty and BuildPKeyCollection finds no pkey
        /// nodes.
        /// </summary>
        private XmlDocument pkeysXml;
        //Collection of pkeys
        private Dictionary<string, PKey> functionKeys;
        //Collection of terminal commands associated with the keys
        public static Dictionary<string, RoutedCommand> PKeysCommmands;

        /// <summary>
        /// The order matters. The dictionaries must exist before loading, and commands are built
        /// from functionKeys, so BuildPKeyCollection has to run before BuildRoutedCommands.
        /// PKeysCommmands is static, so each call replaces the dictionary shared by every instance.
        /// </summary>
        public override void Execute()
        {
            functionKeys = new Dictionary<string, PKey>();
            PKeysCommmands = new Dictionary<string, RoutedCommand>();
            LoadXmlFile();
            BuildPKeyCollection();
            BuildRoutedCommands();
        }

        /// <summary>
        /// Always reports true, so every bound gesture stays active whatever the terminal state.
        /// </summary>
        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void Execute(object sender, ExecutedRoutedEventArgs e)
        {
            // The command name is the pkey's key_name, set in BuildRoutedCommands, so it doubles
            // as the functionKeys lookup key. The indexer throws KeyNotFoundException for a name
            // that is not present.
            string commandId = ((RoutedCommand)e.Command).Name;
            PKey pkey = functionKeys[commandId];
           
            Tracing.LogVerbose(String.Format("Pkey {0} pressed, pkey found? {1}", commandId, pkey != null));
            
            // The branches are chosen by the type element read in BuildPKeyCollection. A key whose
            // type matched no case does nothing here.
            switch (pkey.Type)
            {
                case PKeyType.Command:
                    PKeyCommandExecute(pkey);
                    break;
                case PKeyType.HotKey:
                    // Only this branch catches exceptions. A failed launch of the configured
                    // command line is logged, and the key press ends quietly.
                    try
                    {
                        Process.Start(pkey.HotkeyCommand);
                    }
                    catch (Exception ex)
                    {
                        Tracing.LogVerbose(string.Format("The command {0} returned this error: {1}", pkey.HotkeyCommand, ex.ToString()));
                    }

                    break;
                case PKeyType.Browser:
                    // Late-bound COM call: the type is resolved from its ProgID, an instance is
                    // created, and a method is invoked by name, passing the URL and an empty
                    // placeholder object as arguments.
                    Type t = Type.GetTypeFromProgID("Elsavan.PartitionManager");
                    Object partitionMgr = Activator.CreateInstance(t);
                    object[] browserParams = { pkey.BrowserUrl, new object() };
                    t.InvokeMember("CreateScriptWindow", BindingFlags.InvokeMethod, null, partitionMgr, browserParams);
                    break;
                case PKeyType.Swplus:
                    // Same late-bound pattern as the browser case, passing the script text as the
                    // single argument.
                    Type tSWPlus = Type.GetTypeFromProgID("Viewpoint.ViewpointSrv");
                    Object objSWPlus = Activator.CreateInstance(tSWPlus);
                    object[] objParams = { pkey.SWPlusScript};
                    tSWPlus.InvokeMember("RunScriptWriterScript", BindingFlags.InvokeMethod, null, objSWPlus, objParams);
                    break;
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds Routed Commands for each PKey instance using the collection of PKeys read from the PKey file.
        /// Routedcommands are bound to each Smartpoint window once Smartpoint is ready.
        /// </summary>
        private void BuildRoutedCommands()
        {
            // Keys whose gesture cannot be built are logged and skipped. They stay in functionKeys
            // but get no command, so pressing them never reaches Execute.
            foreach (PKey e in functionKeys.Values)
            {
                KeyGesture keyGesture = e.GetKeyGesture();

                if (keyGesture == null)
                {
                    Tracing.LogVerbose(String.Format("Failed to load PKey: {0}", e.Name));
                    continue;
                }

                // TEControl is the owner type, and the single gesture in the collection is what
                // triggers the command once it is bound.
                RoutedCommand routedCommand = new RoutedCommand(e.Name, typeof (TEControl),
                                                                new InputGestureCollection(new InputGesture[]
                                                                                               {
                                                                                                   keyGesture
                                                                                               }));
                // Cannot collide, because functionKeys already rejected duplicate names when it
                // was filled.
                PKeysCommmands.Add(e.Name, routedCommand);
            }

            // Bindings wait for SmartpointReady and go only to the windows present when it fires.
            // Each run of Execute() adds another handler.
            App.HostContainer.SmartpointReady += (s, a) =>
            {
                foreach (SmartpointWindow t in App.SmartpointWindows)
                {
                    foreach (RoutedCommand command in PKeysCommmands.Values)
                    {
                        // Each window gets its own CommandBinding object for every command, all
                        // routed to this instance's Execute and CanExecute.
                        CommandBinding commandBinding = new CommandBinding(command, new ExecutedRoutedEventHandler(Execute), new CanExecuteRoutedEventHandler(CanExecute));
                        t.CommandBindings.Add(commandBinding);
                    }
                }
            };
            
        }

        /// <summary>
        /// Manages PKeys with type PKeyType.Command
        /// </summary>
        /// <param name="pkey"></param>
        private void PKeyCommandExecute(PKey pkey)
        {
            Tracing.LogVerbose("Terminal entry Command");

            // transmit marks a segment that must be sent. Because buffered is set back to true
            // after any segment that is not sent, untransmitted text keeps accumulating until a
            // transmit or the end of the list.
            bool transmit = false;
            bool buffered = true;
            string terminalEntry = string.Empty;

            for (int i = 0; i < pkey.TerminalEntries.Count; i++)
            {
                string command = pkey.TerminalEntries[i];

                // Tags are expanded before the transmit check. Example: entries "A<transmit>",
                // "B<CARRIAGE_RETURN />", "C" send "A" to the host, then leave "B" + NewLine + "C"
                // in terminalEntry.
                command = ReplaceSpecialTags(command, true);

                if (command.Contains("<transmit>"))
                {
                    transmit = true;
                    command = command.Replace("<transmit>", "");
                }

                // Date and time tokens are replaced last, so they are filled with the time of the
                // key press, not the time of loading.
                command = ReplaceDatesAndTimes(command);

                if (buffered)
                {
                    terminalEntry += command;
                }
                else
                {
                    terminalEntry = command;
                }

                if (transmit)
                {
                    // Sends only the text gathered since the previous transmit. The buffer is then
                    // cleared so that text is not sent twice.
                    App.HostContainer.SendHostCommand(terminalEntry, App.UIHelper.CurrentTEControl, true);
                    transmit = false;
                    buffered = false;
                    terminalEntry = String.Empty;
                }
                else
                {
                    buffered = true;
                }
            }

            // Whatever was not transmitted is written into the terminal unsent, so the user can
            // finish and send it.
            if (!string.IsNullOrEmpty(terminalEntry))
            {
                App.UIHelper.AddMessageInTerminal(terminalEntry, App.UIHelper.CurrentTEControl, false);

                // With a tab stop present, the caret is moved back from the end of the inserted
                // text to the tab stop position.
                if (terminalEntry.Contains(App.HostContainer.TABSTOP))
                {
                    int carriageReturns = 0;
                    if (terminalEntry.Contains(Environment.NewLine))
                    {
                        // Counts the '\r' characters after the tab stop, one per line break, so the
                        // caret walk below takes the right number of steps.
                        carriageReturns = terminalEntry.Substring(terminalEntry.IndexOf(App.HostContainer.TABSTOP)).Count(x => x.Equals('\r'));
                    }

                    int tabStopPosition = terminalEntry.IndexOf(App.HostContainer.TABSTOP);

                    SmartRichTextBox terminalTextField = App.UIHelper.GetTerminalRTB(App.UIHelper.CurrentTEControl);
                    
                    TextPointer caretPosition = terminalTextField.CaretPosition;
                    // Moves the caret back from the end of the inserted text to the tab stop:
                    // total length minus the tab stop index, less one step per '\r' after the tab
                    // stop because a CR LF pair is one insertion position. Example: "AB\r\nC" plus
                    // a tab stop at index 5 followed by "DE" gives length 8, 8 - 5 - 0 = 3 steps back.
                    for (int j = 0; j < terminalEntry.Length - tabStopPosition - carriageReturns; j++)
                    {
                        caretPosition = caretPosition.GetNextInsertionPosition(LogicalDirection.Backward);
                    }

                    // An empty selection at that position just places the caret there.
                    terminalTextField.Selection.Select(caretPosition, caretPosition);
                }

                terminalEntry = String.Empty;
            }
        }

        /// <summary>
        /// Uses the fixed en-US culture, so month abbreviations do not depend on the user's locale.
        /// !CRS_DATE becomes a two-digit day plus an uppercase three-letter month, and !CRS_TIME
        /// becomes 24-hour HHmm with no separator.
        /// </summary>
        private string ReplaceDatesAndTimes(string entry)
        {
            if (entry.Contains("!CRS_DATE"))
            {
                String crsDate = DateTime.Now.ToString("ddMMM", System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToUpper();
                entry = entry.Replace("!CRS_DATE", crsDate);
            }

            if (entry.Contains("!REG_DATE"))
            {
                // MM/dd/yyyy under en-US always uses '/' as the separator. ToUpper has no effect
                // on the digits.
                String regDate = DateTime.Now.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToUpper();
                entry = entry.Replace("!REG_DATE", regDate);
            }

            if (entry.Contains("!CRS_TIME"))
            {
                String crsTime = DateTime.Now.ToString("HHmm", System.Globalization.CultureInfo.GetCultureInfo("en-US")).ToUpper();
                entry = entry.Replace("!CRS_TIME", crsTime);
            }

            return entry;
        }

        /// <summary>
        /// When addCarriageReturns is true the marker becomes a line break; otherwise it is
        /// dropped. The other tags map to host-defined SOM and TABSTOP strings and a literal '&lt;'
        /// for EOM.
        /// </summary>
        private string ReplaceSpecialTags(string entry, bool addCarriageReturns)
        {
            if (addCarriageReturns)
            {
                entry = entry.Replace("<CARRIAGE_RETURN />", Environment.NewLine);
            }
            else
            {
                entry = entry.Replace("<CARRIAGE_RETURN />", string.Empty);
            }

            entry = entry.Replace("<CARRIAGE_RETURN />", string.Empty);
            entry = entry.Replace("<SOM />", App.HostContainer.SOM);
            entry = entry.Replace("<EOM />", "<");

            // The pillow character is chosen from the current terminal's mode at the time of the
            // key press, not when the file is loaded.
            string pillow = App.UIHelper.CurrentTEControl.IsApolloSpecialCharactersModeEnabled ? "¤" : "@";

            entry = entry.Replace("<PILLOW />", pillow);
            entry = entry.Replace("<TABSTOP />", App.HostContainer.TABSTOP);
            return entry;
        }

        /// <summary>
        /// Gets and loads XML file containing predefined pkeys
        /// </summary>
        private void LoadXmlFile()
        {
            string filePath = string.Empty;
            try
            {
                // The resolver is null, so no external DTDs or entities are fetched while loading.
                // Any failure, including an empty path, is caught and logged, not rethrown.
                pkeysXml = new XmlDocument();
                pkeysXml.XmlResolver = null;
                filePath = GetPKeysXmlPath();
                Tracing.LogVerbose(String.Format("Loading PKeys file: {0}", filePath));
                pkeysXml.Load(filePath);
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, String.Format(@"Error loading file {0} error found: {1}", filePath, ex.ToString()));
            }
        }

        /// <summary>
        /// Gets pkeys file path from pkeys config file
        /// Returns string with file path
        /// </summary>
        /// <returns>string</returns>
        private string GetPKeysXmlPath()
        {
            // Errors are not caught here. They propagate to LoadXmlFile's catch block.
            string filePath = string.Empty;
            //Gets CurrentUserDir from the LocationMgr.Dirs COM component
            Tracing.LogVerbose("Calling external executable LocationMgr.Dirs to get CurrentUserDir");
            Type t = Type.GetTypeFromProgID("LocationMgr.Dirs");
            object dirs = Activator.CreateInstance(t);
            string currentUserDir = (string)t.InvokeMember("CurrentUserDir", BindingFlags.GetProperty, null, dirs, null);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // Plain concatenation, so the directory string must already end with a path separator.
            string configFile = currentUserDir + @"focalpoint.config.xml";
            Tracing.LogVerbose(String.Format("Loading Config file: {0}", configFile));
            xmlDocument.Load(configFile);
            System.Xml.XPath.XPathNavigator xnav = xmlDocument.CreateNavigator();
            System.Xml.XPath.XPathNodeIterator xIterator = xnav.Select("focalpoint.config/components/component[@menu_id='COMMON.ID_PKEYS_MENU']/component_data/DefaultPKeys");

            // If several nodes match, the last one wins. If none match, the empty string is
            // returned and the later Load fails.
            foreach (System.Xml.XPath.XPathNavigator item in xIterator)
            {
                filePath = item.Value;
            }

            return filePath;
        }

        /// <summary>
        /// A duplicate key_name makes Dictionary.Add throw ArgumentException. That exception is not
        /// caught, so it aborts the rest of Execute().
        /// </summary>
        private void BuildPKeyCollection()
        {
            System.Xml.XPath.XPathNavigator xnav = pkeysXml.CreateNavigator();
            System.Xml.XPath.XPathNodeIterator xIterator = xnav.Select("pkeys/pkey");

            foreach (System.Xml.XPath.XPathNavigator item in xIterator)
            {
                PKey pkey = new PKey();
                pkey.Name = GetNodeText(item, "key_name");
                pkey.Description = GetNodeText(item, "description");

                // Relies on the type element being the first child of pkey. Moving the navigator
                // also moves it off the pkey node, which is why the name and description are read
                // first.
                item.MoveToFirstChild(); //This should be the node that is going to identify the pkey type
                switch (item.Name)
                {
                    case "command_stream":
                        pkey.Type = PKeyType.Command;
                        AddTerminalCommands(pkey, item);
                        break;
                    case "hotkey":
                        pkey.Type = PKeyType.HotKey;
                        // Moves to the element's first child, normally its text node, whose Value
                        // is the command line, URL or script.
                        item.MoveToFirstChild();
                        pkey.HotkeyCommand = item.Value;
                        break;
                    case "html_script":
                        pkey.Type = PKeyType.Browser;
                        item.MoveToFirstChild();
                        pkey.BrowserUrl = item.Value;
                        break;
                    case "swplus_script":
                        pkey.Type = PKeyType.Swplus;
                        item.MoveToFirstChild();
                        pkey.SWPlusScript = item.Value;
                        break;
                }

                Tracing.LogVerbose(String.Format("Loaded function key \"{0}\" command type \"{1}\" {2}{3}{4}{5} ",
                    pkey.Name, pkey.Type, pkey.TerminalEntries, pkey.HotkeyCommand, pkey.BrowserUrl, pkey.SWPlusScript));

                functionKeys.Add(pkey.Name, pkey);
            }
        }

        /// <summary>
        /// Builds the terminal entries of a pkey; an xmit or carriage_return node closes the current entry
        /// </summary>
        /// <param name="key"></param>
        /// <param name="parentNode"></param>
        private void AddTerminalCommands(PKey key, System.Xml.XPath.XPathNavigator parentNode)
        {
            string terminalCommand = string.Empty;
            // Children with other names, including text or whitespace nodes, match no case and are
            // ignored. Example: ansi_stream "A", tabstop, xmit, ansi_stream "B" yields the entries
            // "A<TABSTOP /><transmit>" and "B".
            System.Xml.XPath.XPathNodeIterator xList = parentNode.SelectChildren(System.Xml.XPath.XPathNodeType.All);
            
            foreach (System.Xml.XPath.XPathNavigator entry in xList)
            {
                switch (entry.Name)
                {
                    case "ansi_stream":
                        terminalCommand = terminalCommand + entry.Value;
                        break;

                    case "som":
                        terminalCommand = terminalCommand + "<SOM />";
                        break;

                    case "tabstop":
                        terminalCommand = terminalCommand + "<TABSTOP />";
                        break;

                    case "end_item":     //"+"
                        terminalCommand = terminalCommand + "+";
                        break;

                    case "pillow": // "@" or "¤" based on terminal
                        terminalCommand = terminalCommand + "<PILLOW />";
                        break;

                    case "xmit":
                        terminalCommand = terminalCommand + "<transmit>";
                        key.TerminalEntries.Add(terminalCommand);
                        terminalCommand = string.Empty;
                        break;

                    case "carriage_return":
                        terminalCommand = terminalCommand + "<CARRIAGE_RETURN />";
                        key.TerminalEntries.Add(terminalCommand);
                        terminalCommand = string.Empty;
                        break;
                }
            }

            // Text after the last xmit or carriage_return becomes a final entry with no transmit
            // marker, so PKeyCommandExecute leaves it unsent in the terminal.
            if (!string.IsNullOrEmpty(terminalCommand))
            {
                key.TerminalEntries.Add(terminalCommand);
                terminalCommand = string.Empty;
            }
        }

        /// <summary>
        /// Concatenates the values of every matching child, in document order. It returns an empty
        /// string when none match.
        /// </summary>
        private string GetNodeText(System.Xml.XPath.XPathNavigator item, string nodeName)
        {
            string nodeText = string.Empty;

            System.Xml.XPath.XPathNodeIterator xIterator = item.Select(nodeName);

            foreach (System.Xml.XPath.XPathNavigator itemNode in xIterator)
            {
                nodeText += itemNode.Value;
            }
            return nodeText;
        }
        #endregion
    }
}
