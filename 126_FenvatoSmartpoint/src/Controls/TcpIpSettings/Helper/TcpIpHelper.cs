/*
 * Performs or asks for an application restart after TCP/IP settings change. With zero connections
 * listed it restarts at once; otherwise it asks first.
 */
using Fenvato.Smartpoint.Properties;
using System;
using Fenvato.Smartpoint.Helpers.Core;
using System.Windows;
using Fenvato.Smartpoint.Helpers.UI;
using Fenvato.HostAccess;

namespace Fenvato.Smartpoint.Controls.TcpIpSettings.Helper
{
    public static class TcpIpHelper
    {
        public static void DisplayRestartMessage()
        {
            if (Fenvato.HostAccess.HostAccess.Instance.NumberConnectionList() == 0)
            {
                CoreHelper.Instance.RestartSmartpoint();
            }
            else
            {
                string message = Resources.CONNECTION_STRUCTURED_TOOLS_MENU_ITEM + Environment.NewLine;
                message += Resources.CONNECTION_TCPIP_TOOLS_MENU_ITEM + Environment.NewLine;
                message = string.Format("{0}{1}{2}{3}", Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_A, Environment.NewLine, message, Resources.APPSETTINGS_SELECTIONS_NEED_RESTART_C);

                // The prompt lists the two affected menu items, each on its own line, between the
                // two restart texts, and only a Yes answer restarts.
                if (UIHelper.Instance.ShowMessageBox(message, MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.Yes))
                    CoreHelper.Instance.RestartSmartpoint();
            }
        }
    }
}
