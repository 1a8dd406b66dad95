/*
 * Interprets terminal entries that start with '#' as built-in commands instead of host formats,
 * and reports whether the entry was recognised. Process upper-cases the entry and checks two
 * prefix families first: #TOGGLEPLUGIN followed by a plugin index, and #@ followed by a connection
 * selector. Any other entry must match a switch case exactly, and most cases build a text block
 * and show it in a terminal through App.UIHelper. Handled entries return true, #ERROR throws, and
 * anything unmatched returns false. #SETCONFIG builds editors whose LostFocus handlers call
 * UpdateProperties, which writes the edited values back into Settings.Default.
 */
#region Using Directives

using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using Fenvato.TravelData;

using Fenvato.Smartpoint.Properties;
using System.Configuration;
using System.Reflection;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Common;
#endregion

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// Holds no state of its own. All data comes from App.HostContainer, App.UIHelper,
    /// Settings.Default and the TEControl passed in.
    /// </summary>
    static class SpecialEntres
    {
        /// <summary>
        /// Processes the special entres.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="teControl">The TEControl from where the special entre was issued</param>
        /// <returns>True if the Special Entres matches any existing</returns>
        internal static bool Process(string format, TEControl teControl)
        {
            // Upper-casing first makes every later comparison case-insensitive. For example,
            // "#help" becomes "#HELP" and hits the #HELP case.
            format = format.ToUpper(System.Globalization.CultureInfo.InvariantCulture);

            // Runs before the switch because the plugin index is part of the entry, so no fixed
            // case label could match it.
            if (format.StartsWith("#TOGGLEPLUGIN", StringComparison.InvariantCulture))
            {
                // Everything after the 13-character prefix is the index. For example,
                // "#TOGGLEPLUGIN 2" gives " 2", and int.Parse accepts the leading white space by
                // default, so this matches the "#TOGGLEPLUGIN #" form in the help text.
                string pluginid = format.Substring(13); // length of "#TogglePlugin"
                if (pluginid.Length != 0)
                {
                    // Non-numeric text throws FormatException. An index outside the plugin list
                    // throws ArgumentOutOfRangeException, which is caught as ArgumentException.
                    // Both cases fall through to the "Wrong format" message.
                    try
                    {
                        // The index is zero-based, the same numbering that #LISTPLUGINS prints, so
                        // "#TOGGLEPLUGIN0" flips the first listed plugin.
                        int id = int.Parse(pluginid);
                        HostPlugin p = App.HostContainer.Plugins[id] as HostPlugin;
                        // Flips the enabled flag in place, so a second identical entry undoes the
                        // first.
                        p.IsEnabled = !(p.IsEnabled);
                        App.UIHelper.ShowMessageInTerminal("Done.", teControl);
                        return true;
                    }
                    catch (ArgumentException) { }
                    catch (FormatException) { }
                }
                // Reached when the index is empty or could not be used. The entry still counts as
                // handled, so the caller does not treat it as an ordinary format.
                App.UIHelper.ShowMessageInTerminal("Wrong format", teControl);
                return true;
            }

            #region CONNECTION SELECTOR

            // Selector entries either name a GDS ("#@1G", "#@1V") or give a 1-based position from
            // the connection selector list ("#@3"). Every path through this block returns true.
            if (format.StartsWith("#@", StringComparison.InvariantCulture))
            {
                bool result = false;
                // Only the exact prefixes "#@1G" and "#@1V" land here. "#@1" alone or "#@12" goes
                // to the numeric branch and selects connection 1 or 12.
                if (format.StartsWith("#@1G", StringComparison.OrdinalIgnoreCase) || format.StartsWith("#@1V", StringComparison.OrdinalIgnoreCase))
                {
                    // The initial value is overwritten by whichever of the two prefixes matched
                    // below.
                    Gds gds = Gds.Elsavan;
                    if (format.StartsWith("#@1G", StringComparison.OrdinalIgnoreCase))
                    {
                        gds = Gds.Elsavan;
                    }
                    else if (format.StartsWith("#@1V", StringComparison.OrdinalIgnoreCase))
                    {
                        gds = Gds.Garrino;
                    }
                    // Selection applies to the current TEControl rather than to teControl. A false
                    // result means no connection for that GDS was available.
                    result = App.UIHelper.SelectTEControlConnection(App.UIHelper.CurrentTEControl, gds);
                    if (!result)
                    {
                        App.UIHelper.ShowMessageInTerminal("CONNECTION FOR GDS NOT FOUND", App.UIHelper.CurrentTEControl);
                        return true;
                    }
                }
                else
                {
                    // Handles "#@n". For example, "#@3" yields selection "3" and connection 3.
                    // "#@", "#@0" and "#@X" all leave result false and produce the translated
                    // error.
                    int connectionNumber = 0;
                    string selection = format.Substring(2);
                    // TryParse leaves connectionNumber at 0 when parsing fails, and the >= 1 check
                    // below rejects that value as well.
                    bool isNumericConnectionNumber = int.TryParse(selection, out connectionNumber);
                    if (selection != null && isNumericConnectionNumber != false && connectionNumber >= 1)
                    {
                        result = App.UIHelper.SelectTEControlConnection(
                           App.UIHelper.CurrentTEControl, connectionNumber);
                    }
                    if (!result)
                    {
                        App.UIHelper.ShowMessageInTerminal(
                            TranslationManager.Instance.Translate("CONN_SELECTOR_WRONG").ToString(),
                            teControl,
                            true);
                        return true;
                    }
                }
                // Both failure paths have already returned, so reaching this point means the
                // switch succeeded. The new connection's label is appended to the translated
                // confirmation text.
                if (result)
                {
                    string connectionLabel = App.UIHelper.GetCurrentConnectionLabel(App.UIHelper.CurrentTEControl);
                    string changedMessage =
                        TranslationManager.Instance.Translate("CONN_SELECTOR_CHANGED").ToString() + " " + connectionLabel;
                    App.UIHelper.ShowMessageInTerminal(
                       changedMessage,
                       App.UIHelper.CurrentTEControl,
                       true);
                }
                return true;
            }
            #endregion
            else
            switch (format)
                {
                    /* MAIN GROUP OF SPECIAL ENTRIES */
                    case "#HELP":

                        // The help text is a fixed list written here, not one generated from the
                        // case labels below.
                        format = "LIST OF INTERNAL FUNCTIONS" + Environment.NewLine;
                        format += "#DEBUGON - shows the debug window." + Environment.NewLine;
                        format += "#DEBUGOFF - Hides the debug Window." + Environment.NewLine;
                        format += "#LISTPLUGINS - List all loaded plugins." + Environment.NewLine;
                        format += "#TOGGLEPLUGIN # - Enable/Disable a plugin." + Environment.NewLine;
                        format += "#LISTCONNECTIONS - Lists all assigned connections." + Environment.NewLine;
                        format += "#INFO - shows the application information." + Environment.NewLine;
                        format += "#THIS - shows information about this TEControl." + Environment.NewLine;
                        format += "#LOGICALTREE - shows the LOGICAL TREE." + Environment.NewLine;
                        format += "#FEEDBACK - Provides Feedback to Fenvato." + Environment.NewLine;
                        format += "#TIME - Shows the last transaction response time." + Environment.NewLine;
                        format += "#SHOWHISTORY - List History of results." + Environment.NewLine;
                        format += "#COMMANDS - List History of used commands." + Environment.NewLine;
                        format += "#GDS - Shows current GDS." + Environment.NewLine;
                        format += "#PRIMARYLANGUAGE - Shows the Primary Cryptic Language." + Environment.NewLine;
                        format += "#SECONDARYLANGUAGE - Shows the Secondary Criptic Language." + Environment.NewLine;
                        format += "#TERMINAL - Shows the terminal cache data for this TEControl." + Environment.NewLine;
                        format += "#TRAVELDATA - Shows the Traveldata information." + Environment.NewLine;
                        format += "#SHOWCONFIG - Shows the application settings." + Environment.NewLine;
                        format += "#LISTCONNSELECTOR - Lists the options in the connection selector" + Environment.NewLine;
                        format += "#@n - Changes to connection number 'n' from the connection selector menu." + Environment.NewLine;

                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#LISTCONNSELECTOR":
                        // Clears the current terminal before listing so the numbered list stands
                        // alone.
                        App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                        ReadOnlyCollection<string> connectionSelectorItems =
                            App.UIHelper.CurrentTEControl.ConnectionSelectorList;
                        format = "";
                        // Numbering starts at 1, the same lower bound that the "#@n" branch
                        // accepts. Entry "1. name" therefore corresponds to "#@1".
                        int cnIndex = 1;
                        foreach (string name in connectionSelectorItems)
                        {
                            format = format + cnIndex + ". " + name + Environment.NewLine;
                            cnIndex++;
                        }
                        App.UIHelper.ShowMessageInTerminal(format, App.UIHelper.CurrentTEControl, true);
                        return true;
                    case "#ADMIN":

                        App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                        // The relative file name is resolved by FileInfo against the process's
                        // current working directory.
                        App.HostContainer.RunExe(new System.IO.FileInfo("Fenvato.Smartpoint.Admin.EXE"));
                        return true;


                    case "#SHOWCONFIG":
                        format = "";

                        // Filters the settings down to those whose property on the Settings class
                        // has a setter. The same filter is used by #SETCONFIG, so both show the
                        // same set of settings.
                        List<SettingsPropertyValue> propertyLst = new List<SettingsPropertyValue>();

                        foreach (SettingsPropertyValue p in Settings.Default.PropertyValues)
                        {
                            // Looks up the strongly typed property of the same name to test
                            // CanWrite. The raw SettingsPropertyValue carries no writability flag
                            // of its own.
                            var prop = typeof(Settings).GetProperty(p.Name);
                            if (prop.CanWrite)
                            {
                                propertyLst.Add(p);
                            }
                        }

                        // Sorted by name so the listing order stays the same between runs.
                        foreach (SettingsPropertyValue p in propertyLst.OrderBy(prop => prop.Name))
                        {
                            format = format + p.Name + ": " + p.PropertyValue.ToString() + Environment.NewLine;
                        }
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;

                    case "#SETCONFIG":
                        // Builds an editable form inside one paragraph: a bold label and an editor
                        // for each writable setting, then a Save button. The whole document
                        // replaces the current terminal's content.
                        FlowDocument document = new FlowDocument();

                        Control control = null;
                        Paragraph paragraph = new Paragraph();

                        format = "";

                        List<SettingsPropertyValue> propLst = new List<SettingsPropertyValue>();

                        foreach (SettingsPropertyValue p in Settings.Default.PropertyValues)
                        {
                            var prop = typeof(Settings).GetProperty(p.Name);
                            if (prop.CanWrite)
                            {
                                propLst.Add(p);
                            }
                        }

                        // Each editor is named after its setting so UpdateProperties can find the
                        // matching Settings.Default entry from the control alone.
                        foreach (SettingsPropertyValue p in propLst.OrderBy(prop => prop.Name))
                        {
                            // Reset on each pass so that a setting of an unsupported type does not
                            // pick up the previous setting's editor. A WPF element can sit in only
                            // one InlineUIContainer.
                            control = null;

                            SettingsProperty prop = Settings.Default.Properties[p.Name];

                            if (prop != null)
                            {
                                // Strings get a wide text box, bools a check box, and ints and
                                // doubles a narrow text box. Settings of any other type get a
                                // label with an empty container and no editor.
                                if (prop.PropertyType.Equals(typeof(string)))
                                {
                                    control = new System.Windows.Controls.TextBox
                                    {
                                        Width = 150,
                                        Text = p.PropertyValue.ToString()
                                    };
                                } else if (prop.PropertyType.Equals(typeof(bool)))
                                {
                                    control = new System.Windows.Controls.CheckBox
                                    {
                                        IsChecked = Convert.ToBoolean(p.PropertyValue)
                                    };
                                }
                                else if (prop.PropertyType.Equals(typeof(int)) || prop.PropertyType.Equals(typeof(double)))
                                {
                                    control = new System.Windows.Controls.TextBox
                                    {
                                        Width = 50,
                                        Text = p.PropertyValue.ToString()
                                    };
                                }

                                if (control != null) 
                                {
                                   // Setting names come from property names, so they are valid
                                   // identifiers, which the Name property of a WPF element
                                   // requires.
                                   control.Name = prop.Name;

                                   // Values are written to Settings.Default as soon as an editor
                                   // loses focus, not when Save is clicked. Text that cannot be
                                   // converted raises FormatException or OverflowException, which
                                   // is swallowed, so the setting keeps its previous value.
                                   control.LostFocus += new RoutedEventHandler((sender, e) =>
                                   {
                                       try
                                       {
                                           UpdateProperties(sender as Control);
                                       }
                                       catch (FormatException) { }
                                       catch (OverflowException) { }
                                   });
                                }

                               // The label is added even when no editor was created, so every
                               // writable setting appears in the form.
                               paragraph.Inlines.Add(new Bold(new Run(prop.Name + ":  ")));

                               InlineUIContainer imyInlineControl = new InlineUIContainer(control);
                               paragraph.Inlines.Add(imyInlineControl);

                               paragraph.Inlines.Add(Environment.NewLine);
                            }
                        }

                        Button saveConfigButton = new Button { Content = "Save Settings" };
                        // Save persists whatever the LostFocus handlers have already written, then
                        // clears the form from the current terminal.
                        saveConfigButton.Click += new RoutedEventHandler((c, d) =>
                        {
                            Settings.Default.Save();
                            MessageBox.Show("You have to restart Smartpoint for these changes to take effect.");
                            App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl);                            
                        });

                        paragraph.Inlines.Add(new InlineUIContainer(saveConfigButton));

                        document.Blocks.Add(paragraph);

                        App.UIHelper.SetTerminalContent(App.UIHelper.CurrentTEControl, document, true);

                        return true;

                    case "#TRAVELDATA":
                        format = "";
                        // Reads the "DataDirectory" value stored in the application domain's data,
                        // which is shown alongside the database file details.
                        string currentPath = (string)AppDomain.CurrentDomain.GetData("DataDirectory");

                        var info = App.HostContainer.TravelDataDatabaseFile.Directory;

                        format += string.Format("TravelData Directory is {0}", currentPath) + Environment.NewLine;

                        var file = App.HostContainer.TravelDataDatabaseFile;
                        // Only an existing file has meaningful timestamps, so a missing file
                        // produces just a one-line notice with its path.
                        if (file.Exists)
                        {
                            format += string.Format("Traveldata file at {0}", file.FullName) + Environment.NewLine;
                            format += string.Format("Created: {0} at {1}", file.CreationTime.ToShortDateString(), file.CreationTime.ToLongTimeString()) + Environment.NewLine;

                            format += string.Format("Last Write was on {0}", file.LastWriteTime.ToLongDateString()) + Environment.NewLine;
                        }
                        else
                        {
                            format += string.Format("File {0} doesn't exist.", file.FullName) + Environment.NewLine;
                        }
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#TERMINAL":
                        // Assumes teControl is hosted in a SmartTerminalWindow, whose
                        // TEConfiguration supplies every value listed below.
                        SmartTerminalWindow window = Window.GetWindow(teControl) as SmartTerminalWindow;

                        format = "";
                        format += string.Format("Id is: {0}", window.TEConfiguration.Id) + Environment.NewLine;
                        format += string.Format("AllowWidthResize is: {0}", window.TEConfiguration.AllowWidthResize.ToString()) + Environment.NewLine;
                        format += string.Format("ConnectionType is: {0}", window.TEConfiguration.ConnectionType.ToString()) + Environment.NewLine;
                        format += string.Format("Font is: {0}", window.TEConfiguration.Font.ToString()) + Environment.NewLine;
                        format += string.Format("FontWeight is: {0}", window.TEConfiguration.FontWeight.ToString()) + Environment.NewLine;
                        format += string.Format("PrimaryCrypticLanguage is: {0}", window.TEConfiguration.PrimaryCrypticLanguage.ToString()) + Environment.NewLine;
                        format += string.Format("SecondaryCrypticLanguage is: {0}", window.TEConfiguration.SecondaryCrypticLanguage.ToString()) + Environment.NewLine;
                        format += string.Format("Size is: {0}", window.TEConfiguration.Size.ToString()) + Environment.NewLine;
                        format += string.Format("Title is: {0}", window.TEConfiguration.Title.ToString()) + Environment.NewLine;

                        format += string.Format("SmartTerminalWindow is: {0}", window.TEConfiguration.Window.Name) + Environment.NewLine;

                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;

                    case "#PRIMARYLANGUAGE":
                        format = "";
                        format += string.Format("Current Primary Cryptic Language in this TE is: {0}", App.UIHelper.GetPrimaryCrypticLanguage(teControl)) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#SECONDARYLANGUAGE":
                        format = "";
                        format += string.Format("Current Secondary Cryptic Language in this TE is: {0}", App.UIHelper.GetSecondaryCrypticLanguage(teControl)) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#KEYBOARDMAPPING":
                        format = "";
                        KeyboardMapping keyboard = App.UIHelper.GetKeyboardMapping(teControl);
                        // A terminal with no mapping assigned gets the text "None selected"
                        // instead of a name.
                        string keyboardName = (keyboard != null) ? keyboard.Name : "None selected";
                        format += string.Format("Current Keyboard Mapping in this TE is: {0}", keyboardName) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#GDS":
                        format = "";
                        // Reports the GDS of the connection attached to the calling TEControl, not
                        // the current one.
                        format += string.Format("Current GDS in this TE is: {0}", teControl.Connection.ConnectionType.Gds) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#CONNECTION":
                        // Lists the connection details of the calling TEControl, including its
                        // session ID and last entry with its send time.
                        format = "";
                        format += "Conenction details:" + Environment.NewLine;
                        format += string.Format("Id: {0}", teControl.Connection.ConnectionType.Gds) + Environment.NewLine;
                        format += string.Format("Guid: {0}", teControl.Connection.Guid.ToString()) + Environment.NewLine;
                        format += string.Format("Description: {0}", teControl.Connection.ConnectionType.Description) + Environment.NewLine;
                        format += string.Format("Is Default: {0}", teControl.Connection.ConnectionType.IsDefault.ToString()) + Environment.NewLine;
                        format += string.Format("Type: {0}", teControl.Connection.ConnectionType.GetType().ToString()) + Environment.NewLine;
                        format += string.Format("Factory: {0}", teControl.Connection.CommunicationFactory.GetType().ToString()) + Environment.NewLine;
                        format += string.Format("Last Entry: {0}", teControl.Connection.LastEntry) + Environment.NewLine;
                        format += string.Format("Last Entry sent at: {0}", teControl.Connection.LastEntrySentAt.ToLongTimeString()) + Environment.NewLine;
                        format += string.Format("SessionID: {0}", teControl.Connection.SessionID) + Environment.NewLine;
                        format += string.Format("uAPI Key: {0}", teControl.Connection.ConnectionType.UniversalApiKey) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#TESTRTB":
                        // Opens a separate window containing an empty RichTextBox. The window is
                        // unrelated to teControl and nothing keeps a reference to it.
                        Window newrtb = new Window();
                        newrtb.Content = new System.Windows.Controls.RichTextBox();
                        newrtb.Show();
                        return true;
                    
                    case "#SHOWHISTORY":
                        format = "";
                        // History is shown only when the index dictionary exists and has an entry
                        // for this TEControl. Otherwise format stays empty and the fallback text
                        // below is used.
                        if (App.HostContainer.HistoryCommandsIndex != null)
                        {
                            if (App.HostContainer.HistoryCommandsIndex.ContainsKey(teControl))
                            {
                                format += "LIST OF HISTORICAL RESULTS";
                                format += "Current Index is " + App.HostContainer.HistoryCommandsIndex[teControl] + Environment.NewLine;
                                // Results are numbered from 1, and each is followed by a line of
                                // asterisks as a separator.
                                int historyIndex = 1;
                                foreach (CommandHistory history in App.HostContainer.TEContentHistory[teControl])
                                {
                                    format += "(" + historyIndex + ") Terminal Entry was : " + history.TerminalEntry + Environment.NewLine;                                    
                                    // Each stored Content is a FlowDocument; its text is
                                    // extracted.
                                    format += App.UIHelper.GetTextFromTerminal(history.Content) + Environment.NewLine;
                                    format += "***************************************" + Environment.NewLine;
                                    historyIndex++;
                                }
                            }
                        }
                        // An empty string here means neither history guard passed.
                        if (format == "")
                        {
                            format = "No history yet. enter some commands.";
                        }
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#COMMANDS":
                        format = "";
                        if (App.HostContainer.HistoryCommandsIndex != null)
                        {
                            if (App.HostContainer.HistoryCommandsIndex.ContainsKey(teControl))
                            {
                                format += Environment.NewLine + "LIST OF USED COMMANDS";
                                // The command list, count and index are static members of
                                // TEControl, so they are shared by all terminals. Only the guard
                                // above is specific to this terminal.
                                format += "Commands being used: " + TEControl.numberOfUsedCommands + Environment.NewLine;
                                format += "Current index is: " + TEControl.userCommandIndex + Environment.NewLine;
                                // Commands are numbered from 0, unlike #SHOWHISTORY, which starts
                                // at 1.
                                int historyIndex = 0;
                                foreach (string command in TEControl.usedCommands)
                                {
                                    format += "(" + historyIndex + ") Command  : " + command + Environment.NewLine;                                    
                                    
                                    historyIndex++;
                                }
                            }
                        }
                        if (format == "")
                        {
                            format = "No history yet. enter some commands.";
                        }
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;


                    case "#TIME":                        
                        // The end-to-end figure is the sum of two spans: the factory's measured
                        // response time and LastResponseReceived minus LastEntrySent. For example,
                        // 120 ms plus 30 ms prints 150.
                        TimeSpan teTime = teControl.Connection.CommunicationFactory.Statistics.ResponseTime;
                        TimeSpan pluginTime = teControl.LastResponseReceived - teControl.LastEntrySent;
                        // These lines are separated with "\n" rather than Environment.NewLine.
                        format = "\nLast format was: " + teControl.LastEntry;
                        format += string.Format("\nEnd-to-End Response Time : {0} Milliseconds", (teTime.TotalMilliseconds + pluginTime.TotalMilliseconds));
                        format += string.Format("\nTravelData took : {0} Milliseconds", teTime.TotalMilliseconds);
                        format += string.Format("\nPlugin took : {0} Milliseconds", pluginTime.TotalMilliseconds);
                        format += "\nFormat was sent at: " + teControl.LastEntrySent.ToLongTimeString();
                        format += "\nResponse was received at: " + teControl.LastResponseReceived.ToLongTimeString();
                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    /* DEBUGGING AND ERRORS */
                    case "#ERROR":
                        // Clears the terminal and then throws, so this case never returns. The
                        // DivideByZeroException propagates to whatever calls Process.
                        App.UIHelper.ClearContent(App.UIHelper.CurrentTEControl, true);
                        throw new DivideByZeroException();

                    case "#FEEDBACK":
                        // After the feedback call, the host's SOM value is written to the terminal
                        // with AddMessageInTerminal instead of ShowMessageInTerminal.
                        App.HostContainer.ProvideFeedBack();
                        App.UIHelper.AddMessageInTerminal(App.HostContainer.SOM, teControl, false);
                        return true;
                    case "#NOTIFYENTRY":
                        App.UIHelper.ShowUnsupportedFormatDialog(teControl);
                        return true;
                    case "#CREDITS":
                        // Fixed text block, indented with spaces for layout in the terminal.
                        format = "       Fenvato Smartpoint App(TM) 2011 Fenvato, Inc." + Environment.NewLine;
                        format += "       ---------------------------------------------------" + Environment.NewLine + Environment.NewLine;
                        format += "       Developed by the EMEA Solutions Consultancy Team." + Environment.NewLine + Environment.NewLine;

                        format += Environment.NewLine;
                        format += "         Jordan Blake  Architecture, design and Framework" + Environment.NewLine;
                        format += "          Morgan Reed  TravelData API and Framework" + Environment.NewLine;
                        format += "           Casey Lane  Architecture and plugins" + Environment.NewLine;
                        format += "         Taylor Quinn  Requirements and plugin design" + Environment.NewLine;
                        format += Environment.NewLine;
                        format += "                  (c) 2011 ALL RIGHTS RESERVED." + Environment.NewLine;

                        App.UIHelper.ShowMessageInTerminal(format, teControl);
                        return true;
                    case "#DEBUGON":
                        // The debug window is created only once and reused on later #DEBUGON
                        // entries.
                        if (App.HostContainer.dbgWindow == null) App.HostContainer.dbgWindow = new DebugWindow();
                        Settings.Default.Save();
                        App.HostContainer.dbgWindow.Show();
                        App.UIHelper.ShowMessageInTerminal("DEBUG WINDOW IS ON", teControl);
                        return true;
                    case "#DEBUGOFF":
                        // Hides instead of closing, so the same window instance can be shown again
                        // by #DEBUGON.
                        App.HostContainer.dbgWindow.Hide();
                        Settings.Default.Save();
                        App.UIHelper.ShowMessageInTerminal("DEBUG WINDOW IS OFF", teControl);
                        return true;
                    case "#LISTPLUGINS":
                        format = "";
                        format += "LIST OF PLUGINS:" + Environment.NewLine;
                        // The header is always printed. An empty plugin list adds a notice and the
                        // loop below adds nothing.
                        if (App.HostContainer.Plugins.Count == 0)
                        {
                            format += "NO PLUGINS LOADED." + Environment.NewLine;
                        }
                        // Zero-based, the numbering that #TOGGLEPLUGIN expects for its index.
                        int pluginIndex = 0;
                        foreach (IPlugin plg in App.HostContainer.Plugins)
                        {
                            // Each plugin is cast directly to HostPlugin to read its assembly
                            // name, version, build and enabled flag.
                            HostPlugin p = (HostPlugin)plg;
                            format += string.Format("#{0} - {1} V.{2}B{3}, IsEnabled={4}" + Environment.NewLine, pluginIndex.ToString(), p.AssemblyName, p.Version, p.Build, p.IsEnabled.ToString());
                            pluginIndex++;
                        }
                        // The list is written to the debug output before the trailing note is
                        // appended, so only the terminal shows that note.
                        App.HostContainer.DebugWrite(format);
                        format += "PLUGINS ALSO LISTED IN DEBUGWINDOW." + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        teControl.FormatTEControl();
                        return true;
                    case "#THIS":
                        // Most fields describe App.UIHelper.CurrentTEControl, while the line count
                        // and window name come from teControl.
                        format = string.Format("TEControl Name: {0}", App.UIHelper.CurrentTEControl.Name) + Environment.NewLine;
                        format += string.Format("Connection Name: {0}", App.UIHelper.CurrentTEControl.Connection.ToString()) + Environment.NewLine;
                        format += string.Format("Connected?  {0}", App.UIHelper.CurrentTEControl.Connected.ToString()) + Environment.NewLine;
                        format += string.Format("Parent TabItem Name: {0}", App.UIHelper.CurrentTEControl.ParentSmartpointContainer.Name) + Environment.NewLine;
                        format += string.Format("Parent TabItem Header: {0}", App.UIHelper.CurrentTEControl.ParentSmartpointContainer.Header.ToString()) + Environment.NewLine;
                        format += string.Format("Number of text lines: {0}", App.UIHelper.GetLinesAvailableInTE(teControl)) + Environment.NewLine;
                        format += string.Format("Window: {0}", Window.GetWindow(teControl).Name) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        return true;
                    case "#LOGICALTREE":
                        // Walks six nested levels: windows, their user controls, content windows,
                        // tab controls, tab items and TEControls. Each level adds four more spaces
                        // of indent after the first two.
                        format = "App" + Environment.NewLine;
                        foreach (SmartpointWindow smartWindow in App.SmartpointWindows)
                        {
                            format += string.Format("  {0} {1}" + Environment.NewLine, smartWindow.Name, smartWindow.SmartWindowID);
                            foreach (SmartpointUserControl page in smartWindow.SmartpointChildControls)
                            {
                                format += string.Format("      {0}" + Environment.NewLine, page.Name);
                                foreach (ContentWindow container in page.SmartpointChildControls)
                                {
                                    format += string.Format("          {0}" + Environment.NewLine, container.Name);
                                    foreach (TETabControl tabControl in container.SmartpointChildControls)
                                    {
                                        format += string.Format("              {0}" + Environment.NewLine, tabControl.Name);
                                        foreach (CloseableTabItem tabItem in tabControl.SmartpointChildControls)
                                        {
                                            format += string.Format("                  {0}" + Environment.NewLine, tabItem.Name);
                                            foreach (TEControl te in tabItem.SmartpointChildControls)
                                            {
                                                format += string.Format("                      {0}" + Environment.NewLine, te.Name);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        return true;
                    case "#INFO":
                        format = string.Format("Application: {0}", AppDomain.CurrentDomain.FriendlyName) + Environment.NewLine;
                        // Environment.Version gives the runtime version, of which only the major
                        // and minor parts are printed.
                        format += string.Format(".NET Framework Version: v{0}.{1}", Environment.Version.Major, Environment.Version.Minor) + Environment.NewLine;
                        var osVersion = Environment.OSVersion;
                        var version = osVersion.Version;
                        format += string.Format("Operating System: {0} ({1})", osVersion.VersionString, version.ToString()) + Environment.NewLine;
                        var exe = Assembly.GetExecutingAssembly();
                        var fileVersionInfo = exe.GetName();
                        version = fileVersionInfo.Version;
                        var fileVersion = version.ToString(3) + "." + version.MinorRevision.ToString().PadLeft(4, '0');
                        format += string.Format("Application: {0}, Version {1}", fileVersionInfo.Name, fileVersion) + Environment.NewLine;
                        format += string.Format("Memory used by Smartpoint: {0} bytes", App.HostContainer.GetSmartpointUsedMemory()) + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        return true;
                    // Same listing as #LISTCONNECTIONS, with extra fields for connections that use
                    // the desktop factory.
                    case "#LISTCONNECTIONS/ALL":
                        format = "";
                        // Only windows whose ID starts with "Window", ignoring case, are listed.
                        foreach (SmartpointWindow window2 in (from c in App.SmartpointWindows
                                                              where c.SmartWindowID.StartsWith("Window", StringComparison.OrdinalIgnoreCase)
                                                              select c))
                        {
                            format = format + window2.SmartWindowID + Environment.NewLine;
                            // Filter only TE's in this window.
                            var tes = from te in App.UIHelper.GetRegisteredUIElementsByType(typeof(TEControl))
                                      where Window.GetWindow(te).Equals(window2)
                                      select te;
                            foreach (TEControl aux in tes)
                            {
                                format = format + string.Format("   {0}", aux.Name.ToString()) + Environment.NewLine;
                                format += string.Format("    Id: {0}", aux.Connection.ConnectionType.Id.ToString() + Environment.NewLine);
                                format += string.Format("    Type: {0}", aux.Connection.ConnectionType.GetType().ToString() + Environment.NewLine);
                                // The extra fields come from the connection type cast to
                                // GdConnection, so they are read only for connections built by
                                // this factory.
                                if (aux.Connection.CommunicationFactory is Fenvato.TravelData.Factory.ElsavanDesktopFactory)
                                {
                                    format += string.Format("    Name: {0}", ((GdConnection)aux.Connection.ConnectionType).ConnectionName.Name + Environment.NewLine);
                                    format += string.Format("    ClientID: {0}", ((GdConnection)aux.Connection.ConnectionType).ConnectionName.ClientID + Environment.NewLine);
                                    format += string.Format("    ApolloElsavanMode: {0}", ((GdConnection)aux.Connection.ConnectionType).ConnectionName.ApolloElsavanMode.ToString() + Environment.NewLine);
                                    var sid = ((GdConnection)aux.Connection.ConnectionType).SourceId;
                                    // Masks the source ID so only its last two characters show.
                                    // For example, "ABCD12" prints "****12". An ID shorter than
                                    // two characters makes Substring throw.
                                    format += string.Format("    SourceId: ****{0}", sid.Substring(sid.Length - 2, 2) + Environment.NewLine);
                                }
                                format += string.Format("    Description: {0}", aux.Connection.ConnectionType.Description + Environment.NewLine);
                                format += string.Format("    Universal API Key: {0}", aux.Connection.ConnectionType.UniversalApiKey + Environment.NewLine);
                                // An empty session ID prints no Session line at all.
                                if (aux.Connection.SessionID.Length > 0)
                                {
                                    // Shows only the last 15 characters of the session ID, or the
                                    // whole ID when it is shorter.
                                    format += string.Format("    Session: {0}", aux.Connection.SessionID.Substring(Math.Max(0, aux.Connection.SessionID.Length - 15)) + "..." + Environment.NewLine);
                                }
                                format += string.Format("    IsDefault: {0}", aux.Connection.ConnectionType.IsDefault.ToString() + Environment.NewLine);
                            }
                        }
                        format = format + "ALL CONNECTIONS LISTED." + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        return true;
                    case "#LISTCONNECTIONS":
                        format = "";
                        // Windows are selected and their TEControls grouped exactly as in the /ALL
                        // variant, without the factory-specific fields.
                        foreach (SmartpointWindow window3 in (from c in App.SmartpointWindows
                                                              where c.SmartWindowID.StartsWith("Window", StringComparison.OrdinalIgnoreCase)
                                                              select c))
                        {
                            format = format + window3.SmartWindowID + Environment.NewLine;
                            // Filter only TE's in this window.
                            var tes = from te in App.UIHelper.GetRegisteredUIElementsByType(typeof(TEControl))
                                      where Window.GetWindow(te).Equals(window3)
                                      select te;

                            foreach (TEControl aux in tes)
                            {
                                format = format + string.Format("   {0}", aux.Name.ToString()) + Environment.NewLine;
                                format += string.Format("    Id: {0}", aux.Connection.ConnectionType.Id.ToString() + Environment.NewLine);
                                format += string.Format("    Type: {0}", aux.Connection.ConnectionType.GetType().ToString() + Environment.NewLine);
                                format += string.Format("    Description: {0}", aux.Connection.ConnectionType.Description + Environment.NewLine);
                                format += string.Format("    Universal API Key: {0}", aux.Connection.ConnectionType.UniversalApiKey + Environment.NewLine);
                                if (aux.Connection.SessionID.Length > 0)
                                {
                                    // For example, a 20-character ID starts at index 5 and prints
                                    // its last 15 characters followed by "...".
                                    format += string.Format("    Session: {0}", aux.Connection.SessionID.Substring(Math.Max(0, aux.Connection.SessionID.Length - 15)) + "..." + Environment.NewLine);
                                }
                                format += string.Format("    IsDefault: {0}", aux.Connection.ConnectionType.IsDefault.ToString() + Environment.NewLine);
                            }
                        }
                        format = format + "ALL CONNECTIONS LISTED." + Environment.NewLine;
                        App.UIHelper.ShowMessageInTerminal(format, teControl, true);
                        return true;

                    default:
                        // False tells the caller the entry is not a built-in command.
                        return false;
                }
        }

        /// <summary>
        /// Converts an editor's value to the type of the value currently stored under the control's
        /// name and writes it back into Settings.Default. Conversion errors are thrown to the
        /// LostFocus handler, which ignores them.
        /// </summary>
        internal static void UpdateProperties(Control control)
        {
            if (control is TextBox)
            {
                // The branch is chosen by the runtime type of the stored value, not by the editor.
                // For example, a setting holding 5 (int) with text "7" becomes 7, while "7.5"
                // throws FormatException and leaves 5 in place.
                if (Settings.Default[control.Name].GetType().Equals(typeof(string)))
                {
                    Settings.Default[control.Name] = ((TextBox)control).Text;
                }
                else if (Settings.Default[control.Name].GetType().Equals(typeof(int)))
                {
                    Settings.Default[control.Name] = Convert.ToInt32(((TextBox)control).Text);
                }
                else if (Settings.Default[control.Name].GetType().Equals(typeof(double)))
                {
                    Settings.Default[control.Name] = Convert.ToDouble(((TextBox)control).Text);
                }
            }
            else if (control is CheckBox)
            {
                // IsChecked is a nullable bool. A check box that is not three-state yields true or
                // false, which is stored as a boxed bool.
                Settings.Default[control.Name] = ((CheckBox)control).IsChecked;
            }
        }
    }
}
