/*
 * Wraps the shared tracing helper so each message is prefixed with the module and class name.
 */
using Fenvato.Smartpoint.Helpers;
using System;

namespace Fenvato.Smartpoint.HybridCommonModule.Common
{
    internal class Logger
    {
        private const string HybridCommonModule = nameof(HybridCommonModule);

        private string moduleName;

        private string className;

        /// <summary>
        /// The single-argument constructor fixes the module name to "HybridCommonModule".
        /// </summary>
        private Logger(string className) : this(HybridCommonModule, className) { }

        private Logger(string moduleName, string className)
        {
            this.moduleName = moduleName;
            this.className = className;
        }

        internal static Logger Create(string className) => new Logger(className);
        internal void LogInfo(string message) => Tracing.LogInformation(From(message));
        internal void LogError(Exception ex, string message) => Tracing.LogError(ex, From(message));
        /// <summary>
        /// For a logger made by Create("CachedFile"), LogInfo("x") writes
        /// "HybridCommonModule.CachedFile - x".
        /// </summary>
        private string From(string message) => $"{this.moduleName}.{this.className} - {message}";
    }
}
