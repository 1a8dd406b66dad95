/*
 * Declares two enums; PassengerTypeEnum is the result type of
 * IUnusedTicketProvider.GetPassengerType.
 */
namespace Fenvato.UnusedTicketGateway.Models
{
    public enum UttRequestModeEnum
    {
        Traveller,
        Corporate,
        Both
    }

    public enum PassengerTypeEnum
    {
        PassengerName,
        ClientProfile,
        NONE
    }
}
