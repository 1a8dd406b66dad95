using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;

namespace Fenvato.Controls.Controls
{
    /// <summary>
    /// An automation peer that shows UI automation every element inside its owner (the peers of
    /// the nearest elements in the visual tree, also those inside templates), so automated tests
    /// can reach them.
    /// </summary>
    public class GenericAutomationPeer : FrameworkElementAutomationPeer
    {
        public GenericAutomationPeer(FrameworkElement owner)
            : base(owner)
        {
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            AddChildPeers(Owner, children);
            return children;
        }

        private static void AddChildPeers(DependencyObject parent, List<AutomationPeer> children)
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                AutomationPeer peer = child is UIElement element ? UIElementAutomationPeer.CreatePeerForElement(element) : null;
                if (peer != null)
                {
                    children.Add(peer);
                }
                else
                {
                    AddChildPeers(child, children);
                }
            }
        }
    }
}
