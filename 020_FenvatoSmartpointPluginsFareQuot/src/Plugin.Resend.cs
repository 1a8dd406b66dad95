using System.Linq;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Plugins.FareQuoteRecorder
{
    public partial class Plugin
    {
        /// <summary>
        /// Sends the best buy request stored for the window with id <paramref name="currentTerminalId"/>
        /// to the host again, through the window's connection (so the entry handlers of the
        /// terminal do not see it a second time): the host then holds that quote for the entry
        /// that follows. False when no request is stored for the window or the window is gone.
        /// </summary>
        private bool ResendFareQuoteEntry(string currentTerminalId)
        {
            string storedEntry;
            if (!fareQuoteEntriesPerformed.TryGetValue(currentTerminalId, out storedEntry))
            {
                return false;
            }

            TEControl terminal = UIHelper.Instance.GetAllTEControls().FirstOrDefault(t => t.Guid.ToString() == currentTerminalId);
            if (terminal == null)
            {
                return false;
            }

            terminal.Connection.SendEntry(storedEntry);
            return true;
        }
    }
}
