namespace Fenvato.TravelData.UniversalApiAir {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.fenvato.com/schema/passive_v7_0")]
    public enum PassiveSegmentSegmentType {
        
        Car,
        
        Hotel,
        
        Tour,
        
        Air,
        
        Surface,
        
        Bus,
        
        Rail,
        
        Cruise,
        
        Helicopter,
        
        Limousine,
        
        Transfers,
        
        Miscellaneous,
        
        ProcessingFee,
        
        Insurance,
        
        AirTaxi,
        
        Currency,
        
        Fees,
        
        Forms,
        
        Group,
        
        Include,
        
        Leisure,
        
        Land,
        
        Other,
        
        Package,
        
        RailRoad,
        
        SeaPlane,
        
        Software,
        
        Supply,
        
        Service,
        
        Theater,
        
        Ticket,
        
        Transfer,
        
        Taxi,
        
        Charter,
        
        CorporatePlane,
        
        UnitedPassive,
    }
}
