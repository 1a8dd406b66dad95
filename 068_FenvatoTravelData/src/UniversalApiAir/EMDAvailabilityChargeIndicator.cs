namespace Fenvato.TravelData.UniversalApiAir {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public enum EMDAvailabilityChargeIndicator {
        
        X,
        
        E,
        
        F,
        
        G,
        
        H,
    }
}
