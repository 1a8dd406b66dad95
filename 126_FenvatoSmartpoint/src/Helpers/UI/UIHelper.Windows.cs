using System;
using System.Linq;
using System.Windows.Controls.Primitives;
using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;

namespace Fenvato.Smartpoint.Helpers.UI
{
    /// <summary>
    /// The terminal windows' activation and their toolbars' toggle buttons, as the GallaDor
    /// framework (part 138) and the smart panel plug-ins use them.
    /// </summary>
    public partial class UIHelper
    {
        /// <summary>
        /// Raised when a terminal window becomes the active window; the sender is that window.
        /// </summary>
        public event EventHandler<EventArgs> OnTerminalWindowActivated;

        /// <summary>
        /// Closes (unchecks) the toggle buttons of the current terminal window's toolbars that
        /// are open, so the button of a window or panel that was closed shows it closed.
        /// </summary>
        public void CloseToggleButton()
        {
            var window = this.CurrentSmartTerminalWindow;
            if (window == null)
            {
                return;
            }

            var buttons = window.PnrCustomToolbar.Cast<ToggleButton>()
                .Concat(window.CustomToolbar)
                .Concat(window.ContextualToolbar)
                .Concat(window.LeftToolbar);
            foreach (var button in buttons.Where(b => b.IsChecked == true).ToList())
            {
                button.IsChecked = false;
            }
        }

        /// <summary>
        /// Raises <see cref="OnTerminalWindowActivated"/> for <paramref name="window"/>.
        /// </summary>
        internal void TerminalWindowActivated(ISmartTerminalWindow window)
        {
            this.OnTerminalWindowActivated?.Invoke(window, EventArgs.Empty);
        }
    }
}
