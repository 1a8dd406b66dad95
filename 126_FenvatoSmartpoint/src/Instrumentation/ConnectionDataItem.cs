#region Using Directives


#endregion

namespace Fenvato.Smartpoint.Instrumentation
{
    /// <summary>
    /// This Data item holds the datafields which are present in Connection Table.
    /// </summary>
    class ConnectionDataItem
    {
        /// <summary>
        /// Gets or sets the connection id.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        public string ConnectionId { get; set; } ///The connection Id as in the Apps.Host.Connection
        /// <summary>
        /// Gets or sets the client id.
        /// </summary>
        /// <value>
        /// The client id.
        /// </value>
        public string ClientId { get; set; } ///The client id with which this connection is associated
        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>
        /// The connection session values or the session identifier.
        /// </value>
        public string Gtid { get; set; } ///The connection sessions values string
    }
}
