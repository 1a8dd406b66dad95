/*
 * Place characteristic kinds with implicit values 0 to 5 in declared order, each tagged with a
 * code string that GetDescription returns instead of the member name.
 */
namespace Fenvato.GallaDor.ContentBroker.Business.Entities.RCS.Enums
{
    using System.ComponentModel;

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
