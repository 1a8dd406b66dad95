using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fenvato.SPInterceptor.Apps;
using Fenvato.SPInterceptor.Commands;
using Fenvato.Smartpoint.Helpers.UI;
using System.Windows;
using Fenvato.Smartpoint;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Fenvato.SPInterceptor.Util
{
    internal static class Helper
    {
        /// <summary>
        /// Retrieve configured generic plugin Command if the input matches the configured command pattern
        /// </summary>
        /// <param name="entry">User entered pattern</param>
        /// <param name="isSmartCommand">Is Command a Smart ready</param>
        /// <returns>Executable SmartCommand</returns>
        internal static ISmartCommand IsGenericPluginCommand(string entry, out bool isSmartCommand)
        {
            ICollection<ISmartCommand> commands = SPInterceptorConfig.Instance.Commands;

            if (commands != null && commands.Count > 0)
            {
                // The first configured command whose pattern matches wins, so configuration order
                // sets priority. The regex is unanchored: "AB" matches any entry that contains AB.
                // IgnoreCase lets patterns be written in any case even though entries arrive
                // uppercased.
                ISmartCommand smartCommand = commands.FirstOrDefault(command => MatchInputPattern(entry, command.Command));

                if (smartCommand != null)
                {
                    isSmartCommand = true;
                    return smartCommand;
                }
            }

            isSmartCommand = false;
            return null;
        }

        /// <summary>
        /// Retrieve configured generic plugin App if the input matches the configured app pattern
        /// </summary>
        /// <param name="entry">User entered pattern</param>
        /// <param name="isSmartApp">Is App a Smart ready</param>
        /// <returns>Executable ISmartApp</returns>
        internal static ISmartApp IsGenericPluginApp(string entry, out bool isSmartApp)
        {
            ICollection<ISmartApp> apps = SPInterceptorConfig.Instance.Apps;

            if (apps != null && apps.Count > 0)
            {
                // An app matches if any one of its comma separated patterns matches. Apps are
                // tried in load order, which puts EXE apps first.
                ISmartApp smartApp = apps.FirstOrDefault(app => app.Command.Any(pattern => System.Text.RegularExpressions.Regex.IsMatch(entry, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase)));

                if (smartApp != null)
                {
                    isSmartApp = true;
                    return smartApp;
                }
            }

            isSmartApp = false;
            return null;
        }

        /// <summary>
        /// Load an Action based on string type name and method name.
        /// </summary>
        /// <typeparam name="T">Delegate type.</typeparam>
        /// <param name="dllName">Assembly Dll name</param>
        /// <param name="typeName">Static type name</param>
        /// <param name="methodName">Static Method name</param>
        /// <returns>Delegate Action</returns>
        internal static Delegate LoadAction<T>(string dllName, string typeName, string methodName)
        {
            // Only assemblies already loaded are searched, matched by their simple name.
            Assembly parsedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == dllName);

            if (parsedAssembly == null) return null;

            Type parsedType = parsedAssembly.GetType(typeName);

            if (parsedType == null) return null;

            MethodInfo parsedMethod = parsedType.GetMethods().FirstOrDefault(m => m.Name == methodName);

            return parsedMethod != null ? Delegate.CreateDelegate(typeof(T), parsedMethod) : null;
        }

        /// <summary>
        /// Load an Action based on string type name and method name fromo multiple assemblies
        /// </summary>
        /// <typeparam name="T">Type representing a delegate</typeparam>
        /// <param name="assemblies">List of assemblies to be parsed</param>
        /// <param name="typeName">Static type name as string</param>
        /// <param name="methodName">Static Method name as string</param>
        /// <returns>Delegate Action</returns>
        internal static Delegate LoadAction<T>(Assembly[] assemblies, string typeName, string methodName)
        {
            if (assemblies == null || !assemblies.Any() || string.IsNullOrEmpty(typeName) || string.IsNullOrEmpty(methodName)) return null;

            var parsedAction = (Delegate)null;

            foreach (var parsedAssembly in assemblies)
            {
                // Null entries are skipped, so a null custom action assembly is allowed.
                if (parsedAssembly == null) continue;

                var parsedType = parsedAssembly.GetType(typeName);

                if (parsedType == null) continue;

                // The first public method with that name is taken, so overloads are not told
                // apart. CreateDelegate throws if its signature does not fit T; the Parse methods
                // catch that and report it.
                var parsedMethod = parsedType.GetMethods().FirstOrDefault(m => m.Name == methodName);

                // A type without the method leaves null, and the search moves on to the next
                // assembly.
                parsedAction = parsedMethod != null ? Delegate.CreateDelegate(typeof(T), parsedMethod) : null;

                if (parsedAction != null)
                {
                    break;
                }
            }

            return parsedAction;
        }

        /// <summary>
        /// Open a Browser Window with the provided url.
        /// </summary>
        /// <param name="id">Id of SmartBrowserWindow</param>
        /// <param name="title">Title of SmartBrowserWindow</param>
        /// <param name="url">Url to be loaded in the browser control</param>
        /// <param name="refreshPnrViewer">Determine if the window should update do pnr read after closing</param>
        internal static void OpenSmartBrowser(string id, string title, string url, bool refreshPnrViewer)
        {

            Fenvato.Smartpoint.Common.ISmartBrowserWindow browserWindow = UIHelper.Instance.CreateNewSmartBrowserWindow(id);
            browserWindow.WindowStyle = WindowStyle.None;
            browserWindow.Title = title;
            browserWindow.NoClose = false;
            // Tag carries the refresh flag, which browserWindow_Closed reads back.
            browserWindow.Tag = refreshPnrViewer;
            // The browser window is twice the width of the current terminal control.
            browserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2;

            BrowserControl browserControl = new BrowserControl();
            browserControl.WebBrowserControl.Source = new Uri(url);

            browserWindow.Content = browserControl;
            browserWindow.Closed += new EventHandler(browserWindow_Closed);

            browserWindow.Show();
        }

        /// <summary>
        /// Executes when Browser window being closed 
        /// </summary>
        /// <param name="sender">Closed browser window</param>
        /// <param name="e">Event arguments</param>
        private static void browserWindow_Closed(object sender, EventArgs e)
        {
            Fenvato.Smartpoint.Common.ISmartBrowserWindow senderWindow = sender as Fenvato.Smartpoint.Common.ISmartBrowserWindow;
            // The cast assumes Tag holds a bool, as OpenSmartBrowser sets it.
            if (senderWindow != null && ((bool)senderWindow.Tag))
            {
                Smartpoint.Helpers.PNR.PnrHelper.Instance.RefreshCurrentBookingFile();
            }
        }

        /// <summary>
        /// Matches received input against an input pattern
        /// </summary>
        /// <param name="terminalEntry">received input</param>
        /// <param name="inputPattern">input pattern to be matched against</param>
        /// <returns>Success or Failure</returns>
        private static bool MatchInputPattern(string terminalEntry, string inputPattern)
        {
            return Regex.IsMatch(terminalEntry, inputPattern, RegexOptions.IgnoreCase);
        }
        /// <summary>
        /// Parse the text to return a parsed HyperLink
        /// </summary>
        /// <param name="textBlock">Text Block input</param>
        /// <param name="text">Text to be parsed</param>
        public static void ParseHyperLink(ref TextBlock textBlock, string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                Match m = MatchedUrl(text);

                if (m.Success)
                {
                    string textBeforeLink = text.Remove(m.Index); //get the non url string
                    string tempLink = m.Value; 
                    text = text.Substring(m.Index).Remove(0, m.Value.Length); 

                    textBlock.Inlines.Add(new Run(textBeforeLink));

                    //create a Hyperlink which can open a browser window

                    Fenvato.Smartpoint.SmartHyperlink hyperlink = new Fenvato.Smartpoint.SmartHyperlink
                    {
                        NavigateUri = new Uri(tempLink),
                        LinkText = tempLink,
                        Style = UIHelper.Instance.CurrentTEControl.FindResource("ActionLink") as Style
                    };
                    // A click hands the URL to the default shell handler instead of the in-app
                    // browser.
                    hyperlink.PreviewMouseLeftButtonDown += (sender, e) => { Process.Start(tempLink); };
                    textBlock.Inlines.Add(hyperlink);

                    if (text.Length > 0)
                    {
                        ParseHyperLink(ref textBlock, text);
                    }
                }
                else
                {
                    textBlock.Inlines.Add(new Run(text));
                }
            }
        }

        /// <summary>
        /// Check if the text contains an HTTP protocol
        /// </summary>
        /// <param name="text">Text to check</param>
        /// <returns>Matched Regex object</returns>
         internal static Match MatchedUrl(string text)
        {
            // The final [\w] makes a link end on a word character, so trailing punctuation such as
            // "." stays outside the link.
            Regex r = new Regex(@"(ht|f)tp(s?)\:\/\/[0-9a-zA-Z]([-.\w]*[0-9a-zA-Z])*(:(0-9)*)*(\/?)([a-zA-Z0-9\-\.\?\,\'\/\\\+&%\$#_]*)?[\w]", RegexOptions.IgnoreCase);
            Match m = r.Match(text);
           
            return m;
        }    
    }
}
