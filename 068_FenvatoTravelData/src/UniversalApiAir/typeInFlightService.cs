#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeInFlightService {
        
        Movie,
        
        Telephone,
        
        Telex,
        
        AudioProgramming,
        
        Television,
        
        ResvBookingService,
        
        DutyFreeSales,
        
        Smoking,
        
        NonSmoking,
        
        ShortFeatureVideo,
        
        NoDutyFree,
        
        InSeatPowerSource,
        
        InternetAccess,
        
        Email,
        
        Library,
        
        LieFlatSeat,
    }
}

#pragma warning restore 1591
