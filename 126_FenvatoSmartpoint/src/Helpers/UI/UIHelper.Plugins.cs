using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Fenvato.Smartpoint.Helpers.UI
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;

    /// <summary>
    /// Window and tools menu helpers the plug-ins call.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// The program window the agent is working in: the active window that is shown (not a
        /// hidden helper window); else the active window as <see cref="GetActiveWindow"/> finds it.
        /// </summary>
        public Window GetRealActiveWindow()
        {
            return Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w.IsVisible) ?? GetActiveWindow();
        }

        /// <summary>
        /// Makes <paramref name="command"/> (and its key gestures) run <paramref name="action"/> in
        /// <paramref name="window"/>.
        /// </summary>
        public void BindCommandToSmartpointWindow(System.Windows.Input.ICommand command, System.Action action, Common.ISmartTerminalWindow window)
        {
            if (window == null)
            {
                return;
            }

            window.CommandBindings.Add(new System.Windows.Input.CommandBinding(command, (sender, e) => action()));
        }

        /// <summary>
        /// Puts <paramref name="menuItem"/> in the tools menu of <paramref name="smartpointUserControl"/>
        /// at <paramref name="position"/> (at the end when the menu has fewer items), the grid view's
        /// tools menu when the control is in grid view and has one.
        /// </summary>
        public bool SetMenuItemInToolsMenu(MenuItem menuItem, SmartpointUserControl smartpointUserControl, int position)
        {
            if (smartpointUserControl == null)
            {
                Tracing.LogWarning("SmartUserControl is null");
                return false;
            }

            MenuItem rootMenuItem = smartpointUserControl.IsInGridView
                ? GetToolsGridViewMenu(smartpointUserControl) ?? GetToolsMenu(smartpointUserControl)
                : GetToolsMenu(smartpointUserControl);
            if (rootMenuItem == null)
            {
                Tracing.LogWarning("Root Menu is null");
                return false;
            }

            rootMenuItem.Items.Insert(System.Math.Max(0, System.Math.Min(position, rootMenuItem.Items.Count)), menuItem);
            return true;
        }
    }
}
