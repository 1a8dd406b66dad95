/*
 * Seat availability states; Available is zero, so an unset field reads as Available. The other
 * values follow in declared order, so inserting a member renumbers those after it.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum SeatAvailabilityType
    {
        Available,

        AdvancedBoardingPass,

        AdvancedSeatSelection,

        Blocked,

        Codeshare,

        Extra,

        Group,

        InterlineCheckin,
       
        Occupied,

        PartnerAirline,

        Protected,

        NoSeat,

        RBDRestriction,

        Reserved,

        UnoccupiedButNotEligible
    }
}
