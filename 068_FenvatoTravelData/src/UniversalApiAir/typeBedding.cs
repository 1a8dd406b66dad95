#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/hotel_v10_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeBedding {
        
        Twin,
        
        Double,
        
        Queen,
        
        King,
        
        SofaBed,
        
        MurphyBed,
        
        TatamiMats,
        
        Futon,
        
        RollawayAdult,
        
        RollawayChild,
        
        Crib,
    }
}

#pragma warning restore 1591
