/*
 * Tracks a stack of assist windows and switches the main window between two modes. While inactive,
 * the windows are hidden and the toolbar menu item, the connections list and the work-area buttons
 * are disabled and greyed. While active, those controls are restored and the hidden windows reopen
 * one at a time as modal dialogs. Windows enter through Push and leave through Pop, called
 * directly or from their Closed event. The controls' own colors are captured on the first disable,
 * so Disable must run before Enable can restore them. Ctrl+H, wired by SetUpMinimizingCommand,
 * switches the mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.GallaDor.Framework.Interfaces;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.GallaDor.Business.Managers
{
    public sealed class PnrAssistStatusManager
    {
        private readonly ISmartpointCoreService coreService;
        /// <summary>
        /// The disabled schemes are fixed at construction: grey text for the menu, and a
        /// translucent light background at half opacity for the connection panels and the work-area
        /// buttons.
        /// </summary>
        private readonly ColorScheme menuDisabledColorScheme;
        private readonly ColorScheme panelDisabledColorScheme;
        private readonly ColorScheme radioButtonDisabledColorScheme;
        private readonly ISmartTerminalWindow activeWindow;
        /// <summary>
        /// The enabled schemes start null and are filled from the live controls the first time
        /// those controls are disabled. Each is a single snapshot that is reused for every matching
        /// control.
        /// </summary>
        private ColorScheme menuEnabledColorScheme;
        private ColorScheme panelEnabledColorScheme;
        private ColorScheme radioButtonEnabledColorScheme;

        /// <summary>
        /// Starts true, so the manager reports itself active until the first Disable that finds
        /// tracked windows.
        /// </summary>
        private bool active = true;

        /// <summary>
        /// Keys count down from 1 (1, 0, -1, ...), so the sorted order puts the newest window first
        /// and FirstOrDefault picks the latest pushed. Each new key is one below the lowest key
        /// in use, so keys do not repeat after a Pop.
        /// </summary>
        private readonly SortedDictionary<int, ISmartpointWindow> windowCreationParametersMapping =
            new SortedDictionary<int, ISmartpointWindow>();

        public PnrAssistStatusManager(ISmartpointCoreService coreService)
        {
            activeWindow = UIHelper.Instance.CurrentSmartTerminalWindow;
            this.coreService = coreService;

            menuDisabledColorScheme = ColorScheme.From(null,
                (Brush)new BrushConverter().ConvertFrom("#AAAAAA"), 1);

            var panelColor = (Brush)new BrushConverter().ConvertFrom("#77F2F2F2");
            panelDisabledColorScheme = ColorScheme.From(panelColor, null, 0.5);
            radioButtonDisabledColorScheme = ColorScheme.From(panelColor, null, 0.5);
        }

        public event EventHandler ActiveChanged;

        /// <summary>
        /// The private setter raises ActiveChanged on every assignment, even when the value does
        /// not change.
        /// </summary>
        public bool Active
        {
            get { return active; }
            private set
            {
                active = value;
                OnActiveChanged();
            }
        }

        public int MinimizedWindowsCount
        {
            // Counts every tracked window whose Visibility is Hidden or Collapsed, that is,
            // anything other than Visible.
            get { return windowCreationParametersMapping.Count(w => w.Value.Visibility != Visibility.Visible); }
        }

        /// <summary>
        /// Determines whether the window exists in the list
        /// </summary>
        /// <param name="window">Window</param>
        /// <returns>True if window exists. Otherwise, false</returns>
        public bool Contains(ISmartpointWindow window)
        {
            // Compares the window objects with Equals, whereas Pop matches by a string id.
            return windowCreationParametersMapping.Any(pair => pair.Value.Equals(window));
        }

        /// <summary>
        /// Disables the workarea buttons, connection drop down list and the window
        /// </summary>
        /// <param name="menu">Toolbar button</param>
        public void Disable(MenuItem menu)
        {
            // With no tracked windows nothing is disabled and Active keeps its value.
            if (!windowCreationParametersMapping.Any())
            {
                return;
            }

            EnableMenuItem(menu, false);
            EnableConnectionsPanel(false);
            EnableWorkAreaPanel(false);

            // The count is read once. Each pass hides the newest window that is still visible, so
            // after count passes every window that was visible is hidden.
            for (int count = windowCreationParametersMapping.Count, i = 0; i < count; i++)
            {
                var window = windowCreationParametersMapping.FirstOrDefault(pair => pair.Value.IsVisible);

                if (window.Value != null) window.Value.Hide();
            }

            // Set last, so ActiveChanged listeners see the controls already disabled and the
            // windows already hidden.
            Active = false;
        }

        /// <summary>
        /// Enables the workarea buttons, connection drop down list and the window
        /// </summary>
        /// <param name="menu">Toolbar button</param>
        public void Enable(MenuItem menu)
        {
            EnableMenuItem(menu, true);
            EnableConnectionsPanel(true);
            EnableWorkAreaPanel(true);

            var count = windowCreationParametersMapping.Count;

            // Set before reopening any window because ShowDialog blocks. A Ctrl+H pressed inside
            // the dialog runs Disable, which sets Active to false and ends this loop.
            Active = true;

            for (int i = 0; i < count; i++)
            {
                if (!Active) break;

                // Picks the newest loaded window that is hidden. ShowDialog does not return until
                // that window is hidden again or closed.
                var window = windowCreationParametersMapping.FirstOrDefault(pair => pair.Value.IsLoaded && !pair.Value.IsVisible);

                if (window.Value != null) window.Value.ShowDialog();

                if (!Active) break;

                // Assigned again so that ActiveChanged fires once for each dialog that ended
                // without a disable.
                Active = true;
            }
        }

        /// <summary>
        /// Gets the minimized windows names
        /// </summary>
        /// <returns>Windows name</returns>
        public IEnumerable<string> GetPrnAssistWindowNames()
        {
            // Yields the SmartWindowID of each hidden window, newest first. The query is lazy, so
            // it reflects the stack at the time it is enumerated.
            return windowCreationParametersMapping.Where(x => !x.Value.Visibility.Equals(Visibility.Visible))
                .Select(item => item.Value.SmartWindowID);
        }

        /// <summary>
        /// Removes window from list
        /// </summary>
        /// <param name="window">Window</param>
        public void Pop(ISmartpointWindow window)
        {
            // Compares each stored window's ToString with the argument's SmartWindowID using an
            // exact, culture-invariant comparison. Only the first match is removed, which is the
            // newest one.
            var item = windowCreationParametersMapping.FirstOrDefault(w => w.Value.ToString()
                    .Equals(window.SmartWindowID, StringComparison.InvariantCulture));

            if (item.Value != null)
            {
                // Unhooking Closed stops a removed window from reaching OnWindowClosed later.
                item.Value.Closed -= OnWindowClosed;
                windowCreationParametersMapping.Remove(item.Key);
            }
        }

        /// <summary>
        /// Add window to list
        /// </summary>
        /// <param name="window">Window</param>
        public void Push(ISmartpointWindow window)
        {
            // Subscribing to Closed lets a window remove itself when it closes. Pushing the same
            // window twice adds two entries and two handlers.
            window.Closed += OnWindowClosed;
            windowCreationParametersMapping.Add(windowCreationParametersMapping.Count == 0 ? 1 : windowCreationParametersMapping.Keys.First() - 1, window);
        }

        /// <summary>
        /// Adds the Ctrl+H minimize/restore key handler to the window once it is loaded
        /// </summary>
        public void SetUpMinimizingCommand(ISmartpointWindow newWindow)
        {
            if (coreService != null)
            {
                // The handler is attached only once the window has loaded, and only when a core
                // service exists, since the menu item passed to Enable and Disable comes from it.
                newWindow.Loaded += (sender, args) =>
                {
                    var window = sender as Window;

                    if (window != null)
                    {
                        window.PreviewKeyDown += (o, e) =>
                        {
                            // Enable runs only when the manager is inactive and at least one
                            // window is hidden. Every other Ctrl+H goes to Disable.
                            if (e.Key == Key.H && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                            {
                                if (!Active && MinimizedWindowsCount > 0)
                                {
                                    Enable(coreService.PnrAssistMenu);
                                }
                                else
                                {
                                    Disable(coreService.PnrAssistMenu);
                                }

                                // Marking the key as handled stops Ctrl+H from reaching the
                                // window's own controls.
                                e.Handled = true;
                            }
                        };
                    }
                };
            }
        }

        private void EnableConnectionsPanel(bool enable)
        {
            var window = UIHelper.Instance.MainWindow;

            if (window != null)
            {
                // Looks for the ItemsControl named ConnectionsPanel in the main window; if it is
                // not found, the method changes nothing.
                var controls = window.Descendants<ItemsControl>().OfType<ItemsControl>().ToList();

                if (controls.Any(x => x.Name == "ConnectionsPanel"))
                {
                    var primaryConnectionList = controls.First(x => x.Name == "ConnectionsPanel");

                    if (primaryConnectionList.Descendants<ItemsPresenter>().Any())
                    {
                        // Only the first ItemsPresenter is toggled, which blocks interaction with
                        // the listed connections.
                        primaryConnectionList.Descendants<ItemsPresenter>().OfType<ItemsPresenter>().First().IsEnabled = enable;
                    }

                    primaryConnectionList.ToolTip = !enable ? "Connection cannot be changed so long a form is minimized" : string.Empty;

                    if (primaryConnectionList.Descendants<WrapPanel>().Any())
                    {
                        foreach (var wrapPanel in primaryConnectionList.Descendants<WrapPanel>().OfType<WrapPanel>())
                        {
                            if (!enable)
                            {
                                // The enabled look is taken from the first WrapPanel before it is
                                // greyed, and Enable later restores that look to every WrapPanel.
                                if (panelEnabledColorScheme == null)
                                {
                                    panelEnabledColorScheme = ColorScheme.From(wrapPanel);
                                }

                                panelDisabledColorScheme.ApplyTo(wrapPanel);
                            }
                            else
                            {
                                panelEnabledColorScheme.ApplyTo(wrapPanel);
                            }
                        }
                    }
                }
            }
        }

        private void EnableMenuItem(MenuItem menu, bool enable)
        {
            if (menu != null)
            {
                menu.IsEnabled = enable;

                if (menu.Descendants<TextBlock>().Any())
                {
                    var content = menu.Descendants<TextBlock>().OfType<TextBlock>().First();

                    if (!menu.IsEnabled)
                    {
                        if (menuEnabledColorScheme == null)
                        {
                            menuEnabledColorScheme = ColorScheme.From(content);
                        }

                        menuDisabledColorScheme.ApplyTo(content);
                    }
                    else
                    {
                        menuEnabledColorScheme.ApplyTo(content);
                    }
                }
            }
        }

        private void EnableWorkAreaPanel(bool enable)
        {
            var window = UIHelper.Instance.MainWindow;

            if (window != null)
            {
                // Works like EnableConnectionsPanel, but on the Canvas named WorkAreasPanel, and
                // recolors each WorkAreaRadioButton instead of wrap panels.
                var controls = window.Descendants<Canvas>().OfType<Canvas>().ToList();

                if (controls.Any(x => x.Name == "WorkAreasPanel"))
                {
                    var workAreaPanel = controls.First(x => x.Name == "WorkAreasPanel");

                    if (workAreaPanel.Descendants<ItemsPresenter>().Any())
                    {
                        workAreaPanel.Descendants<ItemsPresenter>().OfType<ItemsPresenter>().First().IsEnabled = enable;
                    }

                    workAreaPanel.ToolTip = !enable ? "Work area cannot be changed so long a form is minimized" : string.Empty;

                    if (workAreaPanel.Descendants<WorkAreaRadioButton>().Any())
                    {
                        foreach (var radioButton in workAreaPanel.Descendants<WorkAreaRadioButton>().OfType<WorkAreaRadioButton>())
                        {
                            if (!enable)
                            {
                                if (radioButtonEnabledColorScheme == null)
                                {
                                    radioButtonEnabledColorScheme = ColorScheme.From(radioButton);
                                }

                                radioButtonDisabledColorScheme.ApplyTo(radioButton);
                            }
                            else
                            {
                                radioButtonEnabledColorScheme.ApplyTo(radioButton);
                            }
                        }
                    }
                }
            }
        }

        private void OnActiveChanged()
        {
            // Copying the delegate into a local avoids a race if the last subscriber detaches
            // between the null check and the call.
            var handler = ActiveChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            var closedWindow = sender as ISmartpointWindow;

            // Only windows that are still tracked are popped, so a window already removed through
            // Pop is ignored.
            if (closedWindow != null && Contains(closedWindow))
            {
                Pop(closedWindow);
            }
        }
    }
}
