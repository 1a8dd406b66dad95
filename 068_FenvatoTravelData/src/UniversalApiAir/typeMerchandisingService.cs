#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeMerchandisingService {
        
        Baggage,
        
        InFlightEntertainment,
        
        Lounge,
        
        Medical,
        
        MealOrBeverage,
        
        Pets,
        
        RuleOverride,
        
        PreReservedSeatAssignment,
        
        PriorityBoarding,
        
        SportsEquipment,
        
        Standby,
        
        Store,
        
        TravelServices,
        
        UnaccompaniedTravel,
        
        Upgrades,
        
        Other,
    }
}

#pragma warning restore 1591
