namespace Fenvato.TravelData.UniversalApiAir {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    public enum typeATPCOGlobalIndicator {
        
        AL,
        
        AP,
        
        AT,
        
        CA,
        
        CT,
        
        EH,
        
        FE,
        
        IN,
        
        NA,
        
        PA,
        
        PN,
        
        PO,
        
        RU,
        
        RW,
        
        SA,
        
        SP,
        
        TB,
        
        TS,
        
        US,
        
        WH,
        
        ZZ,
    }
}
