using System;
using System.Runtime.InteropServices;

namespace Fenvato.Smartpoint.Helpers.SystemWindows
{
    /// <summary>
    ///   A helper class to provide session information such as: ConsoleSession, RdpSession.
    /// </summary>
    /// <remarks>
    ///   Calling the static method <see cref="WindowsSessionHelper.GetSessionType"/> requires the server name, empty string or NULL to specify the local server.
    /// </remarks>
    public static class WindowsSessionHelper
    {

        /// <summary>
        /// Gets the console session type. 
        /// </summary>
        /// <param name="serverName">The name of the server to query, empty string or NULL for the local server.</param>
        /// <returns>The window station name of the last session that has a user and a domain, or an empty string.</returns>
        public static string GetSessionType(string serverName)
        {
            // Stays empty when enumeration fails or no session has both a user and a domain, so
            // callers must handle an empty result.
            string _sessionName = String.Empty;
            IntPtr _serverHandle = IntPtr.Zero;

            // A null or empty name opens the local server; the handle is always closed in the
            // finally block.
            _serverHandle = OpenServer(serverName);

            try
            {

                IntPtr _pSessionInfo = IntPtr.Zero;
                IntPtr _pDomainName = IntPtr.Zero;
                IntPtr _pUserNameBuffer = IntPtr.Zero;
                IntPtr _pClientNameBuffer = IntPtr.Zero;

                //The count of returned sessions
                Int32 _count = 0;
                //Check for active sessions
                int _retVal = NativeMethods.WTSEnumerateSessions(_serverHandle, 0, 1, ref _pSessionInfo, ref _count);

                // If the return value is zero, then the enumeration failed. 
                // To get extended error information, call GetLastError.

                //Store the returned pointer in an integer
                int dataSize = Marshal.SizeOf(typeof(NativeMethods.WTS_SESSION_INFO));
                // The pointer is held as a 64-bit value, so this walk through the native array
                // works for addresses of any width.
                long currentSession = _pSessionInfo.ToInt64();

                UInt32 _bytesReturned = 0;

                // Zero means the enumeration failed, in which case nothing is read or freed and
                // the empty name is returned.
                if (_retVal != 0)
                {
                    for (int i = 0; i < _count; i++)
                    {
                        //Retrieve the SessionInfo by reading the pointer from the Interface layer
                        NativeMethods.WTS_SESSION_INFO _sessionInfo = (NativeMethods.WTS_SESSION_INFO)Marshal.PtrToStructure((IntPtr)currentSession, typeof(NativeMethods.WTS_SESSION_INFO));

                        // Each entry is dataSize bytes apart, so with three sessions the reads
                        // start at offsets 0, dataSize and 2 * dataSize.
                        currentSession += dataSize;

                        //Get the user logged in by enumerating the session
                        bool _userName = NativeMethods.WTSQuerySessionInformation(_serverHandle, _sessionInfo.SessionID, NativeMethods.WTS_INFO_CLASS.WTSUserName, out _pUserNameBuffer, out _bytesReturned);
                        //Get the domain session
                        bool _domainName = NativeMethods.WTSQuerySessionInformation(_serverHandle, _sessionInfo.SessionID, NativeMethods.WTS_INFO_CLASS.WTSDomainName, out _pDomainName, out _bytesReturned);
                        //Get the Client...hope fully.
                        NativeMethods.WTSQuerySessionInformation(_serverHandle, _sessionInfo.SessionID, NativeMethods.WTS_INFO_CLASS.WTSClientName, out _pClientNameBuffer, out _bytesReturned);

                        //Cast out the userName
                        if (Marshal.PtrToStringAnsi(_pDomainName).Length > 0 && Marshal.PtrToStringAnsi(_pUserNameBuffer).Length > 0)
                        {
                            // A later matching session overwrites an earlier one, so the last
                            // session with both a user and a domain wins.
                            _sessionName = _sessionInfo.pWinStationName;
                        }

                        //Free the memory
                        NativeMethods.WTSFreeMemory(_pClientNameBuffer);
                        // All three buffers are allocated by the query calls, so each is freed
                        // once per session to avoid leaking native memory.
                        NativeMethods.WTSFreeMemory(_pUserNameBuffer);
                        NativeMethods.WTSFreeMemory(_pDomainName);
                    }
                    // The session array is freed only after the loop has finished reading every
                    // entry from it.
                    NativeMethods.WTSFreeMemory(_pSessionInfo);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so callers get the empty or partly found name
                // and never an exception.
                Tracing.LogWarning("Sessions could not be enumerated - " + ex.Message);
            }
            finally
            {
                CloseServer(_serverHandle);
            }

            return _sessionName;
        }

        /// <summary>
        /// Opens a handle to the specified Remote Desktop Session Host (RD Session Host) server.
        /// </summary>
        /// <param name="Name">The name of the RD Session Host server.</param>
        /// <returns>If the function succeeds, the return value is a handle to a server. Terminal Server opens a handle to the specified server.</returns>
        /// <remarks>If the function fails, the return value is NULL.</remarks>
        public static IntPtr OpenServer(String Name)
        {
            IntPtr _server = NativeMethods.WTSOpenServer(Name);
            return _server;
        }

        /// <summary>
        /// Closes an open handle to a Remote Desktop Session Host (RD Session Host) server.
        /// </summary>
        /// <param name="ServerHandle">Server handle to be closed. The handle must have been opened by the WTSOpenServer.</param>
        public static void CloseServer(IntPtr ServerHandle)
        {
            NativeMethods.WTSCloseServer(ServerHandle);
        }
    }
}
