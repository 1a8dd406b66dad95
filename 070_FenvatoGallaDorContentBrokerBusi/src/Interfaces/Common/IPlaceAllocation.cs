/*
 * Contract for one allocated place: passenger number, coach and place labels, the passengers it
 * refers to and a settable list of place characteristics, plus six read-only strings, one for each
 * PlaceCharacteristicType member.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Interfaces.Common
{
    using System.Collections.Generic;
    using Enums;
    using Models.Common;

    /// <summary>
    /// Una plaza asociada 
    /// </summary>
    public interface IPlaceAllocation
    {
        string AllocationPassengerNumber { get; set; }

        /// <summary>
        /// Coche
        /// </summary>
        string CoachLabel { get; set; }

        /// <summary>
        /// The six getters have no setters in the contract, so callers can read them but not assign
        /// them through this interface.
        /// </summary>
        string SeatDirection { get; }
        
        string SeatPosition { get; }

        string SmokingChoice { get; }

        string CoachFalicilities { get; }

        string CoachOrganization { get; }

        string TrainDeck { get; }

        IList<PlaceCharacteristic> PlaceCharacteristics { get; set; }

        /// <summary>
        /// Plaza
        /// </summary>
        string PlaceLabel { get; set; }

        IList<string> ReferencePassengers { get; set; }
    }
}
