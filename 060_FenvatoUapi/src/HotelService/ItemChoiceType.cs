namespace Fenvato.Uapi.HotelService {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false, Namespace="http://www.fenvato.com/schema/common_v37_0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2558.0")]
    public enum ItemChoiceType {
        AirSegmentRef,
        HotelReservationRef,
        PassiveSegmentRef,
        VehicleReservationRef,
    }
}
