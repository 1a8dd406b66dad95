#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeAvailabilitySource {
        
        AvailStatusTTY,
        
        CacheClosedStatus,
        
        CacheAVS,
        
        DirectAccess,
        
        CacheDirectAccess,
        
        CacheSellFailures,
        
        CacheGUI,
        
        CacheLastSeatAvail,
        
        CacheP2PJourney,
        
        CacheP2PMixClass,
        
        CacheP2PLink,
        
        LastSeatAvail,
        
        TEManualSell,
        
        CacheOtherVendorsResponse,
        
        StatusOverlaid,
        
        CacheSeamless,
        
        Seamless,
        
        UnknownSource,
    }
}

#pragma warning restore 1591
