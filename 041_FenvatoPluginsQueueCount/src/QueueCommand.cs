/*
 * Declares four routed UI commands for the queue-count plugin, each owned by QueueCommand so that
 * command bindings can refer to them through that type.
 */
namespace Fenvato.Plugins.QueueCount {
    using System.Windows.Input;

    public static class QueueCommand {
        /// <summary>
        /// Each command uses the same string for its text and its name.
        /// </summary>
        public static RoutedUICommand LoadQueues = new RoutedUICommand("LoadQueues", "LoadQueues", typeof(QueueCommand));

        public static RoutedUICommand EnableQueuePolling = new RoutedUICommand("EnableQueuePolling", "EnableQueuePolling", typeof(QueueCommand));

        public static RoutedUICommand SetupQueues = new RoutedUICommand("SetupQueues", "SetupQueues", typeof(QueueCommand));

        public static RoutedUICommand QCA = new RoutedUICommand("QCA", "QCA", typeof(QueueCommand));
    }
}
