#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeFareRuleFailureInfoReason {
        
        NoRuleForValidation,
        
        MinimumStayFailure,
        
        AdvPurchaseFailure,
        
        PICTypeFailure,
        
        StopoverTransferFailure,
        
        DateSeasonalityFailure,
        
        RoutingFailure,
        
        MileageFailure,
        
        DayTimeFailure,
        
        OpenJawUsageFailure,
        
        IndirectTravelProvision,
        
        SalesRestrictionNotMet,
        
        FICNAFare,
        
        HIFFailure,
        
        IntlSurfaceSector,
        
        CurrencyUsageFailure,
        
        DiscountApplFailure,
        
        FootNoteFailure,
        
        DayTimeApplCatNotMet,
        
        DayTimeApplCatIncomplete,
        
        SeasonalityCatNotMet,
        
        SeasonalityCatIncomplete,
        
        FlightApplCatNotMet,
        
        FlightApplCatIncomplete,
        
        AdvResvAdvTicketCatNotMet,
        
        AdvResvAdvTicketCatIncomplete,
        
        BookingClassFailure,
        
        MinStayCatNotMet,
        
        MinStayCatIncomplete,
        
        MaxStayCatNotMet,
        
        MaxStayCatIncomplete,
        
        StopoverCatNotMet,
        
        StopoverCatIncomplete,
        
        PermittedCombinationCatNotMet,
        
        PermittedCombinationCatNotIncomplete,
        
        BlackoutCatNotMet,
        
        BlackoutCatNotIncomplete,
        
        AccomTvlReqCatNotMet,
        
        AccomTvlReqCatIncomplete,
        
        SalesRestCatNotMet,
        
        SalesRestCatIncomplete,
        
        EligibilityCatNotMet,
        
        EligibilityCatIncomplete,
        
        TransfersCatNotMet,
        
        TransfersCatIncomplete,
        
        TransfersRoutingFailure,
        
        HIPMileageCatNotMet,
        
        HIPMileageCatIncomplete,
        
        ChildDiscountCatNotMet,
        
        ChildDiscountCatIncomplete,
        
        TourConductorDiscCatNotMet,
        
        TourConductorDiscCatIncomplete,
        
        AgentDiscountCatNotMet,
        
        AgentDiscountCatIncomplete,
        
        OtherDiscountCatNotMet,
        
        OtherDiscountCatIncomplete,
        
        MiscFareTagCatNotMet,
        
        MiscFareTagCatIncomplete,
        
        FareByRuleCatNotMet,
        
        FareByRuleCatIncomplete,
        
        VisitCountryCatNotMet,
        
        VisitCountryCatIncomplete,
        
        NegFaresCatNotMet,
        
        NegFaresCatIncomplete,
        
        OthFailurePTCFailed,
        
        OthFailureRecFailed,
        
        CombineabilityFailure,
        
        TravelRestrictionNotMet,
        
        SurchargesNotMet,
        
        MaximumStayFailure,
        
        FareUsageFailure,
    }
}

#pragma warning restore 1591
