namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    /// <summary>
    /// Related to a journey courrier in relation to the current trip
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Outward leg.
        /// </summary>
        Outward,

        Return,
    }
}
