using System.ComponentModel;

namespace Fenvato.TravelData
{
    //
    // Summary:
    //     Specifies the relationship to the traveler.
    public enum ChildrenRelationshipCode
    {
        //
        // Summary:
        //     Indicates that the traveler's children are the son and daughter of the traveler.
        [Description("CHILDRENS_RELATIONSHIP_SON_DAUGHTER")]
        SonDaughter = 1,
        //
        // Summary:
        //     Indicates that the traveler's children are his/her stepchildren.
        [Description("CHILDRENS_RELATIONSHIP_STEP_CHILDREN")]
        StepChildren = 2,
        //
        // Summary:
        //     Indicates that the traveler's children are his/her adopted children.
        [Description("CHILDRENS_RELATIONSHIP_ADOPTED_CHILDREN")]
        AdoptedChildren = 3,
        //
        // Summary:
        //     Indicates that the traveler's children are those for whom legal guardianship
        //     has been established by a court order or custody decree.
        [Description("CHILDRENS_RELATIONSHIP_COURT_APPOINTED_LEGAL_GUARDIAN")]
        CourtAppointedLegalGuardian = 4,
        //
        // Summary:
        //     Indicates that the traveler's children are his/her foster children.
        [Description("CHILDRENS_RELATIONSHIP_FOSTER_CHILDREN")]
        FosterChildren = 5,
        //
        // Summary:
        //     Indicates that the traveler's children are those with whom he/she has established
        //     legal guardianship by virtue of having taken care of them since infancy
        [Description("CHILDRENS_RELATIONSHIP_INFORMAL_LEGAL_GUARDIAN")]
        InformalLegalGuardian = 6
    }
    //
    // Summary:
    //     Specifies the class of trip types.
    public enum CorporateTripClassCode
    {
        //
        // Summary:
        //     Class 1 - Less than 100 miles
        [Description("CORPORATETRIP_CLASS_LESS_100_MILES")]
        LessThan100Miles = 1,
        //
        // Summary:
        //     Class 2 - Less than 400 miles
        [Description("CORPORATETRIP_CLASS_LESS_400_MILES")]
        LessThan400Miles = 2,
        //
        // Summary:
        //     Class 3 - Less than 800 miles
        [Description("CORPORATETRIP_CLASS_LESS_800_MILES")]
        LessThan800Miles = 3,
        //
        // Summary:
        //     Class 4 - Less than 1600 miles
        [Description("CORPORATETRIP_CLASS_LESS_1600_MILES")]
        LessThan1600Miles = 4,
        //
        // Summary:
        //     Class 5 - Greater than 1600 miles
        [Description("CORPORATETRIP_CLASS_GREATER_THAN_1600_MILES")]
        GreaterThan1600Miles = 5
    }
    //
    // Summary:
    //     Specifies the method of payment by the traveller.
    public enum FormOfPaymentCode
    {
        //
        // Summary:
        //     Indicates that the traveler is pays by cash.
        [Description("PAYMENT_CASH")]
        Cash = 0,
        //
        // Summary:
        //     Indicates that the traveler pays by credit card.
        [Description("USE_CREDIT_CARD_DETAILS")]
        CreditCard = 1,
        //
        // Summary:
        //     Indicates that the traveler pays by travel check.
        [Description("PAYMENT_TRAVEL_CHECK")]
        TravelCheck = 2,
        //
        // Summary:
        //     Indicates that the traveler pays by travel prepayment.
        [Description("PAYMENT_TRAVEL_PREPAYMENT")]
        TravelPrepayment = 3,
        //
        // Summary:
        //     Indicates that the traveler pays by city credit card.
        [Description("PAYMENT_USE_CITY_CREDIT_CARD")]
        UseCityCreditCard = 4,
        //
        // Summary:
        //     Indicates that the traveler pays by question credit card.
        [Description("PAYMENT_CHECK_CREDIT_CARD")]
        CheckCreditCard = 5
    }
    //
    // Summary:
    //     Specifies the time of day.
    public enum QuarterDay
    {
        //
        // Summary:
        //     The time between 12 AM and 6 AM.
        [Description ("PREFERRED_TIME_24_1_2_AM")]
        From24thHoursTillMidnight = 1,
        //
        // Summary:
        //     The time between 6 AM and 12 PM.
        [Description ("PREFERRED_TIME_6_11_1_2_AM")]
        From6thHoursTill12Noon = 2,
        //
        // Summary:
        //     The time between 12 PM and 6 PM.
        [Description("PREFERRED_TIME_12_5_1_2_PM")]
        From12thHoursToEvening = 3,
        //
        // Summary:
        //     The time between 6 PM and 12 AM.
        [Description ("PREFERRED_TIME_6_11_1_2_PM")]
        FromEveningTillMidnight = 4
    }
}
