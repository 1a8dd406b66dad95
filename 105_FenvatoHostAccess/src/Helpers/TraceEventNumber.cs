/*
 * Lists the numeric IDs passed to TraceSource.TraceEvent, grouped by range: 1000s informational,
 * 2000 warning, 3000s error.
 */
using Microsoft.Win32;


namespace Fenvato.HostAccess.Helpers
{
    /// <summary>
    /// Tracing numbers for the HostAccess Service
    /// </summary>
    internal enum TraceEventNumber
    {
        None = 0,

        Transaction = 1000,
        EndPointAddress = 1001,
        SendingData = 1002,
        SocketClosed = 1003,
        ConnectionClosed = 1004,

        Warning = 2000,

        /// <summary>
        /// IDs from 3001 up are logged with TraceEventType.Error by the connection code.
        /// </summary>
        Error = 3000,
        UnknowntcpError = 3001,
        CloseSocketError = 3002,
        SenddataError = 3003,
        SendingDataError = 3004,
        SendataUnknownError = 3005,
        ReceivingDatafromHostError = 3006
    }

}
