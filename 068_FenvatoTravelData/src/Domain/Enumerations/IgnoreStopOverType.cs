namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of restriction applied to a stop over.
    /// </summary>
    public enum IgnoreStopOverType
    {
        /// <summary>
        /// Default value for the restriction type.
        /// </summary>
        NoStopOver,

        /// <summary>
        /// StopOver is 1. Members are numbered by position, so keep the order.
        /// </summary>
        StopOver,

        IgnoreSegment
    }
}
