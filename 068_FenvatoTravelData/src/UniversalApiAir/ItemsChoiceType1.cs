namespace Fenvato.TravelData.UniversalApiAir {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.fenvato.com/schema/air_v11_0", IncludeInSchema=false)]
    public enum ItemsChoiceType1 {
        
        AirReservationLocatorCode,
        
        TCRNumber,
        
        [System.Xml.Serialization.XmlEnumAttribute("http://www.fenvato.com/schema/common_v8_0:TicketNumber")]
        TicketNumber,
    }
}
