/*
 * Indexes the queue-count controls of terminal windows by the Id of each window's connection type,
 * with an empty key for windows that have no connection. AddQueueCountControl files a control
 * under the key of its window's current connection. WindowConnectionModified moves a window's
 * control after its connection changes: it finds the control in the window's bottom panel, looks
 * up the group that holds it, removes it from there and adds it again under the new key. A group
 * left empty by the move is removed from the dictionary.
 */
namespace Fenvato.Plugins.QueueCount
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using Fenvato.Smartpoint;
    using Fenvato.Smartpoint.Common;

    internal class QueuesConnectionTypeDictionary : Dictionary<string, ConnectionQueuesList>
    {
        internal void AddQueueCountControl(SmartTerminalWindow window, QueueCountControl queueCountControl)
        {
            Connection windowConnection = Helper.GetWindowConnection(window);
            // An empty string stands for a window with no connection, so all such controls share
            // one group.
            string idConnection = string.Empty;
            if (windowConnection != null)
            {
                idConnection = windowConnection.ConnectionType.Id;
            }

            if (this.ContainsKey(idConnection))
            {
                ConnectionQueuesList connectionQueues = this[idConnection];
                if (connectionQueues == null)
                {
                    connectionQueues = new ConnectionQueuesList(windowConnection);
                }

                connectionQueues.Add(queueCountControl);
            }
            else
            {
                // A new group remembers the connection it was created with. GetOldConnection later
                // reads that connection back to derive the group's key.
                var currentConnQueues = new ConnectionQueuesList(windowConnection);
                currentConnQueues.Add(queueCountControl);
                this.Add(idConnection, currentConnQueues);
            }
        }

        internal void WindowConnectionModified(SmartTerminalWindow window)
        {
            if (window != null)
            {
                QueueCountControl queueCountControl = this.GetQueueCountControl(window);
                Connection oldConnection = this.GetOldConnection(queueCountControl);

                string oldIdConnectionType = string.Empty;
                if (oldConnection != null)
                {
                    oldIdConnectionType = oldConnection.ConnectionType.Id;
                }

                // remove the queueCountControl from its previous connection type
                if (this.ContainsKey(oldIdConnectionType))
                {
                    // The key derived from the group's stored connection is the key the group was
                    // filed under, so this lookup reaches the control's current group.
                    this[oldIdConnectionType].ListQueues.Remove(queueCountControl);
                    if (this[oldIdConnectionType].ListQueues.Count == 0)
                    {
                        this.Remove(oldIdConnectionType);
                    }
                }

                this.AddQueueCountControl(window, queueCountControl);
            }
        }

        private Connection GetOldConnection(QueueCountControl queueCountControl)
        {
            Connection oldConnection = null;

            if (queueCountControl != null)
            {
                // The control must already belong to a group, because First throws
                // InvalidOperationException when no group contains it.
                Connection connection = this.Values.Where(queue => queue.ListQueues.Contains(queueCountControl)).Select(queue => queue.Connection).First();
                oldConnection = connection;
            }

            return oldConnection;
        }

        private QueueCountControl GetQueueCountControl(SmartTerminalWindow window)
        {
            QueueCountControl queueCountControl = null;

            StackPanel stackPanel = window.CustomBottomPanel;
            if (stackPanel != null)
            {
                // Takes the first QueueCountControl among the panel's children, or null when the
                // panel has none.
                queueCountControl = stackPanel.Children.OfType<QueueCountControl>().FirstOrDefault();
            }

            return queueCountControl;
        }
    }
}
