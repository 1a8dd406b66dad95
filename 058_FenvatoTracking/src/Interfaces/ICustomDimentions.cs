namespace Fenvato.Tracking.Interfaces
{
    /// <summary>
    /// Marks an object whose public properties are sent as the custom dimensions (string
    /// properties) of a tracked event.
    /// </summary>
    public interface ICustomDimentions
    {
    }
}
