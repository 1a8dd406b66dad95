/*
 * Handle for an open operation; disposing it ends the operation.
 */
using System;

namespace Fenvato.Tracking.Interfaces
{
    public interface IOperationContext<T> : IDisposable where T : IOperationTelemetryData
    {
        /// <summary>
        /// Data object used to edit the operation while it is open.
        /// </summary>
        T Telemetry { get; }
    }
}
