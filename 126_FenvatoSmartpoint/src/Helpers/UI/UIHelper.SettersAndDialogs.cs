/*
 * Partial UIHelper members that push settings, content and focus into terminal controls and their
 * windows, and that show dialogs and message boxes. Connection type, keyboard mapping, cryptic
 * languages and switchable mode are written into a terminal's SmartpointUserControl or its
 * TEConfiguration. The SetTerminalContent overloads install a FlowDocument that ends with the
 * CoreHelper SOM marker, then reformat the terminal, update command history and toggle insert
 * mode; the ShowHostResponseLinesInTEControl overloads append host lines instead. Hyperlink tab
 * stops are added and removed as a pair through the shared HyperlinkStorage, and descriptive lines
 * are toggled through the shared paragraphs map. Message boxes all go through messageBoxService.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.Core;
using System.Windows.Controls;
using Fenvato.Smartpoint.Properties;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Awesomium.Core;
using System.Windows.Markup;
using System.Text;
using Fenvato.TravelData;
using Action = System.Action;
using Fenvato.TravelData.Helpers;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;
    using WarningWindow = Fenvato.Smartpoint.Controls.WarningWindow;
    public partial class UIHelper
    {
        #region Methods

        /// <summary>
        /// Change teControl connection
        /// </summary>
        /// <param name="teControl"></param>
        /// <param name="connectionToSelect"></param>
        /// <returns></returns>
        public bool SelectTEControlConnection(TEControl teControl, Connection connectionToSelect)
        {
            // Looks up the connection type whose Guid equals the connection's ConnectionTypeGuid;
            // FirstOrDefault gives null when none matches, and that null is what gets assigned
            // below.
            ConnectionType connectionType = teControl

                .SmartpointUserControl
                .AvailableConnectionTypes
                .Where(t => t.Guid.Equals(connectionToSelect.ConnectionTypeGuid))
                .FirstOrDefault();

            // Assigned whether or not a match was found, so the method's true result does not mean
            // a type was selected.
            teControl.SmartpointUserControl.CurrentConnectionType = connectionType;

            return true;
        }

        /// <summary>
        /// Overload that picks the first available connection type whose GdsCode equals the given
        /// host; with no match the current type becomes null.
        /// </summary>
        public bool SelectTEControlConnection(TEControl teControl, TravelData.Gds host)
        {
            ConnectionType connectionType = teControl

                .SmartpointUserControl
                .AvailableConnectionTypes
                .FirstOrDefault(t => t.GdsCode == host);

            teControl.SmartpointUserControl.CurrentConnectionType = connectionType;

            return true;
        }

        /// <summary>
        /// Change teControl ConnectionType
        /// </summary>
        /// <param name="teControl"></param>
        /// <param name="currentConectionType"></param>
        /// <returns></returns>
        public bool SelectTEControlConnection(TEControl teControl, ConnectionType currentConectionType)
        {
            // Assigns the given type directly, with no check that it is one of
            // AvailableConnectionTypes.
            teControl.SmartpointUserControl.CurrentConnectionType = currentConectionType;
            return true;
        }

        /// <summary>
        /// Sets the AllowTransparency property of the window according to the AllowTransparencyInWindows setting.
        /// </summary>
        /// <param name="window"></param>
        public void SetAllowTransparency(Window window)
        {
            // Smart browser windows are left untouched; their AllowsTransparency is never set
            // here.
            if (window is ISmartBrowserWindow)
            {
                return;
            }
            // Setting 0 forces transparency off, 1 forces it on, and 2 decides from the hardware;
            // any other value leaves the window as it is.
            switch (Settings.Default.AllowTransparencyInWindows)
            {
                case 0:
                    window.AllowsTransparency = false;
                    break;
                case 1:
                    window.AllowsTransparency = true;
                    break;
                case 2:
                    // The high word of RenderCapability.Tier is the WPF rendering tier, so
                    // shifting right by 16 gives 0, 1 or 2. Only tier 2, full hardware
                    // acceleration, turns transparency on under setting 2.
                    if (RenderCapability.Tier >> 16 == 2)
                    {
                        window.AllowsTransparency = true;
                    }
                    else
                    {
                        window.AllowsTransparency = false;
                    }
                    break;
            }
        }

        public void SetBusyState()
        {
            // Convenience form that passes true to the SetBusyState overload.
            SetBusyState(true);
        }

        /// <summary>
        /// Gets the SmartDialogPanel of the given TEControl and sets it content to the given object
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="usercontrol"></param>
        public SmartDialogPanel SetDialogPanel(TEControl terminal, UIElement usercontrol)
        {

            // Either argument being null raises NullReferenceException with a generic message
            // rather than ArgumentNullException.
            if (terminal == null || usercontrol == null)
            {
                throw new NullReferenceException("Couldn't display the information ");
            }

            // The panel is returned with its new content but its Visibility is not changed;
            // ShowDialogPanelInTEControl makes it visible.
            terminal.SmartDialogPanel.Content = usercontrol;
            return terminal.SmartDialogPanel;
        }

        /// <summary>
        /// Sets focus to terminal window
        /// </summary>
        public void SetFocusToCurrentTEControl()
        {
            // Both values come from the current terminal; either can be null, and each focus step
            // below is skipped independently when its target is missing.
            CloseableTabItem tabItem = Instance.CurrentTEControl.CloseableTabItem;
            ISmartTerminalWindow terminalWindow = Instance.CurrentTEControl.SmartTerminalWindow;


            

            if (terminalWindow != null)
            {
                // The window is activated first so that the later Keyboard.Focus calls land in a
                // foreground window.
                terminalWindow.Activate();
                terminalWindow.Focus();
            }

            if (tabItem != null)
            {
                // Selecting the tab and forcing UpdateLayout makes the tab's content lay out
                // before focus moves into it.
                tabItem.TETabControl.SelectedItem = tabItem;
                tabItem.TETabControl.UpdateLayout();
                tabItem.Focus();
                Keyboard.Focus(tabItem);

                /*Select TEControl And Focus to Caret Position */

                SmartRichTextBox rtb = Instance.CurrentTEControl.TerminalRTB;
                // The terminal rich text box receives focus last, so it ends up with keyboard
                // focus rather than the tab header.
                rtb.Focus();
                Keyboard.Focus(rtb);

            }


        }

        public void SetFocusToTEControl(TEControl teControl)
        {


            // The rich text box is made focusable before Focus is called, since WPF ignores focus
            // requests on elements whose Focusable is false.
            teControl.TerminalRTB.TabIndex = 1;
            teControl.TerminalRTB.Focusable = true;
            teControl.TerminalRTB.Focus();
            Keyboard.Focus(teControl.TerminalRTB);


        }

        /// <summary>
        /// Sets the focus to the top tecontrol supplied in the argument.
        /// </summary>
        /// <param name="doubleTEControl"></param>
        public void SetFocusToTopTEControl(DoubleTEControl doubleTEControl)
        {
            // Each call toggles the pair between two layouts, with toggleBar recording which one
            // is showing.
            TEControl primaryTEControl = doubleTEControl.TopTEControl;
            TEControl BottomTEControl = doubleTEControl.BottomTEControl ; 
           
            
            // toggleBar false means split view: the splitter colour animation turns transparent on
            // the bottom number, the top terminal is expanded, and the flag is set. Otherwise the
            // split screen is restored and the flag is cleared.
            if (doubleTEControl.toggleBar == false)
            {
               
                doubleTEControl.ChangeColorSplitterTransparent.Begin(doubleTEControl.BottomTENumber);
                Instance.ExpandTEcontrol(primaryTEControl);
               
                doubleTEControl.toggleBar = true;
            }
            else
            {
                doubleTEControl.ChangeColorSplitter.Begin(doubleTEControl.BottomTENumber);
               
                Instance.SetSplitScreen(BottomTEControl);
              
                doubleTEControl.toggleBar = false;
            }
            // The top terminal's number is made visible and animated in both branches, then focus
            // goes to the top rich text box.
            doubleTEControl.TopTENumber.Visibility = Visibility.Visible;
            doubleTEControl.AnimateNumber.Begin(doubleTEControl.TopTENumber);
            
            SmartRichTextBox rtb = primaryTEControl.TerminalRTB;
            rtb.Focus();
            Keyboard.Focus(rtb);
        }


        /// <summary>
        /// With expand true this behaves like the single-argument overload, toggling between
        /// expanded and split layouts; with expand false the layout and the number are left alone
        /// and only focus moves to the top terminal.
        /// </summary>
        public void SetFocusToTopTEControl(DoubleTEControl doubleTEControl, bool expand)
        {
            TEControl primaryTEControl = doubleTEControl.TopTEControl;
            TEControl BottomTEControl = doubleTEControl.BottomTEControl;
            if (expand)
            {
                if (doubleTEControl.toggleBar == false)
                {

                    doubleTEControl.ChangeColorSplitterTransparent.Begin(doubleTEControl.BottomTENumber);
                    Instance.ExpandTEcontrol(primaryTEControl);

                    doubleTEControl.toggleBar = true;
                }
                else
                {
                    doubleTEControl.ChangeColorSplitter.Begin(doubleTEControl.BottomTENumber);

                    Instance.SetSplitScreen(BottomTEControl);

                    doubleTEControl.toggleBar = false;
                }
                doubleTEControl.TopTENumber.Visibility = Visibility.Visible;
                doubleTEControl.AnimateNumber.Begin(doubleTEControl.TopTENumber);
                 
            }

            SmartRichTextBox rtb = primaryTEControl.TerminalRTB;
            rtb.Focus();
            Keyboard.Focus(rtb);
        }

        /// <summary>
        /// Must run before SetNormalHyperLinks, which strips the marker character added here from
        /// every stored hyperlink.
        /// </summary>
        public void AddTabstopsToAllLinks(FlowDocument doc)
        {
            // Walks every context position from start to end; the null check ends the loop when
            // GetNextContextPosition runs past the document.
            for (TextPointer position = doc.ContentStart;
                position != null && position.CompareTo(doc.ContentEnd) <= 0;
                position = position.GetNextContextPosition(LogicalDirection.Forward))
            {
                // A hyperlink is collected at its element-end position, where the pointer's Parent
                // is the hyperlink element itself.
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementEnd)
                {
                    SmartRunHyperlink hyperlink = position.Parent as SmartRunHyperlink;

                    if (hyperlink != null)
                    {
                        int code = hyperlink.GetHashCode();

                        // Stored under its hash code, so the later loop works over the stored set
                        // rather than re-walking the document.
                        HyperlinkStorage.Add(hyperlink.GetHashCode(), hyperlink);
                    }
                }
            }

            // Appends the configured tab-order marker character to each stored hyperlink's bound
            // text; FormatTEControl then re-renders the current terminal with the changed text.
            foreach (SmartRunHyperlink smartRunHyperlink in HyperlinkStorage.Values)
            {
                smartRunHyperlink.BoundText = smartRunHyperlink.BoundText + Settings.Default.HyperlinkTabOrder_UniqueCharacter;
            }

            Instance.CurrentTEControl.FormatTEControl();
        }

        /// <summary>
        /// Returns false only when the control is null; the mapping itself is assigned without
        /// checks.
        /// </summary>
        public bool SetKeyboardMapping(SmartpointUserControl smartpointUserControl, KeyboardMapping mapping)
        {
            if (smartpointUserControl != null)
            {
                smartpointUserControl.TEConfiguration.KeyboardMapping = mapping;
                return true;

            }
            return false;
        }

        public bool SetMenuItemInToolsMenu(MenuItem menuItem, SmartpointUserControl smartpointUserControl)
        {
            if (smartpointUserControl != null)
            {
                MenuItem rootMenuItem;

                // In grid view the grid-view Tools menu is preferred and the ordinary Tools menu
                // is the fallback when the former is null.
                if (smartpointUserControl.IsInGridView)
                {
                    rootMenuItem = GetToolsGridViewMenu(smartpointUserControl) ?? GetToolsMenu(smartpointUserControl);
                }
                else
                {
                    rootMenuItem = GetToolsMenu(smartpointUserControl);
                }

                // When neither menu is found the item is not added and only a warning is logged.
                if (rootMenuItem != null)
                    rootMenuItem.Items.Add(menuItem);
                else
                    Tracing.LogWarning("Root Menu is null");
            }
            else
            {
                Tracing.LogWarning("SmartUserControl is null");
            }
            return false;
        }

        /// <summary>
        /// Precondition: each stored hyperlink's BoundText still contains the marker character.
        /// Remove cuts from its first occurrence to the end, so "ABC" plus the marker becomes "ABC"
        /// again.
        /// </summary>
        public void SetNormalHyperLinks(FlowDocument doc)
        {
            foreach (SmartRunHyperlink smartRunHyperlink in HyperlinkStorage.Values)
            {
                smartRunHyperlink.BoundText = smartRunHyperlink.BoundText.Remove(
                    smartRunHyperlink.BoundText.IndexOf(Settings.Default.HyperlinkTabOrder_UniqueCharacter));
            }

            // Re-renders the current terminal, not necessarily the one that owns doc, which this
            // method never reads.
            Instance.CurrentTEControl.FormatTEControl();
        }

        /// <summary>
        /// Optionally clears the terminal, then hands the document to the PNR viewer; nothing is
        /// set when the terminal window's content is not a SmartpointUserControl.
        /// </summary>
        public void SetPnrContent(TEControl terminalControl, FlowDocument flowDocument, bool clean)
        {
            if (clean)
            {
                ClearContent(terminalControl);
            }

            var smartpointUserControl = terminalControl.SmartTerminalWindow.Content as SmartpointUserControl;

            if (smartpointUserControl != null)
            {
                smartpointUserControl.PnrViewerControl.PnrDocument = flowDocument;
            }
        }

        /// <summary>
        /// Accepts only six GDS values; any other value, or a null window, returns false and leaves
        /// the configuration unchanged.
        /// </summary>
        public bool SetPrimaryCrypticLanguage(ISmartTerminalWindow terminalWindow, Fenvato.TravelData.Gds language)
        {
            if (!(language == TravelData.Gds.Elsavan ||
                language == TravelData.Gds.Apollo ||
                language == TravelData.Gds.Amadeus ||
                language == TravelData.Gds.Worldspan ||
                language == TravelData.Gds.Sabre ||
                language == TravelData.Gds.Garrino)) return false;

            if (terminalWindow != null)
            {
                // The setting holds the value's code string from ToCode, not the enum value.
                terminalWindow.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage = language.ToCode();
                return true;
            }
            return false;
        }

        public bool SetSecondaryCrypticLanguage(ISmartTerminalWindow terminalWindow, TravelData.Gds language)
        {
            // The secondary list differs from the primary one: it allows Pegasse and Unknown but
            // not Garrino.
            if (!(language == TravelData.Gds.Elsavan ||
                language == TravelData.Gds.Apollo ||
                language == TravelData.Gds.Amadeus ||
                language == TravelData.Gds.Worldspan ||
                language == TravelData.Gds.Sabre ||
                language == TravelData.Gds.Pegasse ||
                language == TravelData.Gds.Unknown)) return false;

            if (terminalWindow != null)
            {
                terminalWindow.SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage = language.ToCode();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Does nothing when the terminal's parent window does not implement ISmartTerminalWindow.
        /// </summary>
        public void SetSwitchableAccessStatus(TEControl teControl, bool isInUse)
        {
            var terminalWindow = Instance.GetParentWindow(teControl);

            if (terminalWindow is ISmartTerminalWindow)
            {
                var smartTerminalWindow = terminalWindow as ISmartTerminalWindow;

                if (smartTerminalWindow != null)
                {
                    smartTerminalWindow.SmartpointUserControl.TEConfiguration.IsInSwitchableMode = isInUse;
                }
            }
        }

        /// <summary>
        /// Output is built as an optional leading SOM paragraph, then the given paragraph, then a
        /// trailing SOM paragraph. A non-SmartParagraph shows an error box and leaves the terminal
        /// unchanged.
        /// </summary>
        public void SetTerminalContent(TEControl teControl, Paragraph _paragraph, bool clean)
        {
            // If an entry is executing, the text the user had started typing is saved now and
            // appended again after the new content is shown.
            string buffer = null;
            if (teControl.ExecutingEntry)
            {
                buffer = teControl.GetNewEntryBeforeExecutingQueueEntry();
            }

            SmartParagraph paragraph = null;
            if (_paragraph is SmartParagraph)
            {
                paragraph = _paragraph as SmartParagraph;
            }
            if (paragraph == null)
            {
                ShowMessageBox(Resources.SMARTPARAGRAPH_NOT_IMPLEMENTED_ERROR_MESSAGE, MessageBoxImage.Hand);
            }
            else
            {
                Run lastRun = _paragraph.Inlines.LastInline as Run;

                FlowDocument flowDocument = teControl.TerminalRTB.Document;

                Paragraph somParagraph;
                SmartRichTextBox rtb;

                // With clean, a new document is built that starts with an SOM paragraph; without
                // it, the paragraph is appended to the terminal's current document.
                if (clean)
                {
                    flowDocument = new FlowDocument();
                    var somParagraphClean = new Paragraph(new Run(CoreHelper.Instance.SOM));
                    somParagraphClean.Margin = new Thickness(0);
                    flowDocument.Blocks.Add(somParagraphClean);
                }

                flowDocument.Blocks.Add(paragraph);

                somParagraph = new Paragraph(new Run(CoreHelper.Instance.SOM));
                // Zero margin keeps the SOM line flush with the lines around it instead of taking
                // default paragraph spacing.
                somParagraph.Margin = new Thickness(0);
                flowDocument.Blocks.Add(somParagraph);

                teControl.TerminalRTB.Document = flowDocument;
                rtb = Instance.GetTerminalRTB(teControl);

                // The caret is moved to the end first, then GoToFirstSOM repositions it.
                teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.CaretPosition.DocumentEnd;
                teControl.Focus();
                GoToFirstSOM(teControl);

                teControl.SmartTerminalWindow.ShowReady();
                CoreHelper.Instance.UpdateCommandHistory(teControl);

                teControl.LastResponseReceived = DateTime.Now;
                ToggleInsertNormalMode(teControl);

                // Re-appends the saved typed text; null or empty means nothing was being typed.
                if(!string.IsNullOrEmpty(buffer))
                {
                    teControl.AppendText(buffer, true);
                }
            }
        }

        /// <summary>
        /// Virtual, and called by the four-argument overload, so an override also changes that
        /// path.
        /// </summary>
        public virtual void SetTerminalContent(TEControl terControl, FlowDocument flowDocument, bool clean)
        {
            if (clean)
            {
                ClearContent(terControl);
            }

           // Only the last block is examined, and only when it is a Paragraph; other block types
           // are installed unchanged.
           var parag= flowDocument.Blocks.LastBlock as Paragraph;

           if (parag != null)
           {

               var run = parag.Inlines.LastInline as Run;

               // If the final Run does not end with SOM, a new line and SOM are added. Example: a
               // last run "OK" becomes "OK", then the newline, then SOM.
               if (run != null && !run.Text.EndsWith(CoreHelper.Instance.SOM))
               {
                   parag.Inlines.Add(Environment.NewLine + CoreHelper.Instance.SOM);
               }

               // Inlines.Add(string) adds a Run, so after the step above the last inline is a Run.
               // This branch fires only when the paragraph ended in a LineBreak.
               var lb = parag.Inlines.LastInline as LineBreak;
               if (lb != null)
               {
                   parag.Inlines.Add(Environment.NewLine + CoreHelper.Instance.SOM);
               }
           }

           terControl.TerminalRTB.Document = flowDocument;

            terControl.FormatTEControl();
            terControl.Focus();
            terControl.SmartTerminalWindow.ShowReady();
            CoreHelper.Instance.UpdateCommandHistory(terControl);
            GoToFirstSOM(terControl);
            // Scrolls to the top after GoToFirstSOM has placed the caret.
            terControl.TerminalRTB.ScrollToHome();
            terControl.LastResponseReceived = DateTime.Now;
            ToggleInsertNormalMode(terControl);
        }


        public void SetTerminalContent(TEControl terminalControl, FlowDocument flowDocument, bool clean, bool som)
        {
            // Goes through the virtual overload, so any override runs first.
            SetTerminalContent(terminalControl, flowDocument, clean);

            if (som)
            {
                // The extra paragraph is added to the current terminal's document, with an
                // editable SOM run appended to the last paragraph.
                FlowDocument doc = Instance.CurrentTEControl.TerminalRTB.Document;
                SmartParagraph paragraph;
                paragraph = new SmartParagraph();
                doc.Blocks.Add(paragraph);

                if (doc.Blocks.LastBlock is Paragraph)
                {
                    var lastParag = doc.Blocks.LastBlock as Paragraph;

                    lastParag.Inlines.Add(new SmartRunEditable(CoreHelper.Instance.SOM));
                }
            }
        }

        /// <summary>
        /// Clears current content and sets the content in the TERMINAL to the given
        /// PositionedFlowDocument, including caret position and offset.
        /// To be used by SessionManagerControl.
        /// </summary>
        /// <param name="terminalControl"></param>
        /// <param name="positionedFlowDocument"></param>
        /// <param name="clean">should always be true...</param>
        public void SetTerminalContent(TEControl terminalControl, PositionedFlowDocument positionedFlowDocument, bool clean)
        {
            if (clean)
            {
                ClearContent(terminalControl);
            }

            // The stored document is reused as-is apart from the SOM check; unlike the
            // FlowDocument overload, a trailing LineBreak is not handled.
            FlowDocument flowDocument = positionedFlowDocument.Document;

            var parag = flowDocument.Blocks.LastBlock as Paragraph;

            if (parag != null)
            {

                var run = parag.Inlines.LastInline as Run;

                if (run != null && !run.Text.EndsWith(CoreHelper.Instance.SOM))
                {
                    parag.Inlines.Add(Environment.NewLine + CoreHelper.Instance.SOM);
                }
            }

            terminalControl.TerminalRTB.Document = flowDocument;
            terminalControl.FormatTEControl();
            // The saved scroll offset and caret are restored after FormatTEControl, so the view
            // returns to where the snapshot was taken.
            terminalControl.TerminalRTB.ScrollToVerticalOffset(positionedFlowDocument.VerticalScrollOffset);
            terminalControl.TerminalRTB.CaretPosition = positionedFlowDocument.CaretPosition;


            terminalControl.SmartTerminalWindow.ShowReady();
            CoreHelper.Instance.UpdateCommandHistory(terminalControl);

            terminalControl.LastResponseReceived = DateTime.Now;
            ToggleInsertNormalMode(terminalControl);
        }




        /// <summary>
        /// Set the TabItem Name 
        /// </summary>
        /// <param name="teControl"></param>
        /// <param name="tabText"></param>
        public void SetTerminalTabItemText(TEControl teControl, string tabText)
        {
            // Acts on the tab of the DoubleTEControl that hosts the terminal, so both terminals of
            // a pair share one tab.
            CloseableTabItem closeableTabItem = teControl.DoubleTEControl.CloseableTabItem;
            
            if (tabText.Length > 13)
            {
                closeableTabItem.Tag = tabText.Substring(0, 12) + "...";
            }
            else
            {
                closeableTabItem.Tag = tabText;
            }
            
            closeableTabItem.Tag = tabText; 
            // The tooltip always shows the full text.
            closeableTabItem.ToolTip = new ToolTip { Content = tabText };
            // Re-applies names to every tab in the tab control that holds this tab.
            Instance.RenameAllTabItemsInTEControl(teControl.DoubleTEControl.CloseableTabItem.TETabControl);
        }

        /// <summary>
        /// Display dialogPanel in the Terminal/DoubleTEControl
        /// </summary>
        /// <param name="Terminal"></param>
        public void ShowDialogPanelInTEControl(TEControl Terminal)
        {
            // Only the panel's Visibility changes; its content is set through SetDialogPanel.
            Terminal.SmartDialogPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Any failure while building or showing the dialog is caught and logged, so reporting one
        /// exception never throws another.
        /// </summary>
        public void ShowExceptionDialog(Exception e)
        {
            try
            {
                ISmartpointWindow smartWindow = Instance.CreateNewSmartpointWindow("An exception occurred");
                //show warning window with the exception's details
                var warningWindow = new WarningWindow
                                       {
                                            Width = SystemParameters.PrimaryScreenWidth,
                                            Height = SystemParameters.PrimaryScreenHeight,
                                           Window = smartWindow
                                       };
                // The description shows the message in bold, a line break, then the stack trace.
                warningWindow.DescriptionTextBlock.Inlines.Clear();
                warningWindow.DescriptionTextBlock.Inlines.Add(new Bold(new Run(e.Message)));
                warningWindow.DescriptionTextBlock.Inlines.Add(new LineBreak());
                warningWindow.DescriptionTextBlock.Inlines.Add(new Run(e.StackTrace));

                smartWindow.ResizeMode = ResizeMode.NoResize;
                smartWindow.SizeToContent = SizeToContent.WidthAndHeight;
                smartWindow.Title = "Exception";
                smartWindow.Content = warningWindow;
                smartWindow.Topmost = true;
                smartWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                if (smartWindow.IsVisible == false)
                {
                    // When the current terminal and its window exist, the owner is set only if
                    // that window is visible; otherwise the dialog has no owner. With no current
                    // terminal window, the active window becomes the owner.
                    if (Instance.CurrentTEControl != null &&
                        Instance.CurrentTEControl.SmartTerminalWindow != null)
                    {
                        if (Instance.CurrentTEControl.SmartTerminalWindow.IsVisible)
                        {
                            smartWindow.Owner = Instance.GetOwnerWindow(Instance.CurrentTEControl.SmartTerminalWindow);
                        }
                    }
                    else
                    {
                        smartWindow.Owner = Instance.GetActiveWindow();
                    }

                    // ShowDialog is modal and blocks until the dialog closes.
                    smartWindow.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, "Error generated while showing an error: ", new object[] { ex.Message });
            }
        }

        /// <summary>
        /// Toggles one descriptive line: the first call with a given text block adds it to the
        /// paragraph, and a second call with an equal block removes it.
        /// </summary>
        public void ShowHideDescriptiveLine(TextPointer textPointer, TextBlock textBlock)
        {

            Paragraph paragraph = textPointer.Paragraph;

            InlineUIContainer uiContainer = new InlineUIContainer();
            uiContainer.Child = textBlock;

            // The key combines the paragraph's hash with the hash of the container's XAML, so
            // blocks with equal markup on the same paragraph map to one entry in paragraphs.
            int runHashCode = XamlWriter.Save(uiContainer).GetHashCode();
            int paraRunCode = paragraph.GetHashCode() + runHashCode;

            if (!paragraphs.ContainsKey(paraRunCode))
            {
                //show it
                paragraph.Inlines.Add(uiContainer);
                paragraphs.Add(paraRunCode, paragraph);
            }
            else
            {
                //hide it
                Inline inline = paragraph.Inlines.SingleOrDefault(i => XamlWriter.Save(i).GetHashCode() == runHashCode);
                if (inline != null)
                {
                    bool hiddenOk = paragraph.Inlines.Remove(inline);
                    paragraphs.Remove(paraRunCode);
                }
            }
        }

        /// <summary>
        /// Wraps the text in an italic Run inside a TextBlock, so toggling the same text twice adds
        /// and then removes the line.
        /// </summary>
        public void ShowHideDescriptiveLine(TextPointer textPointer, string descriptiveText)
        {
            Run runToAdd = new Run();
            runToAdd.Text = descriptiveText;
            runToAdd.FontStyle = FontStyles.Italic;

            TextBlock textBlock = new TextBlock();
            textBlock.Inlines.Add(runToAdd);

            ShowHideDescriptiveLine(textPointer, textBlock);
        }
       
        /// <summary>
        /// Clears or trims the terminal text according to the line address, then appends all lines
        /// joined with single spaces.
        /// </summary>
        public void ShowHostResponseLinesInTEControl(ReadOnlyCollection<string> _lines, TEControl teControl)
        {

            string lines = String.Empty;
            int lineCount = 1;
            foreach (string line in _lines)
            {
                if (lineCount >= _lines.Count)
                    lines = lines + line;
                else
                    lines = lines + line + System.Environment.NewLine; 

                lineCount++;
            }

            string lineaddress;
            lineaddress="";
            // Only a Elsavan desktop factory has a line address. Any other factory leaves it empty
            // and takes the last branch, which clears text from the caret to the end.
            if (teControl.Connection.CommunicationFactory.GetType() == typeof(TravelData.Factory.ElsavanDesktopFactory))
            {
                lineaddress = ((TravelData.Factory.ElsavanDesktopFactory)(teControl.Connection.CommunicationFactory)).LineAddress;
            }
            // Line address "A" or "B" wipes the whole document and leaves one empty paragraph for
            // the append.
            if (lineaddress == "B" || lineaddress == "A")
            {
                teControl.TerminalRTB.Document.Blocks.Clear();
                teControl.TerminalRTB.Document.Blocks.Add(new Paragraph(new Run()));
            }
            else if (lineaddress == "-CRT")
            {
                // "-CRT" begins at the start of the line after the caret, or at the document end
                // when there is none.
                TextPointer lastLinePointer = teControl.TerminalRTB.CaretPosition.GetLineStartPosition(1);
                if (lastLinePointer == null)
                    lastLinePointer = teControl.TerminalRTB.CaretPosition.DocumentEnd;
                // Steps back one position at a time toward the start of the caret's line, stopping
                // early at the first text that does not end with either configured prompt ending
                // or a space, so trailing prompt characters and spaces are dropped.
                while (teControl.TerminalRTB.CaretPosition.GetLineStartPosition(0).GetOffsetToPosition(lastLinePointer) != 0)
                {
                    if (lastLinePointer.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.Text)
                    {
                        string text = lastLinePointer.GetTextInRun(LogicalDirection.Backward);
                        if (!(text.EndsWith(Settings.Default.FakePrompt_EndsWith_Others) ||
                            text.EndsWith(Settings.Default.FakePrompt_EndsWith_IGS) ||
                            text.EndsWith(" ")))
                        {
                            break;
                        }
                    }

                    lastLinePointer = lastLinePointer.GetPositionAtOffset(-1);
                }

                //At this point we've found the right position, and we need only to replace all the text from here to the
                //end of the document

                string lastPositionContent = new TextRange(teControl.TerminalRTB.CaretPosition, lastLinePointer).Text;

                // Everything from the caret to the end is replaced by the kept text from caret to
                // pointer, plus one space.
                TextRange tr = new TextRange(teControl.TerminalRTB.CaretPosition, teControl.TerminalRTB.CaretPosition.DocumentEnd);
                tr.Text = lastPositionContent + " ";
            }
            else
            {
                TextRange tr = new TextRange(teControl.TerminalRTB.CaretPosition, teControl.TerminalRTB.CaretPosition.DocumentEnd);
                tr.Text = string.Empty;
            }

            // Lines are joined with single spaces, not new lines; "ABC" and "DEF" become "ABC
            // DEF".
            var sb = new StringBuilder();

            bool first = true;
            foreach (var line in _lines)
            {
                if (!first)
                    sb.Append(" ");
                sb.Append(line);
                first = false;
            }

            teControl.TerminalRTB.AppendText(sb.ToString());
            // The caret is moved to the end of the document before highlighting and the command
            // history update.
            teControl.TerminalRTB.CaretPosition = teControl.TerminalRTB.CaretPosition.DocumentEnd;

            

            this.AutoHighlight(teControl.TerminalRTB.Document);
            CoreHelper.Instance.UpdateCommandHistory(teControl);
        }

        /// <summary>
        /// Appends lines joined with Environment.NewLine; "A", "B" and "C" become "A", newline,
        /// "B", newline, "C".
        /// </summary>
        public void ShowHostResponseLinesInTEControl(ReadOnlyCollection<string> _lines, TEControl teControl, bool clearScreen)
        {
            string lines = String.Empty;
            int lineCount = 1;
            foreach (string line in _lines)
            {
                if (lineCount >= _lines.Count)
                    lines = lines + line;
                else
                    lines = lines + line + System.Environment.NewLine;

                lineCount++;
            }


            // Exactly two lines, "<br>" then SOM, are appended as-is with a newline between. This
            // path skips clearing, formatting, highlighting and the history update.
            if (_lines.Count == 2 && _lines[0] == "<br>" && _lines[1] == CoreHelper.Instance.SOM)
            {
                teControl.TerminalRTB.AppendText(_lines[0] + Environment.NewLine);
                teControl.TerminalRTB.AppendText(CoreHelper.Instance.SOM);
            }
            else
            {
                // clearScreen swaps in a new empty FlowDocument before the append, dropping all
                // earlier content.
                if (clearScreen)
                {
                    teControl.TerminalRTB.Document = new FlowDocument();
                }

                this.ToggleInsertNormalMode(teControl);
                teControl.FormatTEControl();
                teControl.TerminalRTB.AppendText(lines);

                this.AutoHighlight(teControl.TerminalRTB.Document);
                CoreHelper.Instance.UpdateCommandHistory(teControl);
            }


        }

        /// <summary>
        /// Equal widths do nothing. A wider terminal makes its sibling format against it. A
        /// narrower one is compared with the sibling's calculated width: below it, this terminal
        /// formats against the sibling; otherwise the sibling formats against this terminal.
        /// </summary>
        public void EqualWidthsTecontrols(TEControl teControl)
        {
            if (teControl.Width > teControl.Sibling.Width)
            {

                teControl.Sibling.ApplyFormatAccordingToTextSize(teControl);

            }
            else if (teControl.Width < teControl.Sibling.Width)
            {
                var _calculatedWidth = teControl.Sibling.GetCalculatedWidth();
                if (teControl.Width < _calculatedWidth)
                {
                    teControl.ApplyFormatAccordingToTextSize(teControl.Sibling);

                }
                else
                {
                    teControl.Sibling.ApplyFormatAccordingToTextSize(teControl);
                }
            }

        }

        public void ShowMessageBox(string message)
        {
            messageBoxService.Show(message);
        }

        /// <summary>
        /// Shows <paramref name="message"/> with an OK button under the title <paramref name="caption"/>.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string message, string caption)
        {
            // OK button and no icon, with OK as the default result and no owner.
            return messageBoxService.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.None, MessageBoxResult.OK, null);
        }

        /// <summary>
        /// Shows <paramref name="message"/> under the title <paramref name="caption"/> with the
        /// buttons and icon given.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // Same as above but with the given buttons and icon, and with no default result.
            return messageBoxService.Show(message, caption, button, icon, MessageBoxResult.None, null);
        }

        public void ShowMessageBox(string caption, List<string> lines, MessageBoxImage icon)
        {
            // Builds the caption, a fixed product suffix, then one newline, bullet and line per
            // entry. Lines "A" and "B" give the suffix followed by "\n• A\n• B"; an empty list
            // gives just caption and suffix.
            var message = caption + "— Fenvato Smartpoint — ";
            foreach (var line in lines)
            {
                message = message + "\n\u2022 " + line;
            }
            ShowMessageBox(message, icon);
        }

        public void ShowMessageBox(string message, MessageBoxImage icon)
        {
            // The box is owned by MainWindow.
            ShowMessageBox(message, icon, MainWindow);
        }

        public void ShowMessageBox(string message, Window parentWindow)
        {
            // Messages given only a parent window use the Warning icon.
            ShowMessageBox(message, MessageBoxImage.Warning, parentWindow);
        }

        public void ShowMessageBox(string message, UIElement uiElement)
        {
            if (uiElement == null)
            {
                throw new ArgumentNullException("uiElement");
            }
            // The owner is the window hosting the element; Window.GetWindow returns null when the
            // element is in no window.
            ShowMessageBox(message, MessageBoxImage.Warning, Window.GetWindow(uiElement));
        }

        public void ShowMessageBox(string message, MessageBoxImage icon, Window parentWindow)
        {
            messageBoxService.Show(message, MessageBoxButton.OK, icon, parentWindow);
        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button)
        {
            return messageBoxService.Show(message, button, null);
        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, Window owner)
        {
            return messageBoxService.Show(message, button, owner);
        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, Window owner, ref bool dontDisplayMessageAgain)
        {

            // The flag goes in as the initial checkbox state and is read back from the service
            // after the box closes, so the caller sees the user's final choice.
            MessageBoxResult result = messageBoxService.Show(message, button, dontDisplayMessageAgain, owner);
            dontDisplayMessageAgain = messageBoxService.DontDisplayMessageAgain;

            return result;

        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon)
        {
            return messageBoxService.Show(message, button, icon, null);
        }

        public MessageBoxResult ShowMessageBox(string message, MessageBoxButton button, MessageBoxImage icon, Window owner)
        {
            return messageBoxService.Show(message, button, icon, owner);
        }
        #endregion Methods 
    }
}
