using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Common
{
    /// <summary>
    /// A window of the program (terminal, dialog, browser, popup). The windows manager creates
    /// them; the members are those of the WPF window the program and plug-ins use.
    /// </summary>
    public interface ISmartpointWindow
    {
        string Name { get; set; }

        /// <summary>
        /// Gets a value indicating whether the window is the active window.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Gets or sets the window's greatest height.
        /// </summary>
        double MaxHeight { get; set; }

        double MaxWidth { get; set; }

        double MinHeight { get; set; }

        double MinWidth { get; set; }

        /// <summary>
        /// Whether the window's footer (status bar) shows.
        /// </summary>
        Visibility FooterVisibility { get; set; }

        string Title { get; set; }

        object Content { get; set; }

        Window Owner { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        double Left { get; set; }

        double Top { get; set; }

        ResizeMode ResizeMode { get; set; }

        SizeToContent SizeToContent { get; set; }

        WindowStartupLocation WindowStartupLocation { get; set; }

        WindowState WindowState { get; set; }

        bool IsVisible { get; }

        bool IsLoaded { get; }

        double ActualWidth { get; }

        double ActualHeight { get; }

        bool Topmost { get; set; }

        bool AllowsTransparency { get; set; }

        object Tag { get; set; }

        Visibility Visibility { get; set; }

        CommandBindingCollection CommandBindings { get; }

        /// <summary>
        /// Gets the identity of the window in the saved window layout.
        /// </summary>
        string SmartWindowID { get; }

        /// <summary>
        /// Gets or sets whether the window's position is saved when it closes.
        /// </summary>
        bool AutosaveOnWindowClosing { get; set; }

        /// <summary>
        /// Gets or sets whether the window has no close button.
        /// </summary>
        bool NoClose { get; set; }

        object FindResource(object resourceKey);

        void UpdateLayout();

        bool Focus();

        void Show();

        bool? ShowDialog();

        void Hide();

        void Close();

        bool Activate();

        event EventHandler Closed;

        event System.ComponentModel.CancelEventHandler Closing;

        event RoutedEventHandler Loaded;

        event RoutedEventHandler Unloaded;

        event RoutedEventHandler GotFocus;

        WindowStyle WindowStyle { get; set; }

        Style Style { get; set; }

        /// <summary>
        /// Gets whether the window is shown as a dialog (ShowDialog), until it closes.
        /// </summary>
        bool IsModal { get; }

        event SizeChangedEventHandler SizeChanged;

        event KeyEventHandler KeyDown;

        /// <summary>
        /// Raised once the window's content has first been drawn.
        /// </summary>
        event EventHandler ContentRendered;
    }

    /// <summary>
    /// A terminal window: the Smartpoint user control with its terminals and toolbars.
    /// </summary>
    public interface ISmartTerminalWindow : ISmartpointWindow
    {
        Controls.SmartpointUserControl SmartpointUserControl { get; set; }

        double MinWidth { get; set; }

        double MaxWidth { get; set; }

        /// <summary>
        /// Gets or sets the width the window had before it was widened.
        /// </summary>
        double PreviousWidth { get; set; }

        string Uid { get; set; }

        WindowCollection OwnedWindows { get; }

        /// <summary>
        /// Gets or sets whether the terminals of the window talk to the host natively.
        /// </summary>
        bool IsNativeMode { get; set; }

        /// <summary>
        /// Gets the progress notice shown while the window waits for the host.
        /// </summary>
        IInterstitial Interstitial { get; }

        ObservableCollection<SmartCommandToolbarButton> CommandToolbar { get; }

        ObservableCollection<SmartContextualToolbarButton> ContextualToolbar { get; }

        ObservableCollection<SmartCustomToolbarButton> CustomToolbar { get; }

        ObservableCollection<SmartPnrCustomToolbarButton> PnrCustomToolbar { get; }

        /// <summary>
        /// Gets the buttons of the window's left (navigation) toolbar of the flexible theme.
        /// </summary>
        ObservableCollection<SmartToolbarButtonBase> LeftToolbar { get; }

        ObservableCollection<SmartCustomToolbarButton> DraggableToolbarVisible { get; }

        ObservableCollection<SmartCustomToolbarButton> DraggableToolbarHidden { get; }

        ObservableCollection<UIElement> HeaderToolbar { get; }

        ObservableCollection<UIElement> WorkareasToolbar { get; }

        /// <summary>
        /// Gets which draggable toolbar buttons, by name, are shown.
        /// </summary>
        Dictionary<string, bool> ListOfVisibleButtons { get; set; }

        void ShowStatusText(string text);

        void ShowProcessing();

        void ShowReady();

        void ShowSpinner();

        void HideSpinner();

        /// <summary>
        /// Puts the keyboard focus in <paramref name="terminal"/>.
        /// </summary>
        void FocusInput(TEControl terminal);

        /// <summary>
        /// The screen the window is on.
        /// </summary>
        System.Windows.Forms.Screen Monitor();

        void Refresh();

        /// <summary>
        /// Gets the dispatcher of the window's thread, for work a timer or another thread hands it.
        /// </summary>
        System.Windows.Threading.Dispatcher Dispatcher { get; }
    }

    /// <summary>
    /// The progress notice of a terminal window: two lines of text and a progress indicator.
    /// </summary>
    public interface IInterstitial
    {
        string Message1 { get; set; }

        string Message2 { get; set; }

        void StartProgress(bool indeterminate);

        void EndProgress();
    }

    /// <summary>
    /// A dialog window of the program or a plug-in.
    /// </summary>
    public interface ISmartDialogWindow : ISmartpointWindow
    {
        double MinWidth { get; set; }

        double MinHeight { get; set; }

        double MaxWidth { get; set; }

        double MaxHeight { get; set; }

        /// <summary>
        /// Gets or sets the short name the window goes by.
        /// </summary>
        string Alias { get; set; }

        /// <summary>
        /// Gets or sets whether the window has no close button.
        /// </summary>
        bool NoClose { get; set; }

        /// <summary>
        /// Gets or sets whether the window is shown only once its content has loaded.
        /// </summary>
        bool IsDeferredShowWindow { get; set; }
    }

    /// <summary>
    /// A window holding a web browser.
    /// </summary>
    public interface ISmartBrowserWindow : ISmartpointWindow
    {
        bool NoClose { get; set; }

        WindowStyle WindowStyle { get; set; }

        /// <summary>
        /// Gets or sets the addresses the window shows.
        /// </summary>
        List<string> URLs { get; set; }

        void ShowStatusText(string text);

        void HidePartFooter();
    }

    /// <summary>
    /// The popup window of the program's short notices.
    /// </summary>
    public interface ISmartPopupWindow : ISmartpointWindow
    {
        /// <summary>
        /// Gets or sets how long the popup stays; zero keeps it until it is clicked.
        /// </summary>
        TimeSpan Duration { get; set; }
    }

    /// <summary>
    /// The sign-off window of a connection.
    /// </summary>
    public interface ISignOffWindow : ISmartpointWindow
    {
    }

    /// <summary>
    /// An advertisement popup.
    /// </summary>
    public interface ISmartAdsPopup
    {
        Window Owner { get; set; }

        object Content { get; set; }

        bool ShowActivated { get; set; }

        /// <summary>
        /// Gets whether the popup is closing.
        /// </summary>
        bool IsPopupClosing { get; }

        void Show();

        /// <summary>
        /// Places the popup next to its owner.
        /// </summary>
        void PositionPopup();

        void ClosePopUp();

        event EventHandler Closed;
    }

    /// <summary>
    /// A panel area (top, bottom, left, right) of a terminal window.
    /// </summary>
    public interface ISmartAreaControl
    {
        Visibility Visibility { get; set; }

        object Content { get; set; }
    }
}

namespace Fenvato.Smartpoint.Common
{
    using System.Collections.Generic;
    using Fenvato.Smartpoint.Controls.Models;

    /// <summary>
    /// Creates and keeps the windows of the program. The program takes the first one exported to
    /// MEF from the assemblies of its folder.
    /// </summary>
    public interface IWindowsManager
    {
        IEnumerable<ISmartTerminalWindow> SmartTerminalWindows { get; }

        IEnumerable<ISmartpointWindow> SmartpointWindows { get; }

        ISmartpointWindow CreateNewSmartpointWindow(string windowId);

        ISmartDialogWindow CreateNewSmartDialogWindow(string windowId);

        ISmartBrowserWindow CreateNewSmartBrowserWindow(string windowId);

        ISmartBrowserWindow CreateNewSmartBrowserImageViewerWindow(string windowId);

        ISmartTerminalWindow CreateNewSmartTerminalWindow(WindowModel windowModel, bool showWindow, ConnectionType connectionType);

        void EditTerminalWindow(ISmartTerminalWindow window, WindowModel windowModel);

        ISmartPopupWindow CreateNewSmartPopupWindow(string windowId);

        ISmartAdsPopup CreateNewSmartAdsPopup();

        ISignOffWindow CreateNewSignOffWindow(Connection connection, ISmartpointWindow parentWindow);

        ISmartpointWindow CreateNewSignOnWindow(Connection connection, ISmartpointWindow parentWindow, TEControl terminal);

        /// <summary>
        /// The window named <paramref name="windowId"/>; null when there is none.
        /// </summary>
        ISmartpointWindow GetWindow(string windowId);

        void DeleteSmartpointWindow(string windowId);

        void RestoreWindowLocations(ISmartpointWindow window);

        bool LoadWindowLocationsSettings(bool restoreFactoryDefaults);

        bool AreWindowPositionsSaved(ISmartpointWindow window);

        /// <summary>
        /// Gets the saved window locations (read by LoadWindowLocationsSettings), one per window id.
        /// </summary>
        IEnumerable<IWindowsSetting> WindowsSettings { get; }
    }

    /// <summary>
    /// The saved location and size of one window.
    /// </summary>
    public interface IWindowsSetting
    {
        string Id { get; }

        double Left { get; }

        double Top { get; }

        double Width { get; }

        double Height { get; }
    }
}
