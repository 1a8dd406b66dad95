#pragma warning disable 1591

namespace Fenvato.TravelData.UniversalApiAir {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/common_v8_0")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    public enum typeDoorCount {
        
        [System.Xml.Serialization.XmlEnumAttribute("2-3")]
        Item23,
        
        [System.Xml.Serialization.XmlEnumAttribute("2-4")]
        Item24,
        
        [System.Xml.Serialization.XmlEnumAttribute("4-5")]
        Item45,
    }
}

#pragma warning restore 1591
