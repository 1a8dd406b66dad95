/*
 * Logging switch and entry points. Logging is turned on by EnableSeqLogger or EnableFileLogger and
 * off by DisableLogger, and the caller's file and member names are filled in at the call site.
 */
using System;
using System.Runtime.CompilerServices;

namespace Fenvato.Core.Services
{
    public interface ILoggingService
    {
        bool IsLoggingEnabled { get; }

        void EnableSeqLogger();

        void EnableFileLogger();

        void DisableLogger();

        void LogInfo(string info = null, object obj = null,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerMemberName = null);

        /// <summary>
        /// message follows the caller-info parameters, so pass it by name; otherwise a positional
        /// string becomes callerFilePath.
        /// </summary>
        void LogError(
            Exception exception,
            [CallerFilePath] string callerFilePath = null,
            [CallerMemberName] string callerMemberName = null,
            string message = null);
    }
}
