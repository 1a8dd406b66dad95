/*
 * Pricing methods in alphabetical order, except Unknown, which is last. AgentAssisted is zero, so
 * an unset field reads as AgentAssisted rather than Unknown. Adding a member at its alphabetical
 * position renumbers every member after it.
 */
namespace Fenvato.TravelData.Domain.Enumerations
{
    /// <summary>
    /// Type of pricing method.
    /// </summary>
    public enum PricingMethodType
    {
        AgentAssisted,

        Airline,

        AlternateSegmentRemovedReprice,

        Auto,

        AutoUsingPrivateFare,

        AuxiliarySegmentRemovedReprice,

        DuplicateSegmentRemovedReprice,

        Expired,

        Guaranteed,

        GuaranteedUsingAgencyPrivateFare,

        GuaranteedUsingAirlinePrivateFare,
        
        Invalid,

        Manual,

        ManualFare,

        Reprice,

        Restored,

        Ticketed,

        Unticketable,

        VerifyPrice,

        Unknown
    }
}
