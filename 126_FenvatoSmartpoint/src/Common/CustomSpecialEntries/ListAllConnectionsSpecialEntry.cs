/*
 * Walks every Smart Terminal window and each pane in it, writing a block of connection details per
 * pane into one text, then shows that text in the stored pane. Connections whose factory is
 * ElsavanDesktopFactory get extra lines: connection name, connection ID, client ID, a mode flag
 * and a short source ID. Other panes skip these and so print no connection ID. A footer ends the
 * list.
 */
using System;
using System.Text;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;
using DesktopInstrumentation;
using Fenvato.TravelData;
using Fenvato.TravelData.Factory;
using System.Globalization;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    using SmartpointUserControl = Fenvato.Smartpoint.Controls.SmartpointUserControl;
    /// <summary>
    /// Lists every pane of every Smart Terminal window, with extra Elsavan Desktop details.
    /// </summary>
    class ListAllConnectionsSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;
        public ListAllConnectionsSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }
        public bool Execute()
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var window in UIHelper.Instance.SmartTerminalWindows)
            {
                // Each window's block starts with its window ID on a line of its own, so the pane
                // blocks that follow belong to the last ID printed.
                strBuilder.AppendLine(window.SmartWindowID);
                foreach (TEControl te in window.SmartpointUserControl.TEControls)
                {
                    // Every pane starts with its pane ID, its connection type ID, and the runtime
                    // class name of its connection type from GetType.
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorPaneID, te.Guid.ToString()));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnTypeID, te.Connection.ConnectionType.Id));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnType, te.Connection.ConnectionType.GetType()));
                    // The cast to GdConnection below is only done when the factory is
                    // ElsavanDesktopFactory.
                    if (te.Connection.CommunicationFactory is ElsavanDesktopFactory)
                    {
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListGDConnectionname, ((GdConnection)te.Connection.ConnectionType).ConnectionName.Name));
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnectionID, te.Connection.Guid.ToString()));
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListGDClientid, ((GdConnection)te.Connection.ConnectionType).ConnectionName.ClientID));
                        // The mode value is formatted with the invariant culture, so it reads the
                        // same on every locale.
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListGDIsApollo, ((GdConnection)te.Connection.ConnectionType).ConnectionName.ApolloElsavanMode.ToString(System.Globalization.CultureInfo.InvariantCulture)));
                        var sourceId = ((GdConnection)te.Connection.ConnectionType).SourceId;
                        // Only the last two characters of the source ID are shown; for "ABCD12"
                        // this prints "12". The ID must be at least two characters long for
                        // Substring to accept the start index.
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.SpecialEntryListGDSId, sourceId.Substring(sourceId.Length - 2, 2)));
                    }
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorDescription, te.Connection.ConnectionType.Description));
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorUApiKey, te.Connection.ConnectionType.UniversalApiKey));
                    // Only the last 15 characters of a session ID are shown; a shorter ID is
                    // shown whole.
                    if (te.Connection.SessionID.Length > 0)
                    {
                        // For example, a 20-character session ID is cut from index 5, its last 15
                        // characters are shown, and the ListConnSelectorConnectionNotSANS text is
                        // appended after them.
                        strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnection, te.Connection.SessionID.Substring(Math.Max(0, te.Connection.SessionID.Length - 15)) + ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorConnectionNotSANS));
                    }
                    strBuilder.AppendLine(string.Format(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorIsDefault, te.Connection.ConnectionType.IsDefault.ToString()));
                }
            }
            // The footer is appended once, after all windows, so when there are no windows the
            // output is the footer alone.
            strBuilder.AppendLine(ConnectPipeApiNames.ApiMethodResponseSuccess.ListConnSelectorFooter);
            // Output goes to the pane given at construction, not to UIHelper's current pane.
            UIHelper.Instance.ShowMessageInTerminal(strBuilder.ToString(), teControl, true);
            return true;
        }
    }
}
