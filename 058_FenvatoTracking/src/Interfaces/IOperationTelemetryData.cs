namespace Fenvato.Tracking.Interfaces
{
    /// <summary>
    /// The data of one tracked operation (a request or a dependency call); an operation context
    /// hands it out while the operation runs.
    /// </summary>
    public interface IOperationTelemetryData
    {
    }
}
