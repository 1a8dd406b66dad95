namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Models.Common;

    /// <summary>
    /// Some rail product containing embedded journey information
    /// </summary>
    public interface IHasJourneys
    {
        /// <summary>
        /// Journeys included.
        /// </summary>
        IEnumerable<Journey> Journeys { get; set; }
    }
}
