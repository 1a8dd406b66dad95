#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeFareRuleCategoryCode {
        
        APP,
        
        WHO,
        
        DAY,
        
        SEA,
        
        FLT,
        
        ADV,
        
        MIN,
        
        MAX,
        
        STP,
        
        TRF,
        
        CMB,
        
        BLA,
        
        SUR,
        
        ACC,
        
        TVL,
        
        TKT,
        
        CHG,
        
        HIP,
        
        END,
        
        CHD,
        
        TUC,
        
        AGT,
        
        DSC,
        
        MIS,
        
        FBR,
        
        GRP,
        
        TUR,
        
        VAC,
        
        DEP,
        
        VOL,
        
        IVE,
        
        VOR,
        
        IVR,
        
        NET,
        
        OTH,
    }
}

#pragma warning restore 1591
