using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    ///     TextBlock объект способный вызывать события Automation peer
    /// </summary>
    public class AutomationTextBlock : TextBlock
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new AutomatableTextBlockAutomationPeer(this);
        }

        /// <summary>
        ///     Объявляем свой Automation Peer, и переопределяем метод проверки доступености Automation Control элемента
        /// </summary>
        private class AutomatableTextBlockAutomationPeer : TextBlockAutomationPeer
        {
            public AutomatableTextBlockAutomationPeer(TextBlock owner)
                : base(owner)
            {
            }

            /// <summary>
            /// Reporting true makes the text block appear in the control view of the UI automation
            /// tree, so tests can find it.
            /// </summary>
            protected override bool IsControlElementCore()
            {
                return true;
            }
        }
    }
}
