/*
 * Kinds of seat and coach characteristic; each member carries a Description attribute whose text,
 * read through System.ComponentModel, gives its coded form in place of the member name.
 */
using System.ComponentModel;

namespace Fenvato.TravelData.ShoppingBroker.Enums
{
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
