/*
 * Seat and coach characteristic kinds, each tagged with a Description code whose suffix matches
 * the ReferenceDataType member ACT.
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ContentBroker.Enums
{
    /// <summary>
    /// Member order does not follow the numbers inside the codes, so ordinal values and codes
    /// differ.
    /// </summary>
    public enum PlaceCharacteristicType
    {
        [Description("5.ACT")]
        SeatDirection,
        [Description("2.ACT")]
        SeatPosition,
        [Description("3.ACT")]
        SmokingChoice,
        [Description("8.ACT")]
        CoachFacilities,
        [Description("4.ACT")]
        CoachOrganization,
        [Description("13.ACT")]
        TrainDeck
    }
}
