namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    /// <summary>
    /// Models a trip traveler count
    /// </summary>
    public class TravelerCount : PassengerInformations
    {
        /// <summary>
        /// Counts travelers for a trip search using the shared passenger fields.
        /// </summary>
        public TravelerCount() { }
    }
}
