namespace Fenvato.TravelData.UniversalApiAir {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        Amount,
        
        Percentage,
    }
}
