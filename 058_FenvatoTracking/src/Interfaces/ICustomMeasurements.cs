namespace Fenvato.Tracking.Interfaces
{
    /// <summary>
    /// Marks an object whose public properties are sent as the custom measurements (numeric
    /// metrics) of a tracked event.
    /// </summary>
    public interface ICustomMeasurements
    {
    }
}
