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

        Warning = 2000,

        Error = 3000       
    }

}
