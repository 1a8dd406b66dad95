/*
 * Walks every Smart Terminal window and each of its panes, appending the window ID and then a
 * fixed block of connection lines for each pane. The whole text, ended by a footer, is shown in
 * the stored pane. Unlike the all-connections listing, every pane gets its connection ID, and no
 * pane gets the factory-specific lines.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Fenvato.Smartpoint.Controls;
using Fenvato.TravelData;
using DesktopInstrumentation;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Lists every pane of every Smart Terminal window with its connection details, without Elsavan
    /// Desktop fields.
    /// </summary>
    class ListConnectionsSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public ListConnectionsSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                // The window ID line marks where that window's panes begin.
                strBuilder.AppendLine(window.SmartWindowID);
                IEnumerable<TEControl> teControls = window.SmartpointUserControl.TEControls;
                foreach (TEControl te in teControls)
                {
                    // Each pane prints its pane ID, connection type ID, connection ID, type name,
                    // description and universal API key, then the optional session line and the
                    // default flag.
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorPaneID, te.Guid.ToString()));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnTypeID, te.Connection.ConnectionType.Id));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnectionID, te.Connection.Guid.ToString()));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnType, te.Connection.ConnectionType.GetType()));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorDescription, te.Connection.ConnectionType.Description));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorUApiKey, te.Connection.ConnectionType.UniversalApiKey));
                    // An empty session ID prints no session line; an ID shorter than 15
                    // characters is shown whole.
                    if (te.Connection.SessionID.Length > 0)
                    {
                        // With an 8-character ID, Math.Max clamps the start index at 0, so
                        // Substring returns all 8 characters.
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnection, te.Connection.SessionID.Substring(Math.Max(0, te.Connection.SessionID.Length - 15)) + ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnectionNotSANS));
                    }
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorIsDefault, te.Connection.ConnectionType.IsDefault.ToString()));
                }
            }
            // The footer is added once, after every window, so when there are no windows the
            // output is just the footer.
            strBuilder.AppendLine(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorFooter);
            // The text is shown in the pane passed at construction.
            UIHelper.Instance.ShowMessageInTerminal(strBuilder.ToString(), teControl, true);
            return true;
        }
    }
}
