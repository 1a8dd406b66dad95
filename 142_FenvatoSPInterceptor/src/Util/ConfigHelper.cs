/*
 * Turns the plugin's XML configuration into runtime command and app objects. LoadCommands reads
 * each SPAudit/Commands/TerminalRequest element. LoadApps reads the SPAudit/Apps/EXE elements and
 * then the SPAudit/Apps/Browser elements. Each element goes to a Parse method that returns the
 * built object plus an out success flag. Every Parse method catches any exception, logs and shows
 * it, and reports failure, so one bad element is dropped while the rest still load. Callback
 * methods named by Type and Method attributes are bound through Helper.LoadAction, which searches
 * this assembly before the custom action assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Reflection;
using System.Collections.ObjectModel;
using Fenvato.SPInterceptor.Apps;
using Fenvato.SPInterceptor.Commands.Terminal;
using Fenvato.SPInterceptor.Commands;
using Fenvato.SPInterceptor.Exceptions;
using Fenvato.Smartpoint;
using System.Xml;

namespace Fenvato.SPInterceptor.Util
{
    /// <summary>
    /// Holds no state; every method works only on the navigator and assembly passed to it.
    /// </summary>
    static class ConfigHelper
    {
        /// <summary>
        /// Load Smart Commands to be executed.  Specific configuration can be added to extend this plugin.
        /// </summary>
        /// <param name="commandsIterator">XPathNavigator of loaded XML document</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <returns>Elements of parsed SmartCommands</returns>
        internal static ICollection<ISmartCommand> LoadCommands(XPathNavigator commandsIterator, Assembly customActionDll)
        {
            // A null navigator gives null rather than an empty collection; a document with no
            // matching elements gives an empty collection.
            if (commandsIterator == null) return null;

            // The path is relative to the navigator's current node, so the navigator must sit at
            // the document root for SPAudit to match.
            XPathNodeIterator terminalRequestIterator = commandsIterator.Select("SPAudit/Commands/TerminalRequest");

            ICollection<ISmartCommand> returnCollection = new Collection<ISmartCommand>();

            bool isValidCommand;
            ISmartCommand parsedCommand;
            foreach (XPathNavigator terminalRequest in terminalRequestIterator)
            {
                // Elements are parsed independently in document order; failed ones are skipped and
                // duplicate Ids are not checked, so at lookup the first matching command in this
                // order wins.
                parsedCommand = ParseTerminalRequest(terminalRequest, customActionDll, out isValidCommand);

                if (isValidCommand)
                {
                    returnCollection.Add(parsedCommand);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// Load Smart Apps to be executed.  Specific configuration can be added to extend this plugin.
        /// </summary>
        /// <param name="appsIterator">XPathNavigator of loaded XML document</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <returns>Elements of parsed SmartApps</returns>
        internal static ICollection<ISmartApp> LoadApps(XPathNavigator appsIterator, Assembly customActionDll)
        {
            if (appsIterator == null) return null;

            // All EXE apps are added before any Browser app, so EXE entries come first in the
            // result whatever their order in the file; lookup takes the first match.
            XPathNodeIterator exeRequestIterator = appsIterator.Select("SPAudit/Apps/EXE");

            ICollection<ISmartApp> returnCollection = new Collection<ISmartApp>();

            bool isValidApp;
            ISmartApp parsedApp;
            foreach (XPathNavigator exeApp in exeRequestIterator)
            {
                parsedApp = ParseExe(exeApp, customActionDll, out isValidApp);

                if (isValidApp)
                {
                    returnCollection.Add(parsedApp);
                }
            }

            XPathNodeIterator browserRequestIterator = appsIterator.Select("SPAudit/Apps/Browser");

            foreach (XPathNavigator browserApp in browserRequestIterator)
            {
                parsedApp = ParseBrowser(browserApp, customActionDll, out isValidApp);

                if (isValidApp)
                {
                    returnCollection.Add(parsedApp);
                }
            }

            return returnCollection;
        }

        /// <summary>
        /// Parse Terminal Request Command
        /// </summary>
        /// <param name="terminalRequest">XPathNavigator of TerminalRequest Element</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <param name="isValidCommand">Is the parsing successful</param>
        /// <returns>Parsed ISmartCommand</returns>
        internal static ISmartCommand ParseTerminalRequest(XPathNavigator terminalRequest, Assembly customActionDll, out bool isValidCommand)
        {
            TerminalRequest parsedCommand = null;

            try
            {
                // GetAttribute returns an empty string, not null, when the attribute is absent.
                string id = terminalRequest.GetAttribute("Id", string.Empty);

                bool backButton;
                // The TryParse result is ignored: a missing or unparsable value leaves false, and
                // only "true" or "false" in any letter case parse.
                bool.TryParse(terminalRequest.GetAttribute("BackButton", string.Empty), out backButton);

                string backButtonText = terminalRequest.GetAttribute("BackButtonText", string.Empty);

                ButtonVerticalPosition backButtonVerticalPosition;
                // An absent or unparsable value leaves the enum's zero value; Enum.TryParse also
                // accepts numeric strings, so "7" succeeds even if no member has that value.
                Enum.TryParse<ButtonVerticalPosition>(terminalRequest.GetAttribute("BackButtonVerticalPosition",
                    string.Empty), out backButtonVerticalPosition);

                bool basicTabStopLinkView;
                bool.TryParse(terminalRequest.GetAttribute("BasicTabStopLinkView", string.Empty), out basicTabStopLinkView);

                // Children are expected in the order Command, PreRequestSend, PostRender,
                // ResponseLines, because each MoveToNext only searches later siblings. Move
                // results are ignored: with PreRequestSend missing, the navigator stays on
                // Command, Type and Method read as empty strings, LoadAction returns null, and
                // PostRender is still found.
                terminalRequest.MoveToChild("Command", string.Empty);
                // InnerXml keeps markup escaped, so "&lt;" stays five characters here. Unlike the
                // response lines, the command is not passed through SanitiseInput.
                string command = terminalRequest.InnerXml;

                // ViewLines gets a fresh list here because the response-line loop below adds to
                // it.
                parsedCommand = new TerminalRequest(id, command)
                    {
                        ViewLines = new List<ViewLine>(),
                        BackButton = backButton,
                        BackButtonText = backButtonText,
                        BackButtonVerticalPosition = backButtonVerticalPosition,
                        BasicTabStopLinkView = basicTabStopLinkView
                    };

                terminalRequest.MoveToNext("PreRequestSend", string.Empty);

                string preRequestSendType = terminalRequest.GetAttribute("Type", string.Empty);
                string preRequestSendMethod = terminalRequest.GetAttribute("Method", string.Empty);

                // An empty Type or Method makes LoadAction return null, leaving PreRequestSend
                // null. A named method whose signature does not fit Action makes CreateDelegate
                // throw, which discards the whole element. A null customActionDll is skipped by
                // LoadAction.
                Action parsedPreRequestSendAction = (Action)Helper.LoadAction<Action>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    preRequestSendType, preRequestSendMethod);

                parsedCommand.PreRequestSend = parsedPreRequestSendAction;

                terminalRequest.MoveToNext("PostRender", string.Empty);

                string postRenderType = terminalRequest.GetAttribute("Type", string.Empty);
                string postRenderMethod = terminalRequest.GetAttribute("Method", string.Empty);

                Action parsedPostRenderAction = (Action)Helper.LoadAction<Action>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    postRenderType, postRenderMethod);

                parsedCommand.PostRender = parsedPostRenderAction;

                // Line elements are selected relative to wherever the navigator ends up, which is
                // ResponseLines when that element exists.
                terminalRequest.MoveToNext("ResponseLines", string.Empty);

                //Build the ViewLines list
                XPathNodeIterator lines = terminalRequest.Select("Line");
                foreach (XPathNavigator line in lines)
                {
                    // The navigator is moved to the Response child, so the text read below is that
                    // element's content.
                    line.MoveToChild("Response", string.Empty);
                    // Response text is decoded by SanitiseInput, so an InnerXml of "X&lt;1"
                    // becomes "X<1".
                    string responseEntry = SanitiseInput(line.InnerXml);

                    // MoveToNext without a name takes the very next sibling node, so the view
                    // element has to follow Response directly.
                    line.MoveToNext(); //move to view element

                    //Build the viewObjects list
                    XPathNodeIterator viewObjects = line.SelectChildren(XPathNodeType.Element);
                    List<IViewObject> viewObjectsCollection = new List<IViewObject>();

                    // Only Link and Text elements become view objects, kept in document order; any
                    // other element name falls to the default case and is ignored.
                    foreach (XPathNavigator viewObject in viewObjects)
                    {
                        switch (viewObject.Name)
                        {
                            case "Link":

                                // Absent attributes become empty strings; the tooltip text is
                                // wrapped in LocalizeText.
                                viewObjectsCollection.Add(new Link()
                                    {
                                        Id = viewObject.GetAttribute("Id", string.Empty),
                                        ToolTip = new LocalizeText(viewObject.GetAttribute("ToolTip", string.Empty)),
                                        Command = viewObject.GetAttribute("Command", string.Empty),
                                        Value = viewObject.GetAttribute("Value", string.Empty),
                                        Type = viewObject.GetAttribute("Type", string.Empty)
                                    });
                                break;

                            case "Text":
                                viewObjectsCollection.Add(new Text()
                                    {
                                        Id = viewObject.GetAttribute("Id", string.Empty),
                                        Value = viewObject.GetAttribute("Value", string.Empty)
                                    });
                                break;

                            default:
                                break;
                        }
                    }

                    // A line with no Link or Text children still yields a ViewLine, with an empty
                    // list.
                    ViewLine viewLine = new ViewLine(responseEntry, viewObjectsCollection);
                    parsedCommand.ViewLines.Add(viewLine);
                }

                isValidCommand = true;
            }
            catch (Exception appEx)
            {
                // Any exception, including a delegate signature mismatch, discards the whole
                // command; parsedCommand is reset so a half-built object is not returned.
                ExceptionHelper.LogNShow(appEx);
                isValidCommand = false;
                parsedCommand = null;
            }

            return parsedCommand;
        }

        /// <summary>
        /// Parse XML Request Command
        /// </summary>
        /// <param name="xmlRequest">XPathNavigator of XmlRequest Element</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <param name="isValidCommand">Is the parsing successful</param>
        /// <returns>Parsed ISmartCommand</returns>
        internal static ISmartCommand ParseXmlRequest(XPathNavigator xmlRequest, Assembly customActionDll, out bool isValidCommand)
        {
            // Follows the same pattern as ParseTerminalRequest, with children expected in the
            // order Command, RequestCreator, ResponseParser. Here both delegates go to the
            // constructor, and no view lines or tab-stop flag are set.
            XmlRequest parsedCommand = null;

            try
            {
                string id = xmlRequest.GetAttribute("Id", string.Empty);

                bool backButton;
                bool.TryParse(xmlRequest.GetAttribute("BackButton", string.Empty), out backButton);

                string backButtonText = xmlRequest.GetAttribute("BackButtonText", string.Empty);

                ButtonVerticalPosition backButtonVerticalPosition;
                Enum.TryParse<ButtonVerticalPosition>(xmlRequest.GetAttribute("BackButtonVerticalPosition",
                    string.Empty), out backButtonVerticalPosition);

                xmlRequest.MoveToChild("Command", string.Empty);
                string command = xmlRequest.InnerXml;

                xmlRequest.MoveToNext("RequestCreator", string.Empty);

                string requestCreatorType = xmlRequest.GetAttribute("Type", string.Empty);
                string requestCreatorMethod = xmlRequest.GetAttribute("Method", string.Empty);

                // The bound method must be static, take a string and return an XmlNode; a null
                // from LoadAction is passed to the constructor as is.
                Func<string, XmlNode> parsedXmlRequestCreatorAction = (Func<string, XmlNode>)Helper.LoadAction<Func<string, XmlNode>>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    requestCreatorType, requestCreatorMethod);

                xmlRequest.MoveToNext("ResponseParser", string.Empty);

                string responseParserType = xmlRequest.GetAttribute("Type", string.Empty);
                string responseParserMethod = xmlRequest.GetAttribute("Method", string.Empty);

                // The response parser must take an XmlNode and return a SmartParagraph.
                Func<XmlNode, SmartParagraph> parsedResponseParserAction = (Func<XmlNode, SmartParagraph>)Helper.LoadAction<Func<XmlNode, SmartParagraph>>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    responseParserType, responseParserMethod);

                parsedCommand = new XmlRequest(id, command, parsedXmlRequestCreatorAction, parsedResponseParserAction)
                    {
                        BackButton = backButton,
                        BackButtonText = backButtonText,
                        BackButtonVerticalPosition = backButtonVerticalPosition
                    };
                
                isValidCommand = true;
            }
            catch (Exception appEx)
            {
                ExceptionHelper.LogNShow(appEx);
                isValidCommand = false;
                parsedCommand = null;
            }

            return parsedCommand;
        }

        /// <summary>
        /// Parse external browser app to be executed.
        /// </summary>
        /// <param name="browserApp">SPAudit Browser Element representing a browser app</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <param name="isValidApp">Parse Success or Failure flag</param>
        /// <returns>Parsed BrowserApp</returns>
        internal static ISmartApp ParseBrowser(XPathNavigator browserApp, Assembly customActionDll, out bool isValidApp)
        {
            BrowserApp parsedApp = null;

            try
            {
                string id = browserApp.GetAttribute("Id", string.Empty);
                string path = browserApp.GetAttribute("Path", string.Empty);

                // Initialising to false is redundant with TryParse, which sets false on failure
                // anyway.
                bool useExternalBrowser = false;
                bool.TryParse(browserApp.GetAttribute("UseExternalBrowser", string.Empty), out useExternalBrowser);

                bool refreshPnrViewer = false;
                bool.TryParse(browserApp.GetAttribute("RefreshPnrViewer", string.Empty), out refreshPnrViewer);

                // Command is split on commas into regex patterns, so "^WEB,^BR" gives two
                // patterns. Nothing is trimmed, so "^A, ^B" keeps the leading space in the second
                // one. An absent attribute yields one empty pattern, which Regex.IsMatch matches
                // against every entry.
                string[] command = browserApp.GetAttribute("Command", string.Empty).Split(',');

                string toolMenuName = browserApp.GetAttribute("ToolMenuName", string.Empty);

                bool addToToolmenu = false;
                bool.TryParse(browserApp.GetAttribute("AddToToolMenu", string.Empty), out addToToolmenu);

                string ctrlKeyShortCut = browserApp.GetAttribute("CtrlKeyShortCut", string.Empty);

                // PathBuilderAction is read as a child element; if it is absent, the navigator
                // stays on the Browser element and Type and Method are read from it instead.
                browserApp.MoveToChild("PathBuilderAction", string.Empty);

                string pathBuilderType = browserApp.GetAttribute("Type", string.Empty);
                string pathBuilderMethod = browserApp.GetAttribute("Method", string.Empty);

                // The bound method must be static, take no arguments and return a string.
                Func<string> parsedPathBuilderAction = (Func<string>)Helper.LoadAction<Func<string>>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    pathBuilderType, pathBuilderMethod);

                // Id, path, the tool-menu flag and the shortcut go to the constructor; the
                // remaining settings are assigned afterwards.
                parsedApp = new BrowserApp(id, path, addToToolmenu, ctrlKeyShortCut)
                    {
                        ToolMenuName = new LocalizeText(toolMenuName),
                        Command = command,
                        PathBuilder = parsedPathBuilderAction,
                        UseExternalBrowser = useExternalBrowser,
                        RefreshPnrViewer = refreshPnrViewer
                    };

                isValidApp = true;
            }
            catch (Exception appEx)
            {
                ExceptionHelper.LogNShow(appEx);
                isValidApp = false;
                parsedApp = null;
            }

            return parsedApp;
        }

        /// <summary>
        /// Parse an exe app to be executed.
        /// </summary>
        /// <param name="exeApp">SPAudit Command Element representing an EXE app</param>
        /// <param name="customActionDll">Assembly for custom actions</param>
        /// <param name="isValidApp">Parse Success or Failure flag</param>
        /// <returns>Parsed ExeApp</returns>
        internal static ISmartApp ParseExe(XPathNavigator exeApp, Assembly customActionDll, out bool isValidApp)
        {
            ExeApp parsedApp = null;

            try
            {
                string id = exeApp.GetAttribute("Id", string.Empty);
                string path = exeApp.GetAttribute("Path", string.Empty);
                // Parsed the same way as in ParseBrowser, so an absent Command attribute here also
                // becomes a single empty pattern that matches every entry.
                string[] command = exeApp.GetAttribute("Command", string.Empty).Split(',');
                string ctrlKeyShortCut = exeApp.GetAttribute("CtrlKeyShortCut", string.Empty);
                string toolMenuName = exeApp.GetAttribute("ToolMenuName", string.Empty);
                bool addToToolmenu = false;
                bool.TryParse(exeApp.GetAttribute("AddToToolMenu", string.Empty), out addToToolmenu);

                exeApp.MoveToChild("PathBuilderAction", string.Empty);
                string pathBuilderType = exeApp.GetAttribute("Type", string.Empty);
                string pathBuilderMethod = exeApp.GetAttribute("Method", string.Empty);

                Func<string> parsedPathBuilderAction = (Func<string>)Helper.LoadAction<Func<string>>(
                    new Assembly[] { Assembly.GetExecutingAssembly(), customActionDll },
                    pathBuilderType, pathBuilderMethod);

                // Unlike BrowserApp, no external-browser or viewer-refresh settings are read or
                // set for an ExeApp.
                parsedApp = new ExeApp(id, path, addToToolmenu, ctrlKeyShortCut)
                {
                    ToolMenuName = new LocalizeText(toolMenuName),
                    Command = command,
                    PathBuilder = parsedPathBuilderAction
                };

                isValidApp = true;
            }
            catch (Exception appEx)
            {
                // As in the other Parse methods, the failure is logged and shown, and null with a
                // false flag makes LoadApps skip this element.
                ExceptionHelper.LogNShow(appEx);
                isValidApp = false;
                parsedApp = null;
            }

            return parsedApp;
        }

        /// <summary>
        /// Sanitise text by replacing special characters
        /// </summary>
        /// <param name="text">text to be sanitised</param>
        /// <returns>text that has replaced special characters</returns>
        private static string SanitiseInput(string text)
        {
            // Only these three entities are decoded. &amp; is decoded last, so "&amp;lt;" becomes
            // "&lt;" and not "<"; each escape is undone exactly once.
            string sanitisedInput = text;

            // Decoding &lt; and &gt; before &amp; keeps any literal text produced by decoding
            // &amp; from being decoded a second time.
            sanitisedInput = sanitisedInput.Replace("&lt;", "<");
            sanitisedInput = sanitisedInput.Replace("&gt;", ">");
            sanitisedInput = sanitisedInput.Replace("&amp;", "&");

            return sanitisedInput;
        }
    }
}
