/*
 * Helpers for terminal tabs, saved window layouts, quick command registration, browser and image
 * viewer windows, printing and the desktop host window. Window layouts are kept in the XML file at
 * WindowSettingsFile, where a windows root holds windowTemplate elements and those hold
 * SmartpointWindow elements found by their SmartWindowID and Interface attributes. The per-window
 * save loads that file, replaces the window's element, writes it back and then has
 * CurrentWindowsManager reload it. Browser launches go either through a BrowserControl window or a
 * SmartBrowserControl window, both titled "Help" by default. Printing reads the terminal text,
 * rebuilds it as a new FlowDocument sized to the printer's printable area, and reports the result
 * in a message box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.Linq;
using Awesomium.Windows.Controls;
using Fenvato.Garrino;
using Fenvato.DesktopHelper;
using Fenvato.Logging;
using Fenvato.Marketplace.Instrumentation;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Models;
using Fenvato.Smartpoint.Helpers.Core;
using Fenvato.Smartpoint.Instrumentation;
using Fenvato.Smartpoint.Properties;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;
    public partial class UIHelper
    {
        /// <summary>
        /// Throws ArgumentException on the first rule a quick command breaks, so a caller only ever
        /// sees one problem at a time. The rules are checked in order: name present, a callback or
        /// a type, a regular expression anchored with '^', a name not already registered, and then
        /// the field the type needs.
        /// </summary>
        private void ValidateQuickCommand(QuickCommand qc)
        {
            if (string.IsNullOrEmpty(qc.Name))
            {
                throw new ArgumentException("You must provide a quick command name", "Name");
            }
            // A command may carry a callback only, a type only, or both; only when both are
            // missing is it rejected.
            if (qc.Callback == null && string.IsNullOrEmpty(qc.Type))
            {
                throw new ArgumentException("You must provide either a callback or a type and value for quick command '" + qc.Name + "'", "Name");
            }
            if (string.IsNullOrEmpty(qc.RegExp))
            {
                throw new ArgumentException("You must provide a regular expression for quick command '" + qc.Name + "'", "RegExp");
            }
            if (!qc.RegExp.StartsWith("^"))
            {
                throw new ArgumentException("Your regular expression '" + qc.Name + "' must initialy match against the beginning of the string. Try the '^' special character.", "RegExp");
            }
            // Names are compared with ==, so the duplicate check is exact and case-sensitive, and
            // it only looks at commands already added by RegisterQuickCommand.
            if (quickCommands.Any((QuickCommand q) => q.Name == qc.Name))
            {
                throw new ArgumentException(string.Format("You already have a quick command registered with the name '{0}'", qc.Name), "RegExp");
            }
            if (!string.IsNullOrEmpty(qc.Type))
            {
                // The type is upper-cased first, so "exe", "Exe" and "EXE" all take the same
                // branch. A type not listed here passes with no further check.
                switch (qc.Type.ToUpper())
                {
                    case "EXE":
                        if (string.IsNullOrEmpty(qc.FullPath))
                        {
                            throw new ArgumentException("You must provide a path to the executable for quick command '" + qc.Name + "'", "Url");
                        }
                        break;
                    case "URI":
                        if (string.IsNullOrEmpty(qc.Url))
                        {
                            throw new ArgumentException("You must provide an url for quick command '" + qc.Name + "'", "Url");
                        }
                        break;
                    case "EVAL":
                        if (string.IsNullOrEmpty(qc.MethodName))
                        {
                            throw new ArgumentException("You must provide an url for quick command '" + qc.Name + "'", "Url");
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Removes the tab from its parent TETabControl, clears the command history kept for each
        /// TEControl the tab's DoubleTEControl holds, and then forces a collection. A null tab, or
        /// a tab with no parent TETabControl, is left alone.
        /// </summary>
        public void RemoveCloseableTabItem(CloseableTabItem tabItem)
        {
            if (tabItem != null)
            {
                TETabControl teTabControl = tabItem.ParentTETabControl;
                if (teTabControl != null)
                {
                    DoubleTEControl doubleTEControl = tabItem.Content as DoubleTEControl;
                    // The controls are fetched before the tab is removed, so their command history
                    // can still be cleared once the tab is gone.
                    IEnumerable<TEControl> teControls = doubleTEControl.GetTEControls();
                    teTabControl.Items.Remove(tabItem);
                    foreach (TEControl teControl in teControls)
                    {
                        CoreHelper.Instance.RemoveCommandHistory(teControl);
                    }
                    teControls.ToList()[0] = null;
                    teControls.ToList()[1] = null;

                    tabItem = null;

                    //GC
                    CoreHelper.Instance.ForceGC();
                }
            }
        }
        /// <summary>
        /// Prefixes the first nine tabs with their position, so the third tab with header "Sales"
        /// becomes "3 - Sales". Tabs past the ninth keep their header but still advance the
        /// counter.
        /// </summary>
        public void RenameAllTabItemsInTEControl(TabControl teTabControl)
        {
            int counter = 1;
            // The foreach casts every item to CloseableTabItem, so any other kind of item in the
            // control throws InvalidCastException.
            foreach (CloseableTabItem tab in teTabControl.Items)
            {
                if (counter <= 9)
                {
                    // Tag holds the bare header the first time a tab is seen. Later calls build
                    // from Tag and not from the numbered header, so running this again after a tab
                    // moves gives "1 - Sales" and not "1 - 3 - Sales".
                    if (tab.Tag == null)
                    {
                        tab.Tag = tab.Header;
                    }
                    // AccessText treats an underscore in the text as an access key marker, so the
                    // header is built as AccessText and not as a plain string.
                    AccessText tabHeaderText = new AccessText { Text = string.Concat(counter.ToString(), " - ", tab.Tag) };
                    tab.Header = tabHeaderText;
                }
                counter++;
            }
        }
        public void RestoreWindowLocations(ISmartpointWindow window)
        {
            CurrentWindowsManager.RestoreWindowLocations(window);
        }
        /// <summary>
        /// Restores the saved position of every window in SmartpointWindows, one at a time, through
        /// the same manager call as the single-window overload.
        /// </summary>
        public void RestoreWindowLocations()
        {
            foreach (ISmartpointWindow itemWindow in UIHelper.Instance.SmartpointWindows)
                CurrentWindowsManager.RestoreWindowLocations(itemWindow);
        }

        /// <summary>
        /// Saves the position of the windows.
        /// </summary>
        public void SaveWindowLocations(string TemplateName)
        {
            // Only an empty name does anything. The whole settings file is then rebuilt from
            // scratch, with one template named after the WindowLayoutTemplate setting that holds
            // every open window, and any other template in the file is lost.
            if (TemplateName == string.Empty)
            {
                TemplateName = Fenvato.Smartpoint.Properties.Settings.Default.WindowLayoutTemplate;
                XmlDocument xDoc = new XmlDocument();
                XmlElement windows = xDoc.CreateElement("windows");
                XmlElement template = xDoc.CreateElement("windowTemplate");
                XmlAttribute xAttr = xDoc.CreateAttribute("name");
                xAttr.InnerText = TemplateName;
                XmlAttribute newAttr = template.Attributes.Append(xAttr);
                // The template is attached to the root before the windows are appended, and the
                // root is attached to the document only after that; the file is written once, when
                // the tree is complete.
                XmlNode newNode = windows.AppendChild(template);
                {
                    foreach (ISmartpointWindow window in UIHelper.Instance.SmartpointWindows)
                        AppendWindowElement(window, xDoc, template);
                }
                xDoc.AppendChild(windows);
                xDoc.Save(UIHelper.Instance.WindowSettingsFile.FullName);
                // Subscribers are told only after the file has been saved, so they can read the
                // new layout from disk.
                CoreHelper.Instance.RaiseOnWindowsLocationsSaved();
            }
        }

        /// <summary>
        /// Maps a window to the interface name written in its Interface attribute. The checks run
        /// in order, so a window that implements more than one of these interfaces gets the first
        /// that matches. Any other non-null window counts as "ISmartProgressWindow", and null gives
        /// an empty string.
        /// </summary>
        private string GetInterfaceAsString(ISmartpointWindow window)
        {
            string intface = string.Empty;
            if (window is ISmartDialogWindow)
                intface = "ISmartDialogWindow";
            else if (window is ISmartBrowserWindow)
                intface = "ISmartBrowserWindow";
            else if (window is ISmartTerminalWindow)
                intface = "ISmartTerminalWindow";
            else if (window != null)
                intface = "ISmartProgressWindow";
            return intface;
        }

        /// <summary>
        /// Saves one window's position without touching the others: the file is loaded, any element
        /// with the same SmartWindowID is taken out, a fresh one is appended under the current
        /// template, and the file is saved and reloaded.
        /// </summary>
        public void SaveWindowLocations(string TemplateName, ISmartpointWindow window)
        {
            if (string.IsNullOrEmpty(TemplateName))
                TemplateName = "templateName";

            XmlDocument xDoc = new XmlDocument();

            // With no settings file yet, a skeleton is written first, holding a root and one empty
            // template named after the argument (or "templateName" when the argument is empty), so
            // the Load below has a file to read.
            if (!File.Exists(UIHelper.Instance.WindowSettingsFile.FullName))
            {

                XmlElement windows = xDoc.CreateElement("windows");
                XmlElement template = xDoc.CreateElement("windowTemplate");
                XmlAttribute xAttr = xDoc.CreateAttribute("name");
                xAttr.InnerText = TemplateName;
                XmlAttribute newAttr = template.Attributes.Append(xAttr);

                windows.AppendChild(template);

                xDoc.AppendChild(windows);
                xDoc.Save(UIHelper.Instance.WindowSettingsFile.FullName);
            }

            // From here the template is found by the WindowLayoutTemplate setting and not by the
            // argument, so the window is appended under the configured layout name.
            TemplateName = Fenvato.Smartpoint.Properties.Settings.Default.WindowLayoutTemplate;
            xDoc.Load(UIHelper.Instance.WindowSettingsFile.FullName);

            // The search uses "//" and so covers every template; a window saved before under any
            // template is removed, which keeps one element per SmartWindowID in the file.
            XmlNode existingNode = xDoc.SelectSingleNode("//SmartpointWindow[@SmartWindowID='" + window.SmartWindowID + "']");
            if(existingNode != null)
            {
                existingNode.ParentNode.RemoveChild(existingNode);
            }

            XmlNode templateNode = xDoc.SelectSingleNode("//windowTemplate[@name='" + TemplateName + "']");
            AppendWindowElement(window, xDoc, (XmlElement)templateNode);

            xDoc.Save(UIHelper.Instance.WindowSettingsFile.FullName);

            // Reloads the layout settings from the file just written, so the in-memory locations
            // match the disk copy.
            bool noError = UIHelper.Instance.CurrentWindowsManager.LoadWindowLocationsSettings(false);
        }

        /// <summary>
        /// Removes every SmartpointWindow element whose Interface attribute is present and is not
        /// "ISmartTerminalWindow". Terminal windows, and elements with no Interface attribute, stay
        /// in the file.
        /// </summary>
        public void DeleteISmartTerminalWindowForSaveSetting()
        {
            XDocument document = XDocument.Load(UIHelper.Instance.WindowSettingsFile.FullName);
            //delete existing window element from template if exists
            IEnumerable<XElement> nodes =
                    from node in document.Descendants("SmartpointWindow")
                    let interfaceAttr = node.Attribute("Interface")
                    where null != interfaceAttr && interfaceAttr.Value != "ISmartTerminalWindow"
                    select node;
            // ToList takes a snapshot first, because removing elements while Descendants is still
            // being enumerated would change the sequence under the query.
            nodes.ToList().ForEach(x => x.Remove());
            document.Save(UIHelper.Instance.WindowSettingsFile.FullName);
        }
        /// <summary>
        /// Removes only terminal-window elements whose SmartWindowID equals the given id. An id
        /// that matches nothing still rewrites the file unchanged.
        /// </summary>
        public void DeleteTerminalWindowById(string id)
        {
            XDocument document = XDocument.Load(UIHelper.Instance.WindowSettingsFile.FullName);
            //delete existing window element from template if exists
            IEnumerable<XElement> nodes =
                    from node in document.Descendants("SmartpointWindow")
                    let interfaceAttr = node.Attribute("Interface")
                    let idAttr = node.Attribute("SmartWindowID")
                    where null != interfaceAttr && interfaceAttr.Value == "ISmartTerminalWindow" && null != idAttr && idAttr.Value == id
                    select node;
            nodes.ToList().ForEach(x => x.Remove());
            document.Save(UIHelper.Instance.WindowSettingsFile.FullName);
        }
        
        /// <summary>
        /// Only an empty name does anything: each open window is then saved through the per-window
        /// overload under the configured template. Each of those calls loads, saves and reloads the
        /// settings file once, so n windows mean n full round trips.
        /// </summary>
        public void SaveWindowLocations(string TemplateName, ObservableCollection<WindowModel> windowCollection)
        {
            if (TemplateName == string.Empty)
            {
                TemplateName = Fenvato.Smartpoint.Properties.Settings.Default.WindowLayoutTemplate;
                foreach (ISmartpointWindow window in UIHelper.Instance.SmartpointWindows)
                    this.SaveWindowLocations(TemplateName, window);
            }
        }

        /// <summary>
        /// Each call flips the double control between two states through toggleBar. From false it
        /// expands the bottom terminal and sets the flag; from true it goes back to split view from
        /// the top terminal and clears it. In both cases the bottom number is shown and the bottom
        /// terminal's text box gets focus.
        /// </summary>
        public void SeFocusToBottomTEControl(DoubleTEControl doubleTEControl)
        {
            // Get the associate TE controls
            TEControl topTE		= doubleTEControl.TopTEControl;
            TEControl bottomTE	= doubleTEControl.BottomTEControl;

            // The splitter animation matches the new state, transparent when the bottom terminal
            // is expanded and coloured when split, so the splitter tracks toggleBar.
            if (!doubleTEControl.toggleBar)
            {
                doubleTEControl.ChangeColorSplitterTransparent.Begin(doubleTEControl.BottomTENumber);
                UIHelper.Instance.ExpandTEcontrol(bottomTE);
                doubleTEControl.toggleBar = true;
            }
            else
            {
                doubleTEControl.ChangeColorSplitter.Begin(doubleTEControl.BottomTENumber);
                UIHelper.Instance.SetSplitScreen(topTE);
                doubleTEControl.toggleBar = false;
            }

            // When the key is pressed, show the number
            doubleTEControl.BottomTENumber.Visibility = Visibility.Visible;
            doubleTEControl.AnimateNumber.Begin(doubleTEControl.BottomTENumber);

            SmartRichTextBox srtb = bottomTE.TerminalRTB;
            // Focus() sets logical focus in its focus scope, and Keyboard.Focus also moves
            // keyboard input to the box. Both are called so typing goes to the bottom terminal
            // right away.
            bool gotFocus = srtb.Focus();


            Keyboard.Focus(srtb);
        }

        /// <summary>
        /// Works like the one-argument overload when expand is true. When it is false the layout,
        /// toggleBar and number are left as they are, and only focus moves to the bottom terminal's
        /// text box.
        /// </summary>
        public void SeFocusToBottomTEControl(DoubleTEControl doubleTEControl, bool expand)
        {
            // Get the associate TE controls
            TEControl topTE = doubleTEControl.TopTEControl;
            TEControl bottomTE = doubleTEControl.BottomTEControl;
            if (expand)
            {
                if (!doubleTEControl.toggleBar)
                {
                    doubleTEControl.ChangeColorSplitterTransparent.Begin(doubleTEControl.BottomTENumber);
                    UIHelper.Instance.ExpandTEcontrol(bottomTE);
                    doubleTEControl.toggleBar = true;
                }
                else
                {
                    doubleTEControl.ChangeColorSplitter.Begin(doubleTEControl.BottomTENumber);
                    UIHelper.Instance.SetSplitScreen(topTE);
                    doubleTEControl.toggleBar = false;
                }

                // When the key is pressed, show the number
                doubleTEControl.BottomTENumber.Visibility = Visibility.Visible;
                doubleTEControl.AnimateNumber.Begin(doubleTEControl.BottomTENumber);
            }
            SmartRichTextBox srtb = bottomTE.TerminalRTB;
            bool gotFocus = srtb.Focus();

            Keyboard.Focus(srtb);
        }

        /// <summary>
        /// connectionNumber is 1-based: with three available types, 2 selects the second, at index
        /// 1. A number below 1 or above the count returns false and leaves the current connection
        /// type unchanged.
        /// </summary>
        public bool SelectTEControlConnection(TEControl teControl, int connectionNumber)
        {
            IEnumerable<ConnectionType> availableTypes = teControl.SmartpointUserControl.AvailableConnectionTypes;
            if (connectionNumber < 1 || connectionNumber > availableTypes.Count())
            {
                return false;
            }

            // AvailableConnectionTypes is read again here and not reused from the count check;
            // both reads are expected to yield the same sequence.
            teControl.SmartpointUserControl.CurrentConnectionType = teControl.SmartpointUserControl.AvailableConnectionTypes.ToList()[connectionNumber - 1];
            return true;
        }

        public void RaiseCreateSmartpointWindowEvent(ISmartpointWindow window)
        {
            mu(window, new EventArgs());

            // Every call also increments the instrumentation counter named
            // "RaiseCreateSmartpointWindowEvent", keyed with Guid.Empty.
            SpCounterWrapper counter = CoreHelper.Instance.Instrumentation.GetCounter(Guid.Empty, "RaiseCreateSmartpointWindowEvent");
            counter.Increment();
        }

        internal void RaiseOnClearScreenEvent(TEControl terminal, bool isSingleClear)
        {
            if (mo != null)
                mo(terminal, new UIHelperArgs() { SingleClearScreen = isSingleClear });
        }

        /// <summary>
        /// Refreshes the connection's PCC and HMCT settings before raising the change event, so
        /// handlers read the refreshed values.
        /// </summary>
        public void RefreshPCC(Connection connection)
        {
            connection.HostUserSettings.RefreshCurrentPcc();
            connection.HostUserSettings.RefreshHmct();
            RaiseOnPCCChanged(new EventArgs());
        }

        /// <summary>
        /// Validation runs first and throws on any broken rule, so a rejected command is never
        /// added to the list.
        /// </summary>
        public void RegisterQuickCommand(QuickCommand quickCommand)
        {
            ValidateQuickCommand(quickCommand);
            this.quickCommands.Add(quickCommand);
        }

        /// <summary>
        /// Walks up the logical tree and returns the first node whose exact type is T, starting
        /// with obj itself. Subclasses of T do not match. When no ancestor matches, the topmost
        /// node reached is returned and not null, so callers must check the type of the result. A
        /// null obj returns null.
        /// </summary>
        [Obsolete("Use any of the extension methods available. For example Ascensors<>")]
        public DependencyObject LookForParentTypeInLogicalTree<T>(DependencyObject obj)
        {
            DependencyObject parent = obj;
            DependencyObject lastParentSeen = obj;

            while (parent != null)
            {
                lastParentSeen = parent;

                if (parent.GetType() == typeof(T))
                {
                    break;
                }

                parent = LogicalTreeHelper.GetParent(parent);
            }

            return lastParentSeen;
        }

        /// <summary>
        /// Same walk as the logical-tree version, but through VisualTreeHelper.GetParent. With no
        /// match it returns the root of the visual tree, and it returns null only for a null obj.
        /// </summary>
        [Obsolete("Use any of the extension methods available. For example Ascensors<>")]
        public DependencyObject LookForParentTypeInVisualTree<T>(DependencyObject obj)
        {
            DependencyObject parent = obj;
            DependencyObject lastParentSeen = obj;

            while (parent != null)
            {
                lastParentSeen = parent;

                if (parent.GetType() == typeof(T))
                {
                    break;
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return lastParentSeen;
        }

        [Obsolete("This method is Obsolete you have to use LaunchWebBrowser with parameters (Uri url)")]
        public void LaunchWebBrowser(string encodedUrl)
        {
            // The argument is unescaped before the Uri is built, so "a%20b" becomes "a b".
            string url = Uri.UnescapeDataString(encodedUrl);
            LaunchWebBrowser(new Uri(url));
        }

        /// <summary>
        /// Opens the BrowserControl window without blocking the caller.
        /// </summary>
        public void LaunchWebBrowser(Uri url)
        {
            ISmartBrowserWindow smartbrowserWindow = PrepareWebBrowserIE(url);

            if (smartbrowserWindow != null)
            {
                smartbrowserWindow.Show();
            }
        }

        /// <summary>
        /// Same window as the single-argument overload; isModal picks between ShowDialog, which
        /// blocks until the window closes, and Show.
        /// </summary>
        public void LaunchWebBrowser(Uri url, bool isModal)
        {
            ISmartBrowserWindow smartbrowserWindow = PrepareWebBrowserIE(url);

            if (smartbrowserWindow != null)
            {
                if (isModal)
                {
                    smartbrowserWindow.ShowDialog();
                }
                else
                {
                    smartbrowserWindow.Show();
                }
            }
                
        }

        /// <summary>
        /// isChrome selects the SmartBrowserControl window, which uses browserId and title.
        /// Otherwise the BrowserControl window is used, and browserId and title are ignored.
        /// </summary>
        public void LaunchWebBrowser(Uri url, bool isChrome, bool isModal, string browserId, string title)
        {
            if (isChrome)
                LaunchWebBrowser(url, isModal, browserId, title);
            else
                LaunchWebBrowser(url, isModal);
        }

        public void LaunchWebBrowser(Uri url, bool isModal, string browserId, string title)
        {
            ISmartBrowserWindow smartbrowserWindow = CreateWebBrowserWindow(url, browserId, title);

            if (isModal)
                smartbrowserWindow.ShowDialog();
            else
                smartbrowserWindow.Show();
        }

        /// <summary>
        /// Opens the SmartBrowserControl window without blocking the caller.
        /// </summary>
        public void LaunchWebBrowser(Uri url, string browserId, string title)
        {
            ISmartBrowserWindow smartbrowserWindow = CreateWebBrowserWindow(url, browserId, title);

            smartbrowserWindow.Show();
        }

        [Obsolete("This method is Obsolete you have to use LaunchWebBrowser with parameters (Uri url, bool isChrome, bool isModal, string browserId, string title) setting isChrome = true and isModal = true")]
        public void LaunchWebBrowserDialog(Uri url, string browserId, string title)
        {
            ISmartBrowserWindow smartbrowserWindow = CreateWebBrowserWindow(url, browserId, title);

            smartbrowserWindow.ShowDialog();
        }

        /// <summary>
        /// Builds a borderless, closable SmartBrowserControl window for an id, with "Help" used
        /// when the id is null or empty. Its owner is taken from the current TEControl's terminal
        /// window, so CurrentTEControl must be set.
        /// </summary>
        private static ISmartBrowserWindow CreateWebBrowserWindow(Uri url, string browserId, string title)
        {
            if (string.IsNullOrEmpty(browserId))
                browserId = "Help";
            ISmartBrowserWindow smartbrowserWindow = Instance.CreateNewSmartBrowserWindow(browserId);
            smartbrowserWindow.WindowStyle = WindowStyle.None;
            smartbrowserWindow.Title = title;
            smartbrowserWindow.NoClose = false;
            smartbrowserWindow.Owner = UIHelper.Instance.GetOwnerWindow(UIHelper.Instance.CurrentTEControl.SmartTerminalWindow);


            // If the window already holds a SmartBrowserControl it navigates that control to the
            // new address; otherwise a new control is made, navigated and set as content.
            SmartBrowserControl bc = smartbrowserWindow.Content as SmartBrowserControl;

            if (bc == null)
            {
                bc = new SmartBrowserControl();
                bc.NavigateTo(url);
                smartbrowserWindow.Content = bc;
            }
            else
            {
                bc.NavigateTo(url);
            }
            return smartbrowserWindow;
        }

        /// <summary>
        /// Opens a non-modal image viewer window holding every URL but first navigates to the first
        /// one. urls must contain at least one entry, or First() throws InvalidOperationException.
        /// </summary>
        public void LaunchImageViewer(List<string> urls, string browserId, string title)
        {
            if (string.IsNullOrEmpty(browserId))
                browserId = "Help";
            ISmartBrowserWindow smartbrowserWindow = Instance.CreateNewSmartBrowserImageViewerWindow(browserId);
            smartbrowserWindow.WindowStyle = WindowStyle.None;
            smartbrowserWindow.Title = title;
            smartbrowserWindow.NoClose = false;
            smartbrowserWindow.URLs = urls;

            SmartBrowserControl bc = smartbrowserWindow.Content as SmartBrowserControl;

            if (bc == null)
            {
                bc = new SmartBrowserControl();
                bc.NavigateTo(urls.First());
                smartbrowserWindow.Content = bc;
            }
            else
            {
                bc.NavigateTo(urls.First());
            }

            smartbrowserWindow.Show();
        }

        /// <summary>
        /// Builds a borderless "Help" window twice as wide as the current TEControl, holding a
        /// BrowserControl.
        /// </summary>
        private ISmartBrowserWindow PrepareWebBrowserIE(Uri url)
        {
            const string HELP_WINDOW_TITLE_FORMAT = "Help";
            ISmartBrowserWindow smartbrowserWindow = Instance.CreateNewSmartBrowserWindow(HELP_WINDOW_TITLE_FORMAT);
            smartbrowserWindow.WindowStyle = WindowStyle.None;
            smartbrowserWindow.Title = HELP_WINDOW_TITLE_FORMAT;
            smartbrowserWindow.NoClose = false;
            smartbrowserWindow.Width = UIHelper.Instance.CurrentTEControl.Width * 2;

            BrowserControl bc = smartbrowserWindow.Content as BrowserControl;

            // The navigation handlers are attached and the source is set only when a new
            // BrowserControl is made. A window that already holds one is returned as it is, with
            // no new handlers and no navigation.
            if (bc == null)
            {
                bc = new BrowserControl();
                bc.WebBrowserControl.Navigating += WbNavigating;
                bc.WebBrowserControl.Navigated += WbNavigated;
                bc.WebBrowserControl.Source = url;
                smartbrowserWindow.Content = bc;
            }
            
            return smartbrowserWindow;
        }

        public void PrintWindow(FlowDocument smartpointWindow)
        {
            PrintFlowDocument(smartpointWindow);
        }

        /// <summary>
        /// Nothing is printed unless the dialog returns true; cancelling, or a failure inside
        /// ShowPrintDialog, ends the call quietly. The printed copy is plain text from the
        /// terminal, so the original document's formatting is not kept.
        /// </summary>
        public void PrintFlowDocument(FlowDocument document)
        {
            PrintDialog dialog = new PrintDialog();

            if (ShowPrintDialog(dialog) == true)
            {
                string text2Print = Instance.GetTextFromTerminal(document);
                StringBuilder line = new StringBuilder();
                Paragraph para = new Paragraph();
                bool last = false;
                // "ab\r\ncd" turns into Run "ab", LineBreak, Run "cd": the '\r' closes "ab", the
                // '\n' right after it is skipped, and "cd" is added after the loop.
                foreach (char c in text2Print)
                {
                    if (c == '\r' || c == '\n')
                    {
                        if (!last)
                        {
                            Run run = new Run(line.ToString());
                            para.Inlines.Add(run);
                            para.Inlines.Add(new LineBreak());
                            line = new StringBuilder();
                            // Consecutive '\r' and '\n' characters close only one line, so "\r\n"
                            // and blank lines collapse into a single LineBreak. Text after the
                            // last line break is added to the paragraph after the loop.
                            last = true;
                        }
                    }
                    else
                    {
                        line.Append(c);
                        last = false;
                    }
                }
                if (line.Length > 0)
                {
                    para.Inlines.Add(new Run(line.ToString()));
                }
                FlowDocument document2Print = new FlowDocument(para);
                // The page and the single column take the printable area of the chosen printer, so
                // the text wraps to the paper and does not flow into columns.
                document2Print.PageHeight = dialog.PrintableAreaHeight;
                document2Print.PageWidth = dialog.PrintableAreaWidth;
                document2Print.ColumnWidth = dialog.PrintableAreaWidth;
                document2Print.IsColumnWidthFlexible = false;
                // No background and black text give dark print on white paper whatever colours the
                // terminal uses.
                document2Print.Background = null;
                document2Print.Foreground = new SolidColorBrush(Colors.Black);
                document2Print.PagePadding = new Thickness(30, 30, 30, 30);

                try
                {
                    // The print job is described by the current long date and long time.
                    dialog.PrintDocument(
                        ((IDocumentPaginatorSource)document2Print).DocumentPaginator,
                        DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString());
                }
                catch (Exception ex)
                {
                    this.ShowMessageBox(
                        Resources.ERROR_PRINTING + Environment.NewLine + ex.Message,
                        MessageBoxImage.Hand);
                    // After a print error the "sent" message is skipped, so the user sees only one
                    // of the two messages.
                    return;
                }

                this.ShowMessageBox(
                    Resources.PRINT_SENT,
                    MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Returns the dialog's result, or null when dialog is null or showing it throws; the
        /// exception is logged and not rethrown.
        /// </summary>
        public Boolean? ShowPrintDialog(PrintDialog dialog)
        {
            Boolean? printDialog = null;

            Window owningWindow = Application.Current.MainWindow;

            try
            {
                if (dialog != null)
                {
                    // Application.Current.MainWindow is pointed at the owner of the current
                    // terminal window while the dialog is open, so the dialog opens over that
                    // window.
                    Window mainPointWindow = Instance.GetOwnerWindow(Instance.CurrentTEControl.SmartTerminalWindow);

                    Application.Current.MainWindow = mainPointWindow;

                    printDialog = dialog.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, ex.Message);
            }
            finally
            {
                // finally puts the earlier main window back on success, on cancel and on error
                // alike.
                Application.Current.MainWindow = owningWindow;
            }

            return printDialog;
        }

        /// <summary>
        /// This method shouldn't be used due to a .net 4.0 bug.
        /// </summary>
        [Obsolete("This method shouldn't be used due to a .net 4.0 bug.")]
        public void PrintWindow(ISmartpointWindow smartpointWindow)
        {
            // Prints the window as a visual by casting it to Visual. The "sent" message is shown
            // only when PrintVisual returns without an exception.
            PrintDialog dialog = new PrintDialog();

            if (dialog.ShowDialog() == true)
            {
                try
                {
                    dialog.PrintVisual(smartpointWindow as Visual, smartpointWindow.Title);
                }
                catch (Exception ex)
                {
                    this.ShowMessageBox(
                        Resources.ERROR_PRINTING + Environment.NewLine + ex.Message,
                        MessageBoxImage.Hand);
                    return;
                }

                this.ShowMessageBox(
                    Resources.PRINT_SENT,
                    MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// This method exists with the sole purpose of unpacking the extension methods that enumerate over the
        /// logical tree because of the performance problems the app has.
        /// </summary>
        public bool MenuExistsInToolsMenu(Controls.SmartpointUserControl smartpointUserControl, string name)
        {
            // A null control returns false. Otherwise the grid-view tools menu or the normal one
            // is picked to match the control's current view.
            if (smartpointUserControl != null)
            {
                SmartMenuItem toolsMenu;
                if (smartpointUserControl.IsInGridView)
                {
                    toolsMenu = Instance.GetToolsGridViewMenu(smartpointUserControl);
                }
                else
                {
                    toolsMenu = Instance.GetToolsMenu(smartpointUserControl);
                }

                if (toolsMenu != null)
                {
                    // Only direct MenuItem children are checked, by exact Name; nested submenus
                    // and items of other types are not searched.
                    if (toolsMenu.Items.OfType<MenuItem>().Any(x => x.Name == name))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void MaximizeElsavanDesktop()
        {
            // If the EmbedInDesktop setting can't be read, the desktop is treated as not embedded,
            // and nothing is maximized.
            bool embedInDesktop;
            try
            {
                embedInDesktop = Fenvato.Smartpoint.Properties.Settings.Default.EmbedInDesktop;
            }
            catch (Exception)
            {
                embedInDesktop = false;
            }
            MaximizeElsavanDesktop(embedInDesktop);
        }

        /// <summary>
        /// Maximizes the desktop window only when flag is true and the desktop reports a main
        /// handle. A handle of 0 means no window to act on, so the call returns.
        /// </summary>
        internal void MaximizeElsavanDesktop(bool flag)
        {
            ElsavanDesktop elsavanDesktop = ElsavanDesktop.Instance;
            if (!flag)
                return;
            int elsavanDesktopMainHandle = elsavanDesktop.GetMainHandle();
            if (elsavanDesktopMainHandle == 0)
                return;
            Windows32APIHelper api = new Windows32APIHelper(new IntPtr(elsavanDesktopMainHandle));
            api.Maximize();
        }

        public void MinimizeElsavanDesktop(bool embedInDesktop)
        {
            ElsavanDesktop elsavanDesktop = ElsavanDesktop.Instance;
            // Minimizes only when the desktop is neither embedded nor hidden by the HideDesktop
            // setting, and only when it has a non-zero main handle.
            if (!embedInDesktop && !Fenvato.Smartpoint.Properties.Settings.Default.HideDesktop)
            {
                int elsavanDesktopMainHandle = elsavanDesktop.GetMainHandle();
                if (elsavanDesktopMainHandle != 0)
                {
                    Windows32APIHelper api = new Windows32APIHelper(new IntPtr(elsavanDesktopMainHandle));
                    api.Minimize();
                    api.Minimize(); // enigmatic but important...
                }
            }
        }

    }
}
