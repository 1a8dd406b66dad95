/*
 * Intercepts terminal entries that start with "#" and, when one matches a command defined in an
 * XML file, swallows the entry and runs that command instead: a late-bound COM method call, an
 * embedded browser window, or an external process. Commands are read lazily from
 * QuickCommandsTriggers.xml on the first "#" entry and cached in QuickCommandsCollection, guarded
 * by commandsLoaded. For each entry, all command patterns are joined into one anchored,
 * case-insensitive regex, and the matching alternative's named group gives the index of the
 * command to run. The static Common class performs the actions. Optional flags retrieve the
 * current PNR through COM before an action and invoke the host's REFRESHBOOKINGFILE command after
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint;
using System.Windows.Input;
using Fenvato.Smartpoint.Collections;
using Fenvato.DesktopHelper;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace Fenvato.Smartpoint.Plugins.QuickCommands
{
    [SmartPointPlugin(Developer = "Alex Example", Company = "Fenvato", Description = "Quick Commands", Version = "1.0", Build = "1")]
    public class QuickCommands : HostPlugin
    {
        /// <summary>
        /// Null until the first "#" entry triggers loading. GetCommandsfromXml assigns this
        /// property directly as well as returning it.
        /// </summary>
        public Collection<Command> QuickCommandsCollection { get; set; }

        /// <summary>
        /// Set only after GetCommandsfromXml returns. If the XML load throws, the flag stays false
        /// and the next "#" entry tries to load again.
        /// </summary>
        bool commandsLoaded = false;

        /// <summary>
        /// This is the main plugin routine as declared in the HostPlugin base class.
        /// </summary>
        public override void Execute()
        {
            App.HostContainer.TerminalCommunication.TerminalPreSend += new EventHandler<TerminalEventArgs>(TerminalCommunication_TerminalPreSend);
            // This expression admits any entry whose first character is "#", such as "#WEB" or a
            // bare "#".
            AddTerminalEntryAllowedExpression(@"^(#(.*))$");
        }

        /// <summary>
        /// Copies the collection to a list and indexes it, so index must lie in 0..Count-1 or the
        /// indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private Command GetCommandMatched(int index) 
        {
            Command commandToReturn = QuickCommandsCollection.ToList()[index];

            return commandToReturn;
        }
        
        private void EnsureCommandsLoaded()
        {
            if (!commandsLoaded)
            {
                QuickCommandsCollection = GetCommandsfromXml();
                commandsLoaded = true;
            }
        }

        /// <summary>
        /// Each &lt;Command&gt; element anywhere in the document becomes one Command, in document
        /// order, and that order fixes the group indexes used by GetRegExp. A missing child element
        /// leaves its property null. The two refresh flags are set by the element's presence alone,
        /// so &lt;RefreshPnrViewerAfter&gt;false&lt;/RefreshPnrViewerAfter&gt; still turns the flag
        /// on.
        /// </summary>
        private Collection<Command> GetCommandsfromXml()
        {
            QuickCommandsCollection = new Collection<Command>();
            
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document's external resources such as DTDs or external
            // entities are not fetched during Load.
            doc.XmlResolver = null;
            // The relative name is resolved against the process's current working directory, not
            // the plugin's folder.
            string fileLocation = Path.GetFullPath("QuickCommandsTriggers.xml");
            // A missing or malformed file makes Load throw. Nothing here catches it, so the
            // exception leaves the pre-send handler before the entry is cleared.
            doc.Load(@fileLocation);

            XmlNodeList listOfCommands = doc.GetElementsByTagName("Command");

            for (int i = 0; i < listOfCommands.Count; i++)
            {
                Command commandToAdd = new Command();    

                // The name comes from an attribute, while every other field comes from a direct
                // child element's inner text.
                XmlAttribute attributeCommand = listOfCommands[i].Attributes["Name"];
                if (attributeCommand != null)
                {
                    commandToAdd.Name = attributeCommand.Value;
                }

                XmlNode node = listOfCommands[i].SelectSingleNode("RegExp");
                if (node != null)
                {
                    commandToAdd.RegExp = node.InnerText;
                }

                XmlNode typeCommand = listOfCommands[i].SelectSingleNode("Type");
                if (typeCommand != null)
                {
                    commandToAdd.Type = typeCommand.InnerText;
                }

                XmlNode methodName = listOfCommands[i].SelectSingleNode("MethodName");
                if (methodName != null)
                {
                    commandToAdd.MethodName = methodName.InnerText;
                }

                XmlNode parameters = listOfCommands[i].SelectSingleNode("Parameters");
                if (parameters != null)
                {
                    commandToAdd.Parameters = parameters.InnerText;
                }

                XmlNode cmdArgs = listOfCommands[i].SelectSingleNode("CommandLineArguments");
                if (cmdArgs != null)
                {
                    commandToAdd.CommandLineArguments = cmdArgs.InnerText;
                }

                XmlNode refreshViewpoint = listOfCommands[i].SelectSingleNode("RefreshViewpointPnrBefore");
                if (refreshViewpoint != null)
                {
                    commandToAdd.RefreshViewpointPnrBefore = true;
                }

                XmlNode refreshPnrViewer = listOfCommands[i].SelectSingleNode("RefreshPnrViewerAfter");
                if (refreshPnrViewer != null)
                {
                    commandToAdd.RefreshPnrViewerAfter = true;
                }

                XmlNode url = listOfCommands[i].SelectSingleNode("URL");
                if (url != null)
                {
                    commandToAdd.URL = url.InnerText;
                }

                XmlNode fullpath = listOfCommands[i].SelectSingleNode("FullPath");
                if (fullpath != null)
                {
                    commandToAdd.FullPath = fullpath.InnerText;
                }

                QuickCommandsCollection.Add(commandToAdd);
            }

            return QuickCommandsCollection;
        }

        /// <summary>
        /// Example: two commands with RegExp "#W" and "#X(\d+)" give
        /// ^((?&lt;cmd0&gt;(#W))|(?&lt;cmd1&gt;(#X(\d+))))$, since GetRegex adds its own
        /// parentheses around each pattern.
        /// </summary>
        private string GetRegExp()
        {
            List<Command> listOfCommands = new List<Command>();
            
            // The outer group makes ^ and $ apply to every alternative, so each command's pattern
            // has to match the whole entry rather than only its first or last part.
            string regexString = "^(";
            
            listOfCommands = QuickCommandsCollection.ToList();

            for (int i = 0; i < listOfCommands.Count; i++)
            {
                Command commandToAdd = listOfCommands[i];
                
                if (i > 0)
                {
                    regexString += "|";
                }
                
                // Each command is wrapped in a group named after its index, so capture groups
                // inside a RegExp do not change which command TerminalCommunication_TerminalPreSend
                // finds.
                regexString += "(?<cmd" + i + ">" + commandToAdd.GetRegex() + ")";
            }

            regexString += ")$";

            return regexString;
        }

        /// <summary>
        /// Only a token at the very start is recognised, and only the first matching one of the
        /// three is expanded. Example: "{{SWDIR}}\tools\a.exe" becomes SoftwareDirectory followed
        /// by "\tools\a.exe". A token appearing later in a path without one at the start is left as
        /// written.
        /// </summary>
        private string ReplaceSpecialPath(string initialPath)
        {
            string pathFinal = initialPath;

            if (pathFinal.StartsWith("{{SWDIR}}"))
            {
                pathFinal = pathFinal.Replace("{{SWDIR}}", LocationManager.SoftwareDirectory);
            }
            else if (pathFinal.StartsWith("{{MACHINE}}"))
            {
                 pathFinal = pathFinal.Replace("{{MACHINE}}", LocationManager.MachineDir);
            }
            else if (pathFinal.StartsWith("{{DATADIR}}"))
            {
                 pathFinal = pathFinal.Replace("{{DATADIR}}", LocationManager.DataDirectory);
            }

            return pathFinal;
        }

        private void TerminalCommunication_TerminalPreSend(object sender, TerminalEventArgs e)
        {
            if (!TerminalEntryIsMatch(e.TerminalEntry))
            {
                return;
            }

            // The entry is upper-cased and trimmed before matching, and the regex also ignores
            // case, so command patterns can be written in either case.
            string enteredCommand = e.TerminalEntry.ToUpper().Trim();

            // Entries without a leading "#" skip straight to the status reset at the end.
            if (enteredCommand.StartsWith(@"#"))
            {
                EnsureCommandsLoaded();

                // The combined pattern is rebuilt from the cached commands on every "#" entry.
                string regexString = GetRegExp (); 

                Regex regex = new Regex (regexString,   RegexOptions.IgnoreCase);
                Match match = regex.Match(enteredCommand);

                if (match.Success) 
                {   
                    // The entry is cleared and marked handled before the command runs, so this
                    // happens even when the action that follows fails.
                    e.TerminalEntry = "";
                    App.UIHelper.ClearContent(e.TEControl);
                    e.Handled = true;

                    int i = 0;

                    // Each command's alternative is the group named "cmd" plus its index. The
                    // first successful named group picks the command; with commands A and B, a
                    // match of B leaves group "cmd1" successful and gives index 1.
                    for (i = 0; i < QuickCommandsCollection.Count; i++)
                    {
                        if (match.Groups["cmd" + i].Success)
                        {
                            break;
                        }
                    }

                    // If no named group succeeded, the loop ends at i == Count and this index is
                    // one past the last command.
                    Command cmd = GetCommandMatched(i);
                    
                    // Type is compared upper-cased, so "browser" and "BROWSER" both select the
                    // browser action. Any unrecognised type clears the entry and does nothing
                    // else.
                    switch (cmd.Type.ToUpper())
                    {
                        case "VIEWPOINTCOM":
                            // An empty, null or whitespace-only Parameters value passes a
                            // zero-length argument array to the COM method.
                            object[] arguments = new object[]{};
                                             
                            if (!(cmd.Parameters == null || cmd.Parameters.Trim().Equals("")))
                            {
                                // The string array from Split is held as object[], and items are
                                // not trimmed. Example: "{{DATADIR}}\x.txt, 1" yields the expanded
                                // path and " 1" with its leading space.
                                object[] parameters = cmd.Parameters.Split(',');

                                for (int j = 0; j < parameters.Count(); j++)
                                {
                                    parameters[j] = ReplaceSpecialPath (parameters[j].ToString());
                                }

                                arguments = parameters;
                            }
                            Common.ViewPointDialog(cmd.MethodName, arguments, cmd.RefreshViewpointPnrBefore, cmd.RefreshPnrViewerAfter);    
                            break;
                        case "BROWSER":
                            Common.OpenWeb(ReplaceSpecialPath(cmd.URL), cmd.RefreshViewpointPnrBefore, cmd.RefreshPnrViewerAfter);
                            break;
                        case "EXE":
                            // A failure to start the process is reported in the terminal with the
                            // command's name upper-cased.
                            try {
                                Common.OpenExe(ReplaceSpecialPath(cmd.FullPath), cmd.CommandLineArguments);
                            }
                            catch (Exception)
                            {
                                var errorMessage = "UNABLE TO LAUNCH EXECUTABLE: " + cmd.Name.ToUpper();
                                App.UIHelper.ShowMessageInTerminal(errorMessage, App.UIHelper.CurrentTEControl);
                            }
                            break;
                        default:
                            break;
                    }       
                }
            }
            
            // This status reset runs for every entry that passes TerminalEntryIsMatch, whether or
            // not a quick command matched.
            App.UIHelper.CurrentTEControl.GetParentWindow().ShowStatusText(TranslationManager.Instance.Translate("READY").ToString());               
            App.UIHelper.CurrentTEControl.GetParentWindow().HideSpinner();
        }
    }

    public static class Common 
    {
        /// <summary>
        /// Creates a fresh instance of the COM server registered under the ProgID and calls
        /// nameMethod on it by name, passing args. The method's return value is cast to bool, so a
        /// method returning anything else makes the cast throw InvalidCastException.
        /// </summary>
        public static bool ViewPointDialog(string nameMethod, object[] args, bool refreshViewpointPnr, bool refreshPnrViewer)
        {
            // Viewpoint COM calls are made only when the connection uses the Elsavan Desktop
            // factory. Any other connection shows a message and returns false.
            if (App.UIHelper.CurrentTEControl.Connection.CommunicationFactory.GetType().Equals(typeof(Fenvato.TravelData.Factory.ElsavanDesktopFactory)))
            {
                Mouse.Capture(App.UIHelper.CurrentTEControl);
                Type typeClass = Type.GetTypeFromProgID("Viewpoint.ViewpointSrv");
                object instance = Activator.CreateInstance(typeClass);

                if (refreshViewpointPnr)
                {
                     // The optional PNR retrieval runs on the same instance before the requested
                     // method.
                     typeClass.InvokeMember("RetrieveCurrentPNR", System.Reflection.BindingFlags.InvokeMethod, null, instance, null);
                }            
              
                object result = typeClass.InvokeMember(nameMethod, System.Reflection.BindingFlags.InvokeMethod, null, instance, args);

                if (refreshPnrViewer)
                {
                    RefreshPnrViewer();
                }

                return (bool)result;
            }

            var message = TranslationManager.Instance.Translate("ELSAVANDESKTOP_MESSAGE").ToString();
            App.UIHelper.ShowMessageDialog(message);
            return false;
        }

        /// <summary>
        /// Opens url in a WebBrowser hosted in a new window embedded in the desktop. When
        /// refreshPnrViewer is set, the booking-file refresh is deferred until that window closes.
        /// </summary>
        public static void OpenWeb(string url, bool refreshViewpointPnr, bool refreshPnrViewer)
        {
            if (refreshViewpointPnr)
            {
                // This creates a separate COM instance that is used only for the PNR retrieval.
                Type typeClass = Type.GetTypeFromProgID("Viewpoint.ViewpointSrv");
                object instance = Activator.CreateInstance(typeClass);
                typeClass.InvokeMember("RetrieveCurrentPNR", System.Reflection.BindingFlags.InvokeMethod, null, instance, null);
            }
            SmartpointWindow BrowserWindow = SmartpointWindow.CreateControl("Browser");
            BrowserWindow.WindowStyle = System.Windows.WindowStyle.None;
            BrowserWindow.AllowsTransparency = false;
            BrowserWindow.Title = "Browser";
            BrowserWindow.NoClose = false;            

            BrowserWindow.AllowWidthResize = true;
            // The window starts at twice the width of the current terminal control and can be
            // resized horizontally.
            BrowserWindow.Width = App.UIHelper.CurrentTEControl.Width * 2;
            
            App.UIHelper.RegisterUIElement(BrowserWindow);
            App.UIHelper.EmbedInDesktop(BrowserWindow);       
    
            System.Windows.Controls.WebBrowser wb = new System.Windows.Controls.WebBrowser();

            // The handler is attached before Source is set, so the first navigation also passes
            // through it.
            wb.Navigating += new System.Windows.Navigation.NavigatingCancelEventHandler(wb_Navigating);

            wb.Source = new Uri(url);
            BrowserWindow.Content = wb;
            
            // The refresh flag is stored in Tag and read back by BrowserWindow_Closed, which casts
            // it to bool.
            BrowserWindow.Tag = refreshPnrViewer;
            BrowserWindow.Closed += BrowserWindow_Closed;
            BrowserWindow.Show();
        }

        static void BrowserWindow_Closed(object sender, EventArgs e)
        {
            SmartpointWindow closedWindow = (SmartpointWindow)sender;
            if ((bool)closedWindow.Tag)
            {
                RefreshPnrViewer();
            }
        }

        /// <summary>
        /// Reads the WebBrowser's non-public ActiveX field through reflection and sets its Silent
        /// property to true, which stops the underlying browser control from showing dialog boxes.
        /// If the field does not exist or has not yet been created, the handler returns without
        /// changing anything. It runs on every navigation.
        /// </summary>
        private static void wb_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            System.Windows.Controls.WebBrowser webbrowser = sender as System.Windows.Controls.WebBrowser;
            var fi = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (fi == null)
            {
                return;
            }

            object objComWebBrowser = fi.GetValue(webbrowser);
            if (objComWebBrowser == null)
            {
                return;
            }
            objComWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { true });
        }

        public static void OpenExe(string fullpath, string commandLineArguments)
        {
            Process.Start(fullpath, commandLineArguments);
        }

        /// <summary>
        /// Invokes the host plugin command REFRESHBOOKINGFILE with an empty parameter dictionary.
        /// Any exception is swallowed, so a failed refresh does not interrupt the action that
        /// requested it.
        /// </summary>
        private static void RefreshPnrViewer()
        {
            Dictionary<string, object> noParams = new Dictionary<string, object>();
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            try
            {
                App.HostContainer.InvokePluginCommand("REFRESHBOOKINGFILE", parameters, null);
            }

            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Holds the fields read from one &lt;Command&gt; element. Which fields are used depends on
    /// Type: MethodName and Parameters for COM calls, URL for the browser, and FullPath and
    /// CommandLineArguments for executables.
    /// </summary>
    public class Command
    {
        public string Name { get; set; }
        public string RegExp { get; set; }
        public string Type { get; set; }
        public string MethodName { get; set; }
        public string Parameters { get; set; }
        public string CommandLineArguments { get; set; }

        public string FullPath { get; set; }
        public string URL { get; set; }

        public bool RefreshViewpointPnrBefore { get; set; }
        public bool RefreshPnrViewerAfter { get; set; }

        /// <summary>
        /// Wraps the pattern in its own group. A null RegExp concatenates as empty and yields "()",
        /// which only matches an empty entry.
        /// </summary>
        internal string GetRegex()
        {
            String regex = "(" + RegExp + ")";

            return regex;
        }
    }
}
