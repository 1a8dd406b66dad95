/*
 * Implements a terminal control that shows host output in a rich text box, reads what the user
 * typed between the last '>' before the caret and the caret, and passes it to the host.
 * Return-type keys go through HandleReturnKeyPress, which either queues QueueEntry items on the
 * connection for ExecuteEntry to run later, or sends at once through CoreHelper or the terminal
 * communication helper, depending on the UseManagedCommunications setting. While an entry is being
 * handled directly, a hidden type-ahead window catches keystrokes into bufferedEntries, and
 * FinalizeBuffer replays them one at a time afterwards. Command history lives in static fields
 * shared by every instance. Per-terminal key/value storage, password masking and a caret drawn on
 * a canvas are kept per instance. OnApplyTemplate must run before most members work, because it
 * finds the template parts, places the caret and binds the commands.
 */
namespace Fenvato.Smartpoint.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using Fenvato.DesktopHelper;
    using Fenvato.Logging;
    using Fenvato.Smartpoint.Common;
    using Fenvato.Smartpoint.Controls.Enumerators;
    using Fenvato.Smartpoint.Controls.Pnr.Views;
    using Fenvato.Smartpoint.Helpers;
    using Fenvato.Smartpoint.Helpers.AreaSwitcher;
    using Fenvato.Smartpoint.Helpers.Core;
    using Fenvato.Smartpoint.Helpers.PNR;
    using Fenvato.Smartpoint.Helpers.Session;
    using Fenvato.Smartpoint.Helpers.UI;
    using Fenvato.TravelData;
    using Fenvato.TravelData.Factory;
    using Fenvato.TravelData.Helpers;

    using AppResources = Fenvato.Smartpoint.Properties.Resources;
    using Settings = Fenvato.Smartpoint.Properties.Settings;
    using Tracing = Fenvato.Smartpoint.Helpers.Tracing;

    /// <summary>
    /// Terminal emulation control hosting a rich text box for host entries and responses.
    /// </summary>
    [TemplatePart(Name = "PART_TerminalRTB", Type = typeof(SmartRichTextBox))]
    [TemplatePart(Name = "PART_SmartDialogPanel", Type = typeof(SmartDialogPanel))]
    [ContentProperty("TerminalRTB")]
    [TemplatePart(Name = "PART_CaretCanvas", Type = typeof(Canvas))]
    public partial class TEControl : UserControl, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Length of the shared history array. AddToCommandHistory wraps its write index back to 0
        /// once the index reaches 199, so that method writes slots 0 to 198 only.
        /// </summary>
        private const int Maxhistory = 200;

        public static readonly DependencyProperty ParentSmartpointContainerProperty = DependencyProperty.Register(StringTable.Get(100478), typeof(CloseableTabItem), typeof(TEControl));

        /// <summary>
        /// The other terminal of the pair, null until set. Sending an entry on the direct path and
        /// pressing Ctrl+S both read it to hide its caret or reset its mode.
        /// </summary>
        public static readonly DependencyProperty SiblingProperty = DependencyProperty.Register(StringTable.Get(100529), typeof(TEControl), typeof(TEControl), new PropertyMetadata(null));

        /// <summary>
        /// Whether this terminal is the top or bottom one of the pair; Top unless set. ExecuteEntry
        /// uses it to decide which half of the split screen must be visible, and
        /// SendResultsToTerminalExecute picks the Top terminal of a tab.
        /// </summary>
        public static readonly DependencyProperty TEControlTypeProperty = DependencyProperty.Register(StringTable.Get(100544), typeof(TEControlTypes), typeof(DoubleTEControl), new PropertyMetadata(TEControlTypes.Top));

        public static readonly DependencyProperty ToolBarExpandCheckedProperty = DependencyProperty.Register(StringTable.Get(100571), typeof(bool), typeof(TEControl));

        /// <summary>
        /// Next write position in UsedCommands. It is also the count that RecallCommandFromHistory
        /// treats as filled. It is static, so every terminal writes into and recalls from the same
        /// history.
        /// </summary>
        internal static int NumberOfUsedCommands;

        /// <summary>
        /// Shared array of past entries, Maxhistory long. DeleteFromCommandHistory replaces it with
        /// a new array of the same length.
        /// </summary>
        internal static string[] UsedCommands = new string[Maxhistory];

        /// <summary>
        /// Recall cursor into UsedCommands. -1 means no recall is in progress, so the next Ctrl+Up
        /// starts from the newest entry and the next Ctrl+Down starts from slot 0.
        /// AddToCommandHistory puts it back to -1.
        /// </summary>
        internal static int UserCommandIndex = -1;

        /// <summary>
        /// True while the direct path sends a split entry as several host commands. While it is
        /// set, DisableTerminalBuffer keeps the type-ahead window open, and ReadBufferEntries and
        /// ManageEntriesAddedInBuffer do nothing. It is static, so it holds for every terminal at
        /// once.
        /// </summary>
        private static bool areMultipleCommandsExecuting;

        /// <summary>
        /// Caret brushes for insert and normal mode, read from application resources in
        /// InitializeTEControl. They are static, so the last terminal to initialise sets them for
        /// all terminals.
        /// </summary>
        private static SolidColorBrush caretInsertModeColor;

        private static SolidColorBrush caretNormalModeColor;

        /// <summary>
        /// Set when the communication helper reports a successful connection; nothing in this class
        /// sets it back to false.
        /// </summary>
        internal bool IsConnected;

        /// <summary>
        /// Hidden window whose text box takes keystrokes while an entry is processed.
        /// EnableTerminalBuffer shows and focuses it. IsTerminalBufferEnabled treats any visibility
        /// other than Hidden as buffering, and the key handler then swallows terminal keys.
        /// </summary>
        public readonly TypeAheadHiddenWindow typeAheadWindow;

        /// <summary>
        /// Set once the blink animation has started, so ShowCaret starts the storyboard only once.
        /// It stays false when BlockCaret is set.
        /// </summary>
        private bool caretIsBlinking;

        /// <summary>
        /// Text caret position last used to place the drawn caret. The hyperlink context menu is
        /// also anchored here, falling back to the live caret when it is null.
        /// </summary>
        private TextPointer caretPosition;

        private ISmartTerminalWindow smartTerminalWindow;

        private double terminalControlTextHeigth;

        private double terminalControlTextWidth;

        /// <summary>
        /// Hyperlink the caret last entered that has StopWhenTabOnTerminal set. It is un-focused on
        /// the next selection change.
        /// </summary>
        private SmartRunHyperlink currentNavigableSmartHyperlink;

        /// <summary>
        /// True while typed characters are masked. EnablePasswordMode and DisablePasswordMode also
        /// attach and detach the masking handler; Ctrl+S and Ctrl+W clear only this flag.
        /// </summary>
        private bool passwordEntry;

        /// <summary>
        /// Half a blink. The opacity goes from 0 to 1 in 500 ms and then reverses, so one full
        /// blink takes one second.
        /// </summary>
        private readonly TimeSpan blinkingCaretDuration = new TimeSpan(0, 0, 0, 0, 500);

        /// <summary>
        /// Type-ahead entries in arrival order. Each FinalizeBuffer call types and removes only the
        /// first one.
        /// </summary>
        private readonly List<BufferedTerminalEntry> bufferedEntries = new List<BufferedTerminalEntry>();

        private readonly Storyboard caretStoryBoard = new Storyboard();

        /// <summary>
        /// Per-terminal key/value store for callers. Sign-off and log-off handling in
        /// FrameworkHandledEntries clears it.
        /// </summary>
        private readonly Dictionary<string, object> terminalStorage = new Dictionary<string, object>();

        /// <summary>
        /// Calls ShowCaret on every tick at the interval from settings. It is started in
        /// InitializeTEControl only when the blinking caret setting is on.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Settings.Default.BlinkingCaretTimer) };

        /// <summary>
        /// Makes the first keyboard focus move the caret to the end of the document; later focus
        /// changes leave the caret where it is.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// Items of the top toolbar. The constructor adds a collapsed warning button and an
        /// expander, which the typed lookups find again by type.
        /// </summary>
        private ObservableCollection<SmartTerminalToolbarButton> smartTerminalToolbar = new ObservableCollection<SmartTerminalToolbarButton>();

        /// <summary>
        /// Items of the bottom toolbar, holding at most the search expander. The show, hide,
        /// expand, collapse and remove methods find it by type.
        /// </summary>
        private ObservableCollection<TerminalSearchExpanderControl> terminalToolbarBottom = new ObservableCollection<TerminalSearchExpanderControl>();

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves TerminalRTB, Caret, DoubleTEControl and typeAheadWindow unset. Members that read
        /// them, including OnApplyTemplate, need the other constructor.
        /// </summary>
        public TEControl()
        {
        }

        /// <summary>
        /// Builds the text box as the control's content, the caret border, the hidden type-ahead
        /// window and the toolbar items. It then subscribes to the communication helper's
        /// connection and response events and to UIHelper's connection-changed event.
        /// </summary>
        public TEControl(DoubleTEControl doubleTEControl)
        {
            this.DataContext = this;
            this.TerminalRTB = new SmartRichTextBox { BorderThickness = new Thickness(0) };
            this.Content = this.TerminalRTB;
            // Must be set before GetCalculatedWidth runs below, because the width measurement
            // reads the font configuration through DoubleTEControl, its tab and the owning user
            // control.
            this.DoubleTEControl = doubleTEControl;
            // The tab the terminal is in, which the split-screen entries (return availability, second
            // sell) take both terminals from.
            this.ParentSmartpointContainer = doubleTEControl.CloseableTabItem;
            this.CommandBindings.Add(new CommandBinding(SmartpointCommands.NativeMode, (sender, e) => UIHelper.Instance.ToggleNativeMode(this.CloseableTabItem)));

            // A plain Border stands in for the caret. ShowCaret moves it over the character at the
            // text caret, and SetCaretSize later sizes it to the document font; the 10 by 20 size
            // is only a starting value.
            this.Caret = new Border();
            this.Caret.Visibility = Visibility.Hidden;
            this.Caret.Width = 10;
            this.Caret.Height = 20;
            this.Caret.Background = this.FindResource(StringTable.Get(99810)) as Brush;
            this.Caret.Opacity = 1;

            this.TerminalRTB.Opacity = 1;
            // Undo is turned off, so the host responses and the programmatic edits written into
            // the document cannot be undone from the keyboard.
            this.TerminalRTB.IsUndoEnabled = false;
            this.TerminalRTB.FontFamily = new FontFamily(StringTable.Get(100461));
            this.TerminalRTB.FontSize = 14;
            this.TerminalRTB.AcceptsReturn = true;
            this.TerminalRTB.AutoWordSelection = false;
            this.TerminalRTB.IsDocumentEnabled = true;
            // Sizes the box to MAXCOLUMNS 'W' characters in the configured font plus padding, so
            // one host row fits without wrapping.
            this.TerminalRTB.Width = this.GetCalculatedWidth();

            // Slot 0 of the shared history gets an empty string the first time any terminal is
            // constructed, and later terminals leave it as it is.
            if (UsedCommands[0] == null)
            {
                UsedCommands[0] = string.Empty;
            }

            // Identifies this instance in ToString and in the load log message.
            // InitializeTEControl assigns a new one again.
            this.Guid = Guid.NewGuid();
            this.DataContext = this;

            // The buffer box's key and text handlers turn typing into bufferedEntries. The window
            // starts hidden, so buffering is off until EnableTerminalBuffer runs.
            this.typeAheadWindow = new TypeAheadHiddenWindow();
            this.typeAheadWindow.BufferTextBox.PreviewKeyDown += this.BufferTextBoxPreviewKeyDown;
            this.typeAheadWindow.BufferTextBox.PreviewTextInput += this.BufferTextBoxPreviewTextInput;
            this.typeAheadWindow.Hide();

            // Response events come from this helper. The response handler draws lines in the
            // terminal named in the event arguments, but updates caret, spinner and status on the
            // terminal whose handler runs.
            this.TerminalCommunication = CoreHelper.Instance.TerminalCommunication;
            this.TerminalCommunication.OnTerminalConnectionError += this.TerminalCommunicationTerminalConnectionError;
            this.TerminalCommunication.OnTerminalConnectionSuccessful += this.TerminalCommunicationTerminalConnectionSuccessful;
            this.TerminalCommunication.OnTerminalResponse += this.TerminalCommunicationTerminalResponse;

            this.TerminalToolbar.Add(new TerminalWarningButton { Visibility = Visibility.Collapsed });
            this.TerminalToolbar.Add(new TerminalExpanderControl { ParentTEControl = this });

            // When the connection changes, the password mode is set again from the screen text, so
            // masking follows whatever the new screen shows.
            UIHelper.Instance.OnTerminalConnectionChanged += this.OnTerminalConnectionChanged;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Enums

        /// <summary>
        /// Which Return variant was pressed. Alternated comes from Ctrl+Return and opens the entry
        /// in a new tab. Shifted comes from Shift+Return and takes the whole caret line, or repeats
        /// LastEntry when nothing was typed.
        /// </summary>
        internal enum Enter
        {
            Normal = 0,
            Alternated = 1,
            Shifted = 2,
        }

        #endregion

        #region Properties

        public bool IsPasswordEntry
        {
            get
            {
                return this.passwordEntry;
            }
        }

        /// <summary>
        /// Read from the owning DoubleTEControl, which must be set.
        /// </summary>
        public bool IsSplitScreenEnabled
        {
            get
            {
                return this.DoubleTEControl.IsSplitScreenEnabled;
            }
        }

        /// <summary>
        /// Looked up through UIHelper on each read. Two-part split entries send their first part to
        /// this terminal and their second to BottomTEControl.
        /// </summary>
        public TEControl TopTEControl
        {
            get
            {
                return UIHelper.Instance.GetTopTEControl(this, false);
            }
        }

        public TEControl BottomTEControl
        {
            get
            {
                return UIHelper.Instance.GetBottomTEControl(this, false);
            }
        }

        public Border Caret { get; set; }

        /// <summary>
        /// Null when the control was built without a DoubleTEControl. Members such as IsNativeMode
        /// and SendResultsToTerminalExecute dereference it without checking.
        /// </summary>
        public CloseableTabItem CloseableTabItem
        {
            get
            {
                if (this.DoubleTEControl != null)
                {
                    return this.DoubleTEControl.CloseableTabItem;
                }

                return null;
            }
        }

        public TerminalMode TerminalMode { get; set; }

        /// <summary>
        /// Stored on the owning user control, so terminals under the same user control read and
        /// write one Connection. Reading it needs the DoubleTEControl, its tab and the tab control
        /// to be set.
        /// </summary>
        public virtual Connection Connection
        {
            get
            {
                return this.SmartpointUserControl.Connection;
            }

            set
            {
                this.SmartpointUserControl.Connection = value;
            }
        }

        /// <summary>
        /// Builds a new read-only list of the available connection type descriptions on every read.
        /// </summary>
        public ReadOnlyCollection<string> ConnectionSelectorList
        {
            get
            {
                return CoreHelper.Instance.TerminalCommunication.AvailableConnectionTypes.Select(p => p.Description).ToList().AsReadOnly();
            }
        }

        [Obsolete("Obsolete property using property Gds")]
        public string CurrentGds
        {
            get
            {
                return this.Connection.ConnectionType.Gds.ToCode();
            }
        }

        public DoubleTEControl DoubleTEControl { get; internal set; }

        /// <summary>
        /// Used to choose host-specific behaviour, such as the fixed-width line padding in
        /// FormatEntry and the Right Ctrl line break in the key handler.
        /// </summary>
        public Gds Gds
        {
            get
            {
                return this.Connection.ConnectionType.Gds;
            }
        }

        public Guid Guid { get; internal set; }

        public bool IsApolloSpecialCharactersModeEnabled
        {
            get
            {
                return this.SmartpointUserControl.IsApolloSpecialCharactersModeEnabled;
            }
        }

        /// <summary>
        /// Set by StoreLastEntry. Shift+Return with nothing typed sends this value again.
        /// </summary>
        public string LastEntry { get; internal set; }

        /// <summary>
        /// StoreLastEntry sets both this and LastResponseReceived to the same instant; the response
        /// handler later moves LastResponseReceived forward.
        /// </summary>
        public DateTime LastEntrySent { get; internal set; }

        public TimeSpan LastPluginResponseTime { get; internal set; }

        public DateTime LastResponseReceived { get; internal set; }

        public bool IsNativeMode
        {
            get
            {
                return this.CloseableTabItem.IsNativeMode;
            }
        }

        public TEControl Sibling
        {
            get
            {
                return (TEControl)this.GetValue(SiblingProperty);
            }

            set
            {
                this.SetValue(SiblingProperty, value);
            }
        }

        public virtual ISmartTerminalWindow SmartTerminalWindow
        {
            get
            {
                // Resolved lazily (once the terminal is in its window) and cached.
                if (this.smartTerminalWindow == null)
                {
                    this.smartTerminalWindow = UIHelper.Instance.GetParentWindow(this) as ISmartTerminalWindow;
                }

                return this.smartTerminalWindow;
            }

            internal set
            {
                this.smartTerminalWindow = value;
            }
        }

        /// <summary>
        /// Walks DoubleTEControl, its tab and its tab control on every read; any missing link
        /// throws, so it is only usable once the control is placed in a tab.
        /// </summary>
        public virtual SmartpointUserControl SmartpointUserControl
        {
            get
            {
                return this.DoubleTEControl.CloseableTabItem.TETabControl.SmartpointUserControl;
            }
        }

        /// <summary>
        /// The setter raises PropertyChanged under a name taken from the string table, not under
        /// nameof this property.
        /// </summary>
        public double TEControlTextHeight
        {
            get
            {
                return this.terminalControlTextHeigth;
            }

            internal set
            {
                this.terminalControlTextHeigth = value;
                this.OnPropertyChanged(StringTable.Get(98697));
            }
        }

        public double TEControlTextWidth
        {
            get
            {
                return this.terminalControlTextWidth;
            }

            internal set
            {
                this.terminalControlTextWidth = value;
                this.OnPropertyChanged(StringTable.Get(98736));
            }
        }

        public TEControlTypes TEControlType
        {
            get
            {
                return (TEControlTypes)this.GetValue(TEControlTypeProperty);
            }

            set
            {
                this.SetValue(TEControlTypeProperty, value);
            }
        }

        /// <summary>
        /// First top-toolbar item that is a TerminalExpanderControl, or null when it has been
        /// removed.
        /// </summary>
        public TerminalExpanderControl TerminalExpanderControl
        {
            get
            {
                return this.GetFirstButtonFromTerminalToolbar<TerminalExpanderControl>() as TerminalExpanderControl;
            }
        }

        public virtual SmartRichTextBox TerminalRTB { get; internal set; }

        /// <summary>
        /// Null whenever the search expander has been removed, which happens on every Return and
        /// ClearScreen.
        /// </summary>
        public TerminalSearchExpanderControl TerminalSearchExpanderControl
        {
            get
            {
                return this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            }
        }

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged; adding or removing items relies
        /// on the collection's own change events.
        /// </summary>
        public ObservableCollection<SmartTerminalToolbarButton> TerminalToolbar
        {
            get
            {
                return this.smartTerminalToolbar;
            }

            set
            {
                this.smartTerminalToolbar = value;
                this.OnPropertyChanged(StringTable.Get(98773));
            }
        }

        public ObservableCollection<TerminalSearchExpanderControl> TerminalToolbarBottom
        {
            get
            {
                return this.terminalToolbarBottom;
            }

            set
            {
                this.terminalToolbarBottom = value;
                this.OnPropertyChanged(StringTable.Get(98804));
            }
        }

        public TerminalWarningButton TerminalWarningButton
        {
            get
            {
                return this.GetFirstButtonFromTerminalToolbar<TerminalWarningButton>() as TerminalWarningButton;
            }
        }

        public bool ToolBarExpandChecked
        {
            get
            {
                return (bool)this.GetValue(ToolBarExpandCheckedProperty);
            }

            set
            {
                this.SetValue(ToolBarExpandCheckedProperty, value);
            }
        }

        /// <summary>
        /// Set by ExecuteEntry. It stays true after an entry when more queued entries follow, and
        /// while it is true the response handler first reads any new typing through
        /// GetNewEntryBeforeExecutingQueueEntry.
        /// </summary>
        public bool ExecutingEntry { get; set; }

        /// <summary>
        /// Setting this flag alone does not attach or detach the masking input handler;
        /// EnablePasswordMode and DisablePasswordMode do both.
        /// </summary>
        public bool PasswordEntry
        {
            get
            {
                return this.passwordEntry;
            }

            set
            {
                this.passwordEntry = value;
            }
        }

        internal Canvas CaretCanvas { get; set; }

        internal SmartDialogPanel SmartDialogPanel { get; set; }

        internal string SourceUIForCrytpicEntry { get; set; }

        private TerminalCommunicationHelper TerminalCommunication { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the entry at the shared write index, resets the recall cursor and advances the
        /// index. For example, when the index stands at 199 it first wraps to 0, the entry lands in
        /// slot 0 and the count becomes 1, so recall afterwards only cycles through that one slot.
        /// When addToReplayList is set, the entry is also passed to a plug-in command, but only
        /// when a general-storage key for that plug-in exists and the replay-sent flag is not true.
        /// </summary>
        public void AddToCommandHistory(string command, bool addToReplayList)
        {
            if (NumberOfUsedCommands == Maxhistory - 1)
            {
                NumberOfUsedCommands = 0;
            }

            UsedCommands[NumberOfUsedCommands] = command;
            UserCommandIndex = -1;
            NumberOfUsedCommands++;

            if (addToReplayList && this.IsReplayEntriesPluginPresent() && !this.IsReplayEntrySent())
            {
                var parameters = new Dictionary<string, object>();
                parameters.Add(StringTable.Get(66855), command);
                CoreHelper.Instance.InvokePluginCommand(StringTable.Get(98847), parameters, null);
            }
        }

        /// <summary>
        /// Removes the first slot equal to the command, moves later slots up by one and appends an
        /// empty string, so the array keeps its length. Null or empty commands are never removed,
        /// because a null or empty match leads to an early return.
        /// </summary>
        public void DeleteFromCommandHistory(string commandToRemove)
        {
            if (!UsedCommands.Any())
            {
                return;
            }

            string foundCommand = UsedCommands.FirstOrDefault(command => command == commandToRemove);
            if (string.IsNullOrEmpty(foundCommand))
            {
                return;
            }

            List<string> commands = UsedCommands.ToList();
            int index = commands.IndexOf(foundCommand);
            if (index < 0)
            {
                return;
            }

            commands.RemoveAt(index);
            commands.Add(string.Empty);
            UsedCommands = commands.ToArray();
            // The count drops only when the removed command sat within the current count.
            if (index < NumberOfUsedCommands)
            {
                NumberOfUsedCommands--;
            }
        }

        /// <summary>
        /// Focus first, so the caret moved to the end below belongs to the focused text box.
        /// </summary>
        public void ClearScreen()
        {
            this.TerminalRTB.Focus();
            this.TerminalRTB.Document.Blocks.Clear();
            this.RemoveSearchToolbar();
            // After clearing, the document holds only the SOM text, and the caret is put after it
            // so typing starts there.
            this.TerminalRTB.AppendText(CoreHelper.Instance.SOM);
            this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.DocumentEnd;
        }

        public void CollapseButtonBar()
        {
            TerminalSearchExpanderControl searchControl = this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            if (searchControl != null)
            {
                searchControl.IsExpanded = false;
            }
        }

        public void CollapseDialogPanel()
        {
            if (this.SmartDialogPanel != null)
            {
                this.SmartDialogPanel.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// While a split entry is still sending its parts, the window stays open. The split branch
        /// clears the flag and calls FinalizeBuffer itself afterwards.
        /// </summary>
        public void DisableTerminalBuffer()
        {
            if (!areMultipleCommandsExecuting)
            {
                this.typeAheadWindow.Hide();
            }
        }

        public void ExpandButtonBar()
        {
            TerminalSearchExpanderControl searchControl = this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            if (searchControl != null)
            {
                searchControl.IsExpanded = true;
            }
        }

        public void ExpandDialogPanel()
        {
            if (this.SmartDialogPanel != null)
            {
                this.SmartDialogPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Copies the control's font to the text box and recomputes the shared width. The
        /// parameterless ApplyFormatAccordingToTextSize then applies the configured font and size,
        /// when set, over the values just copied. The caret canvas is sized to the text box, all
        /// terminals are given equal widths and the caret is resized. Both sending paths call this
        /// after an entry.
        /// </summary>
        public void FormatTEControl()
        {
            this.TerminalRTB.FontFamily = this.FontFamily;
            this.TerminalRTB.FontSize = this.FontSize;
            this.TerminalRTB.FontWeight = this.FontWeight;
            this.ApplyFormatAccordingToTextSize();

            // Resolves and caches the parent terminal window.
            ISmartpointWindow parentWindow = this.SmartTerminalWindow;

            if (this.CaretCanvas != null)
            {
                this.CaretCanvas.Width = this.TerminalRTB.Width;
                this.CaretCanvas.Height = this.TerminalRTB.Height;
            }

            UIHelper.Instance.EqualWidthsTecontrols(this);
            this.SetCaretSize();
        }

        /// <summary>
        /// Finds the first text run whose whole text equals the search string; text inside a longer
        /// run is not matched. When no run matches, the walk ends at the document end and the caret
        /// goes there. The parent element is brought into view on the dispatcher, and DoEvents lets
        /// the scroll happen before returning.
        /// </summary>
        public void SearchTextAndSetCarretPosition(string textToSearch)
        {
            TextPointer position = this.GetPositionFromText(this.TerminalRTB.Document, textToSearch);
            if (position == null)
            {
                return;
            }

            this.TerminalRTB.CaretPosition = position;
            Application.Current.Dispatcher.Invoke(
                DispatcherPriority.Normal,
                new ThreadStart(() =>
                {
                    var element = position.Parent as FrameworkContentElement;
                    if (element != null)
                    {
                        element.BringIntoView();
                    }
                }));
            CoreHelper.Instance.DoEvents();
        }

        /// <summary>
        /// Returns a copy of the keys, so later changes to the storage do not alter the returned
        /// list.
        /// </summary>
        public ReadOnlyCollection<string> GetAllKeysFromTerminalStorage()
        {
            try
            {
                return this.terminalStorage.Keys.ToList().AsReadOnly();
            }
            catch (Exception ex)
            {
                string message = string.Format(StringTable.Get(98882));
                Tracing.LogError(ex, message);
                throw new CoreHelperException(message);
            }
        }

        public ReadOnlyCollection<object> GetAllValuesFromTerminalStorage()
        {
            return this.terminalStorage.Values.ToList().AsReadOnly();
        }

        public UIElement GetBlinkingCursor()
        {
            return this.Caret;
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException, which is logged and rethrown as
        /// CoreHelperException. Callers that cannot be sure a key exists should check
        /// KeyExistsInTerminalStorage first.
        /// </summary>
        public object GetObjectFromTerminalStorage(string key)
        {
            try
            {
                return this.terminalStorage[key];
            }
            catch (Exception ex)
            {
                string message = string.Format(StringTable.Get(98977), key);
                Tracing.LogError(ex, message);
                throw new CoreHelperException(message);
            }
        }

        public void HideButtonBar()
        {
            TerminalSearchExpanderControl searchControl = this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            if (searchControl != null)
            {
                searchControl.Visibility = Visibility.Collapsed;
            }
        }

        public bool KeyExistsInTerminalStorage(string key)
        {
            return this.terminalStorage.ContainsKey(key);
        }

        /// <summary>
        /// Compares against every stored value, so the time grows with the number of entries.
        /// </summary>
        public bool ObjectExistsInTerminalStorage(object value)
        {
            return this.terminalStorage.ContainsValue(value);
        }

        /// <summary>
        /// Hooks the key and selection handlers and finds the dialog panel and the caret canvas in
        /// the template by names from the string table. It puts the caret on the canvas, sizes the
        /// terminal from the configured font and then runs InitializeTEControl, which needs the
        /// caret already placed and the parts found.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.PreviewKeyDown += this.UserControl_KeyDown;
            this.TerminalRTB.PreviewKeyDown += this.TerminalRtbPreviewKeyDown;
            this.TerminalRTB.SelectionChanged += this.TerminalRTB_SelectionChanged;
            this.SmartDialogPanel = this.Template.FindName(StringTable.Get(99050), this) as SmartDialogPanel;
            this.CaretCanvas = this.Template.FindName(StringTable.Get(99093), this) as Canvas;

            Canvas caretCanvas = this.CaretCanvas;
            if (caretCanvas != null)
            {
                caretCanvas.Children.Add(this.Caret);
            }

            this.ApplyFormatAccordingToTextSize();
            this.InitializeTEControl();
        }

        /// <summary>
        /// Prints the document of whichever terminal UIHelper marks as current, not necessarily
        /// this one, and gives that terminal focus back afterwards.
        /// </summary>
        public void PrintContent()
        {
            if (UIHelper.Instance.CurrentTEControl == null)
            {
                UIHelper.Instance.ShowMessageBox(AppResources.DEFAULT_TECONTROL_MISSING, MessageBoxImage.Asterisk);
            }
            else
            {
                UIHelper.Instance.PrintFlowDocument(UIHelper.Instance.CurrentTEControl.TerminalRTB.Document);
                UIHelper.Instance.CurrentTEControl.TerminalRTB.Focus();
            }
        }

        public void RemoveSearchToolbar()
        {
            this.RemoveControlFromTerminalToolbar<TerminalSearchExpanderControl>();
        }

        /// <summary>
        /// A missing key throws inside the try, so it is logged twice, once as verbose and once as
        /// an error. The caller receives the outer CoreHelperException with the second message.
        /// </summary>
        public void RemoveTerminalStorageFor(string key)
        {
            try
            {
                if (!this.terminalStorage.ContainsKey(key))
                {
                    string notFoundMessage = string.Format(StringTable.Get(99126));
                    Tracing.LogVerbose(notFoundMessage);
                    throw new CoreHelperException(notFoundMessage);
                }

                this.terminalStorage.Remove(key);
            }
            catch (Exception ex)
            {
                string message = string.Format(StringTable.Get(99237));
                Tracing.LogError(ex, message);
                throw new CoreHelperException(message);
            }
        }

        /// <summary>
        /// Fills MAXLINES paragraphs of MAXCOLUMNS 'W' characters. InitializeTEControl uses this in
        /// design mode, so the layout is sized against a full screen.
        /// </summary>
        public void SetTESTContentInTEControl()
        {
            this.TerminalRTB.Document.Blocks.Clear();
            for (int line = 1; line <= CoreHelper.Instance.MAXLINES; line++)
            {
                this.TerminalRTB.Document.Blocks.Add(new Paragraph(new Run(new string('W', CoreHelper.Instance.MAXCOLUMNS))));
            }
        }

        public void ShowButtonBar()
        {
            TerminalSearchExpanderControl searchControl = this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            if (searchControl != null)
            {
                searchControl.Visibility = Visibility.Visible;
            }
        }

        public SignOffResult ShowSignOffWindow(string signoff)
        {
            return this.ShowSignOffWindow(signoff, null);
        }

        public SignOffResult ShowSignOffWindow(string sof, Connection connection)
        {
            return this.ShowSignOffWindow(sof, connection, null);
        }

        /// <summary>
        /// Shows the sign-off dialog when CoreHelper reports that no one has processed the sign-on
        /// window and the text is not null. Otherwise it returns SignOffSucceeded without a dialog,
        /// which includes a null text. The text is upper-cased; when it starts with the
        /// string-table prefix, its first four characters are dropped before the dialog gets it. If
        /// the window content is not a SignOffControl, the result stays OperationWasCanceled.
        /// </summary>
        public SignOffResult ShowSignOffWindow(string sof, Connection connection, ISmartpointWindow parentWindow)
        {
            SignOffResult result = SignOffResult.OperationWasCanceled;

            if (!CoreHelper.Instance.HasAnyoneProcessedSignOnWindow() && sof != null)
            {
                sof = sof.ToUpper();
                ISignOffWindow signOffWindow = UIHelper.Instance.CreateNewSignOffWindow(connection, parentWindow);

                if (sof.StartsWith(StringTable.Get(94917)))
                {
                    int index = sof.IndexOf(StringTable.Get(94917), StringComparison.Ordinal);
                    if (index >= 0)
                    {
                        sof = sof.Substring(index + 4);
                    }
                }

                var signOffControl = signOffWindow.Content as SignOffControl;
                if (signOffControl != null)
                {
                    signOffControl.SignOff = sof;
                    // Clearing before the modal dialog leaves an empty screen behind it, and the
                    // caret is put at the document end once the dialog closes.
                    this.ClearScreen();
                    signOffWindow.ShowDialog();
                    this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.DocumentEnd;
                    return signOffControl.Result;
                }
            }
            else
            {
                result = SignOffResult.SignOffSucceeded;
            }

            return result;
        }

        public SignOnResult ShowSignOnWindow(string son)
        {
            return this.ShowSignOnWindow(son, null);
        }

        public SignOnResult ShowSignOnWindow(string son, Connection connection)
        {
            return this.ShowSignOnWindow(son, connection, null);
        }

        public SignOnResult ShowSignOnWindow(string son, Connection connection, ISmartpointWindow parentWindow)
        {
            return this.ShowSignOnWindow(son, connection, parentWindow, this);
        }

        /// <summary>
        /// If the target's window already owns a window tagged as a sign-on window, that window
        /// gets focus and OperationWasCanceled is returned, so one window never owns two sign-on
        /// dialogs. With the login window turned off in settings, the PCC display is cleared and
        /// two fixed lines are written to the terminal instead of a dialog.
        /// </summary>
        public SignOnResult ShowSignOnWindow(string son, Connection connection, ISmartpointWindow parentWindow, TEControl targetTerminal)
        {
            SignOnResult result = SignOnResult.OperationWasCanceled;

            foreach (Window ownedWindow in targetTerminal.SmartTerminalWindow.OwnedWindows)
            {
                if (ownedWindow.Tag != null && ownedWindow.Tag.Equals(StringTable.Get(99324)))
                {
                    ownedWindow.Focus();
                    return result;
                }
            }

            SignOnResult processedResult;
            if (!CoreHelper.Instance.HasAnyoneProcessedSignOnWindow(out processedResult) && son != null)
            {
                if (!Settings.Default.DisplayLoginWindow)
                {
                    CoreHelper.Instance.ClearDisplayCurrentPCC(connection);
                    var lines = new List<string>();
                    lines.Add(StringTable.Get(99331));
                    lines.Add(StringTable.Get(7345));
                    UIHelper.Instance.ShowHostResponseLinesInTEControl(lines.AsReadOnly(), targetTerminal);
                    return result;
                }

                targetTerminal.Focus();
                son = son.ToUpper();
                ISmartpointWindow signOnWindow = UIHelper.Instance.CreateNewSignOnWindow(connection, parentWindow, targetTerminal);
                // The tag written here is what the owned-window check above and TEControlGotFocus
                // look for.
                signOnWindow.Tag = StringTable.Get(99324);

                if (son.StartsWith(StringTable.Get(95268)))
                {
                    int index = son.IndexOf(StringTable.Get(95268), StringComparison.InvariantCulture);
                    if (index >= 0)
                    {
                        // As with sign-off, the text is upper-cased and four characters are
                        // dropped when it starts with the string-table prefix, so the dialog gets
                        // only what follows.
                        son = son.Substring(index + 4);
                    }
                }

                var signOnControl = signOnWindow.Content as SignOnControl;
                if (signOnControl != null)
                {
                    if (Settings.Default.AutoDisplayEmulationWindow)
                    {
                        CoreHelper.Instance.ClearDisplayCurrentPCC(connection);
                    }

                    signOnControl.SignOn = son;
                    targetTerminal.ClearScreen();
                    CoreHelper.Instance.DoEvents();
                    signOnWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    signOnWindow.ShowDialog();
                    targetTerminal.TerminalRTB.CaretPosition = targetTerminal.TerminalRTB.CaretPosition.DocumentEnd;
                    return signOnControl.Result;
                }
            }
            else
            {
                // A plug-in that showed its own sign-on window hands back how it ended.
                result = processedResult == SignOnResult.None ? SignOnResult.SignOnSucceeded : processedResult;
            }

            return result;
        }

        /// <summary>
        /// Uses this terminal as the target.
        /// </summary>
        public void StoreLastEntry(string entry)
        {
            this.StoreLastEntry(entry, this);
        }

        /// <summary>
        /// Sets the sent and received times to the same moment, so the gap between them reads zero
        /// until the response handler updates LastResponseReceived. It also updates CoreHelper's
        /// static last-command fields and clears IdleTriggered.
        /// </summary>
        public void StoreLastEntry(string entry, TEControl targetTerminal)
        {
            targetTerminal.LastEntrySent = DateTime.Now;
            targetTerminal.LastResponseReceived = DateTime.Now;
            targetTerminal.LastEntry = entry;
            CoreHelper.LastTerminalCommand = entry;
            CoreHelper.LastTerminalCommandTime = DateTime.Now;
            CoreHelper.IdleTriggered = false;
        }

        /// <summary>
        /// An existing key is replaced, not rejected. It returns false only when the dictionary
        /// throws, for example on a null key, and that failure is logged with the same message used
        /// by GetAllKeysFromTerminalStorage.
        /// </summary>
        public bool StoreValueInTerminalStorage(string key, object value)
        {
            try
            {
                if (this.terminalStorage.ContainsKey(key))
                {
                    this.terminalStorage.Remove(key);
                    this.terminalStorage.Add(key, value);
                }
                else
                {
                    this.terminalStorage.Add(key, value);
                }
            }
            catch (Exception ex)
            {
                string message = string.Format(StringTable.Get(98882));
                Tracing.LogError(ex, message);
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return string.Format(StringTable.Get(99346), this.Name, this.Guid);
        }

        /// <summary>
        /// Attaches the mapping handler to this control's PreviewTextInput when a keyboard mapping
        /// exists for this terminal, and detaches it otherwise.
        /// </summary>
        public void UpdateKeyboardMappingDetection()
        {
            if (UIHelper.Instance.GetKeyboardMapping(this) != null)
            {
                this.PreviewTextInput += this.TerminalRtbPreviewTextInput;
            }
            else
            {
                this.PreviewTextInput -= this.TerminalRtbPreviewTextInput;
            }
        }

        /// <summary>
        /// Reads the typed entry the way plain Return does. In password mode the entry is sent as a
        /// password at once and null is returned, so the caller never receives the secret.
        /// </summary>
        public string GetNewEntryBeforeExecutingQueueEntry()
        {
            int startPosition = -1;
            string entry = this.GetEntry(Enter.Normal, string.Empty, ref startPosition);
            if (this.PasswordEntry && entry != null)
            {
                this.ManagePasswordEntry(entry, this);
                entry = null;
            }

            return entry;
        }

        /// <summary>
        /// With appendTextAfterCaret, the text is raised as typed input on the element that has
        /// keyboard focus, so it lands at that element's caret and passes through its preview
        /// handlers. Otherwise it is appended at the document end.
        /// </summary>
        public void AppendText(string text, bool appendTextAfterCaret)
        {
            if (appendTextAfterCaret)
            {
                var args = new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, Keyboard.FocusedElement, text));
                args.RoutedEvent = UIElement.TextInputEvent;
                InputManager.Current.ProcessInput(args);
            }
            else
            {
                this.TerminalRTB.AppendText(text);
            }
        }

        /// <summary>
        /// Turns password mode off first, then either opens the sign-on window for this terminal or
        /// clears the screen and writes the not-signed-in message, depending on the login window
        /// setting.
        /// </summary>
        public void HandleDesktopUserNotSignedOnException()
        {
            this.DisablePasswordMode(this);
            if (Settings.Default.DisplayLoginWindow)
            {
                this.ShowSignOnWindow(string.Empty, this.Connection, this.SmartTerminalWindow);
            }
            else
            {
                UIHelper.Instance.ClearContent(this, false);
                UIHelper.Instance.AddMessageInTerminal(AppResources.ERROR_NOT_SIGNED_IN, this, true);
            }
        }

        /// <summary>
        /// Runs one queued entry. It opens the split screen when this half is hidden and records
        /// history unless the entry starts with the marker string. SpecialEntries and the framework
        /// handlers may consume it; otherwise it is sent, with the pre-send, response and plug-in
        /// events raised in that order. The two early returns leave ExecutingEntry true and skip
        /// FormatTEControl.
        /// </summary>
        public void ExecuteEntry(QueueEntry queueEntry, bool lastEntry)
        {
            this.ExecutingEntry = true;
            string entry = queueEntry.Entry;

            // For example, a Bottom terminal whose DoubleTEControl reports the bottom half as not
            // visible needs the split screen first, so the response has somewhere to be seen.
            bool needsSplitScreen = (this.TEControlType == TEControlTypes.Top && !this.DoubleTEControl.IsTopTEControlVisible)
                || (this.TEControlType == TEControlTypes.Bottom && !this.DoubleTEControl.IsBottomTEControlVisible);
            if (needsSplitScreen)
            {
                UIHelper.Instance.SetSplitScreen(this);
            }

            // Entries that start with this marker are kept out of history. The same marker string
            // is what CheckPasswordEntryText looks for on the screen.
            if (!entry.StartsWith(StringTable.Get(99429)))
            {
                this.AddToCommandHistory(entry, true);
            }

            if (SpecialEntries.Process(entry, this))
            {
                return;
            }

            // Stored before the framework check, so sign-on, area and emulation entries also
            // become LastEntry even though they are not sent.
            this.StoreLastEntry(entry);
            if (this.FrameworkHandledEntries(entry, this))
            {
                return;
            }

            Tracing.LogVerbose(StringTable.Get(99691) + DateTime.Now.ToLongTimeString());
            CoreHelper.Instance.RaiseOnPreSend(this);
            // The mode is reset before sending; the response processing is left to set it from the
            // new screen.
            this.TerminalMode = TerminalMode.Unknown;
            this.TerminalCommunication.SendEntry(entry, this);
            CoreHelper.Instance.RaiseOnReceiveResponseInTE(this);
            CoreHelper.Instance.RaisePluginsExecuted(this);

            // After sending, an entry with this prefix (compared case-insensitively) makes the
            // connection's host user settings refresh from the entry text.
            if (entry.StartsWith(StringTable.Get(99582), StringComparison.InvariantCultureIgnoreCase))
            {
                this.Connection.HostUserSettings.RefreshHmct(entry);
            }

            this.FormatTEControl();
            // False after the last entry of a queue. True keeps the response handler reading new
            // typing before it draws the next response.
            this.ExecutingEntry = !lastEntry;
        }

        /// <summary>
        /// Copies another terminal's width into the shared common width and applies it to this
        /// control, its text box and the dialog panel. With null, it reapplies the current common
        /// width. Unlike the parameterless overload it neither measures nor touches the caret
        /// canvas.
        /// </summary>
        public void ApplyFormatAccordingToTextSize(TEControl teControl)
        {
            if (teControl != null)
            {
                this.SmartpointUserControl.CommonWidthForTEcontrols = teControl.Width;
            }

            this.TEControlTextWidth = this.SmartpointUserControl.CommonWidthForTEcontrols;
            this.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;

            if (this.TerminalRTB != null)
            {
                this.TerminalRTB.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;
                this.TerminalRTB.MinWidth = this.SmartpointUserControl.CommonWidthForTEcontrols;
            }

            if (this.SmartDialogPanel != null && this.TerminalRTB != null)
            {
                this.SmartDialogPanel.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;
            }
        }

        /// <summary>
        /// Keyboard focus moves to the buffer box, so keystrokes during processing go there rather
        /// than into the terminal document.
        /// </summary>
        public void EnableTerminalBuffer()
        {
            this.typeAheadWindow.Show();
            this.typeAheadWindow.BufferTextBox.Focus();
        }

        /// <summary>
        /// The measured width of MAXCOLUMNS 'W' glyphs plus 37. For example, 80 columns of 8-unit
        /// glyphs give 640 + 37 = 677 device-independent units.
        /// </summary>
        public double GetCalculatedWidth()
        {
            FormattedText formattedText = this.GetFormattedText();
            double width = formattedText.Width;
            width += 37;
            return width;
        }

        /// <summary>
        /// Masks each character in order, as if typed one at a time in password mode.
        /// </summary>
        public void InsertHiddenText(string newText)
        {
            foreach (char character in newText)
            {
                this.InsertHiddenChar(character.ToString());
            }
        }

        public void ResetContexttualToolbar()
        {
            if (this.SmartTerminalWindow != null && this.SmartTerminalWindow.ContextualToolbar != null)
            {
                this.SmartTerminalWindow.ContextualToolbar.Clear();
            }
        }

        /// <summary>
        /// The order matters. Leftover text in the buffer box becomes an entry first, then the
        /// window is hidden, and only then is the first buffered entry typed into the terminal. If
        /// that entry ended with Return it is sent at once; on the direct path that send ends in
        /// FinalizeBuffer again, which replays the next entry.
        /// </summary>
        public void FinalizeBuffer()
        {
            this.ReadBufferEntries();
            this.DisableTerminalBuffer();
            this.ManageEntriesAddedInBuffer();
        }

        #endregion

        #region Internal Methods

        internal void HandleReturnKeyPress(Enter typeOfEnter, string command)
        {
            this.HandleReturnKeyPress(typeOfEnter, true, command, this);
        }

        internal void HandleReturnKeyPress(Enter typeOfEnter, string command, TEControl targetTerminal)
        {
            this.HandleReturnKeyPress(typeOfEnter, true, command, targetTerminal);
        }

        internal void HandleReturnKeyPress(Enter typeOfEnter, bool addToCommandHistory, string command)
        {
            this.HandleReturnKeyPress(typeOfEnter, addToCommandHistory, command, this);
        }

        /// <summary>
        /// Picks the queued path or the direct path by the UseManagedCommunications setting.
        /// addToCommandHistory is only used by the direct path; queued entries are recorded later
        /// in ExecuteEntry.
        /// </summary>
        internal void HandleReturnKeyPress(Enter typeOfEnter, bool addToCommandHistory, string command, TEControl targetTerminal)
        {
            if (Settings.Default.UseManagedCommunications)
            {
                this.ProcessEntryStandAlone(typeOfEnter, command, targetTerminal);
            }
            else
            {
                this.ProcessEntryInElsavanDesktop(typeOfEnter, addToCommandHistory, command, targetTerminal);
            }
        }

        internal void PrintExecute(object sender, ExecutedRoutedEventArgs e)
        {
            this.PrintContent();
        }

        /// <summary>
        /// Number 0 sends to this terminal as a plain Return. Otherwise, in grid view the number
        /// picks the terminal at that position among all terminals, and in tab view it picks that
        /// tab's top terminal. When no terminal matches, the user may agree to send to this
        /// terminal instead. The text typed here is what gets sent, since the entry is read from
        /// this terminal.
        /// </summary>
        internal void SendResultsToTerminalExecute(int terminalNumber)
        {
            if (terminalNumber == 0)
            {
                this.HandleReturnKeyPress(Enter.Normal, string.Empty);
                return;
            }

            TEControl terminal = null;
            if (this.SmartpointUserControl.IsInGridView)
            {
                List<TEControl> terminals = UIHelper.Instance.GetAllTEControls().ToList();
                // Grid view goes up to four terminals at most, so numbers 5 to 9 always reach the
                // prompt there.
                if (terminals.Count >= terminalNumber && terminalNumber <= 4)
                {
                    terminal = terminals[terminalNumber - 1];
                }
            }
            else
            {
                ItemCollection tabItems = this.CloseableTabItem.TETabControl.Items;
                if (tabItems.Count >= terminalNumber)
                {
                    terminal = ((CloseableTabItem)tabItems[terminalNumber - 1]).TEControls.FirstOrDefault(x => x.TEControlType == TEControlTypes.Top);
                }
            }

            if (terminal == null)
            {
                if (UIHelper.Instance.ShowMessageBox(AppResources.SENDING_RESULTS_TO_TERMINAL_NOT_AVAILABLE_MESSAGE, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    terminal = this;
                }
            }

            if (terminal == null)
            {
                return;
            }

            // In tab view, when the target is on another tab, that tab is selected and the target
            // focused before sending. Focus is set again at idle priority, after the switch has
            // been laid out.
            if (!this.SmartpointUserControl.IsInGridView && this.CloseableTabItem.TETabControl.SelectedIndex + 1 != terminalNumber)
            {
                this.CloseableTabItem.TETabControl.SelectedIndex = terminalNumber - 1;
                UIHelper.Instance.SetFocusToTEControl(terminal);
                UIHelper.Instance.CurrentTEControl = terminal;
                this.HandleReturnKeyPress(Enter.Normal, string.Empty, terminal);
                Application.Current.Dispatcher.Invoke(
                    DispatcherPriority.ApplicationIdle,
                    new ThreadStart(() => UIHelper.Instance.SetFocusToTEControl(terminal)));
            }
            else
            {
                // The empty message written to this terminal gives it a fresh line after the entry
                // has left.
                this.HandleReturnKeyPress(Enter.Normal, string.Empty, terminal);
                UIHelper.Instance.AddMessageInTerminal(string.Empty, this, true);
                // After layout, focus goes back to this terminal, unless the target now waits for
                // a password, in which case the target gets focus so the password is typed there.
                Application.Current.Dispatcher.Invoke(
                    DispatcherPriority.ApplicationIdle,
                    new ThreadStart(() =>
                    {
                        UIHelper.Instance.EnsureTEControlIsVisible(terminal);
                        UIHelper.Instance.SetFocusToTEControl(terminal.PasswordEntry ? terminal : this);
                        UIHelper.Instance.CurrentTEControl = terminal.PasswordEntry ? terminal : this;
                    }));
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Forces a layout pass and sizes the caret from the document font on every render, so font
        /// changes show up in the caret size.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            this.UpdateLayout();
            this.SetCaretSize();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Queued path. It reads the entry, sends passwords at once, opens a new tab for
        /// Ctrl+Return when possible, then splits on the split-screen separator and puts QueueEntry
        /// items on the target connection's queue. Nothing is sent here; ExecuteEntry runs the
        /// items later.
        /// </summary>
        private void ProcessEntryStandAlone(Enter typeOfEnter, string command, TEControl targetTerminal)
        {
            int startPosition = -1;
            string entry = this.GetEntry(typeOfEnter, command, ref startPosition);

            // Null always stops here. An empty entry goes on only for the current terminal, so a
            // plain Return there still reaches the host.
            if (entry == null || (string.IsNullOrEmpty(entry) && !targetTerminal.Equals(UIHelper.Instance.CurrentTEControl)))
            {
                return;
            }

            if (this.PasswordEntry)
            {
                this.ManagePasswordEntry(entry, targetTerminal);
                return;
            }

            if (typeOfEnter == Enter.Alternated)
            {
                // Ctrl+Return opens a new tab only while the tab count is below MaxTabs, and then
                // sends the entry to that tab's top terminal. At the limit the entry goes to the
                // original target, whereas the direct path drops it.
                var tabControl = UIHelper.Instance.CurrentTEControl.DoubleTEControl.CloseableTabItem.TETabControl;
                if (tabControl.Items.Count < Settings.Default.MaxTabs)
                {
                    CloseableTabItem newTabItem = UIHelper.Instance.CreateTabItemWithDoubleTE(tabControl);
                    // For example, a 15-character entry gives a tag of characters 0 to 10 followed
                    // by the string-table suffix, while a 10-character entry is used whole.
                    newTabItem.Tag = entry.Length > 10 ? entry.Substring(0, 11) + StringTable.Get(63132) : entry;
                    tabControl.SelectedIndex = tabControl.Items.Count - 1;
                    tabControl.SizingMethod(true, false, false, 0);
                    tabControl.UpdateLayout();
                    newTabItem.Dispatcher.Invoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action(() => UIHelper.Instance.SetFocusToTopTEControl(newTabItem.DoubleTEControl, false)));

                    // At the limit the new-tab button is collapsed, so no further tabs can be
                    // requested from the tab control.
                    if (tabControl.Items.Count == Settings.Default.MaxTabs)
                    {
                        tabControl.CanTabIsVisible = Visibility.Collapsed;
                    }

                    newTabItem.Focus();
                    newTabItem.ToolTip = new ToolTip { Content = entry };
                    ExtensionMethods.Refresh(newTabItem);
                    CoreHelper.Instance.DoEvents();
                    targetTerminal = newTabItem.DoubleTEControl.TopTEControl;
                    UIHelper.Instance.RenameAllTabItemsInTEControl(targetTerminal.DoubleTEControl.CloseableTabItem.TETabControl);
                }
            }

            // The entry is split only when the separator is neither its first nor its last
            // character. For a three-character entry with the separator in the middle, the index
            // is 1, and 1 > 0 and 2 < 3 both hold, so it splits; with the separator first or last
            // it is queued whole.
            int separatorIndex = entry.IndexOf(CoreHelper.Instance.SplitScreenSeparator);
            if (separatorIndex + 1 < entry.Length && separatorIndex > 0)
            {
                // An entry ending in ';' gives every part the string-table ending, so each part
                // keeps the same ending.
                string ending = entry.Last() == ';' ? StringTable.Get(7540) : string.Empty;
                IEnumerable<string> entries = entry.Split(new[] { CoreHelper.Instance.SplitScreenSeparator }).Where(p => !string.IsNullOrEmpty(p));

                // Exactly two non-empty parts go to the top and the bottom terminal. Any other
                // count sends each part, in order, to the target terminal.
                if (entries.Count() == 2)
                {
                    targetTerminal.Connection.CommandEntriesQueue.Enqueue(new QueueEntry { Entry = this.GetFormatEntry(entries.First(), -1) + ending, TerminalControl = targetTerminal.TopTEControl, TypeOfEnter = typeOfEnter });
                    targetTerminal.Connection.CommandEntriesQueue.Enqueue(new QueueEntry { Entry = this.GetFormatEntry(entries.Last(), -1) + ending, TerminalControl = targetTerminal.BottomTEControl, TypeOfEnter = typeOfEnter });
                }
                else
                {
                    foreach (string splitEntry in entries)
                    {
                        if (!string.IsNullOrEmpty(splitEntry))
                        {
                            targetTerminal.Connection.CommandEntriesQueue.Enqueue(new QueueEntry { Entry = this.GetFormatEntry(splitEntry, -1) + ending, TerminalControl = targetTerminal, TypeOfEnter = typeOfEnter });
                        }
                    }
                }
            }
            else
            {
                // Unsplit entries keep startPosition, so multi-line Apollo/Elsavan input is padded
                // relative to the prompt.
                string formattedEntry = this.GetFormatEntry(entry, startPosition);
                targetTerminal.Connection.CommandEntriesQueue.Enqueue(new QueueEntry { Entry = formattedEntry, TerminalControl = targetTerminal, TypeOfEnter = typeOfEnter });
            }
        }

        /// <summary>
        /// Direct path. The type-ahead buffer is shown first, so typing during the host round trip
        /// is kept. The entry is then sent as split parts through CoreHelper, handed to
        /// SpecialEntries or the framework handlers, or sent through the communication helper.
        /// After sending or handling those cases, FinalizeBuffer replays buffered typing, and the
        /// finally hides the buffer window.
        /// </summary>
        private void ProcessEntryInElsavanDesktop(Enter typeOfEnter, bool addToCommandHistory, string command, TEControl targetTerminal)
        {
            UIHelper.Instance.HideWarningIcon(this);
            this.ResetContexttualToolbar();
            this.TerminalRTB.Document.LineHeight = 0.01;
            this.EnableTerminalBuffer();
            this.SmartTerminalWindow.ShowStatusText(AppResources.READY);
            this.SmartTerminalWindow.HideSpinner();

            int startPosition = -1;
            string entry = this.GetEntry(typeOfEnter, command, ref startPosition);

            // Same acceptance rule as the queued path; the buffer is hidden here because it was
            // shown above.
            if (entry == null || (string.IsNullOrEmpty(entry) && !targetTerminal.Equals(UIHelper.Instance.CurrentTEControl)))
            {
                this.DisableTerminalBuffer();
                return;
            }

            // Password entries go to the host at once. ManagePasswordEntry hides the buffer
            // itself, and the entry is neither recorded nor formatted.
            if (this.PasswordEntry)
            {
                this.ManagePasswordEntry(entry, targetTerminal);
                return;
            }

            int separatorIndex = entry.IndexOf(CoreHelper.Instance.SplitScreenSeparator);
            if (separatorIndex + 1 < entry.Length && separatorIndex > 0)
            {
                // Set so that each SendHostCommand leaves the buffer open until all parts are out.
                areMultipleCommandsExecuting = true;
                string ending = entry.Last() == ';' ? StringTable.Get(7540) : string.Empty;
                IEnumerable<string> entries = entry.Split(new[] { CoreHelper.Instance.SplitScreenSeparator }).Where(p => !string.IsNullOrEmpty(p));

                if (entries.Count() == 2)
                {
                    // Each half goes to its own terminal of the pair. The split screen is then
                    // shown, and each half replays its own buffer once the flag is cleared.
                    CoreHelper.Instance.SendHostCommand(entries.First() + ending, targetTerminal.TopTEControl, true);
                    CoreHelper.Instance.SendHostCommand(entries.Last() + ending, targetTerminal.BottomTEControl, true);
                    UIHelper.Instance.SetSplitScreen(targetTerminal);
                    areMultipleCommandsExecuting = false;
                    targetTerminal.TopTEControl.FinalizeBuffer();
                    targetTerminal.BottomTEControl.FinalizeBuffer();
                }
                else
                {
                    foreach (string splitEntry in entries)
                    {
                        if (!string.IsNullOrEmpty(splitEntry))
                        {
                            // The last argument is true only when the entry was typed, not passed
                            // in as command.
                            CoreHelper.Instance.SendHostCommand(splitEntry + ending, targetTerminal, string.IsNullOrEmpty(command));
                        }
                    }
                }

                // Cleared again for the many-part case; the two-part branch cleared it already.
                areMultipleCommandsExecuting = false;
                this.FinalizeBuffer();
                return;
            }

            if (addToCommandHistory && !entry.StartsWith(StringTable.Get(99429)))
            {
                this.AddToCommandHistory(entry, true);
            }

            targetTerminal.TerminalRTB.Cursor = Cursors.Arrow;

            // A trailing tab-stop character is dropped unless the entry matches the string-table
            // pattern, compared case-insensitively.
            if (entry.EndsWith(CoreHelper.Instance.TabStopCharacter) && !Regex.IsMatch(entry, StringTable.Get(99448), RegexOptions.IgnoreCase))
            {
                entry = entry.Substring(0, entry.Length - 1);
            }

            string formattedEntry = this.FormatEntry(entry, startPosition);
            // SpecialEntries sees the formatted entry. When it consumes it, the text typed after
            // the active SOM is cleared from the screen.
            if (SpecialEntries.Process(formattedEntry, this))
            {
                UIHelper.Instance.ClearTextAfterActiveSOM(this);
                this.FinalizeBuffer();
                return;
            }

            // LastEntry keeps the unformatted text, so Shift+Return repeats it as typed.
            this.StoreLastEntry(entry, targetTerminal);

            // Alternated entries are skipped here because the new tab is named from its tag
            // further down.
            if (typeOfEnter == Enter.Normal || typeOfEnter == Enter.Shifted)
            {
                UIHelper.Instance.SetTerminalTabItemText(targetTerminal, formattedEntry);
            }

            // The search bar is collapsed and then shown, and the drawn caret hidden, while the
            // response is awaited; the caret is shown again after sending.
            if (typeOfEnter != Enter.Alternated)
            {
                targetTerminal.CollapseButtonBar();
                targetTerminal.ShowButtonBar();
                targetTerminal.Caret.Visibility = Visibility.Hidden;
            }

            if (this.FrameworkHandledEntries(formattedEntry, targetTerminal))
            {
                this.FinalizeBuffer();
                return;
            }

            Tracing.LogVerbose(StringTable.Get(99507) + DateTime.Now.ToLongTimeString());
            try
            {
                if (typeOfEnter == Enter.Alternated)
                {
                    var tabControl = UIHelper.Instance.CurrentTEControl.DoubleTEControl.CloseableTabItem.TETabControl;
                    // At MaxTabs the entry is dropped. The finally still hides the buffer, and the
                    // code after it is skipped.
                    if (tabControl.Items.Count >= Settings.Default.MaxTabs)
                    {
                        return;
                    }

                    CloseableTabItem newTabItem = UIHelper.Instance.CreateTabItemWithDoubleTE(tabControl);
                    newTabItem.Tag = formattedEntry.Length > 10 ? formattedEntry.Substring(0, 11) + StringTable.Get(63132) : formattedEntry;
                    tabControl.SelectedIndex = tabControl.Items.Count - 1;
                    tabControl.SizingMethod(true, false, false, 0);
                    tabControl.UpdateLayout();
                    newTabItem.Dispatcher.Invoke(
                        DispatcherPriority.ApplicationIdle,
                        new Action(() => UIHelper.Instance.SetFocusToTopTEControl(newTabItem.DoubleTEControl, false)));

                    if (tabControl.Items.Count == Settings.Default.MaxTabs)
                    {
                        tabControl.CanTabIsVisible = Visibility.Collapsed;
                    }

                    newTabItem.Focus();
                    newTabItem.ToolTip = new ToolTip { Content = formattedEntry };
                    ExtensionMethods.Refresh(newTabItem);
                    targetTerminal = newTabItem.DoubleTEControl.TopTEControl;
                    UIHelper.Instance.RenameAllTabItemsInTEControl(targetTerminal.DoubleTEControl.CloseableTabItem.TETabControl);
                }

                // DoEvents lets the processing indicator paint before the blocking send.
                targetTerminal.SmartTerminalWindow.ShowProcessing();
                CoreHelper.Instance.DoEvents();
                CoreHelper.Instance.RaiseOnPreSend(targetTerminal);
                targetTerminal.TerminalMode = TerminalMode.Unknown;

                if (!string.IsNullOrEmpty(formattedEntry))
                {
                    formattedEntry = formattedEntry.Trim();
                }

                // Sent through the target's own communication helper. The response is drawn by
                // TerminalCommunicationTerminalResponse, and the events after the send are raised
                // in the same order as in ExecuteEntry.
                targetTerminal.TerminalCommunication.SendEntry(formattedEntry, targetTerminal);
                CoreHelper.Instance.RaiseOnReceiveResponseInTE(targetTerminal);
                CoreHelper.Instance.RaisePluginsExecuted(targetTerminal);
                this.FinalizeBuffer();

                if (formattedEntry.StartsWith(StringTable.Get(99582), StringComparison.InvariantCultureIgnoreCase))
                {
                    targetTerminal.Connection.HostUserSettings.RefreshHmct(formattedEntry);
                }
            }
            finally
            {
                this.DisableTerminalBuffer();
            }

            // Only one terminal of the pair shows the drawn caret: this one shows it and its
            // sibling hides it.
            if (Settings.Default.ShowBlinkingCaret)
            {
                this.Caret.Visibility = Visibility.Visible;
                this.Sibling.Caret.Visibility = Visibility.Hidden;
            }

            this.FormatTEControl();
            UIHelper.Instance.EqualWidthsTecontrols(targetTerminal);
            Tracing.LogVerbose(StringTable.Get(99591) + DateTime.Now.ToLongTimeString());
        }

        /// <summary>
        /// A non-empty command is returned as it is. In password mode the unmasked password comes
        /// from the tagged runs. Otherwise the text after the last '&gt;' between the document
        /// start and the caret is returned, and startPosition is set to that '&gt;' index. For
        /// example, "ABC", a line break and "&gt;XY" with the caret at the end give startPosition 5
        /// and entry "XY". With no '&gt;', startPosition stays -1 and the whole text is the entry.
        /// </summary>
        private string GetEntry(Enter typeOfEnter, string command, ref int startPosition)
        {
            string entry = command;
            if (!string.IsNullOrEmpty(command))
            {
                return entry;
            }

            if (this.PasswordEntry)
            {
                return this.GetHiddenPassword();
            }

            var textBeforeCaret = new TextRange(this.TerminalRTB.Document.ContentStart, this.TerminalRTB.CaretPosition);
            entry = textBeforeCaret.Text;
            if (entry != null)
            {
                startPosition = entry.LastIndexOf('>');
                entry = entry.Substring(startPosition + 1);
            }

            // Shift+Return with nothing typed repeats LastEntry, or sends empty when there is
            // none. With text, it adds the rest of the caret's line up to the next newline.
            if (typeOfEnter == Enter.Shifted)
            {
                if (string.IsNullOrEmpty(entry))
                {
                    entry = this.LastEntry ?? string.Empty;
                }
                else
                {
                    var textAfterCaret = new TextRange(this.TerminalRTB.CaretPosition, this.TerminalRTB.Document.ContentEnd);
                    string remainingText = textAfterCaret.Text;
                    int lineEnd = remainingText.IndexOf(Environment.NewLine, StringComparison.InvariantCulture);
                    entry += remainingText.Substring(0, lineEnd);
                }
            }

            return entry;
        }

        /// <summary>
        /// Queued-path formatting: a trailing tab-stop character is dropped unless the string-table
        /// pattern matches, the lines are joined through FormatEntry and the result is trimmed at
        /// both ends.
        /// </summary>
        private string GetFormatEntry(string entry, int startPosition)
        {
            if (entry.EndsWith(CoreHelper.Instance.TabStopCharacter) && !Regex.IsMatch(entry, StringTable.Get(99670), RegexOptions.IgnoreCase))
            {
                entry = entry.Substring(0, entry.Length - 1);
            }

            return this.FormatEntry(entry, startPosition).Trim();
        }

        /// <summary>
        /// Measures the configured font and stores the result as the width shared by the terminals
        /// of the user control. It then applies that width to this control, its text box, caret
        /// canvas and dialog panel.
        /// </summary>
        private void ApplyFormatAccordingToTextSize()
        {
            this.SmartpointUserControl.CommonWidthForTEcontrols = this.GetCalculatedWidth();
            this.TEControlTextWidth = this.SmartpointUserControl.CommonWidthForTEcontrols;
            this.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;

            if (this.TerminalRTB != null)
            {
                this.TerminalRTB.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;
                this.TerminalRTB.MinWidth = this.SmartpointUserControl.CommonWidthForTEcontrols;
            }

            if (this.CaretCanvas != null && this.TerminalRTB != null)
            {
                this.CaretCanvas.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;
                this.CaretCanvas.Height = this.TerminalRTB.Height;
            }

            if (this.SmartDialogPanel != null && this.TerminalRTB != null)
            {
                this.SmartDialogPanel.Width = this.SmartpointUserControl.CommonWidthForTEcontrols;
            }
        }

        /// <summary>
        /// While buffering, characters that have a keyboard mapping are stored already converted,
        /// one entry each, marked not to be sent, and the box is emptied. Unmapped characters are
        /// left in the box, to be picked up by Return or ReadBufferEntries.
        /// </summary>
        private void BufferTextBoxPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string mappedText = this.GetMappedChar(e.Text);
            if (string.IsNullOrEmpty(mappedText))
            {
                return;
            }

            e.Handled = true;
            this.bufferedEntries.Add(new BufferedTerminalEntry { Text = mappedText, TransmitAfterInsertion = false });
            this.typeAheadWindow.BufferTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Compares the input with every conversion key, ignoring case; if several keys match, the
        /// last one wins. It returns empty when there is no mapping or no match, and callers treat
        /// that as "not mapped".
        /// </summary>
        private string GetMappedChar(string input)
        {
            string mappedText = string.Empty;
            KeyboardMapping keyboardMapping = UIHelper.Instance.GetKeyboardMapping(this);
            if (keyboardMapping == null)
            {
                return string.Empty;
            }

            foreach (KeyValuePair<string, string> conversion in keyboardMapping.CharacterConversions)
            {
                if (input.Equals(conversion.Key, StringComparison.OrdinalIgnoreCase))
                {
                    mappedText = conversion.Value;
                }
            }

            return mappedText;
        }

        /// <summary>
        /// Return in the buffer box stores the trimmed text as an entry to be sent after it is
        /// typed; empty text adds nothing. The box is cleared in both cases, and other keys go to
        /// the box.
        /// </summary>
        private void BufferTextBoxPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }

            e.Handled = true;
            string bufferedText = this.typeAheadWindow.BufferTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(bufferedText))
            {
                this.bufferedEntries.Add(new BufferedTerminalEntry { Text = bufferedText, TransmitAfterInsertion = true });
            }

            this.typeAheadWindow.BufferTextBox.Text = string.Empty;
        }

        /// <summary>
        /// Enabled when a visible run-based more-results link exists. If none does, any
        /// hyperlink-based more-results link enables it, with no visibility check.
        /// </summary>
        private void CanMoreLink(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            FlowDocument document = this.TerminalRTB.Document;

            ReadOnlyCollection<SmartRunHyperlinkBase> smartLinks = UIHelper.Instance.GetSmartRunHyperLinksInFlowDocument(document);
            if (smartLinks != null)
            {
                e.CanExecute = smartLinks.Any(x => x is SmartRunMoreResultsLink && x.Visible);
            }

            if (!e.CanExecute)
            {
                ReadOnlyCollection<Hyperlink> links = UIHelper.Instance.GetHyperLinksInFlowDocument(document);
                if (links != null)
                {
                    e.CanExecute = links.Any(x => x is SmartMoreResultsLink);
                }
            }
        }

        /// <summary>
        /// Same two-step test as CanMoreLink, for back links.
        /// </summary>
        private void CanMoveBackLink(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            FlowDocument document = this.TerminalRTB.Document;

            ReadOnlyCollection<SmartRunHyperlinkBase> smartLinks = UIHelper.Instance.GetSmartRunHyperLinksInFlowDocument(document);
            if (smartLinks != null)
            {
                e.CanExecute = smartLinks.Any(x => x is SmartRunBackLink && x.Visible);
            }

            if (!e.CanExecute)
            {
                ReadOnlyCollection<Hyperlink> links = UIHelper.Instance.GetHyperLinksInFlowDocument(document);
                if (links != null)
                {
                    e.CanExecute = links.Any(x => x is SmartBackLink);
                }
            }
        }

        private void CanPrint(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ContentHistoryBackExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CommandHistory commandHistory = CoreHelper.Instance.GetPreviousCommandInHistory(this);
            this.ContentHistoryExecute(commandHistory);
        }

        private void ContentHistoryForwardExecute(object sender, ExecutedRoutedEventArgs e)
        {
            CommandHistory commandHistory = CoreHelper.Instance.GetNextCommandInHistory(this);
            this.ContentHistoryExecute(commandHistory);
        }

        /// <summary>
        /// Puts the stored FlowDocument object itself back into the text box, then restores the
        /// terminal mode, scroll offset and caret. A null history item or content leaves the screen
        /// unchanged.
        /// </summary>
        private void ContentHistoryExecute(CommandHistory commandHistory)
        {
            if (commandHistory == null)
            {
                return;
            }

            FlowDocument content = commandHistory.Content;
            if (content == null)
            {
                return;
            }

            this.TerminalRTB.Document = content;
            this.TerminalMode = commandHistory.TerminalMode;
            this.TerminalRTB.ScrollToVerticalOffset(commandHistory.ScrollPosition);
            this.TerminalRTB.CaretPosition = commandHistory.CaretPosition;
            this.TerminalRTB.Focus();
            UIHelper.Instance.SetCapsLock(this.TerminalRTB);
            CoreHelper.Instance.RaiseOnCommandHistoryHasChanged(this);
        }

        /// <summary>
        /// Joins multi-line input. For Apollo/Elsavan every line is padded to 64 columns so the
        /// host sees fixed-width rows; other hosts get the lines concatenated.
        /// </summary>
        private string FormatEntry(string entry, int startPosition)
        {
            string formattedEntry = string.Empty;
            // The line separator is a string-table value. A single line is returned unchanged
            // except for TrimStart, so startPosition only matters for multi-line input.
            string[] lines = entry.Split(new[] { StringTable.Get(61509) }, StringSplitOptions.None);

            if (lines.Length > 1)
            {
                for (int index = 0; index < lines.Length; index++)
                {
                    if (this.Gds == Gds.Apollo || this.Gds == Gds.Elsavan)
                    {
                        // Example for these hosts: lines "AB" and "CD" with startPosition 2 give "
                        // AB" padded to 63 and "CD" padded to 64, 127 characters, before TrimStart
                        // removes the two leading spaces. Lines already at or over the width are
                        // added whole, not cut.
                        int lineLength = 64;
                        if (index == 0 && startPosition > -1)
                        {
                            lineLength = 63;
                            lines[index] = new string(' ', startPosition) + lines[index];
                        }

                        if (lines[index].Length < lineLength)
                        {
                            formattedEntry += lines[index].PadRight(lineLength, ' ');
                        }
                        else
                        {
                            formattedEntry += lines[index];
                        }
                    }
                    else
                    {
                        formattedEntry += lines[index];
                    }
                }
            }
            else
            {
                formattedEntry = entry;
            }

            return formattedEntry.TrimStart();
        }

        /// <summary>
        /// Returns true when the entry was consumed here and must not be sent on. That covers a
        /// work-area info entry, sign-on and sign-off entries (through dialogs when the login
        /// window is on, as direct host commands otherwise), a log-off entry, a work-area change
        /// and an emulation command. When the area-change or emulation raise call returns true, the
        /// default processing is skipped, but true is still returned.
        /// </summary>
        private bool FrameworkHandledEntries(string format, TEControl targetTerminal)
        {
            if (format.Equals(StringTable.Get(99792), StringComparison.OrdinalIgnoreCase))
            {
                SessionHelper.Instance.ProcessWorkAreaInfoEntry(format, targetTerminal);
                return true;
            }

            if (Settings.Default.DisplayLoginWindow)
            {
                if (format.StartsWith(StringTable.Get(95268), StringComparison.InvariantCultureIgnoreCase))
                {
                    // The dialog is owned by the target's window while this terminal's Connection
                    // is used. A successful sign-on refreshes host user settings and the booking
                    // file.
                    SignOnResult signOnResult = this.ShowSignOnWindow(format, this.Connection, targetTerminal.SmartTerminalWindow, targetTerminal);
                    if (signOnResult == SignOnResult.SignOnSucceeded)
                    {
                        CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(this.Connection);
                    }

                    return true;
                }

                if (format.StartsWith(StringTable.Get(94917), StringComparison.InvariantCultureIgnoreCase))
                {
                    // A successful sign-off also raises the signed-off event and clears the
                    // target's storage.
                    SignOffResult signOffResult = this.ShowSignOffWindow(format);
                    if (signOffResult == SignOffResult.SignOffSucceeded)
                    {
                        CoreHelper.Instance.UpdateHostUserSettingsAndBookingFile(this.Connection);
                        CoreHelper.Instance.RaiseOnUserSignedOff(targetTerminal);
                        this.ClearTerminalStorage(targetTerminal);
                    }

                    return true;
                }

                if (format.Equals(StringTable.Get(99803), StringComparison.InvariantCultureIgnoreCase))
                {
                    SessionHelper.Instance.ProcessSignOffEntry(format, targetTerminal);
                    this.HandleAdvertisementsSignOff();
                    this.ClearTerminalStorage(targetTerminal);
                    return true;
                }
            }
            else
            {
                // Without the login window, sign-on and sign-off prefixes are compared
                // case-sensitively and sent straight to the host in upper case. If any response
                // line contains the marker string, password mode starts on the target, so the next
                // characters typed there are masked.
                if (format.StartsWith(StringTable.Get(95268)) || format.StartsWith(StringTable.Get(94917)))
                {
                    SessionedCommunicationFactory communicationFactory = this.Connection.CommunicationFactory;
                    ReadOnlyCollection<string> response = ((CommunicationFactory)communicationFactory).SendTerminalCommand(format.ToUpper());
                    UIHelper.Instance.ShowHostResponseLinesInTEControl(response, targetTerminal);

                    if (response.Any(x => x.Contains(StringTable.Get(99429))))
                    {
                        this.EnablePasswordMode(targetTerminal);
                        targetTerminal.TerminalRTB.CaretPosition = targetTerminal.TerminalRTB.CaretPosition.DocumentEnd;
                        UIHelper.Instance.SetFocusToTEControl(targetTerminal);
                    }

                    return true;
                }

                if (format.StartsWith(StringTable.Get(99803)))
                {
                    SessionHelper.Instance.ProcessSignOffEntry(format, targetTerminal);
                    this.HandleAdvertisementsSignOff();
                    this.ClearTerminalStorage(targetTerminal);
                    return true;
                }
            }

            // Before switching, a half-scale image of the PNR viewer (when visible) or of the
            // terminal is stored as the old area's tooltip, and the tooltip of the area being
            // entered is cleared.
            if (AreaSwitcherHelper.Instance.IsWorkAreaChange(format, this))
            {
                if (!CoreHelper.Instance.RaiseOnWorkAreaChanging(targetTerminal))
                {
                    string newArea = AreaSwitcherHelper.Instance.GetAreaFromFormat(format, this);
                    BitmapSource screenShot;
                    if (this.SmartpointUserControl.IsPnrViewerVisible)
                    {
                        screenShot = ExtensionMethods.ToBitmapSource(PnrHelper.Instance.CurrentPnrViewerControl, 0.5, true);
                    }
                    else
                    {
                        screenShot = ExtensionMethods.ToBitmapSource(targetTerminal.TerminalRTB, 0.5, true);
                    }

                    this.SaveTooltipImageInPreviousArea(screenShot);
                    this.RemoveActualTooltipImageOnCurrentArea(newArea);
                    AreaSwitcherHelper.Instance.ProcessWorkAreaEntry(newArea, targetTerminal);
                }

                return true;
            }

            if (SessionHelper.Instance.IsEmulationCommand(format, this))
            {
                if (!CoreHelper.Instance.RaiseOnUserEmulating(targetTerminal))
                {
                    SessionHelper.Instance.ProcessEmulationEntry(format, targetTerminal);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Maps each of six area names from the string table to its tooltip property; a name that
        /// matches none of them changes nothing.
        /// </summary>
        private void RemoveActualTooltipImageOnCurrentArea(string newArea)
        {
            if (newArea == StringTable.Get(53750))
            {
                this.SmartpointUserControl.ToolTipA = null;
            }
            else if (newArea == StringTable.Get(68028))
            {
                this.SmartpointUserControl.ToolTipB = null;
            }
            else if (newArea == StringTable.Get(68031))
            {
                this.SmartpointUserControl.ToolTipC = null;
            }
            else if (newArea == StringTable.Get(54773))
            {
                this.SmartpointUserControl.ToolTipD = null;
            }
            else if (newArea == StringTable.Get(68034))
            {
                this.SmartpointUserControl.ToolTipE = null;
            }
            else if (newArea == StringTable.Get(68037))
            {
                this.SmartpointUserControl.ToolTipF = null;
            }
        }

        /// <summary>
        /// Uses the same six names as RemoveActualTooltipImageOnCurrentArea, keyed on the area
        /// being left.
        /// </summary>
        private void SaveTooltipImageInPreviousArea(BitmapSource screenShot)
        {
            string currentArea = this.SmartpointUserControl.CurrentWorkArea;
            if (currentArea == StringTable.Get(53750))
            {
                this.SmartpointUserControl.ToolTipA = screenShot;
            }
            else if (currentArea == StringTable.Get(68028))
            {
                this.SmartpointUserControl.ToolTipB = screenShot;
            }
            else if (currentArea == StringTable.Get(68031))
            {
                this.SmartpointUserControl.ToolTipC = screenShot;
            }
            else if (currentArea == StringTable.Get(54773))
            {
                this.SmartpointUserControl.ToolTipD = screenShot;
            }
            else if (currentArea == StringTable.Get(68034))
            {
                this.SmartpointUserControl.ToolTipE = screenShot;
            }
            else if (currentArea == StringTable.Get(68037))
            {
                this.SmartpointUserControl.ToolTipF = screenShot;
            }
        }

        /// <summary>
        /// First bottom-toolbar item that is a T, typed as TerminalSearchExpanderControl, or null.
        /// </summary>
        private TerminalSearchExpanderControl GetFirstButtonFromTerminalToolbarBottom<T>()
        {
            if (this.TerminalToolbarBottom.Any(o => o is T))
            {
                TerminalSearchExpanderControl button = this.TerminalToolbarBottom.FirstOrDefault(o => o is T);
                if (button != null)
                {
                    return button;
                }
            }

            return null;
        }

        private SmartTerminalToolbarButton GetFirstButtonFromTerminalToolbar<T>()
        {
            if (this.TerminalToolbar.Any(o => o is T))
            {
                SmartTerminalToolbarButton button = this.TerminalToolbar.FirstOrDefault(o => o is T);
                if (button != null)
                {
                    return button;
                }
            }

            return null;
        }

        /// <summary>
        /// Applies the configured font and a positive configured size to the text box as a side
        /// effect, and sets the font weight from the configuration. It then measures MAXCOLUMNS 'W'
        /// characters in that typeface with this control's text formatting mode. For a fixed-width
        /// font the result is one full row.
        /// </summary>
        private FormattedText GetFormattedText()
        {
            if (this.SmartpointUserControl.TEConfiguration.Font != null)
            {
                this.TerminalRTB.FontFamily = this.SmartpointUserControl.TEConfiguration.Font;
            }

            if (this.SmartpointUserControl.TEConfiguration.Size > 0)
            {
                this.TerminalRTB.FontSize = this.SmartpointUserControl.TEConfiguration.Size;
            }

            this.TerminalRTB.Document.LineHeight = 0.01;
            this.TerminalRTB.FontWeight = this.SmartpointUserControl.TEConfiguration.FontWeight;

            int maxColumns = CoreHelper.Instance.MAXCOLUMNS;
            var typeface = new Typeface(this.TerminalRTB.FontFamily, this.TerminalRTB.FontStyle, this.TerminalRTB.FontWeight, this.TerminalRTB.FontStretch);
            TextFormattingMode formattingMode = TextOptions.GetTextFormattingMode(this);

            return new FormattedText(
                new string('W', maxColumns),
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                typeface,
                this.TerminalRTB.FontSize,
                this.TerminalRTB.Foreground,
                null,
                formattingMode);
        }

        /// <summary>
        /// Walks context positions from the document start and stops at the start of the first run
        /// whose forward text equals the search string. When none matches, it returns the document
        /// end, not null.
        /// </summary>
        private TextPointer GetPositionFromText(FlowDocument inputDocument, string textSearch)
        {
            TextPointer position = inputDocument.ContentStart;
            bool found = false;

            while (position != null && position.CompareTo(inputDocument.ContentEnd) != 0 && !found)
            {
                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    string runText = position.GetTextInRun(LogicalDirection.Forward);
                    found = runText == textSearch;
                }

                if (!found)
                {
                    position = position.GetNextContextPosition(LogicalDirection.Forward);
                }
            }

            return position;
        }

        /// <summary>
        /// Binds the terminal commands on the text box, including SendResultsToTerminal0 to 9. In
        /// design mode it then fills test content and stops. At run time it loads the caret
        /// brushes, starts the caret timer when enabled, hooks the focus handlers, makes this the
        /// current terminal and clears the screen.
        /// </summary>
        private void InitializeTEControl()
        {
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.ExpandButtonBar, (sender, e) => this.ExpandButtonBar()));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.CollapseButtonBar, (sender, e) => this.CollapseButtonBar()));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.Print, this.PrintExecute, this.CanPrint));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.TEHistoryBack, this.ContentHistoryBackExecute));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.TEHistoryForward, this.ContentHistoryForwardExecute));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.CopyTEToClipboardAsText, (sender, e) => UIHelper.Instance.CopyTEContentToClipboard(UIHelper.Instance.CurrentTEControl)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.MoreLink, this.MoreLinkExecute, this.CanMoreLink));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.MoveBackLink, this.MoveBackLinkExecute, this.CanMoveBackLink));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal0, (sender, e) => this.SendResultsToTerminalExecute(0)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal1, (sender, e) => this.SendResultsToTerminalExecute(1)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal2, (sender, e) => this.SendResultsToTerminalExecute(2)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal3, (sender, e) => this.SendResultsToTerminalExecute(3)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal4, (sender, e) => this.SendResultsToTerminalExecute(4)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal5, (sender, e) => this.SendResultsToTerminalExecute(5)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal6, (sender, e) => this.SendResultsToTerminalExecute(6)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal7, (sender, e) => this.SendResultsToTerminalExecute(7)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal8, (sender, e) => this.SendResultsToTerminalExecute(8)));
            this.TerminalRTB.CommandBindings.Add(new CommandBinding(SmartpointCommands.SendResultsToTerminal9, (sender, e) => this.SendResultsToTerminalExecute(9)));

            this.TerminalRTB.Document.LineHeight = 0.01;

            if (DesignerProperties.GetIsInDesignMode(this))
            {
                this.SetTESTContentInTEControl();
                this.FormatTEControl();
                return;
            }

            // A brush replaces the shared colour only when the resource exists and is a
            // SolidColorBrush; otherwise the earlier value stays, which is null until some
            // terminal finds one.
            if (Application.Current.Resources.Contains(StringTable.Get(99810)))
            {
                var normalModeBrush = Application.Current.Resources[StringTable.Get(99810)] as SolidColorBrush;
                if (normalModeBrush != null)
                {
                    caretNormalModeColor = normalModeBrush;
                }
            }

            if (Application.Current.Resources.Contains(StringTable.Get(99859)))
            {
                var insertModeBrush = Application.Current.Resources[StringTable.Get(99859)] as SolidColorBrush;
                if (insertModeBrush != null)
                {
                    caretInsertModeColor = insertModeBrush;
                }
            }

            this.TerminalRTB.IsKeyboardFocusedChanged += this.TerminalRtbIsKeyboardFocusedChanged;
            this.Caret.Visibility = Visibility.Hidden;

            if (Settings.Default.ShowBlinkingCaret)
            {
                this.timer.Tick += (sender, e) => this.ShowCaret();
                this.timer.Start();
            }

            this.Name = string.Empty;
            // The newest initialised terminal becomes current, even before it gets focus.
            UIHelper.Instance.CurrentTEControl = this;
            this.Loaded += this.TEControlLoaded;
            this.GotFocus += this.TEControlGotFocus;
            // Mouse down and keyboard focus also run the focus handler, so clicking into the
            // terminal makes it current.
            this.PreviewMouseDown += this.TEControlGotFocus;
            this.GotKeyboardFocus += this.TEControlGotFocus;
            this.Guid = Guid.NewGuid();
            this.ClearScreen();
        }

        /// <summary>
        /// The plug-in is detected by a key in CoreHelper's general storage.
        /// </summary>
        private bool IsReplayEntriesPluginPresent()
        {
            return CoreHelper.Instance.GetAllKeysFromGeneralStorage().Contains(StringTable.Get(99908));
        }

        /// <summary>
        /// Reads a bool flag from general storage. A missing key or a null value counts as not
        /// sent.
        /// </summary>
        private bool IsReplayEntrySent()
        {
            bool replayEntrySent = false;
            if (CoreHelper.Instance.GetAllKeysFromGeneralStorage().Contains(StringTable.Get(99965))
                && CoreHelper.Instance.GetObjectFromGeneralStorage(StringTable.Get(99965)) != null)
            {
                replayEntrySent = (bool)CoreHelper.Instance.GetObjectFromGeneralStorage(StringTable.Get(99965));
            }

            return replayEntrySent;
        }

        /// <summary>
        /// Visible and Collapsed both count as buffering; only Hidden means off.
        /// </summary>
        private bool IsTerminalBufferEnabled()
        {
            return this.typeAheadWindow.Visibility != Visibility.Hidden;
        }

        /// <summary>
        /// Raises a simulated left mouse press on the first visible run-based more-results link,
        /// falling back to the first hyperlink-based one. The link's own preview handler does the
        /// actual work.
        /// </summary>
        private void MoreLinkExecute(object sender, ExecutedRoutedEventArgs e)
        {
            FlowDocument document = this.TerminalRTB.Document;

            ReadOnlyCollection<SmartRunHyperlinkBase> smartLinks = UIHelper.Instance.GetSmartRunHyperLinksInFlowDocument(document);
            if (smartLinks != null)
            {
                SmartRunHyperlinkBase moreLink = smartLinks.FirstOrDefault(x => x is SmartRunMoreResultsLink && x.Visible);
                if (moreLink != null)
                {
                    var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    args.RoutedEvent = ContentElement.PreviewMouseLeftButtonDownEvent;
                    args.Source = moreLink;
                    moreLink.RaiseEvent(args);
                    return;
                }
            }

            ReadOnlyCollection<Hyperlink> links = UIHelper.Instance.GetHyperLinksInFlowDocument(document);
            if (links == null)
            {
                return;
            }

            foreach (Hyperlink link in links)
            {
                if (link is SmartMoreResultsLink)
                {
                    var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    args.RoutedEvent = ContentElement.PreviewMouseLeftButtonDownEvent;
                    args.Source = link;
                    link.RaiseEvent(args);
                    break;
                }
            }
        }

        /// <summary>
        /// Same two-step lookup and simulated press as MoreLinkExecute, for back links.
        /// </summary>
        private void MoveBackLinkExecute(object sender, ExecutedRoutedEventArgs e)
        {
            FlowDocument document = this.TerminalRTB.Document;

            ReadOnlyCollection<SmartRunHyperlinkBase> smartLinks = UIHelper.Instance.GetSmartRunHyperLinksInFlowDocument(document);
            if (smartLinks != null)
            {
                SmartRunHyperlinkBase backLink = smartLinks.FirstOrDefault(x => x is SmartRunBackLink && x.Visible);
                if (backLink != null)
                {
                    var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    args.RoutedEvent = ContentElement.PreviewMouseLeftButtonDownEvent;
                    args.Source = backLink;
                    backLink.RaiseEvent(args);
                    return;
                }
            }

            ReadOnlyCollection<Hyperlink> links = UIHelper.Instance.GetHyperLinksInFlowDocument(document);
            if (links == null)
            {
                return;
            }

            foreach (Hyperlink link in links)
            {
                if (link is SmartBackLink)
                {
                    var args = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left);
                    args.RoutedEvent = ContentElement.PreviewMouseLeftButtonDownEvent;
                    args.Source = link;
                    link.RaiseEvent(args);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes only the first matching item from the bottom toolbar; nothing happens when there
        /// is none.
        /// </summary>
        private void RemoveControlFromTerminalToolbar<T>()
        {
            if (this.TerminalToolbarBottom.Any(o => o is T))
            {
                TerminalSearchExpanderControl button = this.TerminalToolbarBottom.FirstOrDefault(o => o is T);
                if (button != null)
                {
                    this.TerminalToolbarBottom.Remove(button);
                }
            }
        }

        /// <summary>
        /// Sizes the drawn caret to the sample text from the string table in the document's font
        /// family and size: its measured width plus 1, and its measured height.
        /// </summary>
        private void SetCaretSize()
        {
            var formattedText = new FormattedText(
                StringTable.Get(61558),
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(this.TerminalRTB.Document.FontFamily.ToString()),
                this.TerminalRTB.Document.FontSize,
                this.TerminalRTB.Document.Foreground);
            this.Caret.Width = formattedText.Width + 1;
            this.Caret.Height = formattedText.Height;
        }

        /// <summary>
        /// Timer tick. The caret is hidden while the mouse is over it, and nothing changes without
        /// keyboard focus. Otherwise the blink is started once and the caret is moved over the
        /// character after the text caret, coloured by insert mode. When there is no next position
        /// or the character rectangle is empty, the old placement stays. A negative top hides it,
        /// and an exception is shown in a message box.
        /// </summary>
        private void ShowCaret()
        {
            Point mousePosition = MouseTools.GetMousePositionRelativeToVisual(this.CaretCanvas);
            double caretLeft = Canvas.GetLeft(this.Caret);
            double caretTop = Canvas.GetTop(this.Caret);

            if (mousePosition.X >= caretLeft && mousePosition.X <= caretLeft + this.Caret.ActualWidth
                && mousePosition.Y >= caretTop && mousePosition.Y <= caretTop + this.Caret.ActualHeight)
            {
                this.Caret.Visibility = Visibility.Hidden;
                return;
            }

            if (!this.TerminalRTB.IsKeyboardFocused)
            {
                return;
            }

            if (!this.caretIsBlinking)
            {
                this.StartBlinkingCaret();
            }

            this.caretPosition = this.TerminalRTB.CaretPosition;
            try
            {
                this.Caret.Visibility = Visibility.Visible;
                Rect characterRect = this.caretPosition.GetCharacterRect(LogicalDirection.Forward);
                TextPointer nextPosition = this.caretPosition.GetPositionAtOffset(1);

                if (nextPosition != null && !characterRect.IsEmpty)
                {
                    this.Caret.Background = UIHelper.Instance.InsertMode ? caretInsertModeColor : caretNormalModeColor;
                    // Moved 1 to the left to go with the extra unit of width added in
                    // SetCaretSize.
                    Canvas.SetLeft(this.Caret, characterRect.Left - 1);
                    Canvas.SetTop(this.Caret, characterRect.Top);
                }

                if (Canvas.GetTop(this.Caret) < 0)
                {
                    this.Caret.Visibility = Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                UIHelper.Instance.ShowMessageBox(AppResources.CARET_EXCEPTION_MESSAGE + ex.Message, MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// With BlockCaret set, no animation runs and caretIsBlinking stays false, so every tick
        /// checks again. Otherwise the caret's opacity runs from 0 to 1 over 500 ms, reverses and
        /// repeats forever at 25 frames per second.
        /// </summary>
        private void StartBlinkingCaret()
        {
            if (Settings.Default.BlockCaret)
            {
                return;
            }

            var animation = new DoubleAnimation
            {
                From = 0,
                To = 1,
                BeginTime = new TimeSpan(0, 0, 0, 0),
                Duration = this.blinkingCaretDuration,
                RepeatBehavior = RepeatBehavior.Forever,
                AutoReverse = true
            };

            Storyboard.SetTarget(animation, this.Caret);
            Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
            this.caretStoryBoard.Children.Add(animation);
            Timeline.SetDesiredFrameRate(animation, 25);
            this.caretStoryBoard.Begin();
            this.caretIsBlinking = true;
        }

        /// <summary>
        /// If a sign-on window owned by this window is open, focus goes back to it and this
        /// terminal does not become current. Otherwise this terminal becomes current, insert or
        /// normal mode is applied, change notifications are raised (one with the user control as
        /// sender) and the window's native-mode flag follows this terminal's tab.
        /// </summary>
        private void TEControlGotFocus(object sender, RoutedEventArgs e)
        {
            foreach (Window ownedWindow in this.SmartTerminalWindow.OwnedWindows)
            {
                if (ownedWindow.Tag != null && ownedWindow.Tag.Equals(StringTable.Get(99324)))
                {
                    ownedWindow.Focus();
                    return;
                }
            }

            UIHelper.Instance.CurrentTEControl = this;
            UIHelper.Instance.ToggleInsertNormalMode(this);
            this.PropertyChanged(this.SmartpointUserControl, new PropertyChangedEventArgs(StringTable.Get(99996)));
            this.OnPropertyChanged(StringTable.Get(6474));
            UIHelper.Instance.CurrentSmartTerminalWindow.IsNativeMode = this.IsNativeMode;
        }

        /// <summary>
        /// Announces the new terminal to UIHelper and logs its name and Guid outside design mode.
        /// Every expand or collapse of the search bar then saves its IsExpanded value to settings.
        /// </summary>
        private void TEControlLoaded(object sender, RoutedEventArgs e)
        {
            UIHelper.Instance.RaiseCreateTEControl(this);

            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                Tracing.LogVerbose(string.Format(StringTable.Get(100029), this.Name, this.Guid));
            }

            TerminalSearchExpanderControl searchBottombarControl = this.GetFirstButtonFromTerminalToolbarBottom<TerminalSearchExpanderControl>();
            if (searchBottombarControl != null)
            {
                searchBottombarControl.Expanded += (s, args) =>
                {
                    Settings.Default.TerminalBottomBarIsMinimized = searchBottombarControl.IsExpanded;
                    Settings.Default.Save();
                };
                searchBottombarControl.Collapsed += (s, args) =>
                {
                    Settings.Default.TerminalBottomBarIsMinimized = searchBottombarControl.IsExpanded;
                    Settings.Default.Save();
                };
            }
        }

        private void TerminalCommunicationTerminalConnectionError(object sender, TerminalEventArgs e)
        {
            // Only the first line of the response is appended.
            this.TerminalRTB.AppendText(e.TerminalResponse[0]);
        }

        private void TerminalCommunicationTerminalConnectionSuccessful(object sender, TerminalEventArgs e)
        {
            this.IsConnected = true;
        }

        /// <summary>
        /// While a queued entry runs, new typing is read first and sent at once if it is a
        /// password. A null response shows a fixed message. Otherwise the lines go to the terminal
        /// named in the event arguments, while caret, notification, spinner, status and receive
        /// time are updated on this terminal.
        /// </summary>
        private void TerminalCommunicationTerminalResponse(object sender, TerminalEventArgs e)
        {
            if (this.ExecutingEntry)
            {
                this.GetNewEntryBeforeExecutingQueueEntry();
            }

            if (e.TerminalResponse == null)
            {
                UIHelper.Instance.ShowMessageInTerminal(StringTable.Get(100096), this);
                return;
            }

            UIHelper.Instance.ShowHostResponseLinesInTEControl(e.TerminalResponse, e.TEControl);
            this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.DocumentEnd;
            UIHelper.Instance.TerminalUpdateNotify(this, e);
            this.SmartTerminalWindow.HideSpinner();
            this.SmartTerminalWindow.ShowStatusText(AppResources.READY);
            this.LastResponseReceived = DateTime.Now;
        }

        /// <summary>
        /// Checks the current terminal, not necessarily this one, for text ending with the
        /// string-table marker. PageDown sends its scroll entry only when this is true.
        /// </summary>
        private bool TerminalRTBHasMoreText()
        {
            string terminalText = UIHelper.Instance.GetTextFromTerminal(UIHelper.Instance.GetTerminalContent(UIHelper.Instance.CurrentTEControl));
            return terminalText.EndsWith(StringTable.Get(100163));
        }

        /// <summary>
        /// Moves the caret of the current terminal to the next tab stop, or to the previous one
        /// with backTab, stepping one offset at a time and wrapping once to the other end of the
        /// document. A stop is either a one-character run whose language tag has 't' at index 5, or
        /// a '·' character, after which the caret is put. At the first text position, forward
        /// tabbing checks only for '·' and backward tabbing only for the tagged run.
        /// </summary>
        private void ProcessTab(bool backTab)
        {
            SmartRichTextBox terminal = UIHelper.Instance.CurrentTEControl.TerminalRTB;
            TextPointer start = terminal.CaretPosition;
            TextPointer documentStart = terminal.Document.ContentStart;
            bool firstRun = true;
            char tabStop = '·';

            for (int pass = 0; pass < 2; pass++)
            {
                TextPointer position = start;
                if (backTab)
                {
                    position = position.GetPositionAtOffset(-1);
                }

                for (; position != null; position = position.GetPositionAtOffset(backTab ? -1 : 1))
                {
                    if (position.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                    {
                        continue;
                    }

                    var run = (Run)position.Parent;
                    bool isTabStopRun = (!firstRun | backTab)
                        && run.Text.Length == 1
                        && run.Language.ToString().Length > 5
                        && run.Language.ToString()[5] == 't';
                    if (isTabStopRun)
                    {
                        terminal.CaretPosition = position;
                        break;
                    }

                    if ((!firstRun || !backTab) && position.GetTextInRun(LogicalDirection.Forward)[0] == tabStop)
                    {
                        terminal.CaretPosition = position.GetPositionAtOffset(1);
                        break;
                    }

                    firstRun = false;
                }

                // The pointer is non-null only when the inner loop broke on a stop. Null means the
                // scan ran off the document, so the second pass restarts from the start, or from
                // the end for backTab. If neither pass finds a stop, the caret stays where it was.
                if (position != null)
                {
                    return;
                }

                start = backTab ? terminal.Document.ContentEnd : documentStart;
            }
        }

        /// <summary>
        /// Swallows every key while the type-ahead window is visible, then handles the special
        /// keys. Keys not listed, and listed keys whose modifier test fails, go on to the text box.
        /// Ctrl+R, Ctrl+S, Backspace, Right Ctrl on other hosts and Insert act, if at all, without
        /// marking the key handled, so the text box sees them too.
        /// </summary>
        private void TerminalRtbPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (this.IsTerminalBufferEnabled())
            {
                e.Handled = true;
                return;
            }

            bool isControlDown = e.KeyboardDevice.IsKeyDown(Key.LeftCtrl) || e.KeyboardDevice.IsKeyDown(Key.RightCtrl);
            bool isShiftDown = e.KeyboardDevice.IsKeyDown(Key.LeftShift) || e.KeyboardDevice.IsKeyDown(Key.RightShift);

            switch (e.Key)
            {
                case Key.Return:
                    // The search bar is removed before sending. When both Ctrl and Shift are held,
                    // Ctrl wins and the entry is Alternated.
                    this.RemoveControlFromTerminalToolbar<TerminalSearchExpanderControl>();
                    if (isControlDown)
                    {
                        this.HandleReturnKeyPress(Enter.Alternated, string.Empty);
                    }
                    else if (isShiftDown)
                    {
                        this.HandleReturnKeyPress(Enter.Shifted, string.Empty);
                    }
                    else
                    {
                        this.HandleReturnKeyPress(Enter.Normal, string.Empty);
                    }

                    e.Handled = true;
                    break;

                case Key.B:
                    if (isControlDown)
                    {
                        this.PrintContent();
                        e.Handled = true;
                    }

                    break;

                case Key.Tab:
                    // Ctrl+Tab is left to the text box; Shift+Tab moves backwards.
                    if (!isControlDown)
                    {
                        this.ProcessTab(isShiftDown);
                        e.Handled = true;
                    }

                    break;

                case Key.Up:
                case Key.Down:
                    // Ctrl+Up recalls older entries and Ctrl+Down newer ones from the shared
                    // history.
                    if (isControlDown)
                    {
                        this.RecallCommandFromHistory(e.Key == Key.Up);
                        e.Handled = true;
                    }

                    break;

                case Key.R:
                    if (isControlDown)
                    {
                        this.SmartpointUserControl.RefreshConnection(null, null);
                    }

                    break;

                case Key.S:
                    if (isControlDown)
                    {
                        // Clears every terminal of every tab under the user control and their
                        // headers, then resets this terminal's toolbar, its mode and its sibling's
                        // mode, and turns off the password flag. The raise call gets false here,
                        // where Ctrl+W passes true after clearing only this terminal.
                        SmartpointUserControl userControl = this.DoubleTEControl.CloseableTabItem.TETabControl.SmartpointUserControl;
                        foreach (CloseableTabItem tabItem in userControl.TETabControl.Items)
                        {
                            tabItem.TEControls.ToList().ForEach(p => p.ClearScreen());
                            tabItem.ClearHeader();
                        }

                        UIHelper.Instance.SetFocusToTEControl(this);
                        this.ResetContexttualToolbar();
                        this.TerminalMode = TerminalMode.Unknown;
                        this.Sibling.TerminalMode = TerminalMode.Unknown;
                        this.passwordEntry = false;
                        UIHelper.Instance.RaiseOnClearScreenEvent(this, false);
                    }

                    break;

                case Key.W:
                    if (isControlDown)
                    {
                        this.ClearScreen();
                        e.Handled = true;
                        CloseableTabItem currentTabItem = this.DoubleTEControl.CloseableTabItem;
                        currentTabItem.ClearHeader();
                        this.TerminalRTB.Focus();
                        this.ResetContexttualToolbar();
                        this.TerminalMode = TerminalMode.Unknown;
                        this.passwordEntry = false;
                        UIHelper.Instance.RaiseOnClearScreenEvent(this, true);
                    }

                    break;

                case Key.PageUp:
                    // Appends a string-table entry at the document end and sends it like a typed
                    // entry.
                    this.TerminalRTB.AppendText(StringTable.Get(7388));
                    this.HandleReturnKeyPress(Enter.Normal, string.Empty);
                    e.Handled = true;
                    break;

                case Key.PageDown:
                    if (this.TerminalRTBHasMoreText())
                    {
                        this.TerminalRTB.AppendText(StringTable.Get(7393));
                        this.HandleReturnKeyPress(Enter.Normal, string.Empty);
                        e.Handled = true;
                    }

                    break;

                case Key.Back:
                    TextPointer backPosition = this.TerminalRTB.CaretPosition;
                    // Blocks Backspace when the caret directly follows an element start in a
                    // CurrentPnrScreen document; in other documents Backspace works as usual.
                    if (backPosition.GetPointerContext(LogicalDirection.Backward) == TextPointerContext.ElementStart && this.TerminalRTB.Document is CurrentPnrScreen)
                    {
                        e.Handled = true;
                    }

                    break;

                case Key.End:
                    // The first End moves to the last non-blank character of the line. When the
                    // caret is already there, it jumps to the last SOM and then to the end of that
                    // run, or to the document end when the run after it is empty.
                    TextPointer lastCharPosition = this.GetLastCharPositionInLine(this.TerminalRTB.CaretPosition);
                    if (lastCharPosition != null && lastCharPosition.GetCharacterRect(LogicalDirection.Backward) == this.TerminalRTB.CaretPosition.GetCharacterRect(LogicalDirection.Forward))
                    {
                        UIHelper.Instance.GoToLastSOM(this);
                        int runLength = this.TerminalRTB.CaretPosition.GetTextRunLength(LogicalDirection.Forward);
                        if (runLength > 0)
                        {
                            this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.GetPositionAtOffset(runLength, LogicalDirection.Forward);
                        }
                        else
                        {
                            this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentEnd;
                        }
                    }
                    else
                    {
                        this.TerminalRTB.CaretPosition = lastCharPosition;
                    }

                    e.Handled = true;
                    break;

                case Key.Home:
                    // On a line start or on the first line, Home goes to the document start and
                    // steps one position past a SOM found at its very beginning. On the last line
                    // containing SOM, it goes to the first SOM when the last SOM before the caret
                    // starts at the final character of that run text and the first run holds a
                    // SOM. In the other cases on that line it goes to the last SOM.
                    bool isFirstLine = this.TerminalRTB.CaretPosition.GetLineStartPosition(-1) == null;
                    bool isLastLine = this.TerminalRTB.CaretPosition.GetLineStartPosition(1) == null;
                    if (this.TerminalRTB.CaretPosition.IsAtLineStartPosition || isFirstLine)
                    {
                        this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentStart;
                        string firstRunText = this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Forward);
                        int somIndex = firstRunText.IndexOf(CoreHelper.Instance.SOM, StringComparison.Ordinal);
                        if (somIndex == 0)
                        {
                            this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.GetPositionAtOffset(1);
                        }

                        e.Handled = true;
                    }
                    else if (isLastLine)
                    {
                        string lineText = UIHelper.Instance.GetTextLineInCaret(this);
                        if (lineText.Contains(CoreHelper.Instance.SOM))
                        {
                            lineText = this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Backward);
                            if (lineText.LastIndexOf(CoreHelper.Instance.SOM, StringComparison.InvariantCulture) == lineText.Length - 1)
                            {
                                this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentStart;
                                lineText = this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Forward);
                                if (lineText.Contains(CoreHelper.Instance.SOM))
                                {
                                    UIHelper.Instance.GoToFirstSOM(this);
                                }
                            }
                            else
                            {
                                UIHelper.Instance.GoToLastSOM(this);
                            }

                            e.Handled = true;
                        }
                    }

                    break;

                case Key.RightCtrl:
                    // Only for this Gds value, Right Ctrl inserts a line break at the caret and
                    // moves to the next line's start when no text follows on the run.
                    if (this.Gds == Gds.Worldspan)
                    {
                        this.TerminalRTB.CaretPosition.InsertLineBreak();
                        TextPointer nextInsertion = this.TerminalRTB.CaretPosition.GetNextInsertionPosition(LogicalDirection.Forward);
                        if (nextInsertion != null && string.IsNullOrEmpty(this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Forward)))
                        {
                            this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.GetLineStartPosition(1);
                        }

                        e.Handled = true;
                    }

                    break;

                case Key.Insert:
                    // Flips the global insert mode. ShowCaret then picks the insert or normal
                    // brush, and TEControlGotFocus applies the mode to the terminal that takes
                    // focus.
                    UIHelper.Instance.InsertMode = !UIHelper.Instance.InsertMode;
                    break;
            }
        }

        /// <summary>
        /// Moves the shared recall cursor with wrap-around between 0 and NumberOfUsedCommands - 1.
        /// For example, with three commands and no recall in progress, Ctrl+Up picks 2, then 1,
        /// then 0, then wraps back to 2, while Ctrl+Down from no recall picks 0. An empty slot
        /// returns without changing the screen, but the cursor has still moved.
        /// </summary>
        private void RecallCommandFromHistory(bool previous)
        {
            if (NumberOfUsedCommands <= 0)
            {
                return;
            }

            if (previous)
            {
                if (UserCommandIndex < 0)
                {
                    UserCommandIndex = NumberOfUsedCommands - 1;
                }
                else
                {
                    UserCommandIndex--;
                }
            }
            else
            {
                if (UserCommandIndex < 0)
                {
                    UserCommandIndex = 0;
                }
                else
                {
                    UserCommandIndex++;
                }
            }

            if (UserCommandIndex < 0)
            {
                UserCommandIndex = NumberOfUsedCommands - 1;
            }

            if (UserCommandIndex >= NumberOfUsedCommands)
            {
                UserCommandIndex = 0;
            }

            string command = UsedCommands[UserCommandIndex];
            if (string.IsNullOrEmpty(command))
            {
                return;
            }

            bool inserted = false;
            ReadOnlyCollection<string> lines = UIHelper.Instance.GetLinesFromTerminal(this);
            int lastLine = lines.Count - 1;
            int currentLine = this.GetCurrentLinePosition(lastLine, lines);

            do
            {
                if (currentLine < 0)
                {
                    currentLine = lastLine;
                    this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentEnd;
                }

                string line = lines[currentLine];
                if (line.Contains(CoreHelper.Instance.SOM))
                {
                    inserted = true;
                    string entry = this.GetTextAfterSOM(line);

                    if (!string.IsNullOrEmpty(entry) && UsedCommands.Any(usedCommand => !string.IsNullOrEmpty(usedCommand) && entry.StartsWith(usedCommand, StringComparison.InvariantCulture)))
                    {
                        this.DeleteLastCommandFromLine(entry);
                    }
                    else
                    {
                        entry = this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Backward);
                        if (entry.Contains(CoreHelper.Instance.SOM, StringComparison.Ordinal))
                        {
                            entry = entry.Substring(entry.LastIndexOf(CoreHelper.Instance.SOM, StringComparison.Ordinal) + 1);
                            this.TerminalRTB.CaretPosition.DeleteTextInRun(-entry.Length);
                        }
                        else
                        {
                            this.TerminalRTB.CaretPosition = this.MoveToSOM(entry, this.TerminalRTB.CaretPosition);
                        }
                    }

                    // On the top line, the caret goes to the first SOM before the command is
                    // inserted.
                    if (currentLine == 0)
                    {
                        UIHelper.Instance.GoToFirstSOM(this);
                    }

                    this.TerminalRTB.CaretPosition.InsertTextInRun(command);
                    string textAfterCaret = this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Forward);
                    if (textAfterCaret.Contains(command))
                    {
                        this.TerminalRTB.CaretPosition = this.TerminalRTB.CaretPosition.GetPositionAtOffset(command.Length, LogicalDirection.Forward);
                    }
                }
                else
                {
                    // A line without SOM whose run text matches a history entry exactly has that
                    // text deleted, and the line positions are worked out again before looping;
                    // otherwise the caret moves up by that line's length.
                    string runText = this.GetTextAfterSOM(this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Backward));
                    if (!string.IsNullOrEmpty(runText) && UsedCommands.Any(usedCommand => !string.IsNullOrEmpty(usedCommand) && runText.Equals(usedCommand, StringComparison.InvariantCulture)))
                    {
                        this.TerminalRTB.CaretPosition.DeleteTextInRun(-runText.Length);
                        lines = UIHelper.Instance.GetLinesFromTerminal(this);
                        lastLine = lines.Count - 1;
                        currentLine = this.GetCurrentLinePosition(lastLine, lines);
                    }
                    else
                    {
                        currentLine--;
                        if (currentLine >= 0)
                        {
                            TextPointer previousLinePosition = this.TerminalRTB.CaretPosition.GetPositionAtOffset(-line.Length, LogicalDirection.Forward);
                            if (previousLinePosition != null)
                            {
                                this.TerminalRTB.CaretPosition = previousLinePosition;
                            }
                        }
                        else
                        {
                            this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentEnd;
                        }
                    }
                }
            }
            while (!inserted);
        }

        /// <summary>
        /// Steps the pointer back by the run text length, or by one over empty text, until the run
        /// text before it contains SOM. It returns the starting position when it runs off the
        /// document start.
        /// </summary>
        private TextPointer MoveToSOM(string line, TextPointer currentPosition)
        {
            TextPointer position = currentPosition;
            while (string.IsNullOrEmpty(line) || !line.Contains(CoreHelper.Instance.SOM, StringComparison.Ordinal))
            {
                if (!string.IsNullOrEmpty(line))
                {
                    position = position.GetPositionAtOffset(-line.Length);
                }
                else
                {
                    position = position.GetPositionAtOffset(-1);
                }

                if (position == null)
                {
                    break;
                }

                line = position.GetTextInRun(LogicalDirection.Backward);
            }

            return position ?? currentPosition;
        }

        /// <summary>
        /// Walks back from the caret until the run text after the last SOM is a prefix of entry,
        /// then deletes that text before the pointer and leaves the caret there. When the walk runs
        /// off the document start, nothing is deleted.
        /// </summary>
        private void DeleteLastCommandFromLine(string entry)
        {
            if (string.IsNullOrEmpty(entry))
            {
                return;
            }

            string text = this.GetTextAfterSOM(this.TerminalRTB.CaretPosition.GetTextInRun(LogicalDirection.Backward));
            TextPointer position = this.TerminalRTB.CaretPosition;

            while (string.IsNullOrEmpty(text) || !entry.StartsWith(text, StringComparison.InvariantCulture))
            {
                if (!string.IsNullOrEmpty(text))
                {
                    position = position.GetPositionAtOffset(-text.Length);
                }
                else
                {
                    position = position.GetPositionAtOffset(-1);
                }

                if (position == null)
                {
                    break;
                }

                text = this.GetTextAfterSOM(position.GetTextInRun(LogicalDirection.Backward));
            }

            if (position != null)
            {
                position.DeleteTextInRun(-text.Length);
                this.TerminalRTB.CaretPosition = position;
            }
        }

        /// <summary>
        /// Returns the text after the last SOM with trailing whitespace removed, skipping one
        /// character past where that SOM starts. For example, with SOM at index 3 of a 7-character
        /// text, characters 4 to 6 come back, trimmed at the end. With no SOM the index is -1 and
        /// the whole text is returned, trimmed at the end. Null or empty input is returned
        /// unchanged.
        /// </summary>
        private string GetTextAfterSOM(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                int somIndex = text.LastIndexOf(CoreHelper.Instance.SOM, StringComparison.Ordinal);
                text = text.Substring(somIndex + 1);
                text = text.TrimEnd();
            }

            return text;
        }

        private int GetCurrentLinePosition(int totalLines, ReadOnlyCollection<string> teControlLines)
        {
            int linesMoved;
            this.TerminalRTB.Selection.Start.GetLineStartPosition(-totalLines, out linesMoved);
            string line = teControlLines[-linesMoved];
            TextRange caretLine = UIHelper.Instance.GetTextRangeLineInCaret(this);

            while (!line.Contains(caretLine.Text))
            {
                linesMoved++;
                if (linesMoved > 0)
                {
                    break;
                }

                line = teControlLines[-linesMoved];
            }

            return -linesMoved;
        }

        /// <summary>
        /// Un-focuses the hyperlink tracked before and restores the caret size from the font. If
        /// the caret now sits in a hyperlink with StopWhenTabOnTerminal set, that link is focused
        /// and tracked, and the drawn caret narrows to 1.
        /// </summary>
        private void TerminalRTB_SelectionChanged(object sender, RoutedEventArgs e)
        {
            var richTextBox = sender as RichTextBox;

            if (this.currentNavigableSmartHyperlink != null)
            {
                this.currentNavigableSmartHyperlink.Focused = false;
                this.SetCaretSize();
            }

            if (richTextBox != null)
            {
                var hyperlink = richTextBox.CaretPosition.Parent as SmartRunHyperlink;
                if (hyperlink != null && hyperlink.StopWhenTabOnTerminal)
                {
                    this.currentNavigableSmartHyperlink = hyperlink;
                    this.currentNavigableSmartHyperlink.Focused = true;
                    this.Caret.Width = 1;
                }
            }
        }

        /// <summary>
        /// A mapped character is cancelled and its conversion raised as a new text-input event on
        /// the focused element; unmapped characters pass through unchanged.
        /// </summary>
        private void TerminalRtbPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string mappedText = this.GetMappedChar(e.Text);
            if (string.IsNullOrEmpty(mappedText))
            {
                return;
            }

            e.Handled = true;
            var composition = new TextComposition(InputManager.Current, Keyboard.FocusedElement, mappedText);
            var args = new TextCompositionEventArgs(Keyboard.PrimaryDevice, composition);
            args.RoutedEvent = UIElement.TextInputEvent;
            InputManager.Current.ProcessInput(args);
        }

        /// <summary>
        /// Runs only for keys other than Insert, the arrow keys, PageUp, PageDown and Tab, and only
        /// when the modifiers are not exactly Alt or exactly Control, so combinations such as
        /// Ctrl+Shift still pass. The caret must sit in a non-editable SmartRunHyperlink inside a
        /// SmartParagraph. Return on an enabled link opens its context menu at the caret (with
        /// Shift) or runs its mouse-down command; any other key disables the link. Exceptions are
        /// logged, not rethrown.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            bool checkHyperlink = e.Key != Key.Insert
                && e.Key != Key.Down
                && e.Key != Key.Up
                && e.Key != Key.Left
                && e.Key != Key.Right
                && e.Key != Key.PageDown
                && e.Key != Key.PageUp
                && e.Key != Key.Tab
                && e.KeyboardDevice.Modifiers != ModifierKeys.Alt
                && e.KeyboardDevice.Modifiers != ModifierKeys.Control;

            if (!checkHyperlink)
            {
                return;
            }

            try
            {
                SmartRichTextBox terminal = this.TerminalRTB;
                var paragraph = UIHelper.Instance.GetParagraphInCaret(terminal) as SmartParagraph;
                Run run = UIHelper.Instance.GetRunInCaret(terminal);

                if (paragraph == null || run == null)
                {
                    return;
                }

                if (run is SmartRunEditable || run is SmartRunHyperlinkEditable)
                {
                    return;
                }

                var hyperlink = run as SmartRunHyperlink;
                if (hyperlink == null)
                {
                    return;
                }

                if (e.Key == Key.Return)
                {
                    if (hyperlink.IsEnabled)
                    {
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                        {
                            if (hyperlink.ContextMenu != null)
                            {
                                hyperlink.ContextMenu.Placement = PlacementMode.Relative;
                                hyperlink.ContextMenu.PlacementTarget = this.CaretCanvas;
                                hyperlink.ContextMenu.PlacementRectangle = (this.caretPosition ?? this.TerminalRTB.CaretPosition).GetCharacterRect(LogicalDirection.Forward);
                                hyperlink.ContextMenu.IsOpen = true;
                            }
                        }
                        else if (hyperlink.PreviewMouseLeftButtonDownCommand != null)
                        {
                            hyperlink.ExecutePreviewMouseLeftButtonDownCommand(hyperlink, null);
                        }

                        e.Handled = true;
                    }
                }
                else if (hyperlink.IsEnabled)
                {
                    hyperlink.DisabledHyperlink();
                }
            }
            catch (Exception ex)
            {
                Tracing.LogError(ex, StringTable.Get(100172) + ex.Message);
            }
        }

        /// <summary>
        /// Starts one position before the next line start, or before the document end, and steps
        /// back over blank run text. It then steps back by the trailing whitespace of the run text
        /// it found: run text "AB  " before the pointer moves it back 2, to just after "B". Running
        /// off the start returns the document start.
        /// </summary>
        private TextPointer GetLastCharPositionInLine(TextPointer caret)
        {
            TextPointer lineEnd = caret.GetLineStartPosition(1) ?? caret.DocumentEnd;
            TextPointer position = lineEnd.GetPositionAtOffset(-1, LogicalDirection.Backward);
            string text = position.GetTextInRun(LogicalDirection.Backward);

            while (string.IsNullOrWhiteSpace(text))
            {
                position = position.GetPositionAtOffset(-1, LogicalDirection.Backward);
                if (position == null)
                {
                    return caret.DocumentStart;
                }

                text = position.GetTextInRun(LogicalDirection.Backward);
            }

            int trailingSpaces = text.Length - text.TrimEnd().Length;
            if (trailingSpaces > 0)
            {
                position = position.GetPositionAtOffset(-trailingSpaces, LogicalDirection.Backward);
            }

            return position;
        }

        /// <summary>
        /// Each typed character is masked while the screen still contains the password marker. Once
        /// the marker is gone, password mode turns off and this character is typed normally.
        /// </summary>
        private void TerminalRtbPasswordPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (this.PasswordEntry && this.CheckPasswordEntryText(this.TerminalRTB.Document))
            {
                this.InsertHiddenChar(e.Text);
                e.Handled = true;
            }
            else
            {
                this.DisablePasswordMode(this);
            }
        }

        /// <summary>
        /// Finds the next position inside a Run. If none follows, a new paragraph with an empty run
        /// is added and this character is not masked or stored. Otherwise the run is split into
        /// before and after runs that keep its language, foreground and tag, the middle run shows
        /// the mask character, and its tag holds the prefix followed by the real character.
        /// </summary>
        private void InsertHiddenChar(string newChar)
        {
            string tagPrefix = StringTable.Get(100241);
            string maskCharacter = StringTable.Get(2248);
            SmartRichTextBox terminal = this.TerminalRTB;
            TextPointer position = terminal.CaretPosition;

            while (position != null && position.Parent.GetType() != typeof(Run))
            {
                position = position.GetPositionAtOffset(1);
                if (position == null)
                {
                    terminal.CaretPosition.InsertParagraphBreak();
                    if (terminal.CaretPosition.Paragraph != null)
                    {
                        terminal.CaretPosition.Paragraph.Inlines.Add(new Run());
                    }

                    return;
                }
            }

            var run = (Run)position.Parent;
            string textBefore = position.GetTextInRun(LogicalDirection.Backward);
            string textAfter = position.GetTextInRun(LogicalDirection.Forward);

            if (textBefore.Length != 0)
            {
                var runBefore = new Run(textBefore) { Language = run.Language, Foreground = run.Foreground, Tag = run.Tag };
                position.DeleteTextInRun(-textBefore.Length);
                position.Paragraph.Inlines.InsertBefore(run, runBefore);
            }

            if (textAfter.Length != 0)
            {
                var runAfter = new Run(textAfter) { Language = run.Language, Foreground = run.Foreground, Tag = run.Tag };
                position.DeleteTextInRun(textAfter.Length);
                position.Paragraph.Inlines.InsertAfter(run, runAfter);
            }

            run.Text = maskCharacter;
            // The caret goes past the mask, so the next hidden character is placed after this one.
            terminal.CaretPosition = position.GetPositionAtOffset(1);
            run.Tag = null;
            run.ClearValue(TextElement.ForegroundProperty);
            // GetHiddenPassword reads the real character back as the second character of tags that
            // start with 'p'.
            run.Tag = tagPrefix + newChar;
        }

        private void ClearTerminalStorage(TEControl targetTerminal)
        {
            targetTerminal.terminalStorage.Clear();
        }

        /// <summary>
        /// Rebuilds the text from the document start to the caret, joining paragraphs with the
        /// string-table line separator. A one-character tagged run adds its hidden character when
        /// the tag starts with 'p' and adds nothing otherwise; other runs add their text. The
        /// result is what follows the last '&gt;', or empty when there is no '&gt;' or nothing
        /// after it. For example, '&gt;' followed by runs tagged "pA" and "pB" gives "AB".
        /// </summary>
        private string GetHiddenPassword()
        {
            SmartRichTextBox terminal = this.TerminalRTB;
            Paragraph currentParagraph = null;
            string text = string.Empty;
            TextPointer position = terminal.CaretPosition.DocumentStart;
            TextPointer caret = terminal.CaretPosition;

            while (position != null && position.CompareTo(caret) < 0)
            {
                if (position.Paragraph != null && position.Paragraph != currentParagraph)
                {
                    if (currentParagraph != null)
                    {
                        text += StringTable.Get(61509);
                    }

                    currentParagraph = position.Paragraph;
                }

                if (position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text && position.Parent.GetType() == typeof(Run))
                {
                    var run = (Run)position.Parent;
                    if (run.Text.Length == 1 && run.Tag != null)
                    {
                        string tag = run.Tag.ToString();
                        if (tag.Length > 1 && tag[0] == 'p')
                        {
                            text += tag[1].ToString();
                        }

                        position = position.GetPositionAtOffset(1);
                    }
                    else
                    {
                        for (int index = 0; position.CompareTo(caret) < 0 && index < run.Text.Length; position = position.GetPositionAtOffset(1))
                        {
                            text += run.Text[index++].ToString();
                        }
                    }
                }
                else
                {
                    position = position.GetPositionAtOffset(1);
                }
            }

            int somIndex = text.LastIndexOf('>');
            if (somIndex < text.Length - 1 && somIndex >= 0)
            {
                return text.Substring(somIndex + 1);
            }

            return string.Empty;
        }

        /// <summary>
        /// Asks a plug-in command to handle sign-off with no parameters; a failure is only logged
        /// as a warning.
        /// </summary>
        private void HandleAdvertisementsSignOff()
        {
            var parameters = new Dictionary<string, object>();
            try
            {
                CoreHelper.Instance.InvokePluginCommand(StringTable.Get(100244), parameters, null);
            }
            catch (Exception ex)
            {
                Tracing.LogWarning(StringTable.Get(100299) + ex.Message);
            }
        }

        /// <summary>
        /// Turns leftover text in the buffer box into an entry that is not sent, but only when no
        /// entry is buffered yet. While split entries run, it does nothing.
        /// </summary>
        private void ReadBufferEntries()
        {
            if (areMultipleCommandsExecuting)
            {
                return;
            }

            string bufferedText = this.typeAheadWindow.BufferTextBox.Text.Trim();
            if (this.bufferedEntries.Count == 0 && !string.IsNullOrEmpty(bufferedText))
            {
                this.bufferedEntries.Add(new BufferedTerminalEntry { Text = bufferedText, TransmitAfterInsertion = false });
                this.typeAheadWindow.BufferTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Types the oldest buffered entry into the focused element through the input manager and,
        /// if it was stored with Return, sends it as a plain Return. Later entries wait for the
        /// next FinalizeBuffer.
        /// </summary>
        private void ManageEntriesAddedInBuffer()
        {
            if (this.bufferedEntries.Count == 0 || areMultipleCommandsExecuting)
            {
                return;
            }

            BufferedTerminalEntry bufferedEntry = this.bufferedEntries[0];
            this.bufferedEntries.RemoveAt(0);

            var composition = new TextComposition(InputManager.Current, Keyboard.FocusedElement, bufferedEntry.Text);
            var args = new TextCompositionEventArgs(Keyboard.PrimaryDevice, composition);
            args.RoutedEvent = UIElement.TextInputEvent;
            InputManager.Current.ProcessInput(args);

            if (bufferedEntry.TransmitAfterInsertion)
            {
                this.HandleReturnKeyPress(Enter.Normal, string.Empty);
            }
        }

        /// <summary>
        /// Sends the password straight to the host in upper case, putting a string-table prefix
        /// before it unless it already contains the marker. The response is shown on the target,
        /// and password mode and the buffer end on this terminal. This terminal's connection is
        /// used even when the target differs.
        /// </summary>
        private void ManagePasswordEntry(string entry, TEControl targetTerminal)
        {
            SessionedCommunicationFactory communicationFactory = this.Connection.CommunicationFactory;
            if (!entry.ToUpper().Contains(StringTable.Get(99429)))
            {
                entry = StringTable.Get(94945) + entry;
            }

            ReadOnlyCollection<string> response = ((CommunicationFactory)communicationFactory).SendTerminalCommand(entry.ToUpper());
            UIHelper.Instance.ShowHostResponseLinesInTEControl(response, targetTerminal);
            targetTerminal.TerminalRTB.CaretPosition = targetTerminal.TerminalRTB.CaretPosition.DocumentEnd;
            this.DisablePasswordMode(this);
            this.DisableTerminalBuffer();

            // When no response line contains the second string-table value and a current PCC is
            // known, the PCC display is updated and a sign-on trace event is logged.
            if (!response.Any(x => x.Contains(StringTable.Get(162708))) && this.Connection.HostUserSettings.CurrentPcc != null)
            {
                CoreHelper.Instance.UpdateDisplayCurrentPCC(this.Connection, this.Connection.HostUserSettings);
                var signOnEvent = new TraceCustomEvent(StringTable.Get(95277), TraceCustomEvent.EventType.Information, StringTable.Get(95277));
                signOnEvent.Execute();
            }
        }

        /// <summary>
        /// Sets password mode from the screen again: on when the marker text is present anywhere in
        /// the document, off otherwise.
        /// </summary>
        private void OnTerminalConnectionChanged(object sender, TerminalConnectionChangedArgs terminalConnectionChangedArgs)
        {
            if (!this.CheckPasswordEntryText(this.TerminalRTB.Document))
            {
                this.DisablePasswordMode(this);
            }
            else
            {
                this.EnablePasswordMode(this);
            }
        }

        /// <summary>
        /// Searches the text of the whole document, not just the last line, so an old marker still
        /// on screen keeps masking on.
        /// </summary>
        private bool CheckPasswordEntryText(FlowDocument document)
        {
            string terminalText = UIHelper.Instance.GetTextFromTerminal(document);
            return terminalText.Contains(StringTable.Get(99429));
        }

        /// <summary>
        /// Detaches this instance's handler from the given terminal's text box; detaching a handler
        /// that is not attached has no effect.
        /// </summary>
        private void DisablePasswordMode(TEControl terminal)
        {
            terminal.PasswordEntry = false;
            terminal.TerminalRTB.PreviewTextInput -= this.TerminalRtbPasswordPreviewTextInput;
        }

        /// <summary>
        /// Attaches the handler on every call, so two calls in a row without DisablePasswordMode in
        /// between run it twice per keystroke.
        /// </summary>
        private void EnablePasswordMode(TEControl terminal)
        {
            terminal.PasswordEntry = true;
            terminal.TerminalRTB.PreviewTextInput += this.TerminalRtbPasswordPreviewTextInput;
        }

        /// <summary>
        /// Only the first focus moves the caret to the document end. The drawn caret is shown on
        /// focus when the blinking caret is enabled, and hidden whenever focus leaves.
        /// </summary>
        private void TerminalRtbIsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.TerminalRTB.IsKeyboardFocused)
            {
                if (this.firstTime)
                {
                    this.TerminalRTB.CaretPosition = this.TerminalRTB.Document.ContentEnd;
                    this.firstTime = false;
                }

                if (Settings.Default.ShowBlinkingCaret)
                {
                    this.Caret.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.Caret.Visibility = Visibility.Hidden;
            }
        }

        #endregion
    }
}
