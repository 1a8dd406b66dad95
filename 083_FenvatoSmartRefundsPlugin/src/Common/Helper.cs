using System.Collections.Generic;
using System.Linq;

using Fenvato.Smartpoint.Common;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.SmartRefunds.Plugin.Common
{
    /// <summary>
    /// What the refund plug-in shares between its handler, its window and the host: the one
    /// handler, the Tools menu entry and the terminal of the current window.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// The terminal entry that opens the refund window.
        /// </summary>
        internal const string RefundEntry = "#TPREFUND";

        /// <summary>
        /// Gets or sets the handler that owns the refund window.
        /// </summary>
        internal static Handler GlobalHandler { get; set; }

        /// <summary>
        /// Adds a Refund item to the Tools menu of every terminal window, and of every window made
        /// later; it opens the refund window as the entry #TPREFUND does.
        /// </summary>
        internal static void AddMenuItem()
        {
            foreach (ISmartTerminalWindow window in UIHelper.Instance.SmartTerminalWindows)
            {
                AddMenuItem(window);
            }

            UIHelper.Instance.OnCreateSmartpointWindow += (sender, e) => AddMenuItem(sender as ISmartTerminalWindow);
        }

        private static void AddMenuItem(ISmartTerminalWindow window)
        {
            if (window == null)
            {
                return;
            }

            var menuItem = new SmartMenuItem { Header = Properties.Resources.WINDOW_TITLE };
            menuItem.Click += (sender, e) => GlobalHandler.HandleInputCommand(new TerminalEventArgs { TerminalEntry = RefundEntry });
            UIHelper.Instance.SetMenuItemInToolsMenu(menuItem, window.SmartpointUserControl);
        }

        /// <summary>
        /// Shows <paramref name="text"/> on the current terminal, followed by a start-of-message
        /// mark when <paramref name="addSom"/>.
        /// </summary>
        internal static void SendTerminalOutput(string text, bool addSom)
        {
            UIHelper.Instance.ShowMessageInTerminal(text, UIHelper.Instance.CurrentTEControl, addSom);
        }

        /// <summary>
        /// Sends <paramref name="command"/> to the host of the current terminal and returns the
        /// lines of its answer.
        /// </summary>
        internal static List<string> SendAndReceiveTerminalCommand(string command)
        {
            return UIHelper.Instance.CurrentTEControl.Connection.CommunicationFactory.SendTerminalCommand(command).ToList();
        }
    }
}
