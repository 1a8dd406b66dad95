namespace Fenvato.TravelData.UniversalApiAir {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/common_v8_0")]
    public enum PhoneNumberType {
        
        Agency,
        
        Business,
        
        Mobile,
        
        Home,
        
        Fax,
        
        Hotel,
        
        Other,
        
        None,
    }
}
