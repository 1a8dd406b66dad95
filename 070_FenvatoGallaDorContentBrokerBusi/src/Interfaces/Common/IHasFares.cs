namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// Whether an element may contain proposed fares for the ticked journeys
    /// </summary>
    public interface IHasFares
    {
        /// <summary>
        /// Fares offered.
        /// </summary>
        IEnumerable<Fare> Fares { get; }
    }
}
