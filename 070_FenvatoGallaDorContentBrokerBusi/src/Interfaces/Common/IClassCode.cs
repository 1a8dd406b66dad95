namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using Models.Common;

    /// <summary>
    /// Hint as to service availability across space. Maybe omitted in a Toc message or if no walk. Toc
    /// messages containing a Ho pair that lacks a Classcode will be ignored, with the previous valid
    /// Classcode persisting. At the start of a Toc message, the Classcode defaults to Standard.
    /// </summary>
    public interface IClassCode
    {
        /// <summary>
        /// Class this code belongs to.
        /// </summary>
        Class Class { get; }

        string Code { get; }

        string Description { get; }

        /// <summary>
        /// IntegerField optional
        /// </summary>
        ulong? Quantity { get; }
    }

}
