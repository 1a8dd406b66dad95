using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Controls.Enumerators;
using Fenvato.Smartpoint.Controls.Models;
using Fenvato.Smartpoint.Helpers.Core;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using DoubleTEControl = Fenvato.Smartpoint.Controls.DoubleTEControl;
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    using TETabControl = Fenvato.Smartpoint.Controls.TETabControl;

    /// <summary>
    /// The members of the UI helper that find, create and move between the windows, terminals and
    /// screens of the program.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// The UI elements registered by the windows and plug-ins (windows, terminals, dialogs).
        /// </summary>
        private readonly List<DependencyObject> registeredElements = new List<DependencyObject>();

        #region Event names used by the raise methods

        private EventHandler<UIHelperArgs> mo
        {
            get { return this.OnClearScreen; }
        }

        private EventHandler<EventArgs> mu
        {
            get { return this.OnCreateSmartpointWindow ?? ((s, e) => { }); }
        }

        private EventHandler<EventArgs> teControlCreated
        {
            get { return this.OnCreateTEControl; }
        }

        private EventHandler<UIHelperArgs> PanelOpened
        {
            get { return this.OnPanelOpened; }
        }

        private EventHandler<UIHelperArgs> PanelClosed
        {
            get { return this.OnPanelClosed; }
        }

        private EventHandler<UIHelperArgs> ChangingNativeMode
        {
            get { return this.OnChangingNativeMode; }
        }

        private EventHandler<UIHelperArgs> CloseableTabItemCreate
        {
            get { return this.OnCloseableTabItemCreated; }
        }

        private EventHandler<UIHelperArgs> FullScreenMode
        {
            get { return this.OnFullScreenMode; }
        }

        private EventHandler<UIHelperArgs> NativeMode
        {
            get { return this.OnNativeMode; }
        }

        private EventHandler<TerminalConnectionChangedArgs> ConnectionChange
        {
            get { return this.OnTerminalConnectionChanged; }
        }

        private EventHandler<TerminalEventArgs> TerminalUpdated
        {
            get { return this.OnTerminalContentUpdated; }
        }

        #endregion

        #region Windows

        /// <summary>
        /// The window a dialog of <paramref name="window"/> is owned by: the window itself.
        /// </summary>
        public Window GetOwnerWindow(ISmartpointWindow window)
        {
            return window as Window ?? Application.Current.MainWindow;
        }

        /// <summary>
        /// The active window of the program; else its main window.
        /// </summary>
        public Window GetActiveWindow()
        {
            return Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? Application.Current.MainWindow;
        }

        /// <summary>
        /// The program window that holds <paramref name="element"/>.
        /// </summary>
        public ISmartpointWindow GetParentWindow(DependencyObject element)
        {
            return element == null ? null : Window.GetWindow(element) as ISmartpointWindow;
        }

        public ISmartpointWindow CreateNewSmartpointWindow(string windowId)
        {
            ISmartpointWindow window = this.CurrentWindowsManager.CreateNewSmartpointWindow(windowId);
            this.RaiseCreateSmartpointWindowEvent(window);
            return window;
        }

        public ISmartDialogWindow CreateNewSmartDialogWindow(string windowId)
        {
            ISmartDialogWindow window = this.CurrentWindowsManager.CreateNewSmartDialogWindow(windowId);
            this.RaiseCreateSmartpointWindowEvent(window);
            return window;
        }

        /// <summary>
        /// A new dialog window with a name of its own (its place is not remembered).
        /// </summary>
        public ISmartDialogWindow CreateNewSmartDialogWindow()
        {
            return this.CreateNewSmartDialogWindow(Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Creates the sign on window for the connection of <paramref name="terminal"/>.
        /// </summary>
        public ISmartpointWindow CreateNewSignOnWindow(Connection connection, ISmartpointWindow parentWindow, TEControl terminal)
        {
            return this.CurrentWindowsManager.CreateNewSignOnWindow(connection, parentWindow, terminal);
        }

        /// <summary>
        /// Replaces the content of the terminal with <paramref name="flowDocument"/>.
        /// </summary>
        public void SetTerminalContent(TEControl terminalControl, FlowDocument flowDocument)
        {
            this.SetTerminalContent(terminalControl, flowDocument, true);
        }

        /// <summary>
        /// Replaces the content of the terminal with <paramref name="paragraph"/>.
        /// </summary>
        public void SetTerminalContent(TEControl terminalControl, Paragraph paragraph)
        {
            this.SetTerminalContent(terminalControl, paragraph, true);
        }

        /// <summary>
        /// A highlighted format of the terminal was clicked: its text (kept in the link's Tag) is
        /// sent to the host from the current terminal.
        /// </summary>
        private void LinkClicked(object sender, MouseButtonEventArgs e)
        {
            var link = sender as SmartRunHyperlink;
            string format = link != null ? link.Tag as string : null;
            if (!string.IsNullOrEmpty(format) && this.CurrentTEControl != null)
            {
                e.Handled = true;
                CoreHelper.Instance.SendHostCommand(format, this.CurrentTEControl, true);
            }
        }

        public ISmartBrowserWindow CreateNewSmartBrowserWindow(string windowId)
        {
            ISmartBrowserWindow window = this.CurrentWindowsManager.CreateNewSmartBrowserWindow(windowId);
            this.RaiseCreateSmartpointWindowEvent(window);
            return window;
        }

        public ISmartBrowserWindow CreateNewSmartBrowserImageViewerWindow(string windowId)
        {
            ISmartBrowserWindow window = this.CurrentWindowsManager.CreateNewSmartBrowserImageViewerWindow(windowId);
            this.RaiseCreateSmartpointWindowEvent(window);
            return window;
        }

        /// <summary>
        /// Opens a terminal window for <paramref name="windowModel"/>, connected with a connection
        /// of <paramref name="connectionType"/>, with its header controls (connection button, PCC)
        /// in place before the plug-ins are told of it.
        /// </summary>
        public ISmartTerminalWindow CreateNewSmartTerminalWindow(WindowModel windowModel, bool showWindow, ConnectionType connectionType)
        {
            ISmartTerminalWindow window = this.CurrentWindowsManager.CreateNewSmartTerminalWindow(windowModel, showWindow, connectionType);
            this.AddControlsToHeaderNewSmartTerminalWindow(window);
            this.RaiseCreateSmartpointWindowEvent(window);
            return window;
        }

        public void EditTerminalWindow(ISmartTerminalWindow window, WindowModel windowModel)
        {
            this.CurrentWindowsManager.EditTerminalWindow(window, windowModel);
        }

        /// <summary>
        /// The open dialog window named <paramref name="windowId"/>; null when there is none.
        /// </summary>
        public ISmartDialogWindow GetSmartDialogWindow(string windowId)
        {
            return this.CurrentWindowsManager.GetWindow(windowId) as ISmartDialogWindow;
        }

        public ReadOnlyCollection<ISmartTerminalWindow> GetTerminalWindows()
        {
            return this.SmartTerminalWindows;
        }

        /// <summary>
        /// Makes the Elsavan desktop the owner of <paramref name="window"/> (when the program runs
        /// inside it), so the window stays with the desktop.
        /// </summary>
        public void SetDesktopAsOwner(Window window)
        {
            if (CoreHelper.Instance.GetCurrentDesktopEnvironment != CoreHelper.DesktopType.GD)
            {
                return;
            }

            var desktop = new Fenvato.DesktopHelper.ElsavanDesktop();
            new WindowInteropHelper(window).Owner = new IntPtr(desktop.GetMainHandle());
        }

        /// <summary>
        /// Gives the focus back to the owner of <paramref name="window"/>.
        /// </summary>
        public void SetFocusInWindowOwner(ISmartpointWindow window)
        {
            if (window != null && window.Owner != null)
            {
                window.Owner.Activate();
            }
        }

        /// <summary>
        /// Keeps a window or control of the program, to be found by type later.
        /// </summary>
        public void RegisterUIElement(DependencyObject element)
        {
            if (element != null && !this.registeredElements.Contains(element))
            {
                this.registeredElements.Add(element);
            }
        }

        public void UnRegisterUIElement(DependencyObject element)
        {
            this.registeredElements.Remove(element);
        }

        /// <summary>
        /// The registered elements of <paramref name="type"/> (derived types included), with the
        /// terminals of the registered windows.
        /// </summary>
        public List<DependencyObject> GetRegisteredUIElementsByType(Type type)
        {
            var found = this.registeredElements.Where(type.IsInstanceOfType).ToList();
            if (type == typeof(TEControl))
            {
                found.AddRange(this.GetAllTEControls().Where(t => !found.Contains(t)));
            }

            return found;
        }

        /// <summary>
        /// Places <paramref name="window"/> in the Elsavan desktop when the program is embedded in
        /// it; otherwise the window stays where it is.
        /// </summary>
        public void EmbedInDesktop(Window window)
        {
            if (Properties.Settings.Default.EmbedInDesktop)
            {
                this.SetDesktopAsOwner(window);
            }
        }

        /// <summary>
        /// Tells the subscribers a window was created.
        /// </summary>
        public void TriggerCreateSmartpointWindowEvent(object window)
        {
            var handler = this.OnCreateSmartpointWindow;
            if (handler != null)
            {
                handler(window, new EventArgs());
            }
        }

        /// <summary>
        /// Checks that every window of the program is (at least partly) on a screen.
        /// </summary>
        public bool CheckSmartpointWindowsPossitionsCorrect()
        {
            var screens = System.Windows.Forms.Screen.AllScreens;
            foreach (Window window in Application.Current.Windows.OfType<Window>().Where(w => w.IsVisible))
            {
                var rectangle = new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)Math.Max(1, window.ActualWidth), (int)Math.Max(1, window.ActualHeight));
                if (!screens.Any(s => s.WorkingArea.IntersectsWith(rectangle)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The area, in screen coordinates, the program's windows are laid out in.
        /// </summary>
        public Rect GetContainerArea()
        {
            if (CoreHelper.Instance.GetCurrentDesktopEnvironment == CoreHelper.DesktopType.GD)
            {
                var desktop = new Fenvato.DesktopHelper.ElsavanDesktop();
                return new Fenvato.DesktopHelper.Windows32APIHelper(new IntPtr(desktop.GetMdiAreaHandle())).GetWindowRect();
            }

            return SystemParameters.WorkArea;
        }

        /// <summary>
        /// The colour themes of the Themes folder.
        /// </summary>
        public IEnumerable<FileInfo> GetTEThemes()
        {
            var folder = new DirectoryInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Themes"));
            return folder.Exists ? folder.GetFiles("*.TEC") : new FileInfo[0];
        }

        /// <summary>
        /// The fonts of the machine.
        /// </summary>
        public IEnumerable<FontFamily> GetWpfFonts()
        {
            return Fonts.SystemFontFamilies.OrderBy(f => f.Source);
        }

        #endregion

        #region Messages

        public void ShowMessageDialog(string message)
        {
            this.ShowMessageBox(message);
        }

        /// <summary>
        /// Shows <paramref name="message"/> in a message box with <paramref name="icon"/>.
        /// </summary>
        public void ShowMessageDialog(string message, MessageBoxImage icon)
        {
            MessageBox.Show(this.GetActiveWindow(), message, "Smartpoint", MessageBoxButton.OK, icon);
        }

        public void ShowMessageDialog(string message, Window owner)
        {
            MessageBox.Show(owner ?? this.GetActiveWindow(), message, "Smartpoint", MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public void ShowMessageDialog(string caption, List<string> lines, MessageBoxImage icon)
        {
            this.ShowMessageBox(caption, lines, icon);
        }

        /// <summary>
        /// Tells the agent the entry of <paramref name="terminal"/> is in a format the program does
        /// not support.
        /// </summary>
        public void ShowUnsupportedFormatDialog(TEControl terminal)
        {
            this.ShowWarningIcon(terminal);
            this.ShowMessageInTerminal("INVALID OR UNSUPPORTED FORMAT", terminal, true);
        }

        public void HideWarningIcon(TEControl terminal)
        {
            if (terminal != null && terminal.TerminalWarningButton != null)
            {
                terminal.TerminalWarningButton.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Terminals

        /// <summary>
        /// Every terminal of every terminal window.
        /// </summary>
        public IEnumerable<TEControl> GetAllTEControls()
        {
            return this.SmartTerminalWindows
                .Where(w => w.SmartpointUserControl != null)
                .SelectMany(w => w.SmartpointUserControl.TEControls);
        }

        public TETabControl GetTeTabControl(TEControl terminal)
        {
            return terminal == null || terminal.DoubleTEControl == null || terminal.DoubleTEControl.CloseableTabItem == null
                ? null
                : terminal.DoubleTEControl.CloseableTabItem.TETabControl;
        }

        public TEControl GetTopTEControl()
        {
            return this.GetTopTEControl(this.CurrentTEControl, false);
        }

        public TEControl GetTopTEControl(bool expand)
        {
            return this.GetTopTEControl(this.CurrentTEControl, expand);
        }

        /// <summary>
        /// The upper terminal of the split screen <paramref name="terminal"/> is in; shown first
        /// when <paramref name="expand"/>.
        /// </summary>
        public TEControl GetTopTEControl(TEControl terminal, bool expand)
        {
            if (terminal == null || terminal.DoubleTEControl == null)
            {
                return terminal;
            }

            TEControl top = terminal.DoubleTEControl.TopTEControl;
            if (expand)
            {
                this.EnsureTEControlIsVisible(top);
            }

            return top;
        }

        public TEControl GetBottomTEControl()
        {
            return this.GetBottomTEControl(this.CurrentTEControl, false);
        }

        public TEControl GetBottomTEControl(bool expand)
        {
            return this.GetBottomTEControl(this.CurrentTEControl, expand);
        }

        /// <summary>
        /// The lower terminal of the split screen <paramref name="terminal"/> is in; shown first
        /// when <paramref name="expand"/>.
        /// </summary>
        public TEControl GetBottomTEControl(TEControl terminal, bool expand)
        {
            if (terminal == null || terminal.DoubleTEControl == null)
            {
                return terminal;
            }

            TEControl bottom = terminal.DoubleTEControl.BottomTEControl;
            if (expand)
            {
                this.EnsureTEControlIsVisible(bottom);
            }

            return bottom;
        }

        /// <summary>
        /// Shows <paramref name="terminal"/> when its half of the split screen is hidden.
        /// </summary>
        public void EnsureTEControlIsVisible(TEControl terminal)
        {
            if (terminal == null || terminal.DoubleTEControl == null)
            {
                return;
            }

            bool visible = terminal.TEControlType == TEControlTypes.Top
                ? terminal.DoubleTEControl.IsTopTEControlVisible
                : terminal.DoubleTEControl.IsBottomTEControlVisible;
            if (!visible)
            {
                this.SetSplitScreen(terminal);
            }
        }

        /// <summary>
        /// Gives the whole height of the split screen to <paramref name="terminal"/>.
        /// </summary>
        public void ExpandTEcontrol(TEControl terminal)
        {
            DoubleTEControl dual = terminal == null ? null : terminal.DoubleTEControl;
            if (dual == null || dual.TopTeControlRow == null)
            {
                return;
            }

            bool top = terminal.TEControlType == TEControlTypes.Top;
            dual.TopTeControlRow.Height = new GridLength(top ? 1 : 0, GridUnitType.Star);
            dual.BottomTeControlRow.Height = new GridLength(top ? 0 : 1, GridUnitType.Star);
        }

        /// <summary>
        /// Hides <paramref name="terminal"/>: its sibling takes the whole split screen.
        /// </summary>
        public void CollapseTEControl(TEControl terminal)
        {
            if (terminal == null || terminal.DoubleTEControl == null)
            {
                return;
            }

            this.ExpandTEcontrol(terminal.TEControlType == TEControlTypes.Top ? terminal.DoubleTEControl.BottomTEControl : terminal.DoubleTEControl.TopTEControl);
        }

        public void SetFocusCurrentTEControl()
        {
            this.SetFocusToCurrentTEControl();
        }

        public ReadOnlyCollection<SmartpointUserControl> GetSmartpointUserControlsByConnection(Connection connection)
        {
            return this.SmartTerminalWindows
                .Select(w => w.SmartpointUserControl)
                .Where(u => u != null && u.Connection == connection)
                .ToList().AsReadOnly();
        }

        /// <summary>
        /// Gives a tab with a new split screen to <paramref name="tabControl"/>.
        /// </summary>
        public CloseableTabItem CreateTabItemWithDoubleTE(TETabControl tabControl)
        {
            var tabItem = new CloseableTabItem(tabControl);
            tabItem.Header = CoreHelper.Instance.SOM;
            tabControl.Items.Add(tabItem);
            this.RaiseOnCloseableTabItemCreated(tabControl.SmartpointUserControl, tabItem);
            return tabItem;
        }

        /// <summary>
        /// The text shown for the connection of <paramref name="terminal"/>.
        /// </summary>
        public string GetCurrentConnectionLabel(TEControl terminal)
        {
            return terminal == null || terminal.Connection == null ? string.Empty : terminal.Connection.ConnectionType.Description;
        }

        public string GetPrimaryCrypticLanguage(TEControl terminal)
        {
            return terminal == null || terminal.SmartpointUserControl == null ? null : terminal.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage;
        }

        public string GetPrimaryCrypticLanguage(ISmartTerminalWindow window)
        {
            return window == null || window.SmartpointUserControl == null ? null : window.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage;
        }

        public string GetSecondaryCrypticLanguage(TEControl terminal)
        {
            return terminal == null || terminal.SmartpointUserControl == null ? null : terminal.SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage;
        }

        public string GetSecondaryCrypticLanguage(ISmartTerminalWindow window)
        {
            return window == null || window.SmartpointUserControl == null ? null : window.SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage;
        }

        /// <summary>
        /// Stores the host code <paramref name="language"/> (1G, 1V, ...) as it is as the primary
        /// cryptic language of <paramref name="terminalWindow"/>.
        /// </summary>
        public bool SetPrimaryCrypticLanguage(ISmartTerminalWindow terminalWindow, string language)
        {
            if (terminalWindow == null || terminalWindow.SmartpointUserControl == null)
            {
                return false;
            }

            terminalWindow.SmartpointUserControl.TEConfiguration.PrimaryCrypticLanguage = language;
            return true;
        }

        /// <summary>
        /// Stores the host code <paramref name="language"/> as it is as the secondary cryptic
        /// language of <paramref name="terminalWindow"/>; an empty code clears it.
        /// </summary>
        public bool SetSecondaryCrypticLanguage(ISmartTerminalWindow terminalWindow, string language)
        {
            if (terminalWindow == null || terminalWindow.SmartpointUserControl == null)
            {
                return false;
            }

            terminalWindow.SmartpointUserControl.TEConfiguration.SecondaryCrypticLanguage = language;
            return true;
        }

        public KeyboardMapping GetKeyboardMapping(TEControl terminal)
        {
            return terminal == null || terminal.SmartpointUserControl == null ? null : terminal.SmartpointUserControl.TEConfiguration.KeyboardMapping;
        }

        public KeyboardMapping GetKeyboardMapping(ISmartTerminalWindow window)
        {
            return window == null || window.SmartpointUserControl == null ? null : window.SmartpointUserControl.TEConfiguration.KeyboardMapping;
        }

        /// <summary>
        /// Sets <paramref name="mapping"/> (null: none) as the keyboard mapping of the terminals
        /// of <paramref name="window"/>.
        /// </summary>
        public bool SetKeyboardMapping(ISmartTerminalWindow window, KeyboardMapping mapping)
        {
            return window != null && this.SetKeyboardMapping(window.SmartpointUserControl, mapping);
        }

        /// <summary>
        /// Gets whether <paramref name="terminal"/> is in switchable access (another host).
        /// </summary>
        public bool IsInSwitchableAccess(TEControl terminal)
        {
            return terminal != null && terminal.SmartpointUserControl != null && terminal.SmartpointUserControl.TEConfiguration.IsInSwitchableMode;
        }

        /// <summary>
        /// Hides the panel of <paramref name="panel"/> of a terminal window.
        /// </summary>
        public void HidePanel(SmartpointUserControl userControl, Panels panel)
        {
            if (userControl == null)
            {
                return;
            }

            switch (panel)
            {
                case Panels.Left:
                    userControl.LeftPanel.Visibility = Visibility.Collapsed;
                    break;
                case Panels.Top:
                    userControl.TopPanel.Visibility = Visibility.Collapsed;
                    break;
                case Panels.Right:
                    userControl.RightPanel.Visibility = Visibility.Collapsed;
                    break;
                case Panels.Bottom:
                    userControl.BottomPanel.Visibility = Visibility.Collapsed;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("panel");
            }

            if (!this.IsThereAnyPanelOpened(userControl))
            {
                userControl.IsPanelVisible = Visibility.Visible;
            }

            userControl.OnPropertyChanged("LeftPanel");
            userControl.OnPropertyChanged("TopPanel");
            userControl.OnPropertyChanged("BottomPanel");
            this.RaisePanelClosedEvent(userControl, panel);
        }

        /// <summary>
        /// The Tools menu of a terminal window (its Smartpoint menu).
        /// </summary>
        public SmartMenuItem GetToolsMenu(SmartpointUserControl userControl)
        {
            return userControl == null || userControl.SmartTerminalMenu == null ? null : userControl.SmartTerminalMenu.ToolsMenuItem;
        }

        /// <summary>
        /// The Tools menu of a terminal window in grid view.
        /// </summary>
        public SmartMenuItem GetToolsGridViewMenu(SmartpointUserControl userControl)
        {
            return userControl == null || !userControl.IsInGridView || userControl.gridTerminalControl.TopMenuControl == null ? null : userControl.gridTerminalControl.TopMenuControl.ToolsMenuItem;
        }

        #endregion

        #region Screens

        public SmartRichTextBox GetTerminalRTB(TEControl terminal)
        {
            return terminal == null ? null : terminal.TerminalRTB;
        }

        public FlowDocument GetTerminalContent(TEControl terminal)
        {
            return terminal == null || terminal.TerminalRTB == null ? null : terminal.TerminalRTB.Document;
        }

        /// <summary>
        /// The text of a screen.
        /// </summary>
        public string GetTextFromTerminal(FlowDocument document)
        {
            return document == null ? string.Empty : new TextRange(document.ContentStart, document.ContentEnd).Text;
        }

        /// <summary>
        /// The lines of the screen of <paramref name="terminal"/>.
        /// </summary>
        public ReadOnlyCollection<string> GetLinesFromTerminal(TEControl terminal)
        {
            string text = this.GetTextFromTerminal(this.GetTerminalContent(terminal));
            return text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None).ToList().AsReadOnly();
        }

        /// <summary>
        /// How many text lines fit in the screen of <paramref name="terminal"/>.
        /// </summary>
        public double GetLinesAvailableInTE(TEControl terminal)
        {
            if (terminal == null || terminal.TerminalRTB == null)
            {
                return 0;
            }

            double lineHeight = terminal.TerminalRTB.FontSize * terminal.TerminalRTB.FontFamily.LineSpacing;
            return lineHeight <= 0 ? 0 : Math.Floor(terminal.TerminalRTB.ViewportHeight / lineHeight);
        }

        /// <summary>
        /// The width a screen needs for its widest paragraph.
        /// </summary>
        public double GetFlowDocumentWidth(FlowDocument document)
        {
            double width = 0;
            foreach (Paragraph paragraph in document.Blocks.OfType<Paragraph>())
            {
                string text = new TextRange(paragraph.ContentStart, paragraph.ContentEnd).Text;
                var formatted = new FormattedText(text, System.Globalization.CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                    new Typeface(document.FontFamily, document.FontStyle, document.FontWeight, document.FontStretch), document.FontSize, Brushes.Black);
                width = Math.Max(width, formatted.WidthIncludingTrailingWhitespace);
            }

            return width + document.PagePadding.Left + document.PagePadding.Right;
        }

        public ReadOnlyCollection<Hyperlink> GetHyperLinksInFlowDocument(FlowDocument document)
        {
            return GetInlines(document).OfType<Hyperlink>().ToList().AsReadOnly();
        }

        public ReadOnlyCollection<SmartRunHyperlinkBase> GetSmartRunHyperLinksInFlowDocument(FlowDocument document)
        {
            return GetInlines(document).OfType<SmartRunHyperlinkBase>().ToList().AsReadOnly();
        }

        private static IEnumerable<Inline> GetInlines(FlowDocument document)
        {
            if (document == null)
            {
                yield break;
            }

            var pending = new Stack<Inline>();
            foreach (Paragraph paragraph in document.Blocks.OfType<Paragraph>())
            {
                foreach (Inline inline in paragraph.Inlines.Reverse())
                {
                    pending.Push(inline);
                }

                while (pending.Count > 0)
                {
                    Inline inline = pending.Pop();
                    yield return inline;
                    var span = inline as Span;
                    if (span != null)
                    {
                        foreach (Inline child in span.Inlines.Reverse())
                        {
                            pending.Push(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the caret after the first start of message of the screen.
        /// </summary>
        public void GoToFirstSOM(TEControl terminal)
        {
            this.GoToSOM(terminal, false);
        }

        /// <summary>
        /// Puts the caret after the last start of message of the screen.
        /// </summary>
        public void GoToLastSOM(TEControl terminal)
        {
            this.GoToSOM(terminal, true);
        }

        private void GoToSOM(TEControl terminal, bool last)
        {
            if (terminal == null || terminal.TerminalRTB == null)
            {
                return;
            }

            FlowDocument document = terminal.TerminalRTB.Document;
            string som = CoreHelper.Instance.SOM;
            TextPointer found = null;
            for (TextPointer pointer = document.ContentStart; pointer != null; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
            {
                if (pointer.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                {
                    continue;
                }

                string text = pointer.GetTextInRun(LogicalDirection.Forward);
                int index = last ? text.LastIndexOf(som, StringComparison.Ordinal) : text.IndexOf(som, StringComparison.Ordinal);
                if (index >= 0)
                {
                    found = pointer.GetPositionAtOffset(index + som.Length);
                    if (!last)
                    {
                        break;
                    }
                }
            }

            terminal.TerminalRTB.CaretPosition = found ?? document.ContentEnd;
            terminal.TerminalRTB.Focus();
        }

        public Paragraph GetParagraphInCaret(RichTextBox screen)
        {
            return screen.CaretPosition.Paragraph;
        }

        public Run GetRunInCaret(RichTextBox screen)
        {
            return screen.CaretPosition.Parent as Run;
        }

        /// <summary>
        /// The screen line the caret is on.
        /// </summary>
        public TextRange GetTextRangeLineInCaret(TEControl terminal)
        {
            TextPointer caret = terminal.TerminalRTB.CaretPosition;
            TextPointer start = caret.GetLineStartPosition(0) ?? caret;
            TextPointer end = caret.GetLineStartPosition(1) ?? terminal.TerminalRTB.Document.ContentEnd;
            return new TextRange(start, end);
        }

        public string GetTextLineInCaret(TEControl terminal)
        {
            return this.GetTextRangeLineInCaret(terminal).Text.TrimEnd('\r', '\n');
        }

        #endregion
    }
}
