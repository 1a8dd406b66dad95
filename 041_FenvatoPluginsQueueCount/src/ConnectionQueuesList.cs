/*
 * Groups QueueCountControl instances that share one connection, and keeps the Connection they were
 * grouped under next to the list.
 */
namespace Fenvato.Plugins.QueueCount
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using Fenvato.Smartpoint;
    using Fenvato.Smartpoint.Common;
    using Fenvato.TravelData;

    internal class ConnectionQueuesList
    {
        public ConnectionQueuesList()
            : this(null)
        { }

        /// <summary>
        /// The list starts empty, and connection may be null, which is what the parameterless
        /// constructor passes.
        /// </summary>
        public ConnectionQueuesList(Connection connection)
        {
            this.ListQueues = new List<QueueCountControl>();
            this.Connection = connection;
        }

        public List<QueueCountControl> ListQueues { get; set; }

        public Connection Connection { get; set; }

        internal void Add(QueueCountControl queueCountControl)
        {
            this.ListQueues.Add(queueCountControl);
        }
    }
}
