/*
 * Builds a multi-line text report of the terminal control's connection, its connection type and
 * communication factory, and prints it in that same terminal.
 */
using System;
using System.Globalization;
using Fenvato.Smartpoint.Controls;
using Fenvato.Smartpoint.Helpers.UI;

namespace Fenvato.Smartpoint.Common.CustomSpecialEntries
{
    /// <summary>
    /// Displays the connection information of the terminal which the command is entered in
    /// </summary>
    internal class ConnectionSpecialEntry : ISpecialEntry
    {
        private TEControl teControl;

        public ConnectionSpecialEntry(TEControl teControl)
        {
            this.teControl = teControl;
        }

        /// <summary>
        /// Every line dereferences teControl.Connection, and most also ConnectionType, so a null in
        /// either throws NullReferenceException before anything is shown.
        /// </summary>
        public bool Execute()
        {
            string info = string.Empty;
            info += "TE Control Information" + Environment.NewLine;
            // The spaces inside the format strings pad the labels so their values line up in the
            // terminal output.
            info += string.Format("TE Control Connection GDS:                                {0}", teControl.Connection.ConnectionType.Gds) + Environment.NewLine;
            info += string.Format("TE Control Connection Guid:                        {0}", teControl.Connection.Guid.ToString()) + Environment.NewLine;
            info += string.Format("TE Control Connection Description:           {0}", teControl.Connection.ConnectionType.Description) + Environment.NewLine;
            info += string.Format("TE Control Connection Is Default:                    {0}", teControl.Connection.ConnectionType.IsDefault.ToString(CultureInfo.InvariantCulture)) + Environment.NewLine;
            // GetType prints the runtime type names of the connection type and factory objects,
            // not their contents.
            info += string.Format("TE Control Connection Connection Type:      {0}", teControl.Connection.ConnectionType.GetType()) + Environment.NewLine;
            info += string.Format("TE Control Connection Communication Factory: {0}", teControl.Connection.CommunicationFactory.GetType()) + Environment.NewLine;
            info += string.Format("TE Control Last Entry: {0}", teControl.Connection.LastEntry) + Environment.NewLine;
            // ToLongTimeString formats with the current culture and drops the date part.
            info += string.Format("TE Control Last Entry Sent at: {0}", teControl.Connection.LastEntrySentAt.ToLongTimeString()) + Environment.NewLine;
            info += string.Format("Session ID: {0}", teControl.Connection.SessionID) + Environment.NewLine;
            info += string.Format("UAPI Key: {0}", teControl.Connection.ConnectionType.UniversalApiKey) + Environment.NewLine;

            // The report is sent to the stored teControl, not to the UIHelper's current terminal.
            UIHelper.Instance.ShowMessageInTerminal(info, teControl);
            return true;
        }
    }
}
