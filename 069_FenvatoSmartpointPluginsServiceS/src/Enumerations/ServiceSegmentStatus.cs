namespace Fenvato.Smartpoint.Plugins.ServiceSegments.Enumerations
{
    /// <summary>
    /// The outcome of one service segment sell: the host confirmed it, refused it, or gave no
    /// answer to judge by.
    /// </summary>
    public enum ServiceSegmentStatus
    {
        Success,
        Failed,
        Unkown
    }
}
