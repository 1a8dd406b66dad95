/*
 * Traveler built on PassengerInformations, adding gender and an optional accompanied-by-infant
 * flag in which null means not stated.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Models.Common
{
    using Interfaces.Common;

    /// <summary>
    /// Models a traveler
    /// </summary>
    public class Traveler : PassengerInformations, ITraveler
    {
        public Gender Gender { get; set; }

        public bool? AccompaniedByInfant { get; set; }

        public Traveler()
        {
        }
    }
}
