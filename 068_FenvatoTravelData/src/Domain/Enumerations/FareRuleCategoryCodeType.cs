/*
 * Fare rule categories, listed alphabetically apart from Unknown at the end; Accompanied is zero
 * and so the default. Four members carry Obsolete, which is why System is imported, so code that
 * refers to them gets a compiler warning while their numeric values stay in place.
 */
using System;

namespace Fenvato.TravelData.Domain.Enumerations
{
    public enum FareRuleCategoryCodeType
    {
        Accompanied,

        Advance,

        AgentDiscounts,

        AllOtherDiscounts,

        Blackouts,
      
        ChildDiscounts,

        Combinability,

        DayTime,

        Deposits,

        Eligibility,

        Endorsements,

        FareByRule,

        Flight,

        Groups,

        /// <summary>
        /// Deleting an obsolete member would renumber every member after it, which matters wherever
        /// these values are stored or compared as numbers.
        /// </summary>
        [Obsolete("This value has been depricated and is not used in 1G anymore.")]
        InvoluntaryExchanges,

        [Obsolete("This value has been depricated and is not used in 1G anymore.")]
        InvoluntaryRefunds,

        MaximumStay,

        MileageExceptions,

        MinimumStay,

        MiscellanousFareTags,

        NegotiatedFares,

        [Obsolete("This value has been depricated and is not used in 1G anymore.")]
        Other,

        Penalties,

        RuleApplication,

        SalesRestrictions,

        Seasonal,
    
        Stopovers,

        Surcharges,
        
        TourConductorDiscounts,

        Transfers,

        Tours,

        TravelRestrictions,

        VisitAnotherCountry,

        VoluntaryChanges,

        [Obsolete("This value has been depricated and is not used in 1G anymore.")]
        VoluntaryRefunds,

        //This value is required for 3G but is not added to the xsd since its not a real category from the airline rules
        Unknown
    }
}
