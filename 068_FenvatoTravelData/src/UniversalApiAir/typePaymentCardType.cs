#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v8_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typePaymentCardType {
        
        VI,
        
        MC,
        
        CA,
        
        IC,
        
        TP,
        
        AX,
        
        DS,
        
        DC,
        
        AA,
        
        AB,
        
        AC,
        
        AM,
        
        AP,
        
        AQ,
        
        AR,
        
        AS,
        
        AT,
        
        BA,
        
        BB,
        
        BC,
        
        BD,
        
        BE,
        
        BF,
        
        BH,
        
        BI,
        
        BK,
        
        BM,
        
        BP,
        
        BR,
        
        BU,
        
        BX,
        
        CB,
        
        CD,
        
        CG,
        
        CK,
        
        CL,
        
        CN,
        
        CO,
        
        CP,
        
        CS,
        
        CT,
        
        CU,
        
        CX,
        
        DI,
        
        DR,
        
        DT,
        
        EC,
        
        EP,
        
        EU,
        
        EW,
        
        FC,
        
        FH,
        
        GC,
        
        GS,
        
        GU,
        
        GW,
        
        HA,
        
        HH,
        
        IB,
        
        ID,
        
        IK,
        
        IL,
        
        IR,
        
        JC,
        
        JL,
        
        KO,
        
        LH,
        
        LO,
        
        MD,
        
        MO,
        
        MT,
        
        MU,
        
        NC,
        
        NK,
        
        NM,
        
        NP,
        
        NW,
        
        OC,
        
        OT,
        
        PA,
        
        PC,
        
        PH,
        
        PI,
        
        PK,
        
        PS,
        
        RA,
        
        RJ,
        
        SA,
        
        SC,
        
        SI,
        
        SO,
        
        SR,
        
        SS,
        
        SU,
        
        SW,
        
        TC,
        
        TL,
        
        TR,
        
        TS,
        
        TW,
        
        UB,
        
        UC,
        
        UG,
        
        UI,
        
        UN,
        
        UP,
        
        US,
        
        UT,
        
        VA,
        
        WB,
        
        WC,
        
        XS,
        
        YJ,
        
        ZD,
        
        ZE,
        
        ZI,
        
        ZL,
        
        ZS,
        
        VE,
        
        MA,
    }
}

#pragma warning restore 1591
