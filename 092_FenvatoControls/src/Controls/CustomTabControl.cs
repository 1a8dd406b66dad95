using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    ///     Объект TabControl с возможностью использовать Automation Testing методики
    /// </summary>
    public class CustomTabControl : TabControl
    {
        /// <summary>
        /// Uses GenericAutomationPeer in place of the default TabControl peer so automation tests
        /// can reach the tabs.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new GenericAutomationPeer(this);
        }
    }
}
