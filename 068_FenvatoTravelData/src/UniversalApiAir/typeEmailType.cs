#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeEmailType {
        
        Home,
        
        Personal,
        
        Work,
        
        Business,
        
        Professional,
        
        [System.Xml.Serialization.XmlEnumAttribute("Exec Admin")]
        ExecAdmin,
        
        Assistant,
        
        Primary,
        
        Secondary,
        
        Agency,
        
        [System.Xml.Serialization.XmlEnumAttribute("Business Office")]
        BusinessOffice,
        
        Agent,
        
        Property,
        
        [System.Xml.Serialization.XmlEnumAttribute("Sales Office")]
        SalesOffice,
        
        Reservations,
        
        Listserve,
        
        Other,
    }
}

#pragma warning restore 1591
